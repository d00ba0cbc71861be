/*
 * Dialog for moving contacts between a filterable contacts list on the left (exListBox1) and a
 * collaborators list on the right (listBox2), then passing the chosen collaborators to
 * CallbackMethod when OK is pressed. The caller fills the left side with PopulateAllContactsList
 * first, then the right side with PopulateMembersList, which pulls matching wrappers out of the
 * left list. The right list holds only placeholder items. The members list is the real data and is
 * kept the same length as listBox2.Items so that owner drawing can index into it. Moves go through
 * AddMembers and RemoveMembers, which handle indexes from highest to lowest and then reapply the
 * left list's filter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Auxilliary;
using static AlriTia.Extra.MoreQuameLia;
using static AlriTia.Extra.MoreQuameLia.Lists;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Windows.Abstracts;
using static AlriTia.Extra.More.Generics;
using UIInfrastructure.Strategies;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.Windows
{
    [NoNeedForUIFacade]
    public class ManageMembersDialog : DialogBase
    {
        /// <summary>
        /// Wrappers shown on the right, in the same order and count as listBox2.Items; owned here
        /// and disposed with the dialog.
        /// </summary>
        private readonly List<ListBoxElementItemWrapper<IShareWith>> members = new List<ListBoxElementItemWrapper<IShareWith>>();
        /// <summary>
        /// Copy of the left list's wrappers, kept in step as contacts move; used to find a created
        /// contact's entry on the left.
        /// </summary>
        private readonly List<ListBoxElementItemWrapper<IShareWith>> allContacts = new List<ListBoxElementItemWrapper<IShareWith>>();

        public ManageMembersDialog()
        {
            InitializeComponent();
            listBox2.BackColor = Color.FromArgb(240, 246, 253);

            Title = "Edit Workspace Collaborators";

            backgroundPanel2.Background = FactoryBackgrounds.BoundedBox(Color.White);
            membersBoxBorder.Background = Backgrounds.ContourBackground;

            normalItemBrush = new SolidBrush(Color.Black);

            exListBox1.ItemSelectedEvent += exListBox1_ItemSelectedEvent;

            // The load handler only writes a debug line when General.IsFormOpened reports this
            // form as already open.
            Load += ManageMembersDialog_Load;
        }


        void ManageMembersDialog_Load(object sender, System.EventArgs e)
        {
            if (General.IsFormOpened(this))
                Debug.WriteLine(GetType().Name + " already opened", "Load");
        }

        /// <summary>
        /// Text of the explanatory label above the panel.
        /// </summary>
        public string Description
        {
            get => label2.Text;
            set => label2.Text = value;
        }

        /// <summary>
        /// Must run before PopulateMembersList, which looks for members in AllItems; if the order
        /// is reversed, no member matches and its contact stays on the left.
        /// </summary>
        public void PopulateAllContactsList(List<IShareWith> list)
        {
            exListBox1.PopulateAllItemsList(list);
            allContacts.Clear();
            allContacts.AddRange(exListBox1.AllItems);
        }

        /// <summary>
        /// A null or empty list leaves both sides of the right list cleared. Any exception goes to
        /// Errors.OnError rather than the caller.
        /// </summary>
        public void PopulateMembersList(List<IShareWith> list)
        {
            try
            {
                listBox2.Items.Clear();
                members.Clear();

                if (list == null || list.Count == 0)
                    return;

                foreach (IShareWith persistent in list)
                {
                    var infoId = persistent.ID;
                    var infoObjectId = persistent.ObjectID;

                    // A match needs both ID and ObjectID, so two entries with the same ID but
                    // different ObjectID stay distinct.
                    ListBoxElementItemWrapper<IShareWith> listItem =
                        exListBox1.AllItems.Find(
                            obj => obj.Element.ID == infoId && obj.Element.ObjectID == infoObjectId);

                    if (listItem != null)
                    {
                        exListBox1.AllItems.Remove(listItem);
                        allContacts.Remove(listItem);

                        // Shrinks the control's item collection by one, matching the wrapper taken
                        // out of AllItems.
                        if (exListBox1.Items.Count > 0)
                            exListBox1.Items.RemoveAt(0);
                    }

                    // Placeholder item; listBox2_DrawItem draws from members at the same index.
                    listBox2.Items.Add(0);
                    // When no contact matched, the persistent object gets a new wrapper, so it
                    // appears on the right without being taken from the left.
                    members.Add(listItem ?? new ListBoxElementItemWrapper<IShareWith>(persistent));
                }
            }
            catch (Exception exError)
            {
                Errors.OnError(this, exError);
            }
        }

        [Updated("Robin", "20/3/2013")]
        private void AddMember(int index)
        {
            // Rejects -1 (nothing selected) and indexes beyond the currently shown, filtered
            // items.
            if (index == -1 || exListBox1.ShowingItems.Count <= index)
                return;

            // Move the contact from LHS to RHS
            ListBoxElementItemWrapper<IShareWith> element = exListBox1.ShowingItems[index];
            members.Add(element);
            listBox2.Items.Add(0);

            // remove from LHS
            var contactId = element.Element.ID;
            // Removal is by ID alone, so every left entry with this ID goes, not just the selected
            // one.
            allContacts.RemoveAll(item => item.Element.ID == contactId);

            exListBox1.AllItems.RemoveAll(item => item.Element.ID == contactId);
            
            // update index
            if (exListBox1.ItemsCollection.Count > 0)
                exListBox1.ItemsCollection.RemoveAt(0);
        }

        [Updated("Robin", "20/3/2013")]
        private void AddMembers(List<int> indexes)
        {
            // Descending order lets each move leave the lower indexes pointing at the same items;
            // for example, 1 and 3 are handled as 3 then 1.
            indexes.Sort();
            indexes.Reverse();

            foreach (var index in indexes)
            {
                AddMember(index);
            }

            // Runs once after all moves rather than once per item.
            exListBox1.ReApplyFilter();
        }

        [Updated("Robin", "20/3/2013")]
        private void RemoveMember(int index)
        {
            if (index < 0 || index >= members.Count)
                return;

            var contact = members[index];

            // The contact goes back to the end of the left list, with one entry added to the item
            // collection to match.
            exListBox1.AllItems.Add(contact);
            exListBox1.ItemsCollection.Add(0);
            allContacts.Add(contact);
            
            members.RemoveAt(index);
            listBox2.Items.RemoveAt(index);
        }

        [Updated("Robin", "20/3/2013")]
        private void RemoveMembers(List<int> indexes)
        {
            // Needed because RemoveMember shifts later entries down: with indexes 1 and 3,
            // removing 1 first would move the old entry 4 into index 3, and that entry would be
            // removed instead.
            indexes.Sort();
            indexes.Reverse();

            foreach (var index in indexes)
            {
                RemoveMember(index);
            }

            exListBox1.ReApplyFilter();
        }

        [Updated("Robin", "20/3/2013")]
        private void exRightArrowButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Also runs on a double-click in the left list.
                if (exListBox1.SelectedIndices.Count > 0)
                {
                    List<int> contactsIndices = new List<int>();
                    // Copies the indexes because AddMembers sorts the list and the moves change
                    // the selection.
                    foreach (int index in exListBox1.SelectedIndices)
                    {
                        contactsIndices.Add(index);
                    }

                    AddMembers(contactsIndices);
                    contactsIndices.Clear();
                    exListBox1.Refresh();
                }
            }
            catch (Exception exc)
            {
                Errors.OnError(this, exc);
            }
        }

        [Updated("Robin", "20/3/2013")]
        private void exLeftArrowButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Also runs on a double-click in the right list.
                if (listBox2.SelectedIndices.Count > 0)
                {
                    List<int> contactsIndices = new List<int>();
                    foreach (int index in listBox2.SelectedIndices)
                    {
                        contactsIndices.Add(index);
                    }

                    RemoveMembers(contactsIndices);
                    contactsIndices.Clear();
                }
            }
            catch (Exception exc)
            {
                Errors.OnError(this, exc);
            }
        }

        Brush normalItemBrush;
        /// <summary>
        /// Fill colour for a selected row; the matching normal-text brush is created in the
        /// constructor.
        /// </summary>
        Brush ItemSelectedBrush = new SolidBrush(Color.FromArgb(87, 124, 174));

        private void listBox2_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1) return;
            // Guards against listBox2 holding more rows than members.
            if (e.Index >= members.Count) return;

            var item = members[e.Index];

            Brush textBrush = normalItemBrush;

            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(ItemSelectedBrush, e.Bounds);
                textBrush = System.Drawing.Brushes.White;
            }
            else
            {
                e.DrawBackground();
            }

            // Icon is drawn 2 px in from the row's corner and the text starts 4 px past the icon;
            // for example, with a 16 px icon in a row at X = 0, the text begins at X = 20.
            e.Graphics.DrawImage(item.Icon, new Rectangle(e.Bounds.Location + new Size(2, 2), item.Icon.Size));
            e.Graphics.DrawString(item.ToString(), exListBox1.Font, textBrush, e.Bounds.X + item.Icon.Width + 4, e.Bounds.Y + 2);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                normalItemBrush.Dispose();

                // Only the right-hand wrappers are disposed here.
                foreach (ListBoxElementItemWrapper<IShareWith> member in members)
                {
                    member.Dispose();
                }

                members.Clear();
                ItemSelectedBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the left ShareWithListBox has a filter and multi-select; the right listBox2 is
        /// owner-drawn with fixed 18 px rows and extended multi-select. OK and Cancel act as the
        /// Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            var background1 = new UIInfrastructure.Strategies.BackgroundEmpty();
            this.backgroundPanel2 = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelContactInfo = new System.Windows.Forms.Label();
            this.membersBoxBorder = new AlriTia.SimpleControls.BackgroundPanel();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.exListBox1 = new AlriTia.Windows.Parts.ShareWithListBox();
            this.exLeftArrowButton1 = new AlriTia.Controls.Simple.Buttons.ExLeftArrowButton();
            this.exRightArrowButton1 = new AlriTia.Controls.Simple.Buttons.ExRightArrowButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.exOKButton = new AlriTia.SimpleControls.Buttons.ExOKButton();
            this.exCancelButton1 = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
            this.exCreateContactButton1 = new AlriTia.Controls.Simple.Buttons.ExCreateContactButton();
            this.ContentPane.SuspendLayout();
            this.backgroundPanel2.SuspendLayout();
            this.membersBoxBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.exCreateContactButton1);
            this.ContentPane.Controls.Add(this.exCancelButton1);
            this.ContentPane.Controls.Add(this.exOKButton);
            this.ContentPane.Controls.Add(this.label2);
            this.ContentPane.Controls.Add(this.backgroundPanel2);
            this.ContentPane.Size = new System.Drawing.Size(418, 261);
            // 
            // backgroundPanel2
            // 
            this.backgroundPanel2.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel2.Controls.Add(this.labelContactInfo);
            this.backgroundPanel2.Controls.Add(this.membersBoxBorder);
            this.backgroundPanel2.Controls.Add(this.exListBox1);
            this.backgroundPanel2.Controls.Add(this.exLeftArrowButton1);
            this.backgroundPanel2.Controls.Add(this.exRightArrowButton1);
            this.backgroundPanel2.Controls.Add(this.label4);
            this.backgroundPanel2.Controls.Add(this.label3);
            this.backgroundPanel2.Location = new System.Drawing.Point(11, 28);
            this.backgroundPanel2.Name = "backgroundPanel2";
            this.backgroundPanel2.Size = new System.Drawing.Size(394, 192);
            this.backgroundPanel2.TabIndex = 0;
            this.backgroundPanel2.Text = "backgroundPanel2";
            // 
            // labelContactInfo
            // 
            this.labelContactInfo.AutoEllipsis = true;
            this.labelContactInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelContactInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelContactInfo.Location = new System.Drawing.Point(4, 173);
            this.labelContactInfo.Name = "labelContactInfo";
            this.labelContactInfo.Size = new System.Drawing.Size(381, 14);
            this.labelContactInfo.TabIndex = 23;
            this.labelContactInfo.Text = "Select a contact to view more details.";
            // 
            // membersBoxBorder
            // 
            this.membersBoxBorder.BackColor = System.Drawing.Color.Transparent;
            this.membersBoxBorder.Controls.Add(this.listBox2);
            this.membersBoxBorder.Location = new System.Drawing.Point(220, 24);
            this.membersBoxBorder.Name = "membersBoxBorder";
            this.membersBoxBorder.Padding = new System.Windows.Forms.Padding(1);
            this.membersBoxBorder.Size = new System.Drawing.Size(165, 146);
            this.membersBoxBorder.TabIndex = 22;
            this.membersBoxBorder.Text = "membersBoxBorder";
            // 
            // listBox2
            // 
            this.listBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.listBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox2.FormattingEnabled = true;
            this.listBox2.ItemHeight = 18;
            this.listBox2.Location = new System.Drawing.Point(1, 1);
            this.listBox2.Name = "listBox2";
            this.listBox2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox2.Size = new System.Drawing.Size(163, 144);
            this.listBox2.TabIndex = 19;
            this.listBox2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox2_DrawItem);
            this.listBox2.DoubleClick += new System.EventHandler(this.exLeftArrowButton1_Click);
            this.listBox2.Click += new System.EventHandler(this.listBox2_Click);
            // 
            // exListBox1
            // 
            this.exListBox1.Background = background1;
            this.exListBox1.Location = new System.Drawing.Point(7, 19);
            this.exListBox1.MultiSelect = true;
            this.exListBox1.Name = "exListBox1";
            this.exListBox1.RegisterControl = false;
            this.exListBox1.SelectedIndex = -1;
            this.exListBox1.ShowFilter = true;
            this.exListBox1.Size = new System.Drawing.Size(165, 151);
            this.exListBox1.TabIndex = 21;
            this.exListBox1.DoubleClickList += new System.EventHandler(this.exRightArrowButton1_Click);
            // 
            // exLeftArrowButton1
            // 
            this.exLeftArrowButton1.BackColor = System.Drawing.Color.Transparent;
            this.exLeftArrowButton1.Location = new System.Drawing.Point(178, 79);
            this.exLeftArrowButton1.MaximumSize = new System.Drawing.Size(36, 24);
            this.exLeftArrowButton1.MinimumSize = new System.Drawing.Size(36, 24);
            this.exLeftArrowButton1.Name = "exLeftArrowButton1";
            this.exLeftArrowButton1.ShowFocus = true;
            this.exLeftArrowButton1.Size = new System.Drawing.Size(36, 24);
            this.exLeftArrowButton1.TabIndex = 18;
            this.exLeftArrowButton1.Click += new System.EventHandler(this.exLeftArrowButton1_Click);
            // 
            // exRightArrowButton1
            // 
            this.exRightArrowButton1.BackColor = System.Drawing.Color.Transparent;
            this.exRightArrowButton1.Location = new System.Drawing.Point(178, 49);
            this.exRightArrowButton1.MaximumSize = new System.Drawing.Size(36, 24);
            this.exRightArrowButton1.MinimumSize = new System.Drawing.Size(36, 24);
            this.exRightArrowButton1.Name = "exRightArrowButton1";
            this.exRightArrowButton1.ShowFocus = true;
            this.exRightArrowButton1.Size = new System.Drawing.Size(36, 24);
            this.exRightArrowButton1.TabIndex = 17;
            this.exRightArrowButton1.Click += new System.EventHandler(this.exRightArrowButton1_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label4.Location = new System.Drawing.Point(4, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Contacts";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label3.Location = new System.Drawing.Point(218, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Collaborators";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label2.Location = new System.Drawing.Point(15, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(404, 22);
            this.label2.TabIndex = 2;
            this.label2.Text = "All contacts in the workspace will have access to the information in it.";
            this.label2.UseCompatibleTextRendering = true;
            this.label2.UseMnemonic = false;
            // 
            // exOKButton
            // 
            this.exOKButton.BackColor = System.Drawing.Color.Transparent;
            this.exOKButton.Caption = "OK";
            this.exOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exOKButton.Location = new System.Drawing.Point(288, 226);
            this.exOKButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton.Name = "exOKButton";
            this.exOKButton.ShowFocus = true;
            this.exOKButton.Size = new System.Drawing.Size(55, 24);
            this.exOKButton.TabIndex = 3;
            this.exOKButton.Click += new System.EventHandler(this.exShareButton1_Click);
            // 
            // exCancelButton1
            // 
            this.exCancelButton1.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton1.Caption = "Cancel";
            this.exCancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCancelButton1.Location = new System.Drawing.Point(350, 226);
            this.exCancelButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton1.Name = "exCancelButton1";
            this.exCancelButton1.ShowFocus = true;
            this.exCancelButton1.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton1.TabIndex = 4;
            this.exCancelButton1.Click += new System.EventHandler(this.exCancelButton1_Click);
            // 
            // exCreateContactButton1
            // 
            this.exCreateContactButton1.BackColor = System.Drawing.Color.Transparent;
            this.exCreateContactButton1.Caption = "Create Contact";
            this.exCreateContactButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exCreateContactButton1.Location = new System.Drawing.Point(11, 226);
            this.exCreateContactButton1.MaximumSize = new System.Drawing.Size(91, 24);
            this.exCreateContactButton1.MinimumSize = new System.Drawing.Size(91, 24);
            this.exCreateContactButton1.Name = "exCreateContactButton1";
            this.exCreateContactButton1.ShowFocus = true;
            this.exCreateContactButton1.Size = new System.Drawing.Size(91, 24);
            this.exCreateContactButton1.TabIndex = 5;
            this.exCreateContactButton1.Click += new System.EventHandler(this.exCreateContactButton1_Click);
            // 
            // ManageMembersDialog
            // 
            this.AcceptButton = this.exOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.exCancelButton1;
            this.ClientSize = new System.Drawing.Size(420, 290);
            this.Name = "ManageMembersDialog";
            this.Text = "Edit Workspace Collaborators";
            this.Title = "Edit Workspace Collaborators";
            this.ContentPane.ResumeLayout(false);
            this.backgroundPanel2.ResumeLayout(false);
            this.membersBoxBorder.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called by the OK handler with the members' elements in their right-hand order; the
        /// dialog closes whether or not it is set.
        /// </summary>
        public EventHandler<AlriTia.Extra.More.Generics.EventArgs<List<IShareWith>>> CallbackMethod;
        private Label label2;
        private ListBox listBox2;
        private Parts.ShareWithListBox exListBox1;
        private AlriTia.Controls.Simple.Buttons.ExLeftArrowButton exLeftArrowButton1;
        private AlriTia.Controls.Simple.Buttons.ExRightArrowButton exRightArrowButton1;
        private Label label4;
        private Label label3;
        private Controls.Simple.Buttons.ExCancelButton exCancelButton1;
        private SimpleControls.Buttons.ExOKButton exOKButton;
        private SimpleControls.BackgroundPanel backgroundPanel2;
        private SimpleControls.BackgroundPanel membersBoxBorder;
        private Label labelContactInfo;
        private Controls.Simple.Buttons.ExCreateContactButton exCreateContactButton1;

        void exCancelButton1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void exShareButton1_Click(object sender, EventArgs e)
        {
            if (CallbackMethod != null)
            {
                CallbackMethod(this, new AlriTia.Extra.More.Generics.EventArgs<List<IShareWith>>(
                    members.ConvertAll<IShareWith>(item => item.Element)));
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        void exListBox1_ItemSelectedEvent(object sender, AlriTia.Extra.More.Generics.EventArgs<IShareWith> e)
        {
            // A null item restores the prompt text; contacts that are also IThinContact get their
            // email appended.
            if (e.Item != null)
            {
                var contact = e.Item;
                var thinContact = contact as IThinContact;
                labelContactInfo.Text = string.Format("Name: {0}", contact.Caption);

                if (thinContact != null)
                    labelContactInfo.Text += string.Format(" Email: {0}", thinContact.Email);
            }

            else
            {
                labelContactInfo.Text = "Select a contact to view more details.";
            }
        }
        
        [Updated("Robin", "20/3/2013")]
        private void listBox2_Click(object sender, EventArgs e)
        {
            // The row comes from the mouse position rather than the selection; -1 means the click
            // missed every row.
            var item = listBox2.IndexFromPoint(listBox2.PointToClient(Control.MousePosition));
            if (item == -1) return;
            if (item >= members.Count) return;

            if (members[item] == null) return;
            
            var contact = members[item].Element;
            // Reuses the left list's selection handler so the details label works the same for
            // both lists.
            exListBox1_ItemSelectedEvent(listBox2, new AlriTia.Extra.More.Generics.EventArgs<IShareWith>(contact));
        }

        private void exCreateContactButton1_Click(object sender, EventArgs e)
        {
            try
            {
                ContactClass createdContact;
                bool others;

                // Focuses the left list before the contact-creation dialog opens.
                exListBox1.Focus();

                if (DialogsAssistant.CreateContactSimple(this.Handle, out others, out createdContact) == DialogResult.OK)
                {
                    long createdContactID = createdContact.ID;

                    // Skips the insert if a member with that ID already exists, so a created
                    // contact is never listed twice.
                    if (!members.Exists(contact => contact.Element.ID == createdContactID))
                    {
                        // add the contact
                        members.Insert(0, new ListBoxElementItemWrapper<IShareWith>(createdContact));
                        // Inserting at 0 but appending a placeholder still keeps the two counts
                        // equal, because every placeholder is drawn from members by index.
                        listBox2.Items.Add(new object());
                    }

                    if (!others)
                    {
                        // remove from LHS
                        ListBoxElementItemWrapper<IShareWith> contactItem = allContacts.Find(item => item.Element.ID == createdContact.ID);
                        if (contactItem != null)
                        {
                            // Takes the new contact's entry out of the left list when the out flag
                            // is false.
                            exListBox1.RemoveItem(contactItem);
                        }
                    }
                }
            }
            catch(Exception Exc)
            {
                Errors.OnError(this, Exc);
            }
        }
    }
}
