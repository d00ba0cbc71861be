/*
 * A WinForms user control that shows and edits one tag's name, category, share-with members and
 * related tags, with links to advanced options, company options and the tag's web page. LoadTag
 * turns an ITag into a nested SnapShot, whose Restore pushes the values into the child controls,
 * stores the tag in currentLoadedTag and enables or disables editing by the tag's Locked flag.
 * Edits to the name, category, star and tag selection go through AfterUpdated, which raises
 * UpdateNofity unless a load is in progress or SuspendUpdate is set. Creator names come from a
 * contact dictionary that the control fills lazily, or that a caller can supply through
 * LoadContactsCache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Windows;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows.Manage;
using AlriTia.Extra;
using QuariVia.Data;
using AlriTia.Controls.Tagging.Categories;
using static AlriTia.Extra.MoreQuameLia.Data;
using AlriTia.Proxies;
using QuariVia.Drivers;
using QuariVia.Assistants;

using System.Drawing;
using Diagnostic;

namespace AlriTia.Controls.Tagging.Manage
{
    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]

    public class TagSimplePropertiesControl : TagProperties, IUseUIFacade
    {
        #region CTOR & Dispose

        private System.Windows.Forms.Label labelShareWith;
        private System.Windows.Forms.LinkLabel linkLabelEditMembers;
        private AlriTia.Windows.Parts.ShareWithListBox shareWithListBox1;
        private AlriTia.SimpleControls.Buttons.ExStar exStar1;
        private AlriTia.Controls.Tagging.Categories.CategoriesComboBox categoryField;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelCreator;
        private AlriTia.SimpleControls.ExTextBox nameField;
        private System.Windows.Forms.LinkLabel linkBoxesHelp;
        private System.Windows.Forms.LinkLabel linkAdvanced;
        private System.Windows.Forms.LinkLabel labelRelatedTags;
        private AlriTia.Controls.Complex.Tags.TagsToolStrip tagsToolStrip1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.LinkLabel linkLabelSpecialCategoryOptions;
        private System.Windows.Forms.LinkLabel linkToWeb;

        /// <summary>
        /// The tag being edited, set only by SnapShot.Restore; the handlers change its Tags,
        /// CustomValues and owners, and the advanced dialog loads it.
        /// </summary>
        private ITag currentLoadedTag;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Maps contact id to contact and is filled on demand by GetContact; LoadContactsCache can
        /// replace it with a dictionary owned by the caller.
        /// </summary>
        private Dictionary<long, ContactClass> contactsCache = new Dictionary<long, ContactClass>();
        /// <summary>
        /// Set once LoadContactsCache accepts a dictionary, so that Dispose leaves a dictionary
        /// that other holders may still use.
        /// </summary>
        private bool contactsCacheExternal = false;

        /// <summary>
        /// The contact cache is cleared and dropped only on the disposing path, only when
        /// components exists, and only when this control owns the cache.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (!contactsCacheExternal)
                {
                    contactsCache.Clear();
                    contactsCache = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this wires the events: name text, category change and star click
        /// call AfterUpdated; the Edit List link and a double-click in the member list open the
        /// member dialog; the other links go to their own handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UIInfrastructure.Strategies.BackgroundEmpty backgroundEmpty1 = new UIInfrastructure.Strategies.BackgroundEmpty();
            labelShareWith = new System.Windows.Forms.Label();
            linkLabelEditMembers = new System.Windows.Forms.LinkLabel();
            shareWithListBox1 = new AlriTia.Windows.Parts.ShareWithListBox();
            exStar1 = new AlriTia.SimpleControls.Buttons.ExStar();
            categoryField = new AlriTia.Controls.Tagging.Categories.CategoriesComboBox();
            labelCategory = new System.Windows.Forms.Label();
            labelName = new System.Windows.Forms.Label();
            nameField = new AlriTia.SimpleControls.ExTextBox();
            linkBoxesHelp = new System.Windows.Forms.LinkLabel();
            labelCreator = new System.Windows.Forms.Label();
            linkAdvanced = new System.Windows.Forms.LinkLabel();
            labelRelatedTags = new System.Windows.Forms.LinkLabel();
            tagsToolStrip1 = new AlriTia.Controls.Complex.Tags.TagsToolStrip();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            linkLabelSpecialCategoryOptions = new System.Windows.Forms.LinkLabel();
            linkToWeb = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // labelShareWith
            // 
            labelShareWith.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            labelShareWith.Font = new System.Drawing.Font("Tahoma", 8.25F);
            labelShareWith.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            labelShareWith.Location = new System.Drawing.Point(5, 111);
            labelShareWith.Name = "labelShareWith";
            labelShareWith.Size = new System.Drawing.Size(189, 13);
            labelShareWith.TabIndex = 27;
            labelShareWith.Text = "Workspace content is shared with:";
            // 
            // linkLabelEditMembers
            // 
            linkLabelEditMembers.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            linkLabelEditMembers.AutoSize = true;
            linkLabelEditMembers.Font = new System.Drawing.Font("Tahoma", 8F);
            linkLabelEditMembers.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            linkLabelEditMembers.Location = new System.Drawing.Point(148, 207);
            linkLabelEditMembers.Name = "linkLabelEditMembers";
            linkLabelEditMembers.Size = new System.Drawing.Size(44, 13);
            linkLabelEditMembers.TabIndex = 28;
            linkLabelEditMembers.TabStop = true;
            linkLabelEditMembers.Text = "Edit List";
            linkLabelEditMembers.Click += new System.EventHandler(linkLabelEditMembers_Click);
            // 
            // shareWithListBox1
            // 
            shareWithListBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | (AnchorStyles.Left | AnchorStyles.Right))));
            backgroundEmpty1.Enabled = true;
            backgroundEmpty1.HoldDispose = false;
            this.shareWithListBox1.Background = backgroundEmpty1;
            this.shareWithListBox1.Location = new System.Drawing.Point(6, 127);
            this.shareWithListBox1.MultiSelect = true;
            this.shareWithListBox1.Name = "shareWithListBox1";
            this.shareWithListBox1.RegisterControl = true;
            this.shareWithListBox1.SelectedIndex = -1;
            this.shareWithListBox1.ShowFilter = false;
            this.shareWithListBox1.Size = new System.Drawing.Size(190, 77);
            this.shareWithListBox1.TabIndex = 29;
            this.shareWithListBox1.TabStop = false;
            this.shareWithListBox1.TopIndex = 0;
            this.shareWithListBox1.DoubleClickList += new System.EventHandler(this.contactsListBox1_DoubleClick);
            // 
            // exStar1
            // 
            exStar1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            exStar1.BackColor = System.Drawing.Color.Transparent;
            exStar1.Location = new System.Drawing.Point(178, 19);
            exStar1.Name = "exStar1";
            exStar1.ShowFocus = false;
            exStar1.Size = new System.Drawing.Size(16, 16);
            exStar1.TabIndex = 34;
            this.toolTip1.SetToolTip(this.exStar1, "Subscribe to this workspace");
            exStar1.Visible = false;
            exStar1.Click += new System.EventHandler(this.exStar1_Click);
            // 
            // categoryField
            // 
            categoryField.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            categoryField.CategoriesToDisplay = CategoriesType.Tags;
            categoryField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            categoryField.FormattingEnabled = true;
            categoryField.Location = new System.Drawing.Point(6, 83);
            categoryField.Name = "categoryField";
            categoryField.SelectedCategory = null;
            categoryField.Size = new System.Drawing.Size(188, 21);
            categoryField.TabIndex = 31;
            categoryField.SelectedIndexChanged += new System.EventHandler(this.categoryField_SelectedIndexChanged);
            // 
            // labelCategory
            // 
            labelCategory.Font = new System.Drawing.Font("Tahoma", 8F);
            labelCategory.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            labelCategory.Location = new System.Drawing.Point(5, 69);
            labelCategory.Name = "labelCategory";
            labelCategory.Size = new System.Drawing.Size(52, 13);
            labelCategory.TabIndex = 33;
            labelCategory.Text = "Category";
            // 
            // labelName
            // 
            labelName.Font = new System.Drawing.Font("Tahoma", 8F);
            labelName.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            labelName.Location = new System.Drawing.Point(5, 1);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(34, 13);
            labelName.TabIndex = 32;
            labelName.Text = "Name";
            // 
            // nameField
            // 
            nameField.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            nameField.AutoStandBy = false;
            nameField.BackColor = System.Drawing.Color.Transparent;
            nameField.Location = new System.Drawing.Point(6, 17);
            nameField.MinimumSize = new System.Drawing.Size(20, 20);
            nameField.Multiline = false;
            nameField.Name = "nameField";
            nameField.ReadOnly = false;
            nameField.SelectedText = "";
            nameField.SelectionLength = 0;
            nameField.SelectionStart = 0;
            nameField.Size = new System.Drawing.Size(190, 21);
            nameField.StandByText = "Click here to enter name.";
            nameField.TabIndex = 30;
            nameField.TextChangedEvent += new System.EventHandler(this.nameField_TextChangedEvent);
            // 
            // linkBoxesHelp
            // 
            linkBoxesHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            linkBoxesHelp.AutoSize = true;
            linkBoxesHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            linkBoxesHelp.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            linkBoxesHelp.Location = new System.Drawing.Point(124, 265);
            linkBoxesHelp.Name = "linkBoxesHelp";
            linkBoxesHelp.Size = new System.Drawing.Size(68, 13);
            linkBoxesHelp.TabIndex = 41;
            linkBoxesHelp.TabStop = true;
            linkBoxesHelp.Text = "(what\'s this?)";
            linkBoxesHelp.Visible = false;
            // 
            // labelCreator
            // 
            labelCreator.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            labelCreator.AutoEllipsis = true;
            labelCreator.AutoSize = true;
            labelCreator.Font = new System.Drawing.Font("Tahoma", 8.25F);
            labelCreator.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            labelCreator.Location = new System.Drawing.Point(5, 226);
            labelCreator.MaximumSize = new System.Drawing.Size(141, 13);
            labelCreator.Name = "labelCreator";
            labelCreator.Size = new System.Drawing.Size(130, 13);
            labelCreator.TabIndex = 27;
            labelCreator.Text = "Created by Jane Doe at 11/11/2011";
            // 
            // linkAdvanced
            // 
            linkAdvanced.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            linkAdvanced.AutoSize = true;
            linkAdvanced.Font = new System.Drawing.Font("Tahoma", 8.25F, 
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            linkAdvanced.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            linkAdvanced.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            linkAdvanced.Location = new System.Drawing.Point(5, 366);
            linkAdvanced.Name = "linkAdvanced";
            linkAdvanced.Size = new System.Drawing.Size(80, 13);
            linkAdvanced.TabIndex = 42;
            linkAdvanced.TabStop = true;
            linkAdvanced.Text = "Advanced Options";
            linkAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkAdvanced_LinkClicked);
            // 
            // labelRelatedTags
            // 
            labelRelatedTags.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            labelRelatedTags.Font = new System.Drawing.Font("Tahoma", 8.25F);
            labelRelatedTags.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            labelRelatedTags.LinkArea = new System.Windows.Forms.LinkArea(21, 6);
            labelRelatedTags.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            labelRelatedTags.Location = new System.Drawing.Point(5, 226);
            labelRelatedTags.Name = "labelRelatedTags";
            labelRelatedTags.Size = new System.Drawing.Size(153, 13);
            labelRelatedTags.TabIndex = 43;
            labelRelatedTags.TabStop = true;
            labelRelatedTags.Text = "&Part of Workspaces (modify):";
            labelRelatedTags.UseCompatibleTextRendering = true;
            labelRelatedTags.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(labelRelatedTags_LinkClicked);
            // 
            // tagsToolStrip1
            // 
            tagsToolStrip1.Anchor = ((AnchorStyles)((((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right))));
            tagsToolStrip1.BackColor = System.Drawing.Color.Transparent;
            tagsToolStrip1.EmptyGroupLinkAction = null;
            tagsToolStrip1.EmptyTagCaption = "Click here to add to workspaces";
            tagsToolStrip1.EmptyTagLinkAction = null;
            tagsToolStrip1.FirstLineVisible = true;
            tagsToolStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            tagsToolStrip1.Location = new System.Drawing.Point(3, 242);
            tagsToolStrip1.Name = "tagsToolStrip1";
            tagsToolStrip1.Size = new System.Drawing.Size(193, 24);
            tagsToolStrip1.TabIndex = 44;
            // 
            // linkLabelSpecialCategoryOptions
            // 
            linkLabelSpecialCategoryOptions.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            linkLabelSpecialCategoryOptions.AutoSize = true;
            linkLabelSpecialCategoryOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, 
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            linkLabelSpecialCategoryOptions.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            linkLabelSpecialCategoryOptions.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            linkLabelSpecialCategoryOptions.Location = new System.Drawing.Point(5, 351);
            linkLabelSpecialCategoryOptions.Name = "linkLabelSpecialCategoryOptions";
            linkLabelSpecialCategoryOptions.Size = new System.Drawing.Size(80, 13);
            linkLabelSpecialCategoryOptions.TabIndex = 45;
            linkLabelSpecialCategoryOptions.TabStop = true;
            linkLabelSpecialCategoryOptions.Text = "Special Options";
            linkLabelSpecialCategoryOptions.Visible = false;
            linkLabelSpecialCategoryOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabelSpecialCategoryOptions_LinkClicked);
            // 
            // linkToWeb
            // 
            linkToWeb.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            linkToWeb.AutoEllipsis = true;
            linkToWeb.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            linkToWeb.Location = new System.Drawing.Point(5, 48);
            linkToWeb.Name = "linkToWeb";
            linkToWeb.Size = new System.Drawing.Size(189, 16);
            linkToWeb.TabIndex = 46;
            linkToWeb.TabStop = true;
            linkToWeb.Text = "Open Workspace in Web";
            linkToWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkToWeb_LinkClicked);
            // 
            // TagSimplePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(linkToWeb);
            this.Controls.Add(linkLabelSpecialCategoryOptions);
            this.Controls.Add(tagsToolStrip1);
            this.Controls.Add(labelRelatedTags);
            this.Controls.Add(linkLabelEditMembers);
            this.Controls.Add(linkBoxesHelp);
            this.Controls.Add(exStar1);
            this.Controls.Add(categoryField);
            this.Controls.Add(labelCategory);
            this.Controls.Add(labelName);
            this.Controls.Add(nameField);
            this.Controls.Add(labelShareWith);
            this.Controls.Add(labelCreator);
            this.Controls.Add(this.shareWithListBox1);
            this.Name = "TagSimplePropertiesControl";
            this.Size = new System.Drawing.Size(200, 389);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

      
        /// <summary>
        /// Outside the designer, the related-tags tool strip is registered with
        /// ImperaQuickViewManager, using TryExtractFromTag as the extractor.
        /// </summary>
        public TagSimplePropertiesControl()
        {
            InitializeComponent();

            if (!DesignMode)
                   ImperaQuickViewManager.RegisterToolStrip(tagsToolStrip1.ToolStrip, ImperaQuickViewManager.TryExtractFromTag);
        }

        #endregion

        /// <summary>
        /// Must be set through SetUIFacade before UpdateTagsLine runs with a non-null header,
        /// because that path reads UIFacade.FactoryQuickActions.
        /// </summary>
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
        }

        public override string NameField
        {
            get
            {
                return nameField.Text;
            }
            set
            {
                nameField.Text = value;
            }
        }

        public bool AutoStandBy
        {
            get
            {
                return nameField.AutoStandBy;
            }
            set
            {
                nameField.AutoStandBy = value;
            }
        }

        public string NameFieldStandByText
        {
            get
            {
                return nameField.StandByText;
            }
            set
            {
                nameField.StandByText = value;
            }
        }

        /// <summary>
        /// Exposes the combo box itself, so callers can read or change the category selection
        /// directly.
        /// </summary>
        public CategoriesComboBox CategoriesCombobox
        {
            get
            {
                return categoryField;
            }
        }

        public void SelectCategory(CategoryClass category)
        {
            categoryField.SelectedCategory = category;
        }


        /// <summary>
        /// Using this makes sure we don't load data of the same contact multiple times.
        /// </summary>
        public void LoadContactsCache(Dictionary<long,ContactClass> cache)
        {
            // A null argument is ignored, so the current dictionary and its ownership stay as they
            // were.
            if (cache == null)
                return;

            contactsCacheExternal = true;
            contactsCache = cache;
        }

        /// <summary>
        /// Connect this to the <see cref="contactsCache"/>; may return null
        /// </summary>
        private ContactClass GetContact(long id)
        {
            ContactClass contact;
            // On a miss, the generated contact is stored even when it is null, so later lookups
            // for that id return null at once and do not call the factory again.
            if (!contactsCache.TryGetValue(id, out contact))
            {
                contactsCache[id] = contact = ElementsFactory.Instance.GenerateContact(id, true);
            }

            return contact;
        }

        /// <summary>
        /// LoadTag resets this to 0 on every call, including calls with a null tag.
        /// </summary>
        public long TemporaryIdForLoadedTag
        {
            get;
            set;
        }

        public void LoadTag(ITag tag)
        {
            TemporaryIdForLoadedTag = 0;

            // A null tag is logged and ignored, so the previous tag's values stay shown and
            // currentLoadedTag does not change.
            if (tag == null)
            {
                DebugT.WriteLine("TagPropertiesControl LoadTag(tag) : parameter was null");
                return;
            }

            SuspendLayout();
            // Restoring the name and category fires their change handlers; turning this off keeps
            // that load from being reported as a user edit through UpdateNofity.
            notifyUpdateEnabled = false;

            // The snapshot's Restore sets currentLoadedTag, the name, the category, the tags line,
            // the enabled states, the owners and the member list.
            SnapShot.CreateSnapShot(tag, true).Restore(this);

            ContactClass creator = GetContact(tag.Creator);
            if (creator != null)
            {
                labelCreator.Visible = true;
                // The creator line reads "Created by you" when the creator id is the current user,
                // and otherwise shows the contact's caption.
                labelCreator.Text = string.Format("Created by {0}", UIConfigurationProxy.IsItMe(tag.Creator) ? "you" : creator.Caption);
            }
            else
            {
                labelCreator.Visible = false;
            }
            
            notifyUpdateEnabled = true;

            try
            {
                // A URL is looked up only for positive ids; the web link is enabled only when the
                // URL is non-empty and well-formed.
                workspaceUrl = tag.ID > 0 ? LocalDriversEngine.Instance.GetWorkspaceURL(tag.ID) : null;
                linkToWeb.Enabled = !string.IsNullOrEmpty(workspaceUrl) && Uri.IsWellFormedUriString(workspaceUrl, UriKind.RelativeOrAbsolute);
            }
            catch (Exception ex)
            {
                // Any lookup failure is reported, the URL is cleared and the link is disabled, so
                // linkToWeb_LinkClicked returns at once.
                Errors.OnError(this, ex);
                workspaceUrl = null;
                linkToWeb.Enabled = false;
            }
            

            LoadSpecialOptions(tag);
            
            ResumeLayout();
        }

        /// <summary>
        /// The extra options link is shown only for tags whose ObjectID is SystemObjects.Company,
        /// with the text "Company Options"; it is hidden for every other object id.
        /// </summary>
        private void LoadSpecialOptions(ITag tag)
        {
            linkLabelSpecialCategoryOptions.Visible = true;
            switch ((SystemObjects) tag.ObjectID)
            {
                case SystemObjects.Company:
                    linkLabelSpecialCategoryOptions.Text = "Company Options";
                    return;
                default:
                    linkLabelSpecialCategoryOptions.Visible = false; 
                    return;
            }
        }

	    
	    private void linkLabelSpecialCategoryOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (currentLoadedTag == null)
                return;
            
            switch ((SystemObjects)currentLoadedTag.ObjectID)
            {
                case SystemObjects.Company:
                    WorkspaceCompanyAdvancedOptionsDialog dialog = new WorkspaceCompanyAdvancedOptionsDialog();
                    dialog.LoadWorkspace(currentLoadedTag);
                    DialogResult result = dialog.ShowDialog(new DialogsAssistant.DialogParent(this.Handle));
                    if (result == DialogResult.OK)
                    {
                        // On OK, all existing custom values are removed before the two keys are
                        // written, so only IsShared and Domains remain.
                        currentLoadedTag.CustomValues.Clear();
                        currentLoadedTag.CustomValues["IsShared"] = dialog.IsShared;
                        currentLoadedTag.CustomValues["Domains"] = dialog.Domains;
                    }
                    return; 
            }    
        }

        private void linkLabelEditMembers_Click(object sender, EventArgs e)
        {
            ManageMembers();
        }

        private void contactsListBox1_DoubleClick(object sender, EventArgs e)
        {
            ManageMembers();
        }

        private void ManageMembers()
        {
            // The current user is removed before the dialog opens, so that entry cannot be edited
            // there; AfterManageMembers puts it back first through PopulateSortAndAddMeFirst.
            List<IShareWith> members = shareWithListBox1.Items;
            
            members.RemoveAll(UIConfigurationProxy.IsItMe);
            
            DialogsAssistant.ManageMembersDialog(Handle,members, AfterManageMembers);
        }

        private void AfterManageMembers(object sender, Extra.More.Generics.EventArgs<List<IShareWith>> e)
        {            
            shareWithListBox1.PopulateSortAndAddMeFirst(e.Item);
        }

        #region Tags

        /// <summary>
        /// A null line hides the first tags line. With a header, a quick-action button is built
        /// that filters on the header's ID and reports back to OnUserSelectedTags; its PerformClick
        /// becomes the empty-caption action that labelRelatedTags_LinkClicked also calls. Without a
        /// button, the earlier EmptyTagLinkAction is kept.
        /// </summary>
        public void UpdateTagsLine(IData header, List<ITag> line)
        {
            if (line != null)
            {
                ToolStripItem btnManage;
                
                if (header != null)
                {
                    btnManage = UIFacade.FactoryQuickActions.TagActionInstance
                        (this.Handle, header, Width, cdd => cdd.ID == header.ID, false, OnUserSelectedTags);
                }
                else
                {
                    btnManage = null;
                }

                if (btnManage != null)
                {
                    tagsToolStrip1.EmptyTagLinkAction = btnManage.PerformClick;
                }

                tagsToolStrip1.ReloadFirstLine(btnManage, line, header);
                tagsToolStrip1.FirstLineVisible = true;
            }
            else
            {
                tagsToolStrip1.FirstLineVisible = false;
            }
        }

        public List<ITag> Tags
        {
            get
            {
                // Returns the loaded tag's own list, which OnUserSelectedTags changes in place.
                return currentLoadedTag.Tags;
            }
        }

        /// <summary>
        /// Replaces the loaded tag's tags in place and then redraws the line. For example, a null
        /// selection empties the list, and UpdateTagsLine(tag, null) hides the line before
        /// AfterUpdated runs.
        /// </summary>
        private void OnUserSelectedTags(object sender, AlriTia.Extra.More.Generics.EventArgs<List<ITag>> e)
        {
            var tags = currentLoadedTag.Tags;
            
            tags.Clear();
            if(e.Item!=null)
            {
                tags.AddRange(e.Item);
            }
            
            UpdateTagsLine(currentLoadedTag, e.Item);                                    
            AfterUpdated();
        }

        #endregion

        private void nameField_TextChangedEvent(object sender, EventArgs e)
        {
            AfterUpdated();
        }

        private void categoryField_SelectedIndexChanged(object sender, EventArgs e)
        {
            AfterUpdated();
        }

        private void exStar1_Click(object sender, EventArgs e)
        {
            AfterUpdated();
        }

        #region Update

        /// <summary>
        /// Raised by AfterUpdated after a name, category, star or tag-selection change.
        /// </summary>
        public event EventHandler UpdateNofity;

        // ReSharper disable InconsistentNaming
        private bool notifyUpdateEnabled = true;
        /// <summary>
        /// Set by callers through SuspendUpdate; notifyUpdateEnabled is the separate switch that
        /// LoadTag turns off and on.
        /// </summary>
        private bool suspendUpdate = false;
        // ReSharper restore InconsistentNaming

        public bool SuspendUpdate
        {
            get
            {
                return suspendUpdate;
            }
            set
            {
                suspendUpdate = value;
            }
        }

        private void AfterUpdated()
        {
            if (!notifyUpdateEnabled || suspendUpdate)
                return;

            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler to invoke.
            EventHandler h = UpdateNofity;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// On OK, the member list is refilled from the loaded tag's ShareWith, with the current
        /// user placed first.
        /// </summary>
        private void AfterCustomUpdated(object sender, DialogsAssistant.DialogResultEventArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
            {
                shareWithListBox1.PopulateSortAndAddMeFirst(currentLoadedTag.ShareWith);
            }
        }

        #endregion

        /// <summary>
        /// Holds the state that Restore writes into a control; it is built from a tag
        /// (CreateSnapShot), from a live control (TakeSnapShot), or as the empty DefaultState.
        /// </summary>
        public class SnapShot : ISnapShot
        {
            #region Statics

            public static SnapShot defaultState;

            #endregion

            /// <summary>
            /// Being private, instances come only from the static factories and DefaultState.
            /// </summary>
            private SnapShot()
            {
            }

            public void Restore(TagSimplePropertiesControl target)
            {
                target.SuspendLayout();

                // Set before the fields are filled, so that later tag-selection, options and
                // advanced handlers work on this tag.
                target.currentLoadedTag = Tag;

                target.nameField.Text = this.nameField;
                // Requires categoryField and Tag to be non-null; TakeSnapShot(host, false) leaves
                // categoryField null, and DefaultState has no Tag.
                categoryField.Restore(target.categoryField);

                target.UpdateTagsLine(Tag, Tag.Tags);

                // Both branches set every editing control and its label, because one control
                // instance can show a locked tag after an unlocked one, or the reverse.
                if (Tag.Locked)
                {
                    target.labelCategory.Enabled = false;
                    target.labelName.Enabled = false;
                    target.labelShareWith.Enabled = false;

                    target.tagsToolStrip1.Enabled = false;
                    target.linkLabelEditMembers.Enabled = false;
                    target.shareWithListBox1.Enabled = false;
                    target.categoryField.Enabled = false;
                    target.nameField.Enabled = false;
                }
                else
                {
                    target.labelCategory.Enabled = true;
                    target.labelName.Enabled = true;
                    target.labelShareWith.Enabled = true;

                    target.tagsToolStrip1.Enabled = true;
                    target.linkLabelEditMembers.Enabled = true;
                    target.shareWithListBox1.Enabled = true;
                    target.categoryField.Enabled = true;
                    target.nameField.Enabled = true;
                }

                target.owners = this.Owners;

                // A failure while filling the member list is reported, and the layout is still
                // resumed.
                try
                {
                    target.shareWithListBox1.PopulateSortAndAddMeFirst(this.workspaceContactsField);
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }

                // The layout pass is left to the caller; LoadTag's own ResumeLayout runs it.
                target.ResumeLayout(false);
            }

            public static SnapShot TakeSnapShot(TagSimplePropertiesControl host, bool loadCategoryField)
            {
                // Members are captured without the current user. When no category is selected,
                // ObjectID falls back to the fixed value 3000.
                var answer = new SnapShot
                {
                    Tag = host.currentLoadedTag,
                    nameField = host.NameField,
                    ObjectID = host.categoryField.SelectedCategory == null ? 3000 : host.categoryField.SelectedCategory.ObjectID,
                    workspaceContactsField = host.shareWithListBox1.Items.FindAll(UIConfigurationProxy.IsItNotMe),
                    Owners = host.owners
                };

                // The category snapshot is taken only on request; without it, the result cannot go
                // through Restore.
                if (loadCategoryField)
                {
                    answer.categoryField = CategoriesComboBox.SnapShot.TakeSnapShot(host.categoryField);
                }

                return answer;
            }

            public static SnapShot CreateSnapShot(ITag values)
            {
                return CreateSnapShot(values, false);
            }

            public static SnapShot CreateSnapShot(ITag values, bool isSuggested)
            {
                // IsNew is taken from the tag's IsFake. The category snapshot is built from
                // CategoriesType.Tags and the tag's ObjectID.
                return new SnapShot
                {
                    Tag = values,
                    nameField = values.Caption,
                    categoryField = CategoriesComboBox.SnapShot.CreateSnapShot(CategoriesType.Tags, values.ObjectID),
                    ObjectID = values.ObjectID,
                    workspaceContactsField = values.ShareWith,
                    IsNew = values.IsFake,
                    Overview = values.Overview,
                    Owners = values.Owners                    
                };
            }

            public bool IsFake { get;  set; }

            public ITag Tag { get; set; }

            /// <summary>
            /// Created once, on first access, with an empty name and the combo box's default
            /// category; IsDefaultState is true for it.
            /// </summary>
            public static SnapShot DefaultState
            {
                get
                {
                    if (defaultState == null)
                    {
                        defaultState = new SnapShot
                        {
                            nameField = String.Empty,
                            categoryField = CategoriesComboBox.SnapShot.DefaultState
                        };
                    }
                    return defaultState;
                }
            }

            
            public string nameField { get; set; }

            public long ObjectID { get; set; }

            public CategoriesComboBox.SnapShot categoryField { get; set; }

            public List<IShareWith> workspaceContactsField { get; set; }

            #region ISnapShot Members
                       
            public bool IsNew { get; set; }

            public string Overview { get; set; }

            public List<ContactClass> Owners { get; set; }

            #endregion

            public bool IsDefaultState()
            {
                // Throws if nameField is null, so it suits snapshots from CreateSnapShot or
                // DefaultState, or from a host whose name text is non-null.
                return nameField.Equals(string.Empty)  && categoryField.IsDefaultState();
            }
        }

        public void FocusOnNameField()
        {
            nameField.Focus();
        }

        #region Advanced

        /// <summary>
        /// Created on first use through TagsAdvancedPropertiesControl and then reused for every
        /// later opening of the advanced dialog.
        /// </summary>
        TagAdvancedProperties tagAdvancedProperties;

        /// <summary>
        /// Set by Restore from the snapshot and replaced when the advanced dialog's OK is pressed.
        /// </summary>
        List<ContactClass> owners;

        TagAdvancedProperties TagsAdvancedPropertiesControl
        {
            get
            {
                if (tagAdvancedProperties == null)
                    tagAdvancedProperties = new TagAdvancedProperties();

                return tagAdvancedProperties;
            }
        }

        private void linkAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Loads the current tag into the shared advanced control, puts it on a white-bordered
            // background inside a centred 300x259 dialog, and takes the edited owners back on OK.
            TagAdvancedProperties control = TagsAdvancedPropertiesControl;
            control.LoadTag(currentLoadedTag);
            control.Dock = DockStyle.Fill;
            Size advanvedSize = new Size(300, 259);
            var dialog = DialogsAssistant.GetWindow<DialogWithButtonsBase>(DialogsAssistant.PutOnBackground(control, Extra.MoreQuameLia.Theme.Backgrounds.DialogBackgroundWhiteBorder), FormStartPosition.CenterScreen, advanvedSize);
            dialog.OKText = "Done";
            dialog.CancelText = "Cancel";
            dialog.Title = "Advanced Options";
            dialog.OKClick += advanced_OKClick;
            dialog.ShowDialog(new DialogsAssistant.DialogParent(this.Handle));
        }

        private void advanced_OKClick(object sender, EventArgs e)
        {
            // Entries that are not ContactClass become null elements, because "as" yields null for
            // them.
            owners = tagAdvancedProperties.Owners.ConvertAll(contact => contact as ContactClass);
        }

        #endregion

        private void labelRelatedTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Does nothing when UpdateTagsLine has never built a manage button.
            if (tagsToolStrip1.EmptyTagLinkAction != null)
                tagsToolStrip1.EmptyTagLinkAction();
        }

        /// <summary>
        /// Set by LoadTag; it is null when the tag has no positive id or the lookup failed.
        /// </summary>
        private string workspaceUrl;

        private void linkToWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (string.IsNullOrEmpty(workspaceUrl))
                return;

            if (!Uri.IsWellFormedUriString(workspaceUrl, UriKind.RelativeOrAbsolute))
                return;

            Uri uri;
            // Only absolute http or https URLs are opened. For example, "ws/5" passes the
            // well-formed check as a relative URI but fails TryCreate with UriKind.Absolute, and a
            // "file:" URI fails the scheme test.
            if (!Uri.TryCreate(workspaceUrl, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;

            ProcessAssistant.Instance.Start(workspaceUrl);
        }



    
    }
}
