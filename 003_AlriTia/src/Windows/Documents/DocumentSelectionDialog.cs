/*
 * Lets the user check documents in an embedded explorer and insert them into the mail being
 * composed, either as links or as attachments. Each change in the checked set rewrites a summary
 * link label that is cut to fit and ends with "(n More)". The OK button, a double-click and the
 * "Select and Close" menu action all end in Done, which gathers the checked main and related
 * documents and hands them to the Outlook gateway. Done falls back from links to attachments,
 * reports anything still failing, and sets DialogResult. The combo box index picks the mode: index
 * 0 gives links and any other index gives attachments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using QuariVia.Outlook;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex.Documents;
using static AlriTia.Controls.Complex.Documents.NavigationTree;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Controls.General.QuickActionsStrip;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia.Properties;
using AlriTia.SimpleControls;
using UIInfrastructure.Extra;
using System.Diagnostics;

namespace AlriTia.Windows.Documents
{
    /// <summary>
    /// Hosts a single explorer control, plus a footer panel holding the summary label, the mode
    /// combo and the OK and Cancel buttons.
    /// </summary>
    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public class DocumentSelectionDialog : Form
    {
        #region Properties and Class Fields

        /// <summary>
        /// Set on the first Load so the Load handler's work runs only once.
        /// </summary>
        private bool _loaded;

        private UIFacade _uiFacade;

        public UIFacade UIFacade
        {
            get { return _uiFacade; }
            private set { _uiFacade = value; }
        }

        /// <summary>
        /// Passes the facade on to the explorer too, so the dialog and its explorer share one
        /// instance.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            _quameLiaExplorer1.SetUIFacade(facade);
        }

        #endregion

        #region Constructors and UI Operations

        public DocumentSelectionDialog()
        {
            InitializeComponent();

            Icon = GraphicAssistant.MakeIcon(Resources.LiveBox_icon, 64, true);
            panel1.Background = Theme.Backgrounds.FooterBackground;
            toolStrip1.Renderer = new QuickActionsRenderer();
            toolStrip1.BackgroundImage = Resources.tag_bkg;

            // The explorer raises BeforeMenuOpen before showing item menus; the handler adds
            // "Select and Close" to them.
            _quameLiaExplorer1.BeforeMenuOpen += QuameLiaExplorer1BeforeMenuOpen;
            labelSelected.Links.Clear();

            // The explorer starts in the view stored in configuration; this overrides the Details
            // view set in InitializeComponent.
            _quameLiaExplorer1.View = Configuration.Instance.DocumentViewState;
            _quameLiaExplorer1.DoubleClickCustomEvent += imperaExplorer1_DoubleClickCustomEvent;

            if (!DesignMode)
                comboBox1.Items.AddRange(new object[] {"Add files as links.", "Add files as attachments"});
            // Index 1 makes attachments the default mode.
            comboBox1.SelectedIndex = 1;
        }

        /// <summary>
        /// Checks the double-clicked item and then runs the OK path, so one double-click selects a
        /// document, adds it and closes the dialog.
        /// </summary>
        void imperaExplorer1_DoubleClickCustomEvent(object sender, EventArgs<ListViewItem> e)
        {
            e.Item.Checked = true;
            buttonOK_Click(sender, null);
        }

        #endregion

        #region UI Operations

        private void DocumentSelectionDialog_Load(object sender, EventArgs e)
        {
            // Guards against running the load logic a second time.
            if (_loaded)
            {
                return;
            }
            _loaded = true;

            // Only writes a debug trace when another instance of this form is already open;
            // loading goes ahead either way.
            if (QuariVia.Assistants.General.IsFormOpened(this))
            {
                Debug.WriteLine(GetType().Name + " already opened", "Load");
            }
        }

        #endregion

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Done runs before Close so DialogResult is already Cancel or OK when the form closes.
            Done();
            Close();
        }

        [Updated("Alex", "18/2/2013", Comment = "added quick-fix failsafe for documents that could not be uploaded.")]
        private void Done()
        {
            // Merges the checked documents from both the main list and the related list into a
            // single list.
            var localList = new List<ThinDocumentClass>();
            if (_quameLiaExplorer1.CheckedItems.Count>0) localList.AddRange(_quameLiaExplorer1.CheckedItems.Values);
            if (_quameLiaExplorer1.CheckedItemsRelated.Count>0) localList.AddRange(_quameLiaExplorer1.CheckedItemsRelated.Values);
            if (localList.Count == 0)
            {
                // With nothing checked the dialog reports Cancel and does not call the gateway.
                DialogResult = DialogResult.Cancel;
            }
            else
            {

                // Collects the documents that still fail after the chosen path, whichever case
                // sets it.
                List<ThinDocumentClass> failedUploads = null;
                switch (comboBox1.SelectedIndex)
                {
                    case 0:
                        {
                            //add as a link.
                            List<ThinDocumentClass> failedLinks;
                            OutlookRequestsGateway.Instance.AddDocumentsToComposedMailAsLinks(localList, out failedLinks);

                            //for all the docs that failed during links, we must handle them seperatly and attach them here.
                            if(failedLinks != null && failedLinks.Count > 0)
                            {
                                // Link failures are retried as attachments, and only failures from
                                // that retry reach the report below.
                                OutlookRequestsGateway.Instance.AddDocumentsToComposedMailAsAttachments(failedLinks, out failedUploads);

                                MessageBox.Show("Some files could not be uploaded, they were added as attachments instead.");
                            }
                            
                            break;
                        }
                    default:
                        {
                            //add as an attachment
                            OutlookRequestsGateway.Instance.AddDocumentsToComposedMailAsAttachments(localList, out failedUploads);
                            break;
                        }
                }

                // For example, two documents that fail with names "a" and null are listed as "a,
                // ---".
                if(failedUploads != null && failedUploads.Count > 0)
                {
                    //if we still have some failures (from links stage or attachments stage), show user a message.
                    var names = new List<string>();
                    foreach (ThinDocumentClass error in failedUploads)
                    {
                        //just in case.
                        if (error != null)
                            names.Add(error.Name ?? "---");
                        else
                            names.Add("---");
                    }

                    string failedString = string.Format("Could not attach these files to the email:\n{0}",
                        string.Join(", ", names.ToArray()));

                    MessageBox.Show(failedString, "Could not attach all files.");
                }

                // OK is reported even when some files failed; the failures are only shown in a
                // message.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Rebuilds the summary label from the checked main documents only; related documents are
        /// not listed here.
        /// </summary>
        private void imperaExplorer1_CheckedChanged(object sender, EventArgs e)
        {
            Dictionary<string, ThinDocumentClass> selected = _quameLiaExplorer1.CheckedItems;
            if (selected.Count == 0)
            {
                labelSelected.Links.Clear();
                labelSelected.Text = "No documents selected.";
                toolTip1.SetToolTip(labelSelected, labelSelected.Text);
            }
            else
            {
                labelSelected.Links.Clear();
                var text = new StringBuilder();
                var tips = new StringBuilder();
                bool firstLink = true;
                foreach (KeyValuePair<string, ThinDocumentClass> item in selected)
                {
                    // A plain name is shown in full. A name that is an absolute URI is shown as
                    // the word "Link", with a clickable link area covering those 4 characters.
                    if (!Uri.IsWellFormedUriString(item.Value.Name, UriKind.Absolute))
                    {
                        text.Append(item.Value.Name);
                        tips.Append(item.Value.Name);
                        tips.Append("; ");
                        firstLink = false;
                    }
                    else
                    {
                        labelSelected.Links.Add(text.Length, 4);
                        text.Append("Link");
                        // In the tooltip, plain names run on one line separated by "; " and each
                        // URI gets its own line; the flag adds a line break before a URI that
                        // follows plain names.
                        if (!firstLink) tips.AppendLine();
                        tips.AppendLine(item.Value.Name);
                        firstLink = true;
                    }
                    text.Append("; ");
                }

                string result = text.ToString();
                toolTip1.SetToolTip(labelSelected, tips.ToString());
                // The width left for the text is the label width minus the width of the "(n More)"
                // suffix, minus a margin of 18. With ModifyString the call writes the ellipsized
                // text back into result and ends it with a null character when it truncates.
                TextRenderer.MeasureText(result, labelSelected.Font,
                                         new Size(
                                             labelSelected.Size.Width -
                                             TextRenderer.MeasureText("({0} More)", labelSelected.Font, labelSelected.Size).Width - 18,
                                             labelSelected.Height), TextFormatFlags.EndEllipsis | TextFormatFlags.ModifyString);

                // pos is the point where the text was cut, or -1 if it fit.
                int pos = result.IndexOf('\0');
                if (pos > 0)
                {
                    result = result.Substring(0, pos);
                    if (labelSelected.Links.Count > 0)
                    {
                        for (int i = 0; i <= labelSelected.Links.Count - 1; i++)
                        {
                            // The ellipsis takes the last 3 characters, so links starting past
                            // pos-3 now point at hidden text. For example, with pos 20 a link at
                            // 18 is removed; i-- keeps the loop from skipping the next link after
                            // RemoveAt.
                            if (labelSelected.Links[i].Start > pos - 3)
                            {
                                labelSelected.Links.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }

                // Counts the pieces between semicolons. For example, 5 checked documents cut to
                // "Alpha; Link; Be..." split into 3 pieces, so remains is 2 and the label gets "(2
                // More)".
                int numberOfDocs = result.Split(';').Length;
                int remains = selected.Count - numberOfDocs;
                if (pos == -1 || remains == 0) labelSelected.Text = result;
                else labelSelected.Text = string.Format("{0}{1}", result, string.Format("({0} More)", remains));
            }
        }


        /// <summary>
        /// Adds "Select and Close" at position 0 of each item's menu, with that item as its
        /// parameter.
        /// </summary>
        void QuameLiaExplorer1BeforeMenuOpen(object sender, EventArgs<Dictionary<ListViewItem, MenuActions>> e)
        {
            if (e.Item == null || e.Item.Count == 0) return;
            foreach (var entry in e.Item)
            {
                var action = SelectAndCloseAction;
                action.Param = entry.Key;
                entry.Value.InsertMenuAction(action, 0);
            }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new action; setting Param in the loop never
        /// overwrites another entry's action.
        /// </summary>
        MenuActionMulti SelectAndCloseAction => new MenuActionMulti("Select and Close", new Bitmap(1,1), null, SelectAndCloseMulti);

        /// <summary>
        /// Expects a list of ListViewItems as sender. Each tagged document is written into
        /// CheckedItems under its unique id, so repeated documents just overwrite their entry, and
        /// then Done runs.
        /// </summary>
        void SelectAndCloseMulti(Object sender, EventArgs e)
        {
            List<object> senderItems = sender as List<object>;
            if (senderItems == null) return;
            foreach (object senderItem in senderItems)
            {
                var item = senderItem as ListViewItem;
                if (item != null)
                {
                    var tag = item.Tag as ThinDocumentClass;
                    if (tag != null)
                    {
                        var docId = DocumentsListControl.GetUniqueDocId(tag);
                        _quameLiaExplorer1.CheckedItems[docId] = tag;
                    }
                }
            }
            // Done sets DialogResult, which ends the dialog when it was shown modally; no explicit
            // Close is called here.
            Done();
        }

        private void imperaExplorer1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Walks the selections of the main and related lists together; the count is their
            // combined size.
            var items = new EnumeratorMulti(_quameLiaExplorer1.SelectedItemsMain, _quameLiaExplorer1.SelectedItemsRelated);
            int numOfSelected = _quameLiaExplorer1.SelectedItemsMain.Count + _quameLiaExplorer1.SelectedItemsRelated.Count;
            // Stops when nothing is selected and the event is not reporting a selection.
            if (numOfSelected == 0 && (e.Item == null || !e.IsSelected))
            {
                return;
            }
            
            var documents = new Dictionary<ThinDocumentClass, ListViewItem>();
            foreach (ListViewItem item in items)
            {
                if (item.Tag == null)
                {
                    continue;
                }
                documents.Add(item.Tag as ThinDocumentClass, item);
            }

            // When the lists report no selection yet, the item from the event is added on its own.
            if (numOfSelected == 0 && e.Item != null && e.Item.Tag!=null)
            {
                documents.Add(e.Item.Tag as ThinDocumentClass, e.Item);
            }
        }

        private void imperaExplorer1_FolderSelectionChanged(object sender, FolderNodeEventArgs e)
        {
            
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Designer

        private BackgroundPanel panel1;
        private Label label1;
        private Button buttonCancel;
        private ComboBox comboBox1;
        private Label label2;
        private Button buttonOK;
        private LinkLabel labelSelected;
        private LiveDoxExplorer _quameLiaExplorer1;
        private ToolStrip toolStrip1;
        private ToolTip toolTip1;

        /// <summary>
        /// Holds toolTip1, so disposing components also disposes the tooltip.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added with the explorer first, so the toolbar and footer panel dock first
        /// and the explorer fills the space left between them. The Cancel button is the form's
        /// CancelButton, so Escape closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentSelectionDialog));
            this.toolStrip1 = new ToolStrip();
            this.buttonCancel = new Button();
            this._quameLiaExplorer1 = new LiveDoxExplorer();
            this.panel1 = new BackgroundPanel();
            this.labelSelected = new LinkLabel();
            this.buttonOK = new Button();
            this.comboBox1 = new ComboBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new Size(667, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(580, 49);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // _quameLiaExplorer1
            // 
            this._quameLiaExplorer1.CanShowFolderStrip = false;
            this._quameLiaExplorer1.Dock = DockStyle.Fill;
            this._quameLiaExplorer1.DoubleClickOpensItem = false;
            this._quameLiaExplorer1.GenerateMenu = null;
            this._quameLiaExplorer1.LoadComputerDirectories = true;
            this._quameLiaExplorer1.Location = new Point(0, 25);
            this._quameLiaExplorer1.MultiSelect = true;
            this._quameLiaExplorer1.Name = "_quameLiaExplorer1";
            this._quameLiaExplorer1.ShowActionItemCategories = false;
            this._quameLiaExplorer1.Size = new Size(667, 333);
            this._quameLiaExplorer1.TabIndex = 1;
            this._quameLiaExplorer1.View = View.Details;
            this._quameLiaExplorer1.ItemMainSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.imperaExplorer1_ItemSelectionChanged);
            this._quameLiaExplorer1.ItemRelatedSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.imperaExplorer1_ItemSelectionChanged);
            this._quameLiaExplorer1.CheckedChanged += new EventHandler(this.imperaExplorer1_CheckedChanged);
            this._quameLiaExplorer1.FolderSelectionChanged += new EventHandler<FolderNodeEventArgs>(this.imperaExplorer1_FolderSelectionChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.labelSelected);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 358);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(667, 84);
            this.panel1.TabIndex = 0;
            // 
            // labelSelected
            // 
            this.labelSelected.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSelected.AutoEllipsis = true;
            this.labelSelected.Location = new Point(200, 2);
            this.labelSelected.Name = "labelSelected";
            this.labelSelected.Size = new Size(455, 17);
            this.labelSelected.TabIndex = 5;
            this.labelSelected.TabStop = true;
            this.labelSelected.Text = "No documents selected.";
            this.labelSelected.UseCompatibleTextRendering = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(499, 49);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(200, 22);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(455, 21);
            this.comboBox1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(34, 25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Insert as :";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(34, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(112, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Selected Documents :";
            // 
            // DocumentSelectionDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(667, 442);
            this.Controls.Add(this._quameLiaExplorer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(573, 355);
            this.Name = "DocumentSelectionDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add Documents";
            this.Load += new EventHandler(this.DocumentSelectionDialog_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
