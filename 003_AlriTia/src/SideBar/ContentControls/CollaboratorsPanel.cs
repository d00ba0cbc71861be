/*
 * Sidebar panel that shows the contacts tied to a data provider's current element in a
 * ContactsSlide, under a title and a Choose link. Loading happens in two steps: LoadDataProvider
 * stores the provider and hands collaborators, communicated-with contacts and version users to the
 * slide, then LoadUI moves to the UI thread and sets the title, link visibility and colors. Choose
 * opens ManageMembersDialog, whose callback writes the new collaborator list to the element and
 * reloads through the facade's SideBar, or through this panel if there is none. SetUIFacade and
 * LoadDataProvider must run before user input, since the handlers read both.
 */
#region . Using .

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Drivers;
using static AlriTia.Data.Menus.ContactMenu;
using AlriTia.Proxies;
using AlriTia.SideBar.ContentSidebar;
using AlriTia.Windows;
using Generics = AlriTia.Extra.More.Generics;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

#endregion
 
#region . Code .



namespace AlriTia.SideBar.ContentControls
{
    [AlriTia.Auxilliary.UsingUIFacade(true)]
    [AlriTia.Auxilliary.UIFacadeAssigned(true)]
    [System.ComponentModel.ToolboxItem(false)]
    public class CollaboratorsPanel : UserControl, IUseUIFacade
    {
        /// <summary>
        /// Being a const false, it keeps every Debug.WriteLineIf step trace below silent; turning
        /// the traces on takes a rebuild.
        /// </summary>
        private const bool SideBarDebugging = false;

        private Label labelContactsSlideTitle;
        private LinkLabel linkChooseCollaborators;
        private ContactsSlide contactsSlide1;
        private UIFacade uiFacade;
        private IQuameLiaCoreDataProvider dataProvider;
        private System.ComponentModel.IContainer components = null;

        public CollaboratorsPanel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelContactsSlideTitle = new Label();
            linkChooseCollaborators = new LinkLabel();
            contactsSlide1 = new ContactsSlide();
            this.SuspendLayout();
            // 
            // labelContactsSlideTitle
            // 
            labelContactsSlideTitle.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelContactsSlideTitle.ForeColor = Color.FromArgb(224, 224, 224);
            labelContactsSlideTitle.BackColor = Color.Transparent;
            labelContactsSlideTitle.Location = new Point(4, 1);
            labelContactsSlideTitle.Name = "labelContactsSlideTitle";
            labelContactsSlideTitle.Size = new Size(150, 16);
            labelContactsSlideTitle.TabIndex = 8;
            labelContactsSlideTitle.Text = "Collaborators";
            // 
            // linkChooseCollaborators
            // 
            linkChooseCollaborators.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkChooseCollaborators.AutoSize = true;
            linkChooseCollaborators.BackColor = Color.Transparent;
            linkChooseCollaborators.Font = new Font("Tahoma", 7F);
            linkChooseCollaborators.LinkColor = Color.FromArgb(25, 93, 186);
            linkChooseCollaborators.Location = new Point(182, 2);
            linkChooseCollaborators.Name = "linkChooseCollaborators";
            linkChooseCollaborators.Size = new Size(39, 12);
            linkChooseCollaborators.TabIndex = 7;
            linkChooseCollaborators.TabStop = true;
            linkChooseCollaborators.Text = "Choose";
            linkChooseCollaborators.TextAlign = ContentAlignment.TopRight;
            linkChooseCollaborators.LinkClicked += new LinkLabelLinkClickedEventHandler(linkChooseCollaborators_LinkClicked);
            // 
            // contactsSlide1
            // 
            contactsSlide1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            contactsSlide1.BackColor = Color.Transparent;
            contactsSlide1.Location = new Point(0, 16);
            contactsSlide1.Name = "contactsSlide1";
            contactsSlide1.Size = new Size(238, 59);
            contactsSlide1.TabIndex = 6;
            contactsSlide1.ContactClicked += new EventHandler<Generics.EventArgs<ContactClass, MouseButtons>>(contactsSlide1_ContactClicked);
            contactsSlide1.ContactDoubleClicked += new EventHandler<Generics.EventArgs<ContactClass, MouseButtons>>(contactsSlide1_ContactDoubleClicked);
            contactsSlide1.CollaboratorClicked += new EventHandler<Generics.EventArgs<ContactClass, MouseButtons>>(contactsSlide1_CollaboratorClicked);
            contactsSlide1.CollaboratorDoubleClicked += new EventHandler<Generics.EventArgs<ContactClass, MouseButtons>>(contactsSlide1_CollaboratorDoubleClicked);
            contactsSlide1.ChooseCollaborators += new MouseEventHandler(OnContactsSlide1ChooseCollaborators);
            // 
            // CollaboratorsPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(labelContactsSlideTitle);
            this.Controls.Add(linkChooseCollaborators);
            this.Controls.Add(contactsSlide1);
            this.Name = "CollaboratorsPanel";
            this.Size = new Size(238, 75);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The setter is private, so SetUIFacade is the only way to assign the facade from outside.
        /// </summary>
        public UIFacade UIFacade
        {
            get { return uiFacade; }
            private set { uiFacade = value; }
        }

        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
        }

        [Obsolete]
        public void LoadElement(BaseContentClass element)
        {
        }

        private IQuameLiaCoreDataProvider DataProvider
        {
            get { return dataProvider; }
            set { dataProvider = value; }
        }

        /// <summary>
        /// Only stores the provider and loads the slide's data; titles, link and colors change only
        /// when LoadUI or UpdateContactsSlide_UI runs afterwards.
        /// </summary>
        public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider)
        {
            Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 1/2");
            DataProvider = dataProvider;
            UpdateContactsSlide_Background();
            Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 2/2");
        }

        /// <summary>
        /// Second loading step; it marshals itself to the UI thread, so it can be called from any
        /// thread.
        /// </summary>
        public void LoadUI()
        {
            UpdateContactsSlide_UI();
        }

        /// <summary>
        /// Callback from the dialog opened by ChooseCollaborators. With a current element, the list
        /// is written to it and, if a SideBar exists, the whole sidebar reloads and the method
        /// returns. Otherwise, and also when there is no element, in which case the list is not
        /// applied, the panel reloads itself.
        /// </summary>
        private void OnCollaboratorsChanged(object sender, Generics.EventArgs<List<IShareWith>> e)
        {
            if (!DataProvider.ElementIsNull)
            {
                DataProvider.CurrentElementModifyCollaborators(e.Item);
                if (this.UIFacade.SideBar != null)
                {
                    this.UIFacade.SideBar.LoadDataproviderUi(DataProvider, true);
                    return;
                }
            }
            // Reloads the panel's data and then its UI, in that order, so the labels reflect the
            // freshly loaded element.
            LoadDataProvider(DataProvider);
            UpdateContactsSlide_UI();
        }

        /// <summary>
        /// The link and the slide's own ChooseCollaborators event both lead to the same dialog.
        /// </summary>
        private void linkChooseCollaborators_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChooseCollaborators();
        }

        private void OnContactsSlide1ChooseCollaborators(object sender, MouseEventArgs e)
        {
            ChooseCollaborators();
        }

        /// <summary>
        /// Left click adds the contact as a collaborator and refreshes; right click opens the
        /// contact context menu at the cursor; other buttons are ignored. Any exception is passed
        /// to Errors.OnError rather than escaping the event.
        /// </summary>
        [QuariVia.Extentions.Updated("Dana", "21/8/2012")]
        private void contactsSlide1_ContactClicked(object sender, Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            try
            {
                if (e.Value2 == MouseButtons.Left)
                {
                    // Left clicks add nothing when there is no current element, or when it is
                    // an e-mail (SystemObjects.EMails) with ShadowOf exactly 0.
                    if (DataProvider.CurrentElement == null || DataProvider.CurrentElement.ObjectID == (long)SystemObjects.EMails && DataProvider.CurrentElement.ShadowOf == 0L)
                        return;

                    // A current element that is not a BaseContentClass is only logged; no
                    // collaborator is added and nothing is refreshed.
                    BaseContentClass element = DataProvider.CurrentElement as BaseContentClass;
                    if (element != null)
                    {
                        Debug.WriteLine(string.Concat(new object[] { "QuameLia UI: DataProvider element is BaseContentClass. ID = ", DataProvider.CurrentElement.ID, " ObjectID = ", DataProvider.CurrentElement.ObjectID }));
                        DataProvider.AddCollaborator(e.Value);
                        // Same refresh choice as OnCollaboratorsChanged: the SideBar reloads
                        // everything when present, otherwise this panel reloads itself.
                        if (this.UIFacade.SideBar != null)
                        {
                            this.UIFacade.SideBar.LoadDataproviderUi(DataProvider, true);
                        }
                        else
                        {
                            LoadDataProvider(DataProvider);
                            UpdateContactsSlide_UI();
                        }
                    }
                    else
                    {
                        Debug.WriteLine(string.Concat(new object[] { "QuameLia UI: Cannot cast DataProvider element to BaseContentClass. ID = ", DataProvider.CurrentElement.ID, " ObjectID = ", DataProvider.CurrentElement.ObjectID }));
                    }
                    return;
                }
                if (e.Value2 == MouseButtons.Right)
                {
                    SideBarMenu menu = new SideBarMenu(e.Value, this.UIFacade);
                    ContextMenusManager.OpenMenu(Control.MousePosition, menu, "CollaboratorsPanel");
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Clicking an existing collaborator never changes the list: left clicks return at once,
        /// right clicks open the same SideBarMenu as for contacts.
        /// </summary>
        private void contactsSlide1_CollaboratorClicked(object sender, Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            try
            {
                if (e.Value2 == MouseButtons.Left)
                    return;

                if (e.Value2 == MouseButtons.Right)
                {
                    SideBarMenu menu = new SideBarMenu(e.Value, this.UIFacade);
                    ContextMenusManager.OpenMenu(Control.MousePosition, menu, "CollaboratorsPanel");
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Both double-click handlers open the contact page by the contact's ID, whether it was
        /// shown as a contact or as a collaborator.
        /// </summary>
        private void contactsSlide1_ContactDoubleClicked(object sender, Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            LocalDriversEngine.Instance.OpenContactPage(e.Value.ID);
        }

        private void contactsSlide1_CollaboratorDoubleClicked(object sender, Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            LocalDriversEngine.Instance.OpenContactPage(e.Value.ID);
        }

        /// <summary>
        /// Forwarding accessors attach and detach handlers directly on the inner slide's event; the
        /// panel keeps no handler list of its own.
        /// </summary>
        public event EventHandler<ContactsSlide.DragToContactEventArgs> ContactDragDrop
        {
            add { contactsSlide1.ContactDragDrop += value; }
            remove { contactsSlide1.ContactDragDrop -= value; }
        }

        public event EventHandler<ContactsSlide.DragToContactEventArgs> CollaboratorDragAndDrop
        {
            add { contactsSlide1.CollaboratorDragAndDrop += value; }
            remove { contactsSlide1.CollaboratorDragAndDrop -= value; }
        }

        /// <summary>
        /// Builds and shows the member dialog pre-filled from the provider. The selection is not
        /// read here; it comes back later through CallbackMethod to OnCollaboratorsChanged.
        /// </summary>
        private void ChooseCollaborators()
        {
            ManageMembersDialog dialog = new ManageMembersDialog()
            {
                CallbackMethod = new EventHandler<Generics.EventArgs<List<IShareWith>>>(OnCollaboratorsChanged),
                StartPosition = FormStartPosition.CenterScreen,
                Title = "Choose Collaborators",
                Description = "Select contacts to collaborate this content with."
            };
            // The choice list holds every contact except the user; current collaborators are added
            // as members only when ElementHasCollaborators is true.
            List<IShareWith> allContacts = new List<IShareWith>();
            allContacts.AddRange(DataProvider.GetAllContactsAsIShareWithExcludeUser());
            dialog.PopulateAllContactsList(allContacts);
            if (DataProvider.ElementHasCollaborators)
            {
                // ConvertAll passes each ContactClass on unchanged, only typed as IShareWith to
                // match PopulateMembersList.
                dialog.PopulateMembersList(DataProvider.GetElementCollaborators.ConvertAll<IShareWith>(contact => contact));
            }
            dialog.Show(new DialogsAssistant.DialogParent(this.Handle));
        }

        /// <summary>
        /// Gathers the slide's data for the current element. With no element the slide gets two
        /// empty lists and a null usingThisVersion; otherwise it gets both lists from the provider
        /// and the version users from Explore for the element's ID.
        /// </summary>
        [QuariVia.Extentions.Updated("Dana", "14/2/2013", Comment = "contactsCanBecomeCollaborators is now always false. Also dragAndDrop change to false.")]
        private void UpdateContactsSlide_Background()
        {
            try
            {
                List<ContactClass> communicatedWith = null;
                List<ContactClass> collaborators;
                List<long> usingThisVersion = null;
                if (DataProvider.CurrentElement == null)
                {
                    communicatedWith = new List<ContactClass>();
                    collaborators = new List<ContactClass>();
                }
                else
                {
                    communicatedWith = DataProvider.GetElementCommunicatedWith;
                    collaborators = DataProvider.GetElementCollaborators;
                    usingThisVersion = QuariVia.Assistants.Explore.Instance.WhoIsUsingThisVersion(DataProvider.CurrentElement.ID);
                }
                // The last four flags are fixed at false for every element, whichever branch above
                // ran.
                contactsSlide1.LoadContacts_Background(collaborators, communicatedWith, usingThisVersion, false, false, false, false);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// When called off the UI thread it re-runs itself through Invoke, which waits until the UI
        /// thread has finished, and returns. On the UI thread it reloads the slide and sets title,
        /// link and colors, and errors go to Errors.OnError.
        /// </summary>
        [QuariVia.Extentions.Updated("Dana", "3/2/2013")]
        private void UpdateContactsSlide_UI()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker invoker = new MethodInvoker(UpdateContactsSlide_UI);
                this.Invoke(invoker);
            }
            else
            {
                Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 1/5");
                try
                {
                    Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 2/5");
                    // The element counts as collaborative unless there is no current element, or it
                    // is an e-mail and ShadowOf is zero or less. In that case the title reads "Recipients" and the Choose
                    // link is hidden.
                    bool isCollaborative = DataProvider.CurrentElement != null && (DataProvider.CurrentElement.ObjectID != (long)SystemObjects.EMails || DataProvider.CurrentElement.ShadowOf > 0L);
                    // The slide gets true only for documents.
                    contactsSlide1.LoadContacts_UI(DataProvider.CurrentElement != null && DataProvider.CurrentElement.ObjectID == (long)SystemObjects.Documents);
                    Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 3/5");
                    if (isCollaborative)
                    {
                        labelContactsSlideTitle.Text = "Collaborators";
                        linkChooseCollaborators.Visible = true;
                        // Protection shows only for a collaborative element that is a base
                        // document flagged ProtectedDocument: theme colors and the "Collaborators
                        // (Protected)" title replace the plain title set just above.
                        if (DataProvider.ElementAsBaseDocumentClass != null && DataProvider.ElementAsBaseDocumentClass.ProtectedDocument)
                        {
                            this.BackColor = AlriTia.Extra.MoreQuameLia.Theme.Colors.ProtectedItemCollaboratorsBackground;
                            labelContactsSlideTitle.ForeColor = AlriTia.Extra.MoreQuameLia.Theme.Colors.Contours;
                            labelContactsSlideTitle.Text = "Collaborators (Protected)";
                        }
                        else
                        {
                            // Both non-protected branches reset the background and title color, so
                            // a protected look left from an earlier element does not carry over.
                            this.BackColor = Color.White;
                            labelContactsSlideTitle.ForeColor = Color.FromArgb(224, 224, 224);
                        }
                    }
                    else
                    {
                        this.BackColor = Color.White;
                        labelContactsSlideTitle.ForeColor = Color.FromArgb(224, 224, 224);
                        labelContactsSlideTitle.Text = "Recipients";
                        linkChooseCollaborators.Visible = false;
                    }
                    // Asks the slide to repaint its inner controls after the header changes above.
                    contactsSlide1.InvalidateInnerControls();
                    Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 4/5");
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }
                Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document CollaborationPanel LoadElement 5/5 return");
            }
        }

        /// <summary>
        /// Updates only the colors and title after a protection change, not the slide's contacts or
        /// the Choose link. When called off the UI thread it invokes the full
        /// UpdateContactsSlide_UI instead of itself.
        /// </summary>
        [QuariVia.Extentions.Updated("Dana", "4/2/2013")]
        public void ProtectionUpdated()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker invoker = new MethodInvoker(UpdateContactsSlide_UI);
                this.Invoke(invoker);
            }
            else
            {
                // Unlike UpdateContactsSlide_UI, this reads CurrentElement with no null test, so a
                // current element must exist; an e-mail with ShadowOf 0 gives "Recipients:",
                // anything else unprotected gives "Collaborators".
                bool isCollaborative = DataProvider.CurrentElement.ObjectID != (long)SystemObjects.EMails || DataProvider.CurrentElement.ShadowOf > 0L;
                if (isCollaborative && DataProvider.ElementAsBaseDocumentClass != null && DataProvider.ElementAsBaseDocumentClass.ProtectedDocument)
                {
                    this.BackColor = AlriTia.Extra.MoreQuameLia.Theme.Colors.ProtectedItemCollaboratorsBackground;
                    labelContactsSlideTitle.ForeColor = AlriTia.Extra.MoreQuameLia.Theme.Colors.Contours;
                    labelContactsSlideTitle.Text = "Collaborators (Protected)";
                }
                else
                {
                    this.BackColor = Color.White;
                    labelContactsSlideTitle.ForeColor = Color.FromArgb(224, 224, 224);
                    labelContactsSlideTitle.Text = isCollaborative ? "Collaborators" : "Recipients:";
                }
                contactsSlide1.InvalidateInnerControls();
            }
        }
    }
}




#endregion
