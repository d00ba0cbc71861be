/*
 * Builds the windows used to manage tags, workspaces and categories, and defines the buffer,
 * format and builder types those windows edit and display. The ManageTags… methods create a
 * ManageTagsDialog, give it the facade's UIFacade, set its mode and mode object, and load its
 * items. They return the dialog without showing it, as CreateTagDialog does for its workspace
 * dialog; ModifyWorkspaceDialog shows its window itself. Edits are held in buffer types
 * (CategoryBuffer, ContactBuffer, TagBuffer, TagProxy, SuggestedTagBuffer) that copy or wrap a
 * stored item and collect change and delete flags. Those buffers write to storage in
 * CommitChanges, while some Hide and Remove calls act at once. The nested format and builder
 * singletons turn the buffers into NiceTree items with caption text, 20-pixel rows and icons from
 * UIProxyIconsLibrary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Data.Classes;

using AlriTia.Auxilliary;
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Controls.Tagging.Categories;
using AlriTia.Controls.Tagging.Manage;
using AlriTia.Extra;
using static AlriTia.Extra.More;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia.Proxies;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows.Manage;
using AlriTia.Windows.Parts;
using AlriTia.Windows.Tagging;


namespace AlriTia.Windows
{
    /// <summary>
    /// Entry point for the management windows. Each method builds a new window or control and
    /// passes it the UIFacade this instance holds at that moment, so replacing the facade affects
    /// only windows built afterwards.
    /// </summary>
    [UIFacadeAssigned(true)]
    [UsingUIFacade(false)]
    public class ManageFacade : IUseUIFacade
    {
        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// Replaces the facade handed to windows created from now on; nothing already created is
        /// touched here.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        /// <summary>
        /// One static flag shared by every facade instance. ManageTagsAndWorkspaces(IData) and
        /// ManageBusinessTagsAndWorkspaces(IData) set it true, and the Closed handler they attach
        /// sets it false. With two such dialogs open, closing either one turns it false.
        /// </summary>
        public static bool ManageTagsDialogActive { get; set; }

        /// <summary>
        /// Only code in this assembly can create a facade; the facade is supplied here rather than
        /// through SetUIFacade.
        /// </summary>
        internal ManageFacade(UIFacade uiFacade)
        {
            UIFacade = uiFacade;
        }

        #region ManageTags

        /// <summary>
        /// Builds a Tags-mode dialog whose mode object excludes workspaces. Unlike the combined
        /// variants, it leaves ManageTagsDialogActive untouched and attaches no Closed handler.
        /// </summary>
        public ManageTagsDialog ManageTags()
        {
            ManageTagsDialog dialog = new ManageTagsDialog();
            dialog.SetUIFacade(UIFacade);
            dialog.Mode = TagType.Tags;
            // The mode object is created here with IncludeWorkspaces off and handed to
            // LoadDataHandler before LoadItems runs, so loading uses that setting.
            // typeof(TagProxy) is passed as the item type.
            dialog.LoadDataHandler(typeof(TagProxy), new ManageTagsDialog.TagManageMode(dialog) {IncludeWorkspaces = false});
            dialog.LoadItems();

            // The dialog is returned unshown; the caller decides how to show it.
            return dialog;
        }

        /// <summary>
        /// Builds a Workspaces-mode dialog. Unlike ManageTags, it reuses the mode object the dialog
        /// already owns instead of creating one.
        /// </summary>
        public ManageTagsDialog ManageWorkspaces()
        {
            var returnValue = new ManageTagsDialog();
            returnValue.SetUIFacade(UIFacade);
            // After Mode is set, the dialog's own ManageMode is cast to TagManageMode (the cast
            // throws if it is some other type) and tags are turned off, before that same object
            // goes to LoadDataHandler and items load.
            returnValue.Mode = TagType.Workspaces;
            ((ManageTagsDialog.TagManageMode)returnValue.ManageMode).IncludeTags = false;

            returnValue.LoadDataHandler(typeof (TagProxy), returnValue.ManageMode);
            returnValue.LoadItems();

            return returnValue;
        }

        public ManageTagsDialog ManageTagsAndWorkspaces()
        {
            // Passes a null element, so no particular item is requested for focus.
            return ManageTagsAndWorkspaces(null);
        }

        /// <summary>
        /// Opens the combined Tags-mode dialog and asks it to focus element. FocusOnElement runs
        /// only after LoadItems, when the list has been filled. The active flag is raised before
        /// construction and lowered by the Closed handler attached at the end.
        /// </summary>
        public ManageTagsDialog ManageTagsAndWorkspaces(IData element)
        {
            ManageTagsDialogActive = true;
            var returnValue = new ManageTagsDialog();
            returnValue.SetUIFacade(UIFacade);
            
            returnValue.Mode = TagType.Tags;
            returnValue.LoadDataHandler(typeof(TagProxy), returnValue.ManageMode);
            returnValue.LoadItems();
            returnValue.FocusOnElement(element);
            returnValue.Closed += OnManageTagsAndWorkspaces_Closed;
            return returnValue;
        }

        /// <summary>
        /// Follows the same steps as ManageTagsAndWorkspaces(IData) but sets Mode to Business. It
        /// therefore shares the static active flag and its reset on close.
        /// </summary>
        public ManageTagsDialog ManageBusinessTagsAndWorkspaces(IData element)
        {
            ManageTagsDialogActive = true;
            var returnValue = new ManageTagsDialog();
            returnValue.SetUIFacade(UIFacade);
            
            returnValue.Mode = TagType.Business;
            returnValue.LoadDataHandler(typeof(TagProxy), returnValue.ManageMode);
            returnValue.LoadItems();
            returnValue.FocusOnElement(element);
            returnValue.Closed += OnManageTagsAndWorkspaces_Closed;
            return returnValue;
        }

        /// <summary>
        /// The same dialog, kept above other windows when topMost and shown in the task bar when
        /// showInTaskBar.
        /// </summary>
        public ManageTagsDialog ManageBusinessTagsAndWorkspaces(IData element, bool topMost, bool showInTaskBar)
        {
            // Delegating to the one-argument overload keeps its flag handling and Closed handler.
            // TopMost and ShowInTaskbar are applied afterwards, before the caller shows the
            // window.
            var returnValue = ManageBusinessTagsAndWorkspaces(element);
            returnValue.TopMost = topMost;
            returnValue.ShowInTaskbar = showInTaskBar;
            return returnValue;
        }

        /// <summary>
        /// Attached to every dialog that raised ManageTagsDialogActive. It clears the flag without
        /// checking whether another such dialog is still open.
        /// </summary>
        private void OnManageTagsAndWorkspaces_Closed(object sender, EventArgs e)
        {
            ManageTagsDialogActive = false;
        }

        /// <summary>
        /// Returns exactly what ManageTagsAndWorkspaces() returns: a Tags-mode dialog with a null
        /// element, which also raises ManageTagsDialogActive.
        /// </summary>
        public ManageTagsDialog ManageWorkspacesAndContacts()
        {
            return ManageTagsAndWorkspaces();
        }

        #endregion

        #region QuickAdd

        /// <summary>
        /// Builds a Create Workspace dialog prefilled with name and category and reports the
        /// outcome through callbackMethod when it closes. The handler invokes callbackMethod
        /// without a null check, so a callback is required.
        /// </summary>
        public CreateWorkspaceDialog CreateTagDialog(string name, CategoryClass category, EventHandler<CreateDataItemEventArgs<ITag>> callbackMethod)
        {
            var returnValue = new CreateWorkspaceDialog {Title = "Create Workspace"};
            returnValue.SetUIFacade(UIFacade);
            // Runs on each close. A sender that is not a CreateWorkspaceDialog, or any result
            // other than OK, reports Cancel with no item. OK reports the item returned by
            // GetItemResult.
            returnValue.Closed += (sender, e) =>
            {
                var accept = sender as CreateWorkspaceDialog;
                if (accept == null || accept.DialogResult != DialogResult.OK)
                    callbackMethod(sender, new CreateDataItemEventArgs<ITag> { DialogResult = DialogResult.Cancel });
                else if (accept.DialogResult == DialogResult.OK)
                {
                    callbackMethod(sender,
                                   new CreateDataItemEventArgs<ITag>
                                   {
                                       CreatedItem = accept.GetItemResult(),
                                       DialogResult = DialogResult.OK
                                   });

                }
            };
            // Loads no existing workspace first, then the name, then the category; the true flag
            // is passed to LoadCategory as it stands.
            returnValue.LoadWorkspace(null);
            returnValue.LoadName(name);
            returnValue.LoadCategory(category, true);
            return returnValue;
        }

        #endregion

        #region properties

        /// <summary>
        /// Shows a properties window for an existing TagClass and saves it on OK. The window is
        /// modal when asDialog is true and modeless otherwise. Either way it is parented to the
        /// window behind parentHandle through a DialogParent wrapper. callbackMethod is optional.
        /// </summary>
        public void ModifyWorkspaceDialog(IntPtr parentHandle, bool asDialog, TagClass tag,
                                                  EventHandler<DialogsAssistant.DialogResultEventArgs> callbackMethod = null)
        {
            // The control needs 280 by 389. The window adds 14 by 73 around it, giving 294 by 462,
            // which serves as both the start size and the minimum size.
            var size = new Size(280, 389);
            var propertiesControl = new TagSimplePropertiesControl();
            propertiesControl.SetUIFacade(UIFacade);
            // The control is loaded from a TagBuffer built from tag. The tag itself is written
            // only in the Closed handler below.
            var buffer = new TagBuffer(tag);
            propertiesControl.LoadTag(buffer);
            propertiesControl.MinimumSize = size;

            var window = DialogsAssistant.GetWindow<DialogWithButtonsBase>(DialogsAssistant.PutOnBackground(propertiesControl,Extra.MoreQuameLia.Theme.Backgrounds.ContourBackground),
                                                             FormStartPosition.CenterScreen, Size.Add(size, new Size(14, 73)));
            window.MinimumSize = Size.Add(size, new Size(14, 73));
            propertiesControl.Dock = DockStyle.Fill;
            window.Title = "Workspace Properties";
            // On OK, a snapshot is taken with the category field not loaded and applied through a
            // new TagProxy around tag. The proxy's setters write into the TagClass it wraps, so
            // tag.CommitChanges then stores the edits. The callback, if given, receives whatever
            // result the window closed with.
            window.Closed += (sender, e) =>
                       {
                           if (window.DialogResult == DialogResult.OK)
                           {
                               new TagProxy(tag).UpdateFromSnapShot(TagSimplePropertiesControl.SnapShot.TakeSnapShot(propertiesControl,false));

                               tag.CommitChanges();
                           }

                           if (callbackMethod != null)
                               callbackMethod(sender, new DialogsAssistant.DialogResultEventArgs { DialogResult = window.DialogResult });
                       };
            window.ShowInTaskbar = true;
            window.ButtonOK.Caption = "OK";
            window.ButtonCancel.Caption = "Cancel";
            if (asDialog)
                window.ShowDialog(new DialogsAssistant.DialogParent(parentHandle));
            else
                window.Show(new DialogsAssistant.DialogParent(parentHandle));
        }

        #endregion



        #region Categories

        #region Formats

        /// <summary>
        /// Tree format for plain CategoryClass items: caption as text, category ID as the unique
        /// key, no custom painter and fixed 20-pixel rows. The private constructor plus the lazily
        /// filled Instance keep one shared object, created on first access.
        /// </summary>
        public class CategoryNiceFormat : INiceTreeItemFormat<CategoryClass>
        {
            #region INiceTreeItemFormat<CategoryClass> Members

            public bool IsJIT
            {
                get { return false; }
            }

            #endregion

            #region Singleton

            private static ManageFacade.CategoryNiceFormat instance;
            public static CategoryNiceFormat Instance
            {
                get { if (instance == null) instance = new CategoryNiceFormat(); return instance; }
            }

            private CategoryNiceFormat()
            {
            }

            #endregion

            #region INiceTreeItemFormat<CategoryClass> Members

            public string GetText(CategoryClass tag)
            {
                return tag.Caption;
            }

            #endregion

            #region INiceTreeItemFormat<CategoryClass> Members

            public long UniqueID(CategoryClass item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<CategoryClass> Members

            public PaintEventHandler GetPaintHandler(CategoryClass item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<CategoryClass> Members


            public int GetHeight(CategoryClass Item)
            {
                return 20;
            }

            #endregion
        }

        /// <summary>
        /// Event data holding one ITag, which can be replaced after construction through the Tag
        /// setter.
        /// </summary>
        public class TagEventArgs : EventArgs
        {
            private ITag tag;

            public ITag Tag
            {
                get { return tag; }
                set { tag = value; }
            }

            public TagEventArgs(ITag tag)
            {
                Tag = tag;
            }
        }
        #endregion

        #region NiceTreeFormat
        /// <summary>
        /// Format for CategoryBuffer rows. It is the only format in this facade whose IsJIT returns
        /// true; otherwise it matches CategoryNiceFormat. The key is the buffer's ID, which stays 0
        /// for a buffer made by the temporaryID constructor until it is committed.
        /// </summary>
        internal class CategoryBufferFormat : INiceTreeItemFormat<CategoryBuffer>
        {
            #region INiceTreeItemFormat<CategoryBuffer> Members

            public bool IsJIT
            {
                get { return true; }
            }

            #endregion

            #region Singleton

            public string GetText(CategoryBuffer tag)
            {
                return tag.Caption;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public long UniqueID(CategoryBuffer item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public PaintEventHandler GetPaintHandler(CategoryBuffer item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members


            public int GetHeight(CategoryBuffer Item)
            {
                return 20;
            }

            #endregion

            /// <summary>
            /// A single shared instance is created on first access to Instance.
            /// </summary>
            private CategoryBufferFormat()
            {
            } //prevent somebody else calling new.

            private static CategoryBufferFormat instance;
            public static CategoryBufferFormat Instance
            {
                get { if (instance == null) instance = new CategoryBufferFormat(); return instance; }
            }
        }

        #endregion

        #region CustomNiceItemBuilder


        
        /// <summary>
        /// Builds check-group tree items for CategoryBuffer using the shared CategoryBufferFormat.
        /// The protected constructor and lazy Instance keep one shared builder, and BuildCategory
        /// is a static route to its Build method.
        /// </summary>
        internal class CategoryBufferNiceItemBuilder : NiceItemExternalBuilder<CategoryBuffer, NiceItemCheckGroup>
        {
            private static ManageFacade.CategoryBufferNiceItemBuilder instance;
            protected CategoryBufferNiceItemBuilder()
                : base(CategoryBufferFormat.Instance)
            {
            } //prevent somebody else calling new.


            public static CategoryBufferNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new CategoryBufferNiceItemBuilder(); return instance; }
            }

            public static void BuildCategory(CategoryBuffer item, NiceItemCheckGroup toBuild)
            {
                Instance.Build(item, toBuild);
            }

            public override void BuildItem(CategoryBuffer item, NiceItemCheckGroup toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
                // An icon is set only when IconID is above 0, so a buffer with IconID 0 keeps
                // whatever base.BuildItem produced. The tag and contact builders always query the
                // icon library instead.
                if (item.IconID > 0)
                    toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
            }
        }
        #endregion

        #region CustomDataClasses

        /// <summary>
        /// Editable copy of a category. Caption, description, the two category flags, a delete
        /// request and the caption baseline are held here. CommitChanges either removes the
        /// category or writes the fields to OriginalCategory, creating one for a new buffer still
        /// at ID 0. Reset and UndoChanges copy the stored values back and commit them.
        /// </summary>
        public class CategoryBuffer : CategoryClass
        {
            /// <summary>
            /// Backing field for the Description override. Only Reset and UpdateFromSnapShot assign
            /// it, so a newly constructed buffer reports null.
            /// </summary>
            private string description;
            private bool _DeleteRequested;
            private bool _IsNew;
            private bool _PendingChange;
            private CategoryClass _OriginalCategory;
            private long _TemporaryID;
            /// <summary>
            /// The caption as loaded or last committed; CaptionChanged compares against it.
            /// </summary>
            private string originalCaption = string.Empty;

            #region Overriden Methods
            /// <summary>
            /// Null is rejected, the same reference matches, and anything else goes to the typed
            /// Equals. A non-CategoryBuffer arrives there as null and compares false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if(ReferenceEquals(null,obj)) return false;
                return ReferenceEquals(this,obj) || Equals(obj as CategoryBuffer);
            }
            #endregion

            #region Properties

            public bool DeleteRequested
            {
                get { return _DeleteRequested; }
                set { _DeleteRequested = value; }
            }

            public bool IsNew
            {
                get { return _IsNew; }
                set { _IsNew = value; }
            }

            public bool PendingChange
            {
                get { return _PendingChange; }
                set { _PendingChange = value; }
            }

            /// <summary>
            /// Example: a buffer loaded with Sales and renamed to Leads reports true until
            /// CommitChanges copies Leads into the baseline. Reset instead restores both caption
            /// and baseline to the stored caption. A null Caption always reports true, because a
            /// string's Equals(null) is false.
            /// </summary>
            public bool CaptionChanged
            {
                get
                {
                    return !originalCaption.Equals(this.Caption);
                }
            }

            public CategoryClass OriginalCategory
            {
                get { return _OriginalCategory; }
                set { _OriginalCategory = value; }
            }

            public long TemporaryID
            {
                get { return _TemporaryID; }
                set { _TemporaryID = value; }
            }
            #endregion

            #region Constructors

            /// <summary>
            /// Creates a new, unsaved category with ID 0 and no OriginalCategory, so the first
            /// CommitChanges builds the stored object. TemporaryID keeps the caller's value while
            /// ID is still 0.
            /// </summary>
            public CategoryBuffer(long temporaryID)
                : base(0, string.Empty, false)
            {
                TemporaryID = temporaryID;
                IsNew = true;
                ID = 0;
                OriginalCategory = null;
                originalCaption =  string.Empty;
                Locked = false;
            }

            /// <summary>
            /// Copies a stored category and keeps it as OriginalCategory, the target of
            /// CommitChanges and the source of Reset. TemporaryID is set to -1 and the caption
            /// baseline starts at the stored caption.
            /// </summary>
            public CategoryBuffer(CategoryClass category)
                : base(category.ID, category.Caption, category.Internal)
            {
                TemporaryID = -1;
                IsNew = false;
                PendingChange = false;
                OriginalCategory = category;
                Locked = category.Locked;
                AllowMembers = category.AllowMembers;
                originalCaption = category.Caption;
                DeleteRequested = false;
                IsWorkflowCategory = category.IsWorkflowCategory;
                IsSingleChoice = category.IsSingleChoice;
                ChildrenCategoriesIDsST = category.ChildrenCategoriesIDsST;
                IconID = category.IconID;
            }

            /// <summary>
            /// Builds a new buffer with the given ID and the base's third argument true, unlike the
            /// temporaryID constructor, which passes false. CaptionChanged starts false because the
            /// baseline equals caption. With a non-zero id, CommitChanges creates no
            /// OriginalCategory, so one has to be assigned before committing.
            /// </summary>
            public CategoryBuffer(int id, string caption)
                : base(id, caption, true)
            {
                IsNew = true;
                originalCaption = caption;
                DeleteRequested = false;
            }

            #endregion

            public override string Description
            {
                get { return description; }
            }

            /// <summary>
            /// Does nothing for a new buffer. Otherwise it clears PendingChange, restores ID,
            /// caption, baseline, description and both flags from OriginalCategory, then commits,
            /// which writes those same values back. If DeleteRequested is still set, that commit
            /// removes the category instead.
            /// </summary>
            public void Reset()
            {
                if (IsNew) return;

                PendingChange = false;
                ID = OriginalCategory.ID;
                originalCaption = Caption = OriginalCategory.Caption;
                description = OriginalCategory.Description;
                IsWorkflowCategory = OriginalCategory.IsWorkflowCategory;
                IsSingleChoice = OriginalCategory.IsSingleChoice;
                CommitChanges();
            }

            /// <summary>
            /// Copies the editor's name, description and the workflow and single-choice flags into
            /// the buffer, setting hasChanges when any of them differs. Each comparison runs before
            /// its assignment, so it compares against the previous value.
            /// </summary>
            public void UpdateFromSnapShot(CategoryPropertiesControl properties,out bool hasChanges)
            {
                hasChanges = !string.Equals(Caption,properties.nameField.Text);
                Caption = properties.nameField.Text;
                // && binds tighter than ||, so the description counts as changed only when the two
                // values are not both null-or-empty and also differ. An old null with a new empty
                // string is no change; an old null with Notes is a change.
                hasChanges = hasChanges || !(string.IsNullOrEmpty(description) && string.IsNullOrEmpty(properties.Description)) && !string.Equals(description, properties.Description);
                description = properties.Description;
                hasChanges = hasChanges ||this.IsWorkflowCategory != properties.IsWorkflowCategory;
                IsWorkflowCategory = properties.IsWorkflowCategory;
                hasChanges = hasChanges ||this.IsSingleChoice != properties.IsSingleChoiceChecked;
                IsSingleChoice = properties.IsSingleChoiceChecked;
            }

            /// <summary>
            /// Delete takes priority: a requested delete removes the category by ID and skips every
            /// other write, including the baseline update.
            /// </summary>
            public override void CommitChanges()
            {
                if (DeleteRequested)
                {
                    QuariVia.Assistants.Tagging.Instance.RemoveCategory(this.ID);
                    return;
                }

                // A new buffer still at ID 0 gets a fresh CategoryClass to write into. Later
                // commits reuse OriginalCategory unless ID is still 0.
                if(IsNew && ID == 0)
                {
                    OriginalCategory = new CategoryClass(0,Caption,false);
                }

                OriginalCategory.Caption = this.Caption;
                OriginalCategory.Description = Description;
                OriginalCategory.IsSingleChoice = IsSingleChoice;
                // Moving the baseline here makes CaptionChanged false after each successful
                // commit.
                this.originalCaption = this.Caption;

                OriginalCategory.IsWorkflowCategory = IsWorkflowCategory;

                OriginalCategory.CommitChanges();
                // ID is read back only after the stored category commits, so a new buffer takes
                // whatever ID the stored object holds after that commit.
                ID = OriginalCategory.ID;
            }

            public void UndoChanges()
            {
                // A category flagged for deletion is recovered and unflagged before Reset commits.
                if (DeleteRequested)
                {
                    QuariVia.Assistants.Tagging.Instance.RecoverCategory(ID);
                    DeleteRequested = false;
                }
                // Reset ends by calling CommitChanges, so a DeleteRequested still set here would
                // send that commit into the delete branch.
                Reset();
            }

            /// <summary>
            /// Only sets the flag; the category is removed when CommitChanges runs.
            /// </summary>
            public void Delete()
            {
                DeleteRequested = true;
            }

            /// <summary>
            /// Two different buffers match when their IDs are equal, so two unsaved buffers that
            /// are both at ID 0 compare equal.
            /// </summary>
            public bool Equals(CategoryBuffer obj)
            {
                if(ReferenceEquals(null,obj)) return false;
                return ReferenceEquals(this, obj) || obj.ID == ID;
            }

            /// <summary>
            /// Uses the stored category's hash, or 0 when there is none, so every buffer without
            /// OriginalCategory hashes to 0.
            /// </summary>
            public override int GetHashCode()
            {
                return OriginalCategory != null ? OriginalCategory.GetHashCode() : 0;
            }
        }

        #endregion
        
        #endregion

        #region Contacts

        /// <summary>
        /// Editable copy of a contact. PendingChange and PendingDelete decide what CommitChanges
        /// writes, and a new buffer creates its person record only when committed. ObjectID is
        /// fixed for every instance.
        /// </summary>
        public class ContactBuffer : PreContactDataContainer, IDataBuffer
        {
            public bool PendingChange { get; set; }
            public bool IsNew { get; set; }
            public bool PendingDelete { get; set; }
            public IContact OriginalContact { get; set; }
            public bool CategoryChanged { get; set; }

            #region Extra Ctor's to allow lazy creation by controls

            /// <summary>
            /// Returns an empty buffer with every flag false and no OriginalContact.
            /// </summary>
            public static ContactBuffer CreateHollowTagBuffer()
            {
                return new ContactBuffer();
            }

            private ContactBuffer()
            {
            }

            #endregion

            /// <summary>
            /// New contact holding only a caption. CommitChanges will create the person record and
            /// then write the fields into it.
            /// </summary>
            public ContactBuffer(string caption)
            {
                Caption = caption;
                IsNew = true;
                PendingDelete = false;
            }

            /// <summary>
            /// Copies the contact's fields but does not assign OriginalContact. That property must
            /// be set before Reset can restore anything or a commit with PendingChange set can
            /// write.
            /// </summary>
            public ContactBuffer(IContact contact)
            {
                PendingChange = false;
                
                ID = contact.ID;
                IconID = contact.IconID;
                Caption = contact.Caption;

                Title = contact.Title;
                CompanyName = contact.CompanyName;
                Workphone = contact.Workphone;
                Mobile = contact.Mobile;
                
                IsNew = false;

                EmailAddresses = contact.EmailAddresses;
                Email = contact.Email;
                PendingDelete = false;
            }

            private readonly ContactPropertiesControl.SnapShot _shot;

            /// <summary>
            /// Keeps the snapshot in _shot; no contact fields are filled from it.
            /// </summary>
            public ContactBuffer(ContactPropertiesControl.SnapShot shot)
            {
                _shot = shot;
            }

            /// <summary>
            /// Every ContactBuffer reports ObjectID Contacts (3309), and assignments are ignored.
            /// </summary>
            public override long ObjectID
            {
                get { return (long)SystemObjects.Contacts; }
                set { }
            }

            #region IDataBuffer Members

            /// <summary>
            /// Always clears PendingChange, but restores fields only when OriginalContact is set.
            /// IsNew and PendingDelete are left as they are.
            /// </summary>
            public void Reset()
            {
                PendingChange = false;
                
                if (OriginalContact == null) return;
                
                IContact original = OriginalContact;
                ID = original.ID;
                IconID = original.IconID;
                Caption = original.Caption;
                Title = original.Title;
                CompanyName = original.CompanyName;
                Workphone = original.Workphone;
                Mobile = original.Mobile;
                EmailAddresses = original.EmailAddresses;
                Email = original.Email;
            }

            public void RequestDelete()
            {
                PendingDelete = true;
            }

            /// <summary>
            /// A pending delete deletes the stored contact, when there is one, and stops. A new
            /// buffer first gets a person record created with an empty name, is marked changed and
            /// no longer new, and then receives the fields below. EmailAddresses and IconID are not
            /// written back.
            /// </summary>
            public override void CommitChanges()
            {
                if (PendingDelete)
                {
                    if (OriginalContact != null) OriginalContact.Delete();
                    return;
                }

                if (IsNew)
                {
                    OriginalContact = General.Instance.CreatePerson(string.Empty);
                    PendingChange = true;
                    IsNew = false;
                }

                // An existing contact that is not marked changed is skipped entirely.
                if (!PendingChange) return;

                OriginalContact.Caption = this.Caption;

                OriginalContact.CompanyName = CompanyName;
                OriginalContact.Title = Title;
                OriginalContact.Workphone = Workphone;
                OriginalContact.Mobile = Mobile;

                OriginalContact.Email = Email;

                OriginalContact.CommitChanges();
            }

            #endregion

            #region IDataBuffer Members


            public bool Hidden { get; set; }

            /// <summary>
            /// Marks the buffer changed without touching Hidden, so the next commit rewrites the
            /// contact fields but nothing about visibility.
            /// </summary>
            public void Hide()
            {
                PendingChange = true;
            }

            #endregion

            #region IDataBuffer Members

            /// <summary>
            /// Same effect as RequestDelete: the delete waits for CommitChanges.
            /// </summary>
            public void Remove()
            {
                PendingDelete = true;
            }

            #endregion
        }

        #region NiceTreeFormat

        /// <summary>
        /// Caption text, contact ID key, no custom painter and 20-pixel rows. Unlike most formats
        /// here it has no Instance; the builder constructs its own copy.
        /// </summary>
        internal class ContactBufferNiceFormat : INiceTreeItemFormat<ContactBuffer>
        {
            #region INiceTreeItemFormat<TagBuffer> Members

            public bool IsJIT
            {
                get { return false; }
            }

            #endregion

            #region Singleton

            public string GetText(ContactBuffer tag)
            {
                return tag.Caption;
            }

            public long UniqueID(ContactBuffer item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public PaintEventHandler GetPaintHandler(ContactBuffer item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members


            public int GetHeight(ContactBuffer Item)
            {
                return 20;
            }

            #endregion
        }

        #endregion

        #region CustomNiceItemBuilder

        /// <summary>
        /// Builds plain, non-checkable contact items with an icon looked up by IconID. Instance
        /// gives one shared builder.
        /// </summary>
        internal class ContactBufferNiceItemBuilder : NiceItemExternalBuilder<ContactBuffer, NiceItem>
        {
            private static ContactBufferNiceItemBuilder instance;
            protected ContactBufferNiceItemBuilder()
                : base(new ContactBufferNiceFormat())
            {
            }

            public static ContactBufferNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new ContactBufferNiceItemBuilder(); return instance; }
            }

            public override void BuildItem(ContactBuffer item, NiceItem toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
                toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
                toBuild.IsCheckItem = false;
            }
        }
        #endregion

        #endregion

        #region Tags

        #region Formats

        #region NiceTreeFormat

        /// <summary>
        /// Format for TagBuffer rows, keyed by the buffer's ID, with no custom painter and 20-pixel
        /// rows.
        /// </summary>
        internal class TagBufferNiceFormat : INiceTreeItemFormat<TagBuffer>
        {
            #region INiceTreeItemFormat<TagBuffer> Members

            public bool IsJIT
            {
                get { return false; }
            }

            #endregion

            #region Singleton

            public string GetText(TagBuffer tag)
            {
                return tag.Caption;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public long UniqueID(TagBuffer item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public PaintEventHandler GetPaintHandler(TagBuffer item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members


            public int GetHeight(TagBuffer Item)
            {
                return 20;
            }

            #endregion
        }

        #endregion

        #region CustomNiceItemBuilder

        /// <summary>
        /// Builds non-checkable TagBuffer items with the buffer's icon. Instance gives one shared
        /// builder.
        /// </summary>
        internal class TagBufferNiceItemBuilder : NiceItemExternalBuilder<TagBuffer, NiceItem>
        {

            
            private static ManageFacade.TagBufferNiceItemBuilder instance;
            protected TagBufferNiceItemBuilder() : base(new TagBufferNiceFormat())
            {
            } //prevent somebody else calling new.
            
            public static TagBufferNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new TagBufferNiceItemBuilder(); return instance; }
            }

            public override void BuildItem(TagBuffer item, NiceItem toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
                toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
                toBuild.IsCheckItem = false;
                // Hidden tags draw in gray and the rest in black; a new brush is created on every
                // build.
                toBuild.TextBrush = item.Hidden ?  new SolidBrush(Color.Gray) : new SolidBrush(Color.Black);
            }
        }
        #endregion
        #endregion

        #region CustomDataClasses
        /// <summary>
        /// Event data holding one TagBuffer, replaceable through the Tag setter.
        /// </summary>
        public class TagBufferEventArgs : EventArgs
        {
            private TagBuffer tag;

            public TagBuffer Tag
            {
                get { return tag; }
                set { tag = value; }
            }

            public TagBufferEventArgs(TagBuffer tag)
            {
                Tag = tag;
            }
        }

        /// <summary>
        /// Adds the NiceItem that shows the buffer in a tree.
        /// </summary>
        public class TagBufferItemEventArgs : TagBufferEventArgs
        {
            private NiceItem item;

            public NiceItem Item
            {
                get { return item; }
                set { item = value; }
            }

            public TagBufferItemEventArgs(TagBuffer tag, NiceItem item) : base(tag)
            {
                Item = item;
            }
        }
        /// <summary>
        /// Omodified version of Tag for use by all Managers and NiceTrees that doesn't automatically commit changes to the DB.
        /// It's client side first, server side later, if the changes are accepted.
        /// </summary>
        public class TagBuffer : PreTagDataContainer, IDataBuffer
        {
            /// <summary>
            /// True for buffers built from a caption and object ID, and false for those copied from
            /// an ITag. IsFake reads it, and _Fake lets code in this assembly change it.
            /// </summary>
            private bool _isFake;

            #region IsFake

            /// <summary>
            /// IsFake returns true when the Workspace is nonexistent.
            /// </summary>
            public override bool IsFake
            {
                get { return _isFake; }
            }

            internal bool _Fake
            {
                get { return _isFake; }
                set { _isFake = value; }
            }
            #endregion

            public bool PendingChange { get; set; }
            public bool PendingDelete { get; set; }
            public ITag OriginalTag { get; set; }
            public bool CategoryChanged { get; set; }

            #region Extra Ctor's to allow lazy creation by controls

            /// <summary>
            /// Returns an empty buffer that is not marked fake and has no OriginalTag.
            /// </summary>
            public static TagBuffer CreateHollowTagBuffer()
            {
                return new TagBuffer();
            }

            private TagBuffer()
            {
            }

            /// <summary>
            /// Converts the SystemObjects value to its long object ID and creates a new buffer with
            /// an empty caption.
            /// </summary>
            public TagBuffer(SystemObjects objectID) : this((long)objectID)
            {
                
            }
            
            public TagBuffer(long objectID) : this(string.Empty, objectID)
            {
            }

            /// <summary>
            /// New, unsaved workspace, flagged fake and new, with no OriginalTag. The current user
            /// is creator and sole owner, the default collaboration folder and keyword setting come
            /// from Configuration, and the share list is empty. IconID is computed last, since
            /// Icons receives this buffer with its other fields already set.
            /// </summary>
            public TagBuffer(string caption, long objectID)
            {
                _isFake = true;

                Caption = caption;
                OriginalTag = null;
                IsPublic = false;
                IsWorkspace = false;
                IsNew = true;
                PendingDelete = false;
                ObjectID = objectID;
                Locked = false;
                IsRestricted = false;
                Creator = UIConfigurationProxy.MyID;
                CanRedirect = false;
                CollaborationToolIDs = new List<long>() { Configuration.Instance.DefaultWebFolderBoxID };
                ShareWith = new List<IShareWith>();
                Owners = new List<ContactClass>() { UIConfigurationProxy.Me };
                UseKeywords = Configuration.Instance.KeywordsAutomation;
                IconID = Icons.Instance.GetTagIconID(this);
            }

            #endregion

            /// <summary>
            /// Copies an existing tag and keeps it as OriginalTag, which CommitChanges, Reset and
            /// Hide read. IconID is first copied, then replaced by the value Icons computes for
            /// this buffer.
            /// </summary>
            public TagBuffer(ITag tag)
            {
                _isFake = false;

                PendingChange = false;
                OriginalTag = tag;
                ObjectID = tag.ObjectID;
                ID = tag.ID;
                IconID = tag.IconID;
                Caption = tag.Caption;
                Starred = tag.Starred;
                IsPublic = tag.IsPublic;
                Public = tag.Public;
                IsWorkspace = tag.IsWorkspace;
                IsNew = false;
                IsRestricted = tag.IsRestricted;
                CanRedirect = tag.CanRedirect;
                ReDirect = tag.ReDirect;
                PendingDelete = false;
                Locked = tag.Locked;
                ShareWith = tag.ShareWith;
                Hidden = tag.Hidden;
                Details = tag.Details;
                Creator = tag.Creator;
                Owners = tag.Owners;
                Keywords = tag.Keywords;
                UseKeywords = tag.UseKeywords;
                tags = tag.Tags;
                IconID = Icons.Instance.GetTagIconID(this);
            }

            /// <summary>
            /// Filled from an extended editor snapshot through UpdateFromSnapShot. Unlike the ITag
            /// constructor, it assigns no OriginalTag here.
            /// </summary>
            public TagBuffer(TagExPropertiesControl.SnapShot shot)
            {
                UpdateFromSnapShot(shot);
            }

            /// <summary>
            /// Filled from a simple editor snapshot through UpdateFromSnapShot, again without
            /// assigning OriginalTag.
            /// </summary>
            public TagBuffer(TagSimplePropertiesControl.SnapShot shot)
            {
                UpdateFromSnapShot(shot);
            }

            #region IDataBuffer Members

            /// <summary>
            /// Clears PendingChange, then, when an original exists, copies its fields back and
            /// recomputes IconID. IsNew, PendingDelete, Locked and Creator are left unchanged.
            /// </summary>
            public void Reset()
            {
                PendingChange = false;
                
                if (OriginalTag == null) return;

                ITag original = OriginalTag;
                ObjectID = original.ObjectID;
                ID = original.ID;
                IconID = original.IconID;
                Caption = original.Caption;
                Starred = original.Starred;
                IsPublic = original.IsPublic;
                Public = original.Public;
                IsWorkspace = original.IsWorkspace;
                CanRedirect = original.CanRedirect;
                IsRestricted = original.IsRestricted;
                ReDirect = original.ReDirect;
                ShareWith = original.ShareWith;
                Hidden = original.Hidden;
                Details = original.Details;
                Owners = original.Owners;
                Keywords = original.Keywords;
                UseKeywords = original.UseKeywords;
                tags = original.Tags;
                IconID = Icons.Instance.GetTagIconID(this);
            }

            public void RequestDelete()
            {
                PendingDelete = true;
            }
            
            /// <summary>
            /// A pending delete removes the tag and stops. A new buffer, or one without
            /// OriginalTag, first creates a workspace from Caption and ObjectID, takes its ID and
            /// marks itself changed, so the block below pushes the remaining fields to the new
            /// record.
            /// </summary>
            public override void CommitChanges()
            {
                if (PendingDelete)
                {
                    QuariVia.Assistants.Tagging.Instance.RemoveTag(this);
                    return;
                }

                if (IsNew || OriginalTag == null)
                {
                    OriginalTag = DataProxy.CreateWorkspace(Caption, ObjectID);
                    ID = OriginalTag.ID;
                    IsNew = false;
                    PendingChange = true;
                }

                if (PendingChange)
                {
                    // Starring is sent only when the buffer differs from OriginalTag. For a
                    // just-created workspace it is compared with the new record returned by
                    // CreateWorkspace.
                    if(OriginalTag.Starred != Starred)
                    {
                        QuariVia.Assistants.Tagging.Instance.DoStar(this, Starred);
                    }

                    QuariVia.Assistants.Tagging.Instance.ModifyWorkspace(ID, Caption, ObjectID,
                                                     Details, ShareWith, Owners, IsRestricted, Public, false, null);

                    // Visibility is applied after ModifyWorkspace as a separate call, by ID,
                    // according to Hidden.
                    if (Hidden)
                        QuariVia.Assistants.Tagging.Instance.HideTag(ID);
                    else 
                        QuariVia.Assistants.Tagging.Instance.ShowTag(ID);
                }
            }

            #endregion
            #region IDataBuffer Members


            /// <summary>
            /// Hides the tag in storage at once, and only if OriginalTag is not already hidden; the
            /// buffer's own Hidden stays as it was. OriginalTag must be set, so a buffer from the
            /// caption constructor needs a commit first.
            /// </summary>
            public void Hide()
            {
                if(!OriginalTag.Hidden)
                    QuariVia.Assistants.Tagging.Instance.HideTag(ID);
            }

            #endregion

            #region IDataBuffer Members

            /// <summary>
            /// Removes immediately, unlike RequestDelete, which waits for CommitChanges.
            /// </summary>
            public void Remove()
            {
                QuariVia.Assistants.Tagging.Instance.RemoveTag(this);
            }

            #endregion
        }
        #endregion
        #endregion


        #region TagProxy

        #region Formats

        #region NiceTreeFormat
        /// <summary>
        /// Format for TagProxy rows, keyed by the proxy's ID, with no custom painter and 20-pixel
        /// rows.
        /// </summary>
        [NoNeedForUIFacade]
        internal class TagProxyNiceFormat : INiceTreeItemFormat<TagProxy>
        {
            #region INiceTreeItemFormat<TagProxy> Members

            public bool IsJIT
            {
                get { return false; }
            }

            #endregion

            #region Singleton

            public string GetText(TagProxy tag)
            {
                return tag.Caption;
            }

            #endregion

            #region INiceTreeItemFormat<TagProxy> Members

            public long UniqueID(TagProxy item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<TagProxy> Members

            public PaintEventHandler GetPaintHandler(TagProxy item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<TagProxy> Members


            public int GetHeight(TagProxy Item)
            {
                return 20;
            }

            #endregion
        }

        #endregion

        #region CustomNiceItemBuilder

        /// <summary>
        /// Same output as TagBufferNiceItemBuilder, but for TagProxy: non-checkable items, icon by
        /// IconID, and gray text when Hidden.
        /// </summary>
        [NoNeedForUIFacade]
        internal class TagProxyNiceItemBuilder : NiceItemExternalBuilder<TagProxy, NiceItem>
        {
            private static ManageFacade.TagProxyNiceItemBuilder instance;
            protected TagProxyNiceItemBuilder() : base(new TagProxyNiceFormat())
            {
            } //prevent somebody else calling new.
            
            public static TagProxyNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new TagProxyNiceItemBuilder(); return instance; }
            }

            public override void BuildItem(TagProxy item, NiceItem toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
                toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
                toBuild.IsCheckItem = false;
                toBuild.TextBrush = item.Hidden ? new SolidBrush(Color.Gray) : new SolidBrush(Color.Black);
            }
        }
        #endregion
        #endregion

        #region CustomDataClasses
        /// <summary>
        /// Event data holding one TagProxy, replaceable through the Tag setter.
        /// </summary>
        [NoNeedForUIFacade]
        public class TagProxyEventArgs : EventArgs
        {
            private TagProxy tag;

            public TagProxy Tag
            {
                get { return tag; }
                set { tag = value; }
            }

            public TagProxyEventArgs(TagProxy tag)
            {
                Tag = tag;
            }
        }
        /// <summary>
        /// Adds the NiceItem that shows the proxy in a tree.
        /// </summary>
        [NoNeedForUIFacade]
        public class TagProxyItemEventArgs : TagProxyEventArgs
        {
            private NiceItem item;

            public NiceItem Item
            {
                get { return item; }
                set { item = value; }
            }

            public TagProxyItemEventArgs(TagProxy tag, NiceItem item) : base(tag)
            {
                Item = item;
            }
        }
        /// <summary>
        /// Omodified version of Tag for use by all Managers and NiceTrees that doesn't automatically commit changes to the DB.
        /// It's client side first, server side later, if the changes are accepted.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("TagProxy '{Caption}' {ObjectID}-{ID}({TemporaryId}).    Change? {PendingChange}.   Delete? {PendingDelete}")]
        public class TagProxy : ITag, IDataBuffer
        {
            private readonly long originalID = 0;


            /// <summary>
            /// Every ITag property below reads and writes this TagClass. The proxy itself stores
            /// only its flags, TemporaryId, originalID, IsFolder and LinkToTag.
            /// </summary>
            private TagClass tag;

            #region Ctor's

            /// <summary>
            /// Wraps a fresh TagClass. IsNew stays false, but ID 0 still makes CommitChanges commit
            /// it.
            /// </summary>
            public TagProxy()
            {
                tag = new TagClass();
                originalID = 0;
            }

            /// <summary>
            /// Wraps a fresh TagClass and writes the object ID into it; the temporary ID stays on
            /// the proxy.
            /// </summary>
            public TagProxy(long temporaryId, long objectID)
            {
                TemporaryId = temporaryId; 
                tag = new TagClass();
                originalID = 0;
                ObjectID = objectID;
            }

            /// <summary>
            /// Stores the given TagClass as the wrapped object, so the setters below write into it.
            /// ModifyWorkspaceDialog commits that same object after applying a snapshot.
            /// </summary>
            public TagProxy(TagClass tag)
            {
                this.tag = tag;
            }

            /// <summary>
            /// Fills the fresh TagClass from the snapshot, then records the resulting ID in
            /// originalID.
            /// </summary>
            public TagProxy(TagSimplePropertiesControl.SnapShot shot) : this()
            {
                UpdateFromSnapShot(shot);
                originalID = ID;
            }

            #endregion

            #region ITag Returned Properties

            public TagClass Tag
            {
                get { return tag; }
                set { tag = value; }
            }

            /// <summary>
            /// True only when ObjectID is exactly 3700.
            /// </summary>
            public bool IsGroup
            {
                get { return ObjectID == 3700; }
            }
            #endregion

            #region Extra Properties

            public bool IsNew { get; set; }

            public string UID
            {
                get { return string.Empty; }
            }

            public string UniqueID
            {
                get { return string.Empty; }
            }

            public bool PendingDelete { get;set; }
            public bool CategoryChanged { get; set; }

            public bool PendingChange { get;set; }

            public long TemporaryId { get; set; }
            #endregion

            /// <summary>
            /// Takes the snapshot from the control first, passing loadCategoryField to
            /// TakeSnapShot.
            /// </summary>
            public void UpdateFromSnapShot(TagSimplePropertiesControl control, bool loadCategoryField)
            {
                UpdateFromSnapShot(TagSimplePropertiesControl.SnapShot.TakeSnapShot(control, loadCategoryField));
            }
            
            /// <summary>
            /// Copies name, object ID, sharing and owners without tracking changes. An ObjectID of
            /// -1 or below becomes 3005, so 42 stays 42 and -1 becomes 3005. Owners has no setter,
            /// so the wrapped tag's own list is cleared and refilled, and a null or empty snapshot
            /// list leaves it empty.
            /// </summary>
            public void UpdateFromSnapShot(TagSimplePropertiesControl.SnapShot snapShot)
            {
                Caption = snapShot.nameField;
                ObjectID = snapShot.ObjectID > -1 ? snapShot.ObjectID : 3005;

                ShareWith = snapShot.workspaceContactsField;
                Owners.Clear();
                if(snapShot.Owners != null && snapShot.Owners.Count > 0)
                    Owners.AddRange(snapShot.Owners);

                // Computed after the other fields, so the icon lookup is given the updated proxy.
                IconID = Icons.Instance.GetTagIconID(this);
            }


            /// <summary>
            /// Change-tracking variant. hasChanged starts from object ID and caption, then folds in
            /// a differing IconID and the CompareLists results for the share and owner lists
            /// compared by ID. Unlike the overload above, it copies ObjectID as given, with no 3005
            /// fallback.
            /// </summary>
            public void UpdateFromSnapShot(TagSimplePropertiesControl.SnapShot snapShot, out bool hasChanged)
            {
                hasChanged = ObjectID != snapShot.ObjectID || !string.Equals(Caption, snapShot.nameField);
                Caption = snapShot.nameField;
                ObjectID = snapShot.ObjectID;

                // Held in a local first so it can be compared with the current IconID before being
                // stored.
                int iconId = Icons.Instance.GetTagIconID(this);
                hasChanged = hasChanged || iconId != IconID;
                IconID = iconId;

                hasChanged = hasChanged || (ShareWith.CompareLists(snapShot.workspaceContactsField, Comparers.CompareIDs));
                ShareWith = snapShot.workspaceContactsField;
                hasChanged = hasChanged || (Owners.CompareLists(snapShot.Owners, Comparers.CompareIDs));
                Owners.Clear();
                if (snapShot.Owners != null && snapShot.Owners.Count > 0)
                    Owners.AddRange(snapShot.Owners);
            }
            

            public void UpdateFromSnapShot(TagExPropertiesControl control)
            {
                UpdateFromSnapShot(TagExPropertiesControl.SnapShot.TakeSnapShot(control));
            }

            /// <summary>
            /// Copies the extended editor's fields. Public comes from the three radio buttons,
            /// first match winning: private gives 0, public gives 2, workspace gives 1. With none
            /// checked Public keeps its old value. ObjectID is taken from the category selected in
            /// the snapshot.
            /// </summary>
            public void UpdateFromSnapShot(TagExPropertiesControl.SnapShot snapShot)
            {
                Caption = snapShot.TagPropertiesSnapShot.nameField;
                Starred = snapShot.TagPropertiesSnapShot.starred;
                ObjectID = snapShot.TagPropertiesSnapShot.categoryField.SelectedCategory.ObjectID;

                if (snapShot.TagPropertiesSnapShot.TagPrivacyControlSnapShot.distributionPrivateRadio)
                    Public = 0;
                else if (snapShot.TagPropertiesSnapShot.TagPrivacyControlSnapShot.distributionPublicRadio)
                    Public = 2;
                else if (snapShot.TagPropertiesSnapShot.TagPrivacyControlSnapShot.distributionWorkspaceRadio)
                    Public = 1;

                ReDirect = snapShot.Redirect;
                Details = snapShot.Description;
                CollaborationKey = snapShot.CollaborationKey;

                ShareWith = snapShot.workspaceContactsField;

                IsRestricted =
                    snapShot.IsRestricted;

                Keywords = snapShot.Keywords;
                UseKeywords = snapShot.UseKeywords;
                Hidden = snapShot.Hidden;

                IconID = Icons.Instance.GetTagIconID(this);
            }

            public void Reset()
            {
            }

            /// <summary>
            /// Only sets the flag; the removal happens in CommitChanges.
            /// </summary>
            public void RequestDelete()
            {
                PendingDelete = true;
            }

            /// <summary>
            /// Counts only the two flags. IsNew and a zero ID are not counted, although
            /// CommitChanges acts on them.
            /// </summary>
            public bool HasChanges()
            {
                return PendingChange || PendingDelete;
            }
            
            /// <summary>
            /// A pending delete removes the tag through Tagging and writes nothing else. Otherwise
            /// the wrapped TagClass is committed when the proxy is marked changed, is new or still
            /// has ID 0, and PendingChange is then cleared. PendingDelete and IsNew are not reset
            /// here.
            /// </summary>
            public void CommitChanges()
            {
                if (PendingDelete)
                {
                    QuariVia.Assistants.Tagging.Instance.RemoveTag(this);
                }
                else if ( (PendingChange || IsNew || ID == 0))
                {
                    tag.CommitChanges();

                    ID = tag.ID;
                    PendingChange = false;
                }
            }

            public List<string> StagesList
            {
                get { return tag.StagesList; }
            }

            /// <summary>
            /// Sets Hidden on the wrapped tag and commits it immediately, without going through
            /// PendingChange.
            /// </summary>
            public void Hide()
            {
                Hidden = true;
                tag.CommitChanges();
            }

            /// <summary>
            /// Removes at once, unlike RequestDelete.
            /// </summary>
            public void Remove()
            {
                QuariVia.Assistants.Tagging.Instance.RemoveTag(this);
            }

            #region IBaseData Members

            public long ID
            {
                get { return tag.ID; }
                set { tag.ID = value; }
            }

            /// <summary>
            /// This is the SystemObjects unique for every type of object in Workspaces (Contacts,Deals,Notes, etc) including true Space workspaces
            /// </summary>
            public long ObjectID
            {
                get { return tag.ObjectID; }
                set
                {
                    tag.ObjectID = value;
                }
            }

            public string Caption
            {
                get { return tag.Caption; }
                set { tag.Caption = value; }
            }

            public int IconID
            {
                get { return tag.IconID; }
                set { tag.IconID = value; }
            }
            #endregion

            #region IData Members

            public int Priority
            {
                get { return tag.Priority; }
            }

            /// <summary>
            /// Writes only when the value differs, so assigning the current state never reaches the
            /// TagClass setter.
            /// </summary>
            public bool Starred
            {
                get { return tag.Starred; }
                set
                {
                    if(tag.Starred != value)
                        tag.Starred = value;
                }
            }

            public long CarrierID
            {
                get { return tag.CarrierID; }
            }

            public long CarrierObjectID
            {
                get { return tag.CarrierObjectID; }
            }

            public string SearchText
            {
                get { return tag.SearchText; }
            }

            public bool IsFake
            {
                get { return tag.IsFake; }
            }

            public List<ITag> Tags
            {
                get { return tag.Tags; }
            }

            #endregion

            #region ITag Members

            public virtual List<ITag> SubWorkspaces
            {
                get { return tag.SubWorkspaces; }
            }
            public List<IShareWith> ShareWith
            {
                get { return tag.ShareWith; }
                set { tag.ShareWith = value; }
            }
            
            public bool Completed
            {
                get { return tag.Completed; }
                set { tag.Completed = value; }
            }

            public bool IsRecentlyAdded
            {
                get { return tag.IsRecentlyAdded; }
            }

            public bool IsWorkspace
            {
                get { return tag.IsWorkspace; }
                set { tag.IsWorkspace = value; }
            }

            public bool IsRestricted
            {
                get { return tag.IsRestricted; }
                set { tag.IsRestricted = value; }
            }

            /// <summary>
            /// A creator of 0 is reported as the current user's ID.
            /// </summary>
            public long Creator
            {
                get { return tag.Creator != 0 ? tag.Creator : UIConfigurationProxy.MyID; }
            }

            public long SelfParent
            {
                get { return tag.SelfParent != 0 ? tag.SelfParent : 0; }
            }

            public Dictionary<string,object> CustomValues { get { return tag.CustomValues; } }


            public DateTime CRDate
            {
                get { return tag.CRDate; }
            }

            public bool IsFolder { get; set; }

            public bool IsPublic
            {
                get { return tag.IsPublic; }
            }

            public bool IsOutlookCategory
            {
                get { return tag.IsOutlookCategory; }
            }

            public string Details
            {
                get { return tag.Details; }
                set { tag.Details = value; }
            }

            /// <summary>
            /// Depends on ID alone: any ID below 5000 counts, including 0 on a proxy that has not
            /// been committed.
            /// </summary>
            public bool IsSystem
            {
                get { return ID < 5000; }
            }

            public bool Hidden
            {
                get { return tag.Hidden; }
                set { tag.Hidden = value; }
            }

            public long ReDirect
            {
                get { return tag.ReDirect; }
                set { tag.ReDirect = value; }
            }

            public string CollaborationKey
            {
                get { return tag.CollaborationKey; }
                set { tag.CollaborationKey = value; }
            }

            public bool CanRedirect
            {
                get { return tag.CanRedirect; }
            }

            public bool Locked
            {
                get { return tag.Locked; }
                set { tag.Locked = value; }
            }

            public int Public
            {
                get { return tag.Public; }
                set { tag.Public = value; }
            }

            /// <summary>
            /// No setter; UpdateFromSnapShot changes owners by editing this list in place.
            /// </summary>
            public List<ContactClass> Owners
            {
                get { return tag.Owners; }
            }

            public string Overview
            {
                get { return tag.Overview; }
            }

            public string Keywords
            {
                get { return tag.Keywords; }
                set { tag.Keywords = value; }
            }

            public string Stages
            {
                get { return tag.Stages; }
                set { tag.Stages = value; }
            }

            public bool UseKeywords
            {
                get { return tag.UseKeywords; }
                set { tag.UseKeywords = value; }
            }

            public bool IsWorkflowCategory
            {
                get { return tag.IsWorkflowCategory; }
            }

            public string StakeHolderName
            {
                get { return tag.StakeHolderName; }
            }

            public long TemplateID
            {
                get { return tag.TemplateID; }
                set { tag.TemplateID = value; }
            }

            public DateTime LastUsed
            {
                get { return tag.LastUsed; }
                set { tag.LastUsed = value; }
            }

            #endregion

            #region IFollowable Members

            public bool Followed
            {
                get { return tag.Followed; }
                set { tag.Followed = value; }
            }

            public Talnenor.Server.API.OptionsSet<long> Following
            {
                get { return tag.Following; }
            }

            public int FollowingCount
            {
                get { return tag.FollowingCount; }
            }

            #endregion

            #region IElementVisitorHost Members

            public void Visit(IElementVisitorManager manager)
            {
                tag.Visit(manager);
            }

            public void Dispose()
            {
                tag.Dispose();
            }

            #endregion

            #region Copy



            /// <summary>
            /// Copies another tag's values into the wrapped TagClass; null does nothing. Owners,
            /// Locked, Stages, TemplateID and the proxy's flags are not copied. IconID is
            /// recomputed at the end rather than kept from the source.
            /// </summary>
            public void CopyFormTag(ITag tag)
            {
                if (tag == null) return;

                ObjectID = tag.ObjectID;
                ID = tag.ID;
                IconID = tag.IconID;
                Caption = tag.Caption;
                Starred = tag.Starred;
                Public = tag.Public;
                IsWorkspace = tag.IsWorkspace;
                IsRestricted = tag.IsRestricted;
                ReDirect = tag.ReDirect;
                ShareWith = tag.ShareWith;
                Hidden = tag.Hidden;
                Details = tag.Details;
                Keywords = tag.Keywords;
                UseKeywords = tag.UseKeywords;
                LastUsed = tag.LastUsed;
                IconID = Icons.Instance.GetTagIconID(this);
            }

            #endregion

            #region Link to OLD TagProxy
            TagProxy linkToTag;
            internal TagProxy LinkToTag
            {
                get
                {
                    return linkToTag;
                }
                set
                {
                    linkToTag = value;
                }
            }
            #endregion
        }
        #endregion
        #endregion
        #region ManageDataHandlerProxy

        #region Interfaces

        /// <summary>
        /// Contract for the per-mode logic behind the management dialog: reacting to tree
        /// selection, entering and applying create mode, applying edits, loading items, reporting
        /// and committing pending changes, and deciding whether a category may be removed.
        /// </summary>
        public interface IManageDataProxyHandler
        {
            TagType Mode { get; }

            void TreeItemSelected(object tag);
            void RemovePropertiesPanel();
            void CreateItemMode(NiceItem item);
            bool ApplyCreateItem();
            bool ApplyItemChanges();
            string CurrentNameInput();
            void LoadItems();
            void CommitAllChanges();
            bool HasChanges();
            bool CanRemoveCategory(CategoryBuffer categoryBuffer);
        }

        /// <summary>
        /// Dialog modes. The facade methods above use Tags, Workspaces and Business.
        /// </summary>
        public enum TagType
        {
            Workspaces,
            Tags,
            Business,
            Contacts
        }

        /// <summary>
        /// Shared contract for the editable buffers. PendingChange, IsNew and PendingDelete steer
        /// CommitChanges, and RequestDelete only sets PendingDelete in every implementation here.
        /// Hide and Remove differ: ContactBuffer only sets flags, while TagBuffer and TagProxy act
        /// on storage immediately.
        /// </summary>
        public interface IDataBuffer : IBaseData
        {
            bool PendingChange { get; set; }
            bool IsNew { get;set; }
            bool PendingDelete { get; set; }

            void Reset();
            void RequestDelete();
            void CommitChanges();

            bool Hidden { get; set; }
            void Hide();
            void Remove();
        }

        #endregion
        #endregion

        #region TagSuggestedProxy

        #region Formats

        #region NiceTreeFormat

        /// <summary>
        /// Format for suggested tags, keyed by ID, with no custom painter and 20-pixel rows; the
        /// text includes a relevance count.
        /// </summary>
        private class TagSuggestedNiceFormat : INiceTreeItemFormat<ISuggestedTag>
        {
            #region INiceTreeItemFormat<TagBuffer> Members

            public bool IsJIT
            {
                get { return false; }
            }

            #endregion

            #region Singleton

            public string GetText(ISuggestedTag tag)
            {
                // A null content list counts as 0, so caption Sales with 3 linked items shows
                // Sales (3 relevant items), and with none shows Sales (0 relevant items).
                var related = tag.SuggestedLinkedContent == null ? 0 : tag.SuggestedLinkedContent.Count();

                return string.Format("{0} ({1} relevant items)", tag.Caption, related);
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public long UniqueID(ISuggestedTag item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public PaintEventHandler GetPaintHandler(ISuggestedTag item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members


            public int GetHeight(ISuggestedTag Item)
            {
                return 20;
            }

            #endregion
        }

        #endregion

        #region CustomNiceItemBuilder

        /// <summary>
        /// Builds checkable items for suggested tags. The constructor is public, so callers can
        /// make their own builders besides the shared Instance, each with its own AfterBuild
        /// subscribers.
        /// </summary>
        internal class TagSuggestedNiceItemBuilder : NiceItemExternalBuilder<ISuggestedTag, NiceItem>
        {
            public TagSuggestedNiceItemBuilder() : base(new TagSuggestedNiceFormat())
            {
            }

            private static ManageFacade.TagSuggestedNiceItemBuilder instance;

            public static TagSuggestedNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new TagSuggestedNiceItemBuilder(); return instance; }
            }
            public class SuggestedNiceItemEventArgs : EventArgs
            {
                private ISuggestedTag item;

                public ISuggestedTag Item
                {
                    get { return item; }
                    set { item = value; }
                }

                private NiceItem build;

                public NiceItem Build
                {
                    get { return build; }
                    set { build = value; }
                }

                public SuggestedNiceItemEventArgs(ISuggestedTag item, NiceItem build)
                {
                    Item = item;
                    Build = build;
                }
            }

            public override void BuildItem(ISuggestedTag item, NiceItem toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
                toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
                toBuild.IsCheckItem = true;

                // Raised only after the item is fully configured, so subscribers see and can
                // adjust the final item; with no subscribers nothing more happens.
                if(AfterBuild != null)
                    AfterBuild(this,new SuggestedNiceItemEventArgs(item,toBuild));
            }

            public event EventHandler<SuggestedNiceItemEventArgs> AfterBuild;
        }

        /// <summary>
        /// Format for linked content items: caption text, content ID key and 20-pixel rows, with
        /// one shared instance created on first access.
        /// </summary>
        private class SuggestedLinkNiceFormat : INiceTreeItemFormat<IContent>
        {
            private static ManageFacade.SuggestedLinkNiceFormat instance;
            public static SuggestedLinkNiceFormat Instance
            {
                get
                {
                    if (instance == null)
                        instance = new SuggestedLinkNiceFormat();
                    return instance;
                }
            }
            #region INiceTreeItemFormat<TagBuffer> Members

            public bool IsJIT
            {
                get { return false; }
            }

            #endregion

            #region Singleton

            public string GetText(IContent tag)
            {
                return tag.Caption;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public long UniqueID(IContent item)
            {
                return item.ID;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members

            public PaintEventHandler GetPaintHandler(IContent item)
            {
                return null;
            }

            #endregion

            #region INiceTreeItemFormat<TagBuffer> Members


            public int GetHeight(IContent Item)
            {
                return 20;
            }

            #endregion
        }

        /// <summary>
        /// Builds checkable items for suggested content. The shared Instance has no selection list;
        /// a builder made with a list pre-checks matching items.
        /// </summary>
        internal class SuggestedLinkNiceItemBuilder : NiceItemExternalBuilder<IContent, NiceItem>
        {
            private readonly List<IContent> selected;
            private static ManageFacade.SuggestedLinkNiceItemBuilder instance;

            protected SuggestedLinkNiceItemBuilder() : base(SuggestedLinkNiceFormat.Instance)
            {
            }

            public SuggestedLinkNiceItemBuilder(List<IContent> selected) : base(SuggestedLinkNiceFormat.Instance)
            {
                this.selected = selected;
            }

            public static SuggestedLinkNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new SuggestedLinkNiceItemBuilder(); return instance; }
            }

            public override void BuildItem(IContent item, NiceItem toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
                toBuild.Icon = UIProxyIconsLibrary.Instance.GetIcon(item.IconID);
                toBuild.IsCheckItem = true;
                // Items built without a list keep their default check state. With a list, an item
                // is checked when any selected content has the same ID; for example, selected IDs
                // 7 and 9 check item 9 but not item 8.
                if (selected != null)
                    toBuild.IsChecked = selected.Exists(selectedItem => selectedItem.ID == item.ID);
            }
        }

        /// <summary>
        /// Builds check-group items for plain categories through the shared CategoryNiceFormat;
        /// unlike the CategoryBuffer builder it sets no icon.
        /// </summary>
        internal class CategorySuggestedNiceItemBuilder : NiceItemExternalBuilder<CategoryClass, NiceItemCheckGroup>
        {
            private static ManageFacade.CategorySuggestedNiceItemBuilder instance;

            protected CategorySuggestedNiceItemBuilder() : base(CategoryNiceFormat.Instance)
            {
            }

            public static CategorySuggestedNiceItemBuilder Instance
            {
                get { if (instance == null) instance = new CategorySuggestedNiceItemBuilder(); return instance; }
            }

            public static void BuildCategory(CategoryClass item, NiceItemCheckGroup toBuild)
            {
                Instance.Build(item, toBuild);
            }

            public override void BuildItem(CategoryClass item, NiceItemCheckGroup toBuild)
            {
                base.BuildItem(item, toBuild);
                toBuild.ShowSelectionRect = true;
            }
        }
        #endregion
        #endregion

        #region CustomDataClasses

        /// <summary>
        /// Editable copy of a suggested tag that also records which of its linked content items
        /// were picked. The picks start as an empty list, and Reset empties them again.
        /// </summary>
        public class SuggestedTagBuffer : PreTagDataContainer, ISuggestedTag
        {
            public List<IContent> SuggestedLinkedContent { get; set; }
            public List<IContent> SuggestedLinksSelected { get; set; }
            public ISuggestedTag OriginalTag { get; set; }

            public bool MostRelevent { get; set; }

            public long ExternalID 
            { 
                get;
                set;
            }

            /// <summary>
            /// Copies the suggestion and keeps it as OriginalTag for Reset; the selection always
            /// starts as a new empty list.
            /// </summary>
            public SuggestedTagBuffer(ISuggestedTag tag)
            {
                OriginalTag = tag;
                ObjectID = tag.ObjectID;
                ID = tag.ID;
                IconID = tag.IconID;
                Caption = tag.Caption;
                IsPublic = tag.IsPublic;
                SuggestedLinkedContent = tag.SuggestedLinkedContent;
                SuggestedLinksSelected = new List<IContent>();
                MostRelevent = tag.MostRelevent;
            }         

            /// <summary>
            /// Restores every field from OriginalTag, which must be set, and replaces the selection
            /// with a new empty list.
            /// </summary>
            public void Reset()
            {
                ISuggestedTag original = OriginalTag;
                ObjectID = original.ObjectID;
                ID = original.ID;
                IconID = original.IconID;
                Caption = original.Caption;
                IsPublic = original.IsPublic;
                SuggestedLinkedContent = original.SuggestedLinkedContent;
                SuggestedLinksSelected = new List<IContent>();
                MostRelevent = original.MostRelevent;
            }

            public void UpdateFromSnapShot(TagSuggestedPropertiesControl control)
            {
                UpdateFromSnapShot(TagSuggestedPropertiesControl.SnapShot.TakeSnapShot(control));
            }

            /// <summary>
            /// ObjectID is taken from the snapshot's CategoryID. The checked and available links
            /// replace both lists, and IconID is recomputed last from the updated buffer.
            /// </summary>
            public void UpdateFromSnapShot(TagSuggestedPropertiesControl.SnapShot snapShot)
            {
                Caption = snapShot.Caption;
                ObjectID = snapShot.CategoryID;
                SuggestedLinksSelected = snapShot.CheckedLinks;
                SuggestedLinkedContent = snapShot.SuggestedLinks;

                IconID = Icons.Instance.GetTagIconID(this);
            }
        }
        #endregion





        #endregion
    }
}
