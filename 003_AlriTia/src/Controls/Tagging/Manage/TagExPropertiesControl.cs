/*
 * Combines an inner TagPropertiesControl, which holds name, category and privacy, with editors for
 * redirect target, keywords, hidden flag, description, share-with contacts and restricted admins.
 * LoadTag and LoadSuggestedTag build the redirect list and push a SnapShot made from an ITag into
 * the controls through SnapShot.Restore. TakeSnapShot reads the controls back into a SnapShot.
 * Restore also sets the shared fields currentLoadedTag, selectedAdmins and isAdmin, which the
 * click handlers and admin dialog read later. The privacy radio's tooltip is rebuilt by
 * UpdateLimitedToolTip whenever sharing, members or the inner control's state change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using QuariVia.Data;
using QuariVia.Assistants;
using QuariVia.Presentations;


using AlriTia.Auxilliary;
using AlriTia.Controls.Simple.Buttons;
using AlriTia.Controls.Tagging.Categories;
using AlriTia.Extra;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia.MetaData;
using AlriTia.Proxies;
using AlriTia.SimpleControls;
using AlriTia.Windows;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows.Parts;
using static AlriTia.Extra.More.Forms;
using AlriTia.Windows.Tagging;
using System.Linq;
using UIInfrastructure.Strategies;
using TaggingAssistant = QuariVia.Assistants.Tagging;
using Diagnostic;

namespace AlriTia.Controls.Tagging.Manage
{
    [UIFacadeAssigned(true)]
    [UsingUIFacade(true)]
    public partial class TagExPropertiesControl : TagProperties, IUseUIFacade
    {
        /// <summary>
        /// Set by SnapShot.Restore and again at the end of LoadTag and LoadSuggestedTag; read by
        /// TakeSnapShot, the admin dialog and LockedAdminsPredicate.
        /// </summary>
        private ITag currentLoadedTag;
        /// <summary>
        /// Replaced wholesale by Restore (from the snapshot's Admins) and by OnSelectAdmins; when
        /// null, the admin dialog falls back to the loaded tag's owners, then to only the current
        /// user.
        /// </summary>
        private List<ContactClass> selectedAdmins;
        /// <summary>
        /// Computed in Restore; checkboxShareContent_CheckedChanged uses it to decide whether the
        /// admin-only controls become usable when sharing is switched on.
        /// </summary>
        private bool isAdmin = true;


        /// <summary>
        /// Only the Me state refreshes the tooltip; Teams and Everyone leave it as it is.
        /// </summary>
        private void tagPropertiesControl1_UpdateNofity(object sender, EventArgs e)
        {
            SuspendLayout();

            switch(CollaborationState)
            {
                case TagCollaboration.Me:
                    UpdateLimitedToolTip();
                    break;
                case TagCollaboration.Teams:
                    break;
                case TagCollaboration.Everyone:
                    break;
            }
            ResumeLayout();
        }

        /// <summary>
        /// With the private radio unchecked the tooltip is cleared; otherwise the text lists up to
        /// five shared entries. Example: 8 items where the first is the current user and items two
        /// to five are A to D gives "Content Shared With:" then "'A', 'B', 'C', 'D' and 3 more.".
        /// </summary>
        void UpdateLimitedToolTip()
        {
            if (!tagPropertiesControl1.TagPrivacyControl.distributionPrivateRadio.Checked)
            {
                toolTip1.SetToolTip(tagPropertiesControl1.TagPrivacyControl.distributionPrivateRadio, null);
            }
            else
            {
                StringBuilder toolTipText = new StringBuilder();
                // The count includes the current user's own entry, so more than one item is needed
                // before anything counts as shared.
                var count = contactsListBox1.Items.Count;
                if (checkboxShareContent.Checked && count > 1)
                {
                    List<IShareWith> all = contactsListBox1.Items;
                    // At most the first five entries are scanned for names; null entries and the
                    // current user are skipped but still count toward the five.
                    int to = Math.Min(count, 5);
                    toolTipText.Append("Content Shared With:\n");
                    if (to > 1)
                    {
                        for (int i = 0; i < to; i++)
                        {
                            IShareWith member = all[i];
                            if (member == null)
                                continue;
                            if (UIConfigurationProxy.IsItMe(member))
                            {
                                continue;
                            }
                            toolTipText.AppendFormat("'{0}'", member.Caption);
                            toolTipText.Append(", ");
                        }
                        // Drops the ", " left after the last name.
                        toolTipText.Remove(toolTipText.Length - 2, 2);
                    }

                    // Entries beyond the first five are only counted, not named; with 8 items this
                    // appends " and 3 more.".
                    if (count - to > 0)
                    {
                        toolTipText.AppendFormat(" and {0} more.", count - to);
                    }
                    else
                    {
                        toolTipText.Append(".");
                    }
                }
                else
                {
                    // Used when sharing is off or the list holds no more than one entry.
                    toolTipText.Append("Private Workspace.");
                }
                toolTip1.SetToolTip(tagPropertiesControl1.TagPrivacyControl.distributionPrivateRadio, toolTipText.ToString());
            }
        }

        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// The facade is passed on so the inner control uses the same one.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            tagPropertiesControl1.SetUIFacade(facade);
        }

        private bool showCollaborationSelection = true;
        public bool ShowCollaborationSelection
        {
            get { return showCollaborationSelection; }
            set
            {
                showCollaborationSelection = value;
                // 118 is the inner control's designer height and 81 its designer minimum height,
                // so false shrinks it to the minimum.
                tagPropertiesControl1.Height = value ? 118 : 81;
            }
        }

        public TagCollaboration CollaborationState
        {
            get { return tagPropertiesControl1.CollaborationState;}
            set { tagPropertiesControl1.CollaborationState = value; }
        }
        public CategoriesComboBox CategoriesCombobox
        {
            get
            {
                return tagPropertiesControl1.CategoriesCombobox;
            }
        }
        /// <summary>
        /// While false, InvokeUpdateNofity raises nothing; LoadTag and LoadSuggestedTag clear it
        /// for the length of the load.
        /// </summary>
        private bool notifyUpdateEnabled = true;

        #region Snapshot

        /// <summary>
        /// Holds every editor's value so a tag's state can be applied to the control or captured
        /// from it. The private constructor leaves the static factories and DefaultState as the
        /// only ways to create one.
        /// </summary>
        public class SnapShot : ISnapShot
        {
            private SnapShot()
            {
            }

            public bool IsSharingContent { get; set; }

            public bool IsFake { get; set; }

            /// <summary>
            /// The outer try reports any failure through Errors.OnError and leaves the remaining
            /// controls as they were; ResumeLayout still runs afterwards.
            /// </summary>
            public void Restore(TagExPropertiesControl target)
            {
                target.SuspendLayout();
                // These overwrite the control's own fields, so any admins picked earlier in the
                // dialog are replaced by the snapshot's list.
                target.currentLoadedTag = Tag;
                target.selectedAdmins = Admins;
                bool partObj = true;
                try
                {
                    TagPropertiesSnapShot.Restore(target.tagPropertiesControl1);

                    // Redirect editing is disabled when the tag's creator is the current user.
                    target.panelRedirect.Enabled = !UIConfigurationProxy.IsItMe(CreatorID);
                    if (this.Redirect > 0)
                    {
                        // Only a positive redirect ID gets a name lookup; 0 means no redirect and
                        // hides the label.
                        target.labelRedirectTo.Text = TaggingAssistant.Instance.GetTagName(Redirect);
                        target.labelRedirectTo.Visible = (this.Redirect > 0);
                    }
                    else
                    {
                        target.labelRedirectTo.Visible = false;
                    }


                    target.comboBoxRedirect.Enabled = !UIConfigurationProxy.IsItMe(CreatorID);
                    // Picks the combo entry whose ID equals Redirect, so the redirect list has to
                    // be filled before this runs to select anything from it.
                    target.comboBoxRedirect.SelectedIndex = target.comboBoxRedirect.IndexOf(
                        new PreTagDataContainer { ID = Redirect },
                        (value, comboItem) => value.ID == comboItem.ID);

                    // Keywords, sharing, description and the contact list are all disabled for
                    // locked tags.
                    target.exTextBoxKeywords.Enabled = !Locked;
                    target.checkboxKeywords.Enabled = !Locked;
                    target.checkboxKeywords.Checked = this.UseKeywords;
                    target.exTextBoxKeywords.Text = this.Keywords;
                    target.checkBoxHidden.Checked = this.Hidden;

                    // The description goes through its own control's snapshot rather than being
                    // set directly.
                    DescriptionFieldControl.SnapShot descriptionFieldSnapshot = DescriptionFieldControl.SnapShot.CreateSnapShot(Description);
                    descriptionFieldSnapshot.Restore(target.descriptionFieldControl1);

                    // WORK SPACE
                    try
                    {
                        // The inner try keeps a failure while filling the contact list from
                        // stopping the admin and restriction setup below.
                        target.contactsListBox1.PopulateSortAndAddMeFirst(workspaceContactsField);
                        target.contactsListBox1.ResumeLayout();
                    }
                    catch (Exception exc)
                    {
                        Errors.OnError(this, exc);
                    }

                    target.checkBoxRestricted.Visible = partObj;
                    target.checkBoxRestricted.Checked = this.IsRestricted;
                    // Because && binds tighter than ||, this reads as: the creator is the current
                    // user, or the current user appears in a non-null Admins list.
                    bool adminCheck = partObj && UIConfigurationProxy.IsItMe(CreatorID) || Admins != null && Admins.Exists(UIConfigurationProxy.IsItMe);
                    target.isAdmin = adminCheck;
                    target.checkboxShareContent.Checked = IsSharingContent;
                    target.checkboxShareContent.Enabled = !Locked;

                    // Restriction can be changed only by an admin and only when the privacy
                    // snapshot does not have the private radio selected.
                    target.linkLabelRestricted.Visible = adminCheck && !TagPropertiesSnapShot.TagPrivacyControlSnapShot.distributionPrivateRadio;
                    target.checkBoxRestricted.Enabled = adminCheck && !TagPropertiesSnapShot.TagPrivacyControlSnapShot.distributionPrivateRadio;
                    target.linkLabelEditMembers.Visible = adminCheck && IsSharingContent;
                    target.contactsListBox1.Enabled = !Locked && IsSharingContent;
                    target.collaborationToolsStrip.Enabled = !Locked && adminCheck;
                    // The help icon appears exactly when the restricted box is disabled, and its
                    // tooltip names who can change it.
                    target.quickHelpRestricted.Visible = partObj && !target.checkBoxRestricted.Enabled;
                    if (!target.checkBoxRestricted.Enabled)
                    {
                        ContactClass adminSingle = ElementsFactory.Instance.GenerateContact(CreatorID);
                        string creatorCaption = adminSingle == null ? "unknown" : adminSingle.Caption;
                        string quickTip;

                        // With two or more admins all captions are joined, e.g. "Workspace Admins:
                        // A, B."; otherwise the creator is named, or "unknown" when no contact can
                        // be generated from CreatorID.
                        if (Admins != null && Admins.Count > 1)
                        {
                            quickTip = string.Format("Workspace Admins: {0}.", string.Join(", ", Admins.ConvertAll(contact => contact.Caption).ToArray()));
                        }
                        else
                        {
                             quickTip = string.Format("Workspace Admin is {0}", creatorCaption);
                        }
                        target.quickHelpRestricted.ToolTip = quickTip;
                    }

                    target.descriptionFieldControl1.Enabled = !Locked;
                }
                catch (Exception exc)
                {
                    Errors.OnError(this, exc);
                }
                target.ResumeLayout(false);
            }

            /// <summary>
            /// A redirect ID is taken only when the Redirect checkbox is unchecked and the combo
            /// has a selection; selecting the blank first entry also yields 0, since its ID is 0.
            /// </summary>
            public static SnapShot TakeSnapShot(TagExPropertiesControl host)
            {
                long redirect = !host.checkBoxRedirect.Checked && host.comboBoxRedirect.Items.Count > 0 && host.comboBoxRedirect.SelectedIndex != -1
                                    ? host.comboBoxRedirect.GetSelectedValue<ITag>().ID
                                    : 0;

                TagPropertiesControl.SnapShot tagPropertiesControlSnapShot = TagPropertiesControl.SnapShot.TakeSnapShot(host.tagPropertiesControl1);

                // Locked, CreatorID and IsNew are not read from the control and keep their
                // defaults; Tag and Admins are the control's current fields.
                return new SnapShot
                {
                    #region Tagging
                    Tag = host.currentLoadedTag,
                    TagPropertiesSnapShot = tagPropertiesControlSnapShot,
                    Redirect = redirect,
                    IsRestricted = host.checkBoxRestricted.Checked,
                    #endregion

                    #region Collaboration
                    Description = host.descriptionFieldControl1.Description,
                    workspaceContactsField = host.contactsListBox1.Items.FindAll(UIConfigurationProxy.IsItNotMe),
                    Admins = host.selectedAdmins,
                    Keywords = host.exTextBoxKeywords.Text,
                    UseKeywords = host.checkboxKeywords.Checked && host.checkboxKeywords.Enabled,
                    Hidden = host.checkBoxHidden.Checked && host.checkBoxHidden.Enabled,
                    IsSharingContent = host.checkboxShareContent.Checked,
                    #endregion
                };
            }

            /// <summary>
            /// Same as the two-argument overload with isSuggested false.
            /// </summary>
            public static SnapShot CreateSnapShot(ITag values)
            {
                return CreateSnapShot(values, false);
            }

            /// <summary>
            /// IsSharingContent is not read from the tag and keeps its default, false. Keywords
            /// are blanked for workspaces.
            /// </summary>
            public static SnapShot CreateSnapShot(ITag values, bool isSuggested)
            {
                return new SnapShot
                {
                    Tag = values,
                    Redirect = values.ReDirect,
                    TagPropertiesSnapShot = TagPropertiesControl.SnapShot.CreateSnapShot(values, isSuggested),
                    workspaceContactsField = values.ShareWith,
                    Description = values.Details,
                    Locked = values.Locked,
                    CreatorID = values.Creator,
                    IsRestricted = values.IsRestricted,
                    Admins = values.Owners,
                    IsNew = values.IsFake,
                    Keywords = values.IsWorkspace ? string.Empty : values.Keywords,
                    UseKeywords = values.UseKeywords,
                    Hidden = values.Hidden
                };
            }
            #region Deafult state
            /// <summary>
            /// Built once on first access and then shared; every caller gets the same instance, so
            /// changing its properties changes the default for all later callers.
            /// </summary>
            public static SnapShot defaultState;
            public static SnapShot DefaultState
            {
                get
                {
                    if (defaultState == null)
                    {
                        defaultState = new SnapShot
                                           {
                                               TagPropertiesSnapShot = TagPropertiesControl.SnapShot.DefaultState,
                                               Description = string.Empty,
                                               Redirect = 0,
                                               Locked = false,
                                               IsRestricted = false,
                                           };
                    }
                    return defaultState;
                }
            }
            #endregion
            #region Properties
            public ITag Tag { get; set; }
            public TagPropertiesControl.SnapShot TagPropertiesSnapShot { get; set; }

            public bool IsRestricted { get; set; }

            public CategoriesComboBox.SnapShot categoryField { get; set; }
            public List<IShareWith> workspaceContactsField { get; set; }
            public List<long> CollaborationToolIDs { get; set; }
            public string CollaborationKey { get; set; }
            public string Description { get; set; }

            public string Keywords { get; set; }
            public bool UseKeywords { get; set; }

            public long Redirect { get; set; }
            public bool Hidden { get; set; }
            public bool Locked { get; set; }
            public long CreatorID { get; set; }
            public List<ContactClass> Admins { get; set; }

            public bool IsNew { get; set; }
            #endregion
            #region Check default state
            /// <summary>
            /// Needs exactly one entry in workspaceContactsField (null fails) and an empty
            /// description; a null categoryField counts as default.
            /// </summary>
            public bool IsDefaultState()
            {
                return TagPropertiesSnapShot.IsDefaultState()
                    && workspaceContactsField != null && workspaceContactsField.Count == 1
                    && string.IsNullOrEmpty(Description)
                    && (categoryField == null || categoryField.IsDefaultState());
            }
            #endregion
        }
        #endregion

        public override string NameField
        {
            get
            {
                return tagPropertiesControl1.NameField;
            }
            set
            {
                tagPropertiesControl1.NameField = value;
            }
        }
        public string NameFieldStandByText
        {
            get { return tagPropertiesControl1.NameFieldStandByText; }
            set { tagPropertiesControl1.NameFieldStandByText = value; }
        }

        public bool AutoStandBy
        {
            get { return tagPropertiesControl1.AutoStandBy; }
            set { tagPropertiesControl1.AutoStandBy = value; }
        }

        public event EventHandler UpdateNofity;
        /// <summary>
        /// Raises UpdateNofity with this control as sender unless notifications are switched off or
        /// nobody is subscribed.
        /// </summary>
        private void InvokeUpdateNofity()
        {
            if (!notifyUpdateEnabled)
                return;
            if (UpdateNofity != null) UpdateNofity(this, EventArgs.Empty);
        }

        public TagExPropertiesControl()
        {
            InitializeComponent();
            // Clears the workspace panel's background after the designer setup.
            backgroundWorkspace.Background = FactoryBackgrounds.NoBackground;
        }

        #region Tagging

        /// <summary>
        /// A null tag is logged and ignored, leaving the previous state on screen. The redirect
        /// list is rebuilt before the snapshot is restored so that Restore can select the tag's
        /// redirect target in it.
        /// </summary>
        public void LoadTag(ITag tag)
        {
            if (tag == null)
            {
                DebugT.WriteLine("TagPropertiesControl LoadTag(tag) : parameter was null");
                return;
            }
            notifyUpdateEnabled = false;
            tagPropertiesControl1.LoadTag(tag);
            comboBoxRedirect.Items.Clear();
            // Redirect is offered only for public tags that allow it.
            if (!tag.IsPublic || !tag.CanRedirect)
            {
                panelRedirect.Visible = false;
            }
            else
            {
                List<ITag> tags = TaggingAssistant.Instance.GetTags(TaggingScope.All);
                // Candidates exclude hidden tags, tags that already redirect elsewhere, and the
                // tag itself.
                List<ITag> items = tags.FindAll(item => !item.Hidden && item.ReDirect == 0 && item.ID != tag.ID);
                // The blank entry with ID 0 sits at index 0 and stands for "no redirect".
                items.Insert(0, new PreTagDataContainer()
                                    {
                                        Caption = " ",
                                        ID = 0
                                    });
                comboBoxRedirect.LoadList(items.ConvertAll(element => new ListItem<ITag>(element, element.Caption)));
                // Selects the entry whose ID matches the tag's ReDirect; Math.Max turns a negative
                // index into 0, the blank entry.
                comboBoxRedirect.SelectedIndex = Math.Max(
                    0,
                    comboBoxRedirect.IndexOf(tag, (comboItem, value) => value.ReDirect == comboItem.ID)
                );

                panelRedirect.Visible = true;
            }
            descriptionFieldControl1.Enabled = !tag.Locked;

            // Restore sets currentLoadedTag, Description enablement and the combo selection again,
            // so it wins over the values set above.
            TagExPropertiesControl.SnapShot.CreateSnapShot(tag).Restore(this);

            tagPropertiesControl1.QuickHelpToolTip = TextsResources.Instance.LockedTagGuidingText(tag);
            notifyUpdateEnabled = true;
            currentLoadedTag = tag;
        }

        /// <summary>
        /// Unlike LoadTag, this restores the snapshot before rebuilding the redirect list and does
        /// not check IsPublic.
        /// </summary>
        public void LoadSuggestedTag(ITag tag)
        {
            if (tag == null)
            {
                DebugT.WriteLine("TagPropertiesControl LoadTag(tag) : parameter was null");
                return;
            }
            notifyUpdateEnabled = false;
            // Restore runs before the combo is rebuilt, so its redirect selection is made against
            // the old list and then replaced by the selection below.
            SuspendLayout();

            // The true flag marks the inner control's snapshot as a suggested tag.
            SnapShot.CreateSnapShot(tag, true).Restore(this);

            tagPropertiesControl1.QuickHelpToolTip = TextsResources.Instance.LockedTagGuidingText(tag);

            comboBoxRedirect.Items.Clear();
            // Only CanRedirect is checked here, so non-public suggested tags can still show the
            // redirect panel.
            if (!tag.CanRedirect)
            {
                panelRedirect.Visible = false;
            }
            else
            {
                List<ITag> tags = TaggingAssistant.Instance.GetTags(TaggingScope.All);
                List<ITag> items = tags.FindAll(item => !item.Hidden && item.ReDirect == 0 && item.ID != tag.ID);
                items.Insert(0, new PreTagDataContainer()
                                    {
                                        Caption = " ",
                                        ID = 0
                                    });
                comboBoxRedirect.LoadList(items.ConvertAll(element => new ListItem<ITag>(element, element.Caption)));
                comboBoxRedirect.SelectedIndex = Math.Max(
                    0,
                    comboBoxRedirect.IndexOf(tag, (comboItem, value) => value.ReDirect == comboItem.ID)
                );
                panelRedirect.Visible = true;
            }
            descriptionFieldControl1.Enabled = !tag.Locked;
            ResumeLayout();
            notifyUpdateEnabled = true;
            currentLoadedTag = tag;
        }

        bool _loaded; 
        /// <summary>
        /// The flag only records that Load has run once; the handler has no other effect.
        /// </summary>
        private void TagExPropertiesControl_Load(object sender, EventArgs e)
        {
            if (_loaded)
                return; // Prevents from being called twice. 
            _loaded = true;
        }


        #endregion
        public void SelectCategory(CategoryClass category)
        {
            tagPropertiesControl1.SelectCategory(category);
        }

        #region Collaborators List
        /// <summary>
        /// Editing the members list is allowed only while the restricted box is enabled, which
        /// requires admin rights and sharing on.
        /// </summary>
        private void linkLabelEditMembers_Click(object sender, EventArgs e)
        {
            if(checkBoxRestricted.Enabled)
                ManageMembers();
        }

        private void contactsListBox1_DoubleClick(object sender, EventArgs e)
        {
            if (checkBoxRestricted.Enabled)
                ManageMembers();
        }

        /// <summary>
        /// The current user is removed from the list before it is handed to the dialog; the dialog
        /// reports the result through AfterManageMembers.
        /// </summary>
        void ManageMembers()
        {
            var currentMembers = contactsListBox1.Items;
            currentMembers.RemoveAll(UIConfigurationProxy.IsItMe);
            DialogsAssistant.ManageMembersDialog(Handle, currentMembers, AfterManageMembers);
        }

        /// <summary>
        /// Rebuilds the list from the dialog result, sorts it A to Z and puts the current user back
        /// at the top if the result lacks them, then refreshes the tooltip since the member count
        /// may have changed.
        /// </summary>
        private void AfterManageMembers(object sender, EventArgs<List<IShareWith>> e)
        {
            contactsListBox1.SuspendLayout();

            var format = new ShareWithListBox.FormatTemplate();
            contactsListBox1.PopulateAllItemsList(e.Item, format);
            contactsListBox1.SortAtoZ();

            //// put 'me' at the top
            if (!e.Item.Exists(UIConfigurationProxy.IsItMe))
                contactsListBox1.AddItemFirst(format.CreateInstance(UIConfigurationProxy.Me));

            contactsListBox1.ResumeLayout();
            UpdateLimitedToolTip();
        }
        /// <summary>
        /// Null input is ignored. Workspace entries are filtered out before display, but the check
        /// for the current user looks at the unfiltered input.
        /// </summary>
        public void LoadContacts(List<IShareWith> contactsAndTeams)
        {
            if (contactsAndTeams == null)
                return;
            var format = new ShareWithListBox.FormatTemplate();
            contactsListBox1.PopulateAllItemsList(contactsAndTeams.FindAll(item=>!item.IsWorkspace), format);
            contactsListBox1.SortAtoZ();
            if (!contactsAndTeams.Exists(UIConfigurationProxy.IsItMe))
                contactsListBox1.AddItemFirst(format.CreateInstance(UIConfigurationProxy.Me));
        }
        #endregion

        #region restricted
        /// <summary>
        /// Opens a floating admin picker under the link. Starting admins come from selectedAdmins,
        /// else the loaded tag's owners, else only the current user; candidates are only the
        /// ContactClass entries of the share list.
        /// </summary>
        void linkLabelRestricted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TagAdminsSelection restrictedControl = new TagAdminsSelection();
            if (currentLoadedTag != null && selectedAdmins == null)
                selectedAdmins = currentLoadedTag.Owners;

            List<ContactClass> admins = selectedAdmins ??
                                        new List<ContactClass> {UIConfigurationProxy.Me};

            List<IShareWith> iAdmins = admins.ConvertAll(contact => (IShareWith)contact);
            List<IShareWith> iContacts = contactsListBox1.Items.FindAll(contact => contact is ContactClass);
            restrictedControl.LoadData(iAdmins, iContacts, LockedAdminsPredicate);

            restrictedControl.Callback = OnSelectAdmins;
            FlatWindow flatWindow = DialogsAssistant.WrapControlFloat(restrictedControl, 
                DialogsAssistant.CalcPosition(linkLabelRestricted, ContentAlignment.BottomLeft));
            flatWindow.Show();

            
        }

        /// <summary>
        /// Marks the current user and the loaded tag's creator as admins the picker must keep.
        /// </summary>
        private bool LockedAdminsPredicate(IShareWith contact)
        {
            return UIConfigurationProxy.IsItMe(contact.ID) || 
                (currentLoadedTag != null && currentLoadedTag.Creator == contact.ID);
        }

        /// <summary>
        /// Entries that are not ContactClass become null through the as cast. Picking admins always
        /// turns the restricted box on.
        /// </summary>
        void OnSelectAdmins(object sender, EventArgs<List<IShareWith>> e)
        {
            selectedAdmins = e.Item.ConvertAll(contact => contact as ContactClass);
            checkBoxRestricted.Checked = true;
        }
        #endregion

        #region Collaboration

        /// <summary>
        /// After switching the inner control to workspace mode, the update handler is run directly
        /// so the tooltip matches the new state.
        /// </summary>
        public void SetWorkspaceMode()
        {
            tagPropertiesControl1.SetWorkspace();
            tagPropertiesControl1_UpdateNofity(this, EventArgs.Empty);
        }

        private void comboBoxRedirect_DropDownClosed(object sender, EventArgs e)
        {
            // Index 0 is the blank "no redirect" entry, so only a higher index names a target.
            if(comboBoxRedirect.SelectedIndex > 0)
            {
                ITag tag = comboBoxRedirect.GetSelectedValue<ITag>();
                labelRedirectTo.Text = tag.Caption;
                labelRedirectTo.Visible = true;
            }
            else
            {
                labelRedirectTo.Visible = false;
            }
            // The combo is shown only while choosing; once it closes, the link takes its place
            // again.
            comboBoxRedirect.Visible = false;
            linkRedirect.Visible = true;
        }

        /// <summary>
        /// Swaps the link for the combo and opens its drop-down at once; DropDownClosed swaps them
        /// back.
        /// </summary>
        private void linkRedirect_MouseUp(object sender, MouseEventArgs e)
        {
            linkRedirect.Visible = false;
            comboBoxRedirect.Visible = true;
            comboBoxRedirect.BringToFront();
            comboBoxRedirect.DroppedDown = true;
        }


        #endregion

        public void ReloadCategories()
        {
            tagPropertiesControl1.ReloadCategories();
        }


        private void linkBoxesHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help text for the checkboxes through the process assistant.
            ProcessAssistant.Instance.Start(TextsResources.Instance.GetHelp(HelpTextENUM.CheckBoxesHELP));
        }

        private void checkboxShareContent_CheckedChanged(object sender, EventArgs e)
        {
            SuspendLayout();
            // Turning sharing on enables the list for everyone but the admin-only controls only
            // when isAdmin is true; turning it off disables all of them.
            if (checkboxShareContent.Checked)
            {
                contactsListBox1.Enabled = true;
                linkLabelRestricted.Enabled = isAdmin;
                linkLabelEditMembers.Visible = isAdmin;
                checkBoxRestricted.Enabled = isAdmin;
            }
            else
            {
                contactsListBox1.Enabled = false;
                linkLabelRestricted.Enabled = false;
                linkLabelEditMembers.Visible = false;
                checkBoxRestricted.Enabled = false;
            }

            UpdateLimitedToolTip();
            ResumeLayout();
        }
    }
}
