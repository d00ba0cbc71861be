/*
 * Runs a modal dialog in which the user browses a tree of categories and their tags or workspaces,
 * edits the selected item in a side properties panel, and creates, removes or hides items. Edits
 * are only buffered until the dialog closes: the host keeps lists of created, deleted and hidden
 * tags and of created, changed and removed categories, and the per-item proxies carry their own
 * pending state. Handlers registered by the runtime type of a tree item's Tag through
 * LoadDataHandler serve selection, creation and saving. The handler chosen through Mode answers
 * change checks, category removal rights and the final commit. Every change of selection first
 * runs TryAutoSave, which dispatches on SaveMode either to the last handler or to
 * ApplyCategoryChanges; a failed save puts the selection back. Done, or a Yes answer to the close
 * prompt, commits categories before the mode's changes, while a No answer removes created tags and
 * undoes category changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Extentions;
using QuariVia.Presentations;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex;
using AlriTia.Extra;
using static AlriTia.Extra.ErrorMessages.Dialogs;
using static AlriTia.Extra.MoreQuameLia;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Properties;
using AlriTia.Proxies;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Windows.Abstracts;
using UIInfrastructure.Strategies;
using Cursors = System.Windows.Forms.Cursors;

namespace AlriTia.Windows.Manage
{
    using Controls.Simple.Buttons;
    using Controls.Tagging.Categories;
    using Data.Menus.Abstracts;
    using Errors = Diagnostic.Errors;

    /// <summary>
    /// Hosts the tree, the properties panel and every change buffer; IUseUIFacade lets SetUIFacade
    /// hand the facade to the category control, and the handler views read host.UIFacade when they
    /// are built.
    /// </summary>
    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public class ManageTagsDialog : DialogBase, IUseUIFacade
    {
        #region Statics members

        /// <summary>
        /// Read once when the type is first used; the constructor and CategorySelected use it to
        /// disable the Add Category button.
        /// </summary>
        private static readonly bool EnterpriseEdition = QuariVia.Assistants.Configuration.EnterpriseEdition;

        #endregion
        private const bool ManageTagsDebugging = false;

        // all owned containers will be disposed on Dispose(bool)
        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelExplanation;
        private AlriTia.SimpleControls.BackgroundPanel sidePanel;
        /// <summary>
        /// Holds category groups and tag items; the runtime type of each item's Tag
        /// (CategoryBuffer, TagProxy and others) is what ItemSelected uses to pick a handler.
        /// </summary>
        private AlriTia.Controls.Complex.NiceTree4 niceTree1;
        /// <summary>
        /// Handlers add and remove their own views here, and panelCategoryProperties is swapped in
        /// and out of it for categories.
        /// </summary>
        private AlriTia.SimpleControls.BackgroundPanel propertiesPanel;
        private System.Windows.Forms.Panel panelExplanation;
        /// <summary>
        /// Its Click runs exDoneButton1_Click, which saves the current edit and commits all buffers
        /// without asking.
        /// </summary>
        private AlriTia.SimpleControls.Buttons.ExDoneButton exDoneButton1;
        private System.Windows.Forms.Label labelPropertiesTitle;
        private System.Windows.Forms.Label labelTreeTitle;
        private System.Windows.Forms.Panel panelSaveProperties;
        /// <summary>
        /// Hidden until an item is selected; its Click runs exCancelButton1_Click, which resets the
        /// selected buffer to its loaded values.
        /// </summary>
        private AlriTia.Controls.Simple.Buttons.ExCancelButton exCancelButton1;
        private System.Windows.Forms.Label labelGuide;
        private AlriTia.SimpleControls.BackgroundPanel seperator2;
        private System.Windows.Forms.Panel panelTreeButtons;
        private AlriTia.SimpleControls.BackgroundPanel treeBorder;
        private System.Windows.Forms.Panel panelDialogButtons;
        private AlriTia.Controls.Simple.Buttons.ExAddWorkspaceButton exAddButton1;
        private AlriTia.Controls.Simple.Buttons.ExAddCategoryButton exAddCategoryButton1;
        /// <summary>
        /// Enabled per selection from the tag's Locked flag or CanRemoveCategory; it shares its
        /// Click handler with exLeaveWorkspaceButton1.
        /// </summary>
        private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exRemoveButton1;
        private System.Windows.Forms.Panel panelCategoryProperties;
        private AlriTia.Controls.Tagging.Categories.CategoryPropertiesControl categoryPropertiesControl1;
        private System.Windows.Forms.CheckBox checkBoxHideTag;
        private CheckBox checkBoxShowHiddenTags;
        /// <summary>
        /// The bottom button routes to CloseClicked, so it goes through the same change check and
        /// prompt as closing the window.
        /// </summary>
        private ExCancelButton exCancelButton;
        /// <summary>
        /// Placed at the same spot as exRemoveButton1 and shown instead of it for tags the current
        /// user did not create; a click still runs RemoveSelectedItem.
        /// </summary>
        private ExTextButton exLeaveWorkspaceButton1;
        private ToolTip toolTip1;
        private BackgroundPanel panelTreeFilter;
        private Controls.Wall.Filters.FilterTextControl filterTextControl1;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The panels are disposed explicitly before the component container and before the
            // base class.
            if (disposing)
            {
                if (backgroundPanel2 != null) backgroundPanel2.Dispose();
                if (propertiesPanel != null) propertiesPanel.Dispose();
                if (seperator2 != null) seperator2.Dispose();
                if (sidePanel != null) sidePanel.Dispose();
                if (treeBorder != null) treeBorder.Dispose();
                if (panelTreeFilter != null) panelTreeFilter.Dispose();
            }
            // The container holds the tooltip that InitializeComponent creates with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundPanel2 = new AlriTia.SimpleControls.BackgroundPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeBorder = new AlriTia.SimpleControls.BackgroundPanel();
            this.niceTree1 = new AlriTia.Controls.Complex.NiceTree4();
            this.panelTreeFilter = new BackgroundPanel();
            this.filterTextControl1 = new Controls.Wall.Filters.FilterTextControl();
            this.checkBoxShowHiddenTags = new System.Windows.Forms.CheckBox();
            this.labelTreeTitle = new System.Windows.Forms.Label();
            this.panelTreeButtons = new System.Windows.Forms.Panel();
            this.exLeaveWorkspaceButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exRemoveButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exAddButton1 = new AlriTia.Controls.Simple.Buttons.ExAddWorkspaceButton();
            this.exAddCategoryButton1 = new AlriTia.Controls.Simple.Buttons.ExAddCategoryButton();
            this.sidePanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelPropertiesTitle = new System.Windows.Forms.Label();
            this.propertiesPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.panelCategoryProperties = new System.Windows.Forms.Panel();
            this.categoryPropertiesControl1 = new AlriTia.Controls.Tagging.Categories.CategoryPropertiesControl();
            this.panelSaveProperties = new System.Windows.Forms.Panel();
            this.checkBoxHideTag = new System.Windows.Forms.CheckBox();
            this.exCancelButton1 = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
            this.panelExplanation = new System.Windows.Forms.Panel();
            this.labelExplanation = new System.Windows.Forms.Label();
            this.seperator2 = new AlriTia.SimpleControls.BackgroundPanel();
            this.exDoneButton1 = new AlriTia.SimpleControls.Buttons.ExDoneButton();
            this.labelGuide = new System.Windows.Forms.Label();
            this.panelDialogButtons = new System.Windows.Forms.Panel();
            this.exCancelButton = new ExCancelButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundPanel1.SuspendLayout();
            this.ContentPane.SuspendLayout();
            this.backgroundPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.treeBorder.SuspendLayout();
            this.panelTreeFilter.SuspendLayout();
            this.panelTreeButtons.SuspendLayout();
            this.sidePanel.SuspendLayout();
            this.propertiesPanel.SuspendLayout();
            this.panelCategoryProperties.SuspendLayout();
            this.panelSaveProperties.SuspendLayout();
            this.panelExplanation.SuspendLayout();
            this.panelDialogButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.Size = new System.Drawing.Size(565, 542);
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.panelDialogButtons);
            this.ContentPane.Controls.Add(this.seperator2);
            this.ContentPane.Controls.Add(this.labelGuide);
            this.ContentPane.Controls.Add(this.backgroundPanel2);
            this.ContentPane.Size = new System.Drawing.Size(563, 513);
            this.ContentPane.TabIndex = 0;
            // 
            // backgroundPanel2
            // 
            this.backgroundPanel2.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel2.Controls.Add(this.panel1);
            this.backgroundPanel2.Controls.Add(this.sidePanel);
            this.backgroundPanel2.Location = new System.Drawing.Point(11, 39);
            this.backgroundPanel2.Name = "backgroundPanel2";
            this.backgroundPanel2.Size = new System.Drawing.Size(543, 437);
            this.backgroundPanel2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeBorder);
            this.panel1.Controls.Add(this.labelTreeTitle);
            this.panel1.Controls.Add(this.panelTreeButtons);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(6);
            this.panel1.Size = new System.Drawing.Size(282, 437);
            this.panel1.TabIndex = 0;
            // 
            // treeBorder
            // 
            this.treeBorder.BackColor = System.Drawing.Color.Transparent;
            this.treeBorder.Controls.Add(this.niceTree1);
            this.treeBorder.Controls.Add(this.panelTreeFilter);
            this.treeBorder.Controls.Add(this.checkBoxShowHiddenTags);
            this.treeBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.treeBorder.Location = new System.Drawing.Point(6, 25);
            this.treeBorder.Name = "treeBorder";
            this.treeBorder.Padding = new System.Windows.Forms.Padding(1);
            this.treeBorder.Size = new System.Drawing.Size(270, 364);
            this.treeBorder.TabIndex = 1;
            this.treeBorder.Text = "backgroundPanel3";
            // 
            // niceTree1
            // 
            this.niceTree1.AutoScroll = true;
            this.niceTree1.AutoScrollMinSize = new System.Drawing.Size(251, 0);
            this.niceTree1.BackColor = System.Drawing.Color.White;
            this.niceTree1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(124)))), ((int)(((byte)(174)))));
            this.niceTree1.CheckChildrenOnClick = false;
            this.niceTree1.ChildIndent = 14;
            this.niceTree1.CollapsedIcon = global::AlriTia.Properties.Resources.Category_Close;
            this.niceTree1.CustomDrawBackground = false;
            this.niceTree1.CustomDrawSpaceBetweenItems = false;
            this.niceTree1.CustomHotTracking = false;
            this.niceTree1.DeselectOnItemClick = false;
            this.niceTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.niceTree1.ExpandedIcon = global::AlriTia.Properties.Resources.Category_Open;
            this.niceTree1.FirstVisibleItem = null;
            this.niceTree1.GrayOnLock = false;
            this.niceTree1.HideAllItems = false;
            this.niceTree1.HotTracking = false;
            this.niceTree1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.niceTree1.Indent = 2;
            this.niceTree1.Location = new System.Drawing.Point(1, 32);
            this.niceTree1.MultiSelectEnabled = false;
            this.niceTree1.Name = "niceTree1";
            this.niceTree1.OnlyClickForMultiSelect = false;
            this.niceTree1.ReleaseLockOnClick = false;
            this.niceTree1.Size = new System.Drawing.Size(268, 313);
            this.niceTree1.SpaceBetweenItems = 0;
            this.niceTree1.TabIndex = 0;
            this.niceTree1.TreeEnabled = true;
            this.niceTree1.TreeLocked = false;
            this.niceTree1.UseMonitor = false;
            this.niceTree1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.niceTree1_MouseClick);
            this.niceTree1.ItemSelectionChanged += new System.EventHandler<AlriTia.Controls.Complex.NiceTree4.NiceTreeItemsEventArgs>(this.niceTree1_ItemSelected);
            // 
            // panelTreeFilter
            // 
            this.panelTreeFilter.Controls.Add(this.filterTextControl1);
            this.panelTreeFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTreeFilter.Location = new System.Drawing.Point(1, 1);
            this.panelTreeFilter.Name = "panelTreeFilter";
            this.panelTreeFilter.Size = new System.Drawing.Size(268, 31);
            this.panelTreeFilter.TabIndex = 2;
            // 
            // filterTextControl1
            // 
            this.filterTextControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTextControl1.Location = new System.Drawing.Point(0, 0);
            this.filterTextControl1.MaximumSize = new System.Drawing.Size(0, 31);
            this.filterTextControl1.MinimumSize = new System.Drawing.Size(150, 31);
            this.filterTextControl1.Name = "filterTextControl1";
            this.filterTextControl1.Size = new System.Drawing.Size(268, 31);
            this.filterTextControl1.TabIndex = 0;
            this.filterTextControl1.UserInputText = "Enter text here to filter";
            this.filterTextControl1.SearchExecuteEvent += new System.EventHandler<AlriTia.Controls.Search.SearchHandler.SearchEventArgs>(this.filterTextControl1_SearchExecuteEvent);
            // 
            // checkBoxShowHiddenTags
            // 
            this.checkBoxShowHiddenTags.AutoSize = true;
            this.checkBoxShowHiddenTags.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBoxShowHiddenTags.Location = new System.Drawing.Point(1, 345);
            this.checkBoxShowHiddenTags.Name = "checkBoxShowHiddenTags";
            this.checkBoxShowHiddenTags.Padding = new System.Windows.Forms.Padding(6, 1, 6, 0);
            this.checkBoxShowHiddenTags.Size = new System.Drawing.Size(268, 18);
            this.checkBoxShowHiddenTags.TabIndex = 1;
            this.checkBoxShowHiddenTags.Text = "Show hidden workspaces";
            this.checkBoxShowHiddenTags.UseVisualStyleBackColor = true;
            this.checkBoxShowHiddenTags.CheckedChanged += new System.EventHandler(this.checkBoxShowHiddenTags_CheckedChanged);
            this.checkBoxShowHiddenTags.Visible = false;
            // 
            // labelTreeTitle
            // 
            this.labelTreeTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTreeTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelTreeTitle.Location = new System.Drawing.Point(8, 8);
            this.labelTreeTitle.Name = "labelTreeTitle";
            this.labelTreeTitle.Size = new System.Drawing.Size(268, 14);
            this.labelTreeTitle.TabIndex = 0;
            this.labelTreeTitle.Text = "Workspaces";
            // 
            // panelTreeButtons
            // 
            this.panelTreeButtons.Controls.Add(this.exLeaveWorkspaceButton1);
            this.panelTreeButtons.Controls.Add(this.exRemoveButton1);
            this.panelTreeButtons.Controls.Add(this.exAddButton1);
            this.panelTreeButtons.Controls.Add(this.exAddCategoryButton1);
            this.panelTreeButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTreeButtons.Location = new System.Drawing.Point(6, 389);
            this.panelTreeButtons.Name = "panelTreeButtons";
            this.panelTreeButtons.Size = new System.Drawing.Size(270, 42);
            this.panelTreeButtons.TabIndex = 2;
            // 
            // exLeaveWorkspaceButton1
            // 
            this.exLeaveWorkspaceButton1.BackColor = System.Drawing.Color.Transparent;
            this.exLeaveWorkspaceButton1.Caption = "Leave";
            this.exLeaveWorkspaceButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exLeaveWorkspaceButton1.Location = new System.Drawing.Point(207, 10);
            this.exLeaveWorkspaceButton1.MaximumSize = new System.Drawing.Size(56, 24);
            this.exLeaveWorkspaceButton1.MinimumSize = new System.Drawing.Size(56, 24);
            this.exLeaveWorkspaceButton1.Name = "exLeaveWorkspaceButton1";
            this.exLeaveWorkspaceButton1.ShowFocus = false;
            this.exLeaveWorkspaceButton1.Size = new System.Drawing.Size(56, 24);
            this.exLeaveWorkspaceButton1.TabIndex = 3;
            this.exLeaveWorkspaceButton1.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exLeaveWorkspaceButton1.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.exLeaveWorkspaceButton1.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exLeaveWorkspaceButton1.Visible = false;
            this.exLeaveWorkspaceButton1.Click += new System.EventHandler(this.exRemoveButton1_Click);
            // 
            // exRemoveButton1
            // 
            this.exRemoveButton1.BackColor = System.Drawing.Color.Transparent;
            this.exRemoveButton1.Caption = "Remove";
            this.exRemoveButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exRemoveButton1.Enabled = false;
            this.exRemoveButton1.Location = new System.Drawing.Point(207, 10);
            this.exRemoveButton1.MaximumSize = new System.Drawing.Size(56, 24);
            this.exRemoveButton1.MinimumSize = new System.Drawing.Size(56, 24);
            this.exRemoveButton1.Name = "exRemoveButton1";
            this.exRemoveButton1.ShowFocus = false;
            this.exRemoveButton1.Size = new System.Drawing.Size(56, 24);
            this.exRemoveButton1.TabIndex = 2;
            this.exRemoveButton1.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exRemoveButton1.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.exRemoveButton1.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.exRemoveButton1.Click += new System.EventHandler(this.exRemoveButton1_Click);
            // 
            // exAddButton1
            // 
            this.exAddButton1.BackColor = System.Drawing.Color.Transparent;
            this.exAddButton1.Caption = "Add Workspace";
            this.exAddButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exAddButton1.Location = new System.Drawing.Point(97, 10);
            this.exAddButton1.MaximumSize = new System.Drawing.Size(92, 24);
            this.exAddButton1.MinimumSize = new System.Drawing.Size(92, 24);
            this.exAddButton1.Name = "exAddButton1";
            this.exAddButton1.ShowFocus = true;
            this.exAddButton1.Size = new System.Drawing.Size(92, 24);
            this.exAddButton1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.exAddButton1, "Click \'Add Workspace\' to create a new workspace.");
            this.exAddButton1.Click += new System.EventHandler(this.exAddButton1_Click);
            // 
            // exAddCategoryButton1
            // 
            this.exAddCategoryButton1.BackColor = System.Drawing.Color.Transparent;
            this.exAddCategoryButton1.Caption = "Add Category";
            this.exAddCategoryButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exAddCategoryButton1.Location = new System.Drawing.Point(6, 10);
            this.exAddCategoryButton1.MaximumSize = new System.Drawing.Size(84, 24);
            this.exAddCategoryButton1.MinimumSize = new System.Drawing.Size(84, 24);
            this.exAddCategoryButton1.Name = "exAddCategoryButton1";
            this.exAddCategoryButton1.ShowFocus = true;
            this.exAddCategoryButton1.Size = new System.Drawing.Size(84, 24);
            this.exAddCategoryButton1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.exAddCategoryButton1, "Click \'Add Category\' to create a new category.");
            this.exAddCategoryButton1.Click += new System.EventHandler(this.addCategoryAction_Click);
            // 
            // sidePanel
            // 
            this.sidePanel.BackColor = System.Drawing.Color.Transparent;
            this.sidePanel.Controls.Add(this.labelPropertiesTitle);
            this.sidePanel.Controls.Add(this.propertiesPanel);
            this.sidePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.sidePanel.Location = new System.Drawing.Point(282, 0);
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new System.Drawing.Size(261, 437);
            this.sidePanel.TabIndex = 1;
            this.sidePanel.Text = "propertiesPanel";
            // 
            // labelPropertiesTitle
            // 
            this.labelPropertiesTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelPropertiesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelPropertiesTitle.Location = new System.Drawing.Point(7, 8);
            this.labelPropertiesTitle.Name = "labelPropertiesTitle";
            this.labelPropertiesTitle.Size = new System.Drawing.Size(70, 14);
            this.labelPropertiesTitle.TabIndex = 0;
            this.labelPropertiesTitle.Text = "Properties";
            // 
            // propertiesPanel
            // 
            this.propertiesPanel.BackColor = System.Drawing.Color.Transparent;
            this.propertiesPanel.Controls.Add(this.panelCategoryProperties);
            this.propertiesPanel.Controls.Add(this.panelSaveProperties);
            this.propertiesPanel.Controls.Add(this.panelExplanation);
            this.propertiesPanel.Location = new System.Drawing.Point(5, 25);
            this.propertiesPanel.Name = "propertiesPanel";
            this.propertiesPanel.Size = new System.Drawing.Size(250, 406);
            this.propertiesPanel.TabIndex = 1;
            this.propertiesPanel.Text = "propertiesPanel";
            // 
            // panelCategoryProperties
            // 
            this.panelCategoryProperties.Controls.Add(this.categoryPropertiesControl1);
            this.panelCategoryProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCategoryProperties.Location = new System.Drawing.Point(0, 362);
            this.panelCategoryProperties.Name = "panelCategoryProperties";
            this.panelCategoryProperties.Size = new System.Drawing.Size(250, 406);
            this.panelCategoryProperties.TabIndex = 0;
            this.panelCategoryProperties.TabStop = true;
            this.panelCategoryProperties.Visible = false;
            // 
            // categoryPropertiesControl1
            // 
            this.categoryPropertiesControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.categoryPropertiesControl1.Location = new System.Drawing.Point(0, 0);
            this.categoryPropertiesControl1.MinimumSize = new System.Drawing.Size(250, 369);
            this.categoryPropertiesControl1.Name = "categoryPropertiesControl1";
            this.categoryPropertiesControl1.Size = new System.Drawing.Size(250, 406);
            this.categoryPropertiesControl1.TabIndex = 12;
            this.categoryPropertiesControl1.Done += new System.EventHandler(this.CloseClicked);
            // 
            // panelSaveProperties
            // 
            this.panelSaveProperties.Controls.Add(this.checkBoxHideTag);
            this.panelSaveProperties.Controls.Add(this.exCancelButton1);
            this.panelSaveProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSaveProperties.Location = new System.Drawing.Point(0, 368);
            this.panelSaveProperties.Name = "panelSaveProperties";
            this.panelSaveProperties.Size = new System.Drawing.Size(250, 38);
            this.panelSaveProperties.TabIndex = 3;
            this.panelSaveProperties.Visible = false;
            // 
            // checkBoxHideTag
            // 
            this.checkBoxHideTag.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxHideTag.Location = new System.Drawing.Point(6, 5);
            this.checkBoxHideTag.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxHideTag.MaximumSize = new System.Drawing.Size(59, 24);
            this.checkBoxHideTag.MinimumSize = new System.Drawing.Size(59, 24);
            this.checkBoxHideTag.Name = "checkBoxHideTag";
            this.checkBoxHideTag.Size = new System.Drawing.Size(59, 24);
            this.checkBoxHideTag.TabIndex = 0;
            this.checkBoxHideTag.Text = "Hidden";
            this.checkBoxHideTag.UseVisualStyleBackColor = false;
            this.checkBoxHideTag.Visible = false;
            this.checkBoxHideTag.Click += new System.EventHandler(this.exHideTagButton1_Click);
            // 
            // exCancelButton1
            // 
            this.exCancelButton1.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton1.Caption = "Save";
            this.exCancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCancelButton1.Location = new System.Drawing.Point(190, 5);
            this.exCancelButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton1.Name = "exCancelButton1";
            this.exCancelButton1.ShowFocus = true;
            this.exCancelButton1.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton1.TabIndex = 1;
            this.exCancelButton1.Visible = false;
            this.exCancelButton1.Click += new System.EventHandler(this.exCancelButton1_Click);
            // 
            // panelExplanation
            // 
            this.panelExplanation.BackColor = System.Drawing.Color.Transparent;
            this.panelExplanation.Controls.Add(this.labelExplanation);
            this.panelExplanation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExplanation.Location = new System.Drawing.Point(0, 0);
            this.panelExplanation.Name = "panelExplanation";
            this.panelExplanation.Size = new System.Drawing.Size(250, 362);
            this.panelExplanation.TabIndex = 21;
            // 
            // labelExplanation
            // 
            this.labelExplanation.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelExplanation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelExplanation.Location = new System.Drawing.Point(5, 91);
            this.labelExplanation.Name = "labelExplanation";
            this.labelExplanation.Size = new System.Drawing.Size(242, 48);
            this.labelExplanation.TabIndex = 3;
            this.labelExplanation.Text = "Here you can create and modify Workspaces.";
            this.labelExplanation.UseMnemonic = false;
            // 
            // seperator2
            // 
            this.seperator2.BackColor = System.Drawing.Color.Transparent;
            this.seperator2.Location = new System.Drawing.Point(292, 64);
            this.seperator2.Name = "seperator2";
            this.seperator2.Size = new System.Drawing.Size(2, 406);
            this.seperator2.TabIndex = 6;
            this.seperator2.TabStop = false;
            this.seperator2.Text = "backgroundPanel3";
            // 
            // exDoneButton1
            // 
            this.exDoneButton1.BackColor = System.Drawing.Color.Transparent;
            this.exDoneButton1.Caption = "Close";
            this.exDoneButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exDoneButton1.Location = new System.Drawing.Point(145, 0);
            this.exDoneButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exDoneButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exDoneButton1.Name = "exDoneButton1";
            this.exDoneButton1.ShowFocus = true;
            this.exDoneButton1.Size = new System.Drawing.Size(55, 24);
            this.exDoneButton1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.exDoneButton1, "Click \'Done\' to save changes and close the dialog.");
            this.exDoneButton1.Click += new System.EventHandler(this.exDoneButton1_Click);
            // 
            // labelGuide
            // 
            this.labelGuide.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelGuide.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelGuide.Location = new System.Drawing.Point(20, 4);
            this.labelGuide.Name = "labelGuide";
            this.labelGuide.Size = new System.Drawing.Size(530, 32);
            this.labelGuide.TabIndex = 0;
            this.labelGuide.Text = "Here you can create and modify Workspaces.";
            this.labelGuide.UseMnemonic = false;
            // 
            // panelDialogButtons
            // 
            this.panelDialogButtons.Controls.Add(this.exCancelButton);
            this.panelDialogButtons.Controls.Add(this.exDoneButton1);
            this.panelDialogButtons.Location = new System.Drawing.Point(292, 482);
            this.panelDialogButtons.Name = "panelDialogButtons";
            this.panelDialogButtons.Size = new System.Drawing.Size(262, 24);
            this.panelDialogButtons.TabIndex = 7;
            // 
            // exCancelButton
            // 
            this.exCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton.Caption = "Close";
            this.exCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exCancelButton.Location = new System.Drawing.Point(207, 0);
            this.exCancelButton.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton.Name = "exCancelButton";
            this.exCancelButton.ShowFocus = true;
            this.exCancelButton.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton.TabIndex = 1;
            this.toolTip1.SetToolTip(this.exCancelButton, "Click \'Cancel\' to discard changes and close the dialog.");
            this.exCancelButton.Click += new System.EventHandler(this.CloseClicked);
            // 
            // ManageTagsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 542);
            this.Name = "ManageTagsDialog";
            this.Text = "Manage";
            this.Title = "Manage";
            this.Closed += new System.EventHandler(this.ManageTagsDialog_Closed);
            this.backgroundPanel1.ResumeLayout(false);
            this.ContentPane.ResumeLayout(false);
            this.backgroundPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.treeBorder.ResumeLayout(false);
            this.treeBorder.PerformLayout();
            this.panelTreeFilter.ResumeLayout(false);
            this.panelTreeButtons.ResumeLayout(false);
            this.sidePanel.ResumeLayout(false);
            this.propertiesPanel.ResumeLayout(false);
            this.panelCategoryProperties.ResumeLayout(false);
            this.panelSaveProperties.ResumeLayout(false);
            this.panelExplanation.ResumeLayout(false);
            this.panelDialogButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Modes

        /// <summary>
        /// Handler for Business mode: loads the workspace tree from a BusinessTreeCacheManage,
        /// keeps the view of a selected workspace in the properties panel, records parent links for
        /// workspaces created under nested items, and writes creations, edits, links, deletions and
        /// hides in CommitAllChanges.
        /// </summary>
        [Updated("Robin", "16/1/2013")]
        internal class BusinessManageMode : ManageFacade.IManageDataProxyHandler
        {
            #region Members

            /// <summary>
            /// Remembers the parent proxy a pending new workspace must be linked to, keyed by the
            /// temporary id that CreateItemMode gave the placeholder.
            /// </summary>
            [Updated("Robin", "17/1/2013")]
            class NewTagAdditionalInfoClass
            {
                /// <summary>
                /// The temporary id of the placeholder proxy built by CreateItemMode;
                /// ApplyCreateItem builds a new proxy, so the id is the only link between the two.
                /// </summary>
                private readonly long _expectedTemporaryId;

                public NewTagAdditionalInfoClass(long expectedTemporaryId)
                {
                    _expectedTemporaryId = expectedTemporaryId;
                }

                public ManageFacade.TagProxy LinkToTag { get; set; }

                /// <summary>
                /// Copies LinkToTag only when the ids match; for a record made for temporary id 5,
                /// a proxy with id 5 gets the link and one with id 6 is left alone.
                /// </summary>
                public void TryUpdateNewTag(ManageFacade.TagProxy newTag)
                {
                    if (newTag.TemporaryId != _expectedTemporaryId) return;
                    newTag.LinkToTag = LinkToTag;
                }
            }

            #region Variables

            /// <summary>
            /// Set by CreateItemMode when the new workspace sits under a nested item, consumed and
            /// cleared by ApplyCreateItem.
            /// </summary>
            private NewTagAdditionalInfoClass _newTagAdditionalInfo;
            private ManageTagsDialog host;
            /// <summary>
            /// Built in LoadItems from all categories and the workspace-scoped tags; it supplies
            /// the tree content and the list of hidden workspaces.
            /// </summary>
            private AlriTia.Controls.Tagging.BusinessTreeCacheManage _businessTreeCache;
            /// <summary>
            /// Tracks whether View is currently a child of propertiesPanel so EnsureViewIsVisible
            /// and RemovePropertiesPanel add or remove it only once.
            /// </summary>
            private bool _viewIsVisible;


            /// <summary>
            /// ApplyItemChanges appends each proxy whose snapshot produced a pending change;
            /// CommitAllChanges commits them after the created ones.
            /// </summary>
            private List<ManageFacade.TagProxy> itemsUpdated = new List<ManageFacade.TagProxy>();
            /// <summary>
            /// Keyed by the parent's ID, or by its TemporaryId while that ID is 0; each list holds
            /// the proxies that CommitAllChanges must tag with that parent.
            /// </summary>
            private Dictionary<long, List<ManageFacade.TagProxy>> LinksCreated = new Dictionary<long, List<ManageFacade.TagProxy>>();

            /// <summary>
            /// Maps the same key to the parent proxy so CommitAllChanges can pass the parent itself
            /// to Tagging.Tag.
            /// </summary>
            private Dictionary<long, ManageFacade.TagProxy> LinksCreatedParents = new Dictionary<long, ManageFacade.TagProxy>();
            /// <summary>
            /// At commit, a child key found here is replaced by that proxy's ID before tagging.
            /// </summary>
            private Dictionary<long, ManageFacade.TagProxy> LinksCreatedChildren = new Dictionary<long, ManageFacade.TagProxy>();
            /// <summary>
            /// Created on the first read of View; the private methods below use this field
            /// directly, so View must have been read first, which EnsureViewIsVisible does.
            /// </summary>
            private AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl viewProperties;

            #endregion

            #endregion

            #region Constructor

            /// <summary>
            /// Only changes the tree icons and titles; the tree is filled later by LoadItems.
            /// </summary>
            [Updated("Robin", "16/1/2013")]
            public BusinessManageMode(ManageTagsDialog host)
            {
                this.host = host;

                host.niceTree1.CollapsedIcon = AlriTia.Properties.Resources.ClosedCategory;
                host.niceTree1.ExpandedIcon = AlriTia.Properties.Resources.OpenedCategory;

                host.Title = "Manage Workspaces";
                host.labelTreeTitle.Text = "Manage Workspaces";


            }

            #endregion

            #region Properties

            public ManageFacade.TagType Mode
            {
                get { return ManageFacade.TagType.Business; }
            }

            #endregion

            #region Methods

            #region Implementation of IManageDataProxyHandler

            /// <summary>
            /// Builds the properties control once and reuses it: it gets the host facade as it is
            /// at that moment, the shared contacts cache, and an UpdateNofity handler that mirrors
            /// edits into the tree.
            /// </summary>
            public AlriTia.Controls.Tagging.Manage.TagProperties View
            {
                get
                {
                    if (viewProperties == null)
                    {
                        viewProperties = new AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl();
                        viewProperties.SetUIFacade(host.UIFacade);
                        viewProperties.Dock = DockStyle.Fill;
                        viewProperties.Anchor = ((((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right)));
                        viewProperties.Location = new Point(0, 0);
                        viewProperties.Name = "viewProperties";
                        viewProperties.Size = new Size(250, 406);
                        viewProperties.TabIndex = 10;
                        viewProperties.AutoStandBy = true;
                        viewProperties.NameFieldStandByText = "Click here to enter a name.";
                        viewProperties.UpdateNofity += new EventHandler(viewProperties_UpdateNofity);
                        viewProperties.LoadContactsCache(host.contactsCache);
                    }
                    return viewProperties;
                }
            }

            /// <summary>
            /// Needs host.SelectedNode to be non-null; it copies the name field into the proxy,
            /// picks a fresh icon, rebuilds the tree item and flags the proxy as changed.
            /// </summary>
            void viewProperties_UpdateNofity(object sender, EventArgs e)
            {
                ManageFacade.TagProxy selectedTag = host.SelectedNode.Tag as ManageFacade.TagProxy;
                if (selectedTag == null)
                {
                    return;
                }
                selectedTag.IconID = Icons.Instance.GetTagIconID(selectedTag);
                if (string.IsNullOrEmpty(selectedTag.Caption)) selectedTag.Caption = "<no name>";
                if (!selectedTag.Caption.Equals(viewProperties.NameField))
                {
                    selectedTag.Caption = viewProperties.NameField;
                }
                ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(selectedTag, host.SelectedNode);
                selectedTag.PendingChange = true;
                host.SelectedNode.Invalidate();
                host.niceTree1.Refresh();
            }

            /// <summary>
            /// The order matters: SaveMode is set first, EnsureViewIsVisible creates the view
            /// before LoadTagToPropertiesPanel uses it, and categories are filled last. A Tag that
            /// is not a TagProxy throws inside the try, is reported through Errors.OnError, and
            /// layout is resumed in both cases.
            /// </summary>
            public void TreeItemSelected(object item)
            {
                host.SuspendLayout();
                host.propertiesPanel.SuspendLayout();

                try
                {
                    ManageFacade.TagProxy tag = item as ManageFacade.TagProxy;
                    if (tag == null) throw new NullReferenceException();

                    host.SaveMode = PropertiesSaveMode.ApplyTagItemChanges;

                    UpdateManageButtons(tag);

                    EnsureViewIsVisible();

                    LoadTagToPropertiesPanel(tag);

                    UpdateViewCategories(tag, host.SelectedNode);
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                }
                host.propertiesPanel.ResumeLayout(false);
                host.ResumeLayout(true);
            }

            /// <summary>
            /// While a workspace is selected, both add buttons are disabled; CategorySelected
            /// enables them again. Remove follows the Locked flag, and for a workspace made by
            /// someone else the leave button takes its place, with a caption taken from Public: 1
            /// gives "Hide", 2 gives "Leave", and other values keep the current caption.
            /// </summary>
            private void UpdateManageButtons(ManageFacade.TagProxy tag)
            {
                host.exAddButton1.Enabled = false;

                host.exAddCategoryButton1.Enabled = false;

                host.checkBoxHideTag.Checked = tag.Hidden;

                host.exRemoveButton1.Enabled = !tag.Locked;

                if (!UIConfigurationProxy.IsItMe(tag.Creator))
                {
                    host.exRemoveButton1.Visible = false;
                    host.exLeaveWorkspaceButton1.Visible = true;
                    switch (tag.Public)
                    {
                        case 1:
                            host.exLeaveWorkspaceButton1.Text = "Hide";
                            break;
                        case 2:
                            host.exLeaveWorkspaceButton1.Text = "Leave";
                            break;
                    }
                }
                else
                {
                    host.exRemoveButton1.Visible = true;
                    host.exLeaveWorkspaceButton1.Visible = false;
                }
            }

            /// <summary>
            /// The temporary id stored on the view is read back by ApplyCreateItem, which otherwise
            /// would have no way to match its new proxy to the placeholder; an empty caption puts
            /// focus on the name field.
            /// </summary>
            private void LoadTagToPropertiesPanel(ManageFacade.TagProxy tag)
            {
                viewProperties.LoadTag(tag.Tag);
                viewProperties.TemporaryIdForLoadedTag = tag.TemporaryId;
                if (string.IsNullOrEmpty(tag.Caption)) viewProperties.FocusOnNameField();
            }

            /// <summary>
            /// On the first call the category panel is taken out, the view is added unless it is
            /// already present, and the Hidden checkbox is shown.
            /// </summary>
            private void EnsureViewIsVisible()
            {
                if (!_viewIsVisible)
                {
                    _viewIsVisible = true;
                    host.RemoveCategoryPropertiesPanel();
                    if (!host.propertiesPanel.Controls.Contains(View)) host.propertiesPanel.Controls.Add(View);
                    host.checkBoxHideTag.Visible = true;
                }
            }

            /// <summary>
            /// Called by the host when another handler or a category takes over the properties
            /// panel.
            /// </summary>
            public void RemovePropertiesPanel()
            {
                if (!_viewIsVisible) return;
                _viewIsVisible = false;
                host.propertiesPanel.Controls.Remove(View);
            }


            /// <summary>
            /// Points the combobox at GetExistingAndBufferedCategories and preselects the category
            /// stored for the tag's ObjectID, with view updates suspended while both are set.
            /// </summary>
            private void UpdateViewCategories(ManageFacade.TagProxy tag, AlriTia.Controls.Complex.NiceItem item)
            {
                if (Mode != ManageFacade.TagType.Business) return;

                host.SuspendLayout();
                viewProperties.SuspendUpdate = true;
                viewProperties.CategoriesCombobox.BeginUpdate();

                #region ViewProperties requests categories from host via the delegate 'CategoriesRetrieveMethodCustom'

                viewProperties.CategoriesCombobox.CategoriesRetrieveMethodCustom = GetExistingAndBufferedCategories;

                #endregion

                viewProperties.CategoriesCombobox.CategoriesToDisplay = AlriTia.Extra.MoreQuameLia.Data.CategoriesType.Custom;
                viewProperties.CategoriesCombobox.SelectedCategory = QuariVia.Assistants.Tagging.Instance.GetCategory(tag.ObjectID);
                viewProperties.CategoriesCombobox.EndUpdate();

                viewProperties.SuspendUpdate = false;
                host.ResumeLayout();
            }

            /// <summary>
            /// Starts from the stored Tags categories, appends created categories whose ID is not
            /// yet present, then drops every category whose ID matches a removed one; stored {1,
            /// 2}, created {7} and removed {2} give {1, 7}.
            /// </summary>
            private List<CategoryClass> GetExistingAndBufferedCategories(AlriTia.Extra.MoreQuameLia.Data.CategoriesType type)
            {
                List<CategoryClass> result = AlriTia.Extra.MoreQuameLia.Data.GetCategories(AlriTia.Extra.MoreQuameLia.Data.CategoriesType.Tags);
                foreach (CategoryClass cat in host.categoriesCreated)
                {
                    CategoryClass newCategory1 = cat;
                    if (!result.Exists(category => category.ID == newCategory1.ID)) result.Add(cat);
                }
                foreach (CategoryClass cat in host.categoriesRemoved)
                {
                    CategoryClass removedCategory1 = cat;
                    result.RemoveAll(category => category.ID == removedCategory1.ID);
                }
                return result;
            }

            /// <summary>
            /// Adds a placeholder workspace under the selected item and opens it for editing. The
            /// new proxy gets a fresh temporary id and the selected item's ObjectID; when the
            /// selected item is nested, its parent's Tag becomes the link target if the item's
            /// UniqueID equals that ObjectID, otherwise the item's own Tag does.
            /// </summary>
            [Updated("Robin", "17/1/2013")]
            public void CreateItemMode(Controls.Complex.NiceItem selectedItem)
            {
                #region New

                AlriTia.Controls.Complex.NiceItem potentialParent = selectedItem;

                // The selected item's Tag must implement IBaseData, or the cast throws.
                ManageFacade.TagProxy newTag = new ManageFacade.TagProxy(host.GenerateTemporaryId(), ((IBaseData)potentialParent.Tag).ObjectID);

                if (potentialParent.Parent != null && !potentialParent.IsTopLevel)
                {
                    ManageFacade.TagProxy tagProxy = (potentialParent.UniqueID == newTag.ObjectID ? potentialParent.Parent.Tag : potentialParent.Tag) as ManageFacade.TagProxy;
                    if (tagProxy != null)
                    {
                        _newTagAdditionalInfo = new NewTagAdditionalInfoClass(newTag.TemporaryId) { LinkToTag = tagProxy };
                    }
                }

                // host.newNode marks the unsaved placeholder; niceTree1_ItemSelected ignores
                // selecting it, and TryAutoSave and RemoveSelectedItem treat it specially.
                host.newNode = potentialParent.AddItem<ManageFacade.TagProxy, AlriTia.Controls.Complex.NiceItem>(newTag, ManageFacade.TagProxyNiceItemBuilder.Instance);

                // Kept visible under any text filter until a save makes it filterable again.
                host.newNode.CannotBeFiltered = true;

                if (string.IsNullOrEmpty(host.newNode.Text)) host.newNode.Text = string.Format("<insert name> (under {0})", potentialParent.Text);

                host.niceTree1.ClearSelection();

                host.newNode.Inst.Select();

                host.newNode.ExpandToItem();

                host.SelectedNode = host.newNode.Inst;

                host.niceTree1.Invalidate();
                host.niceTree1.Refresh();
                // TreeItemSelected sets SaveMode to ApplyTagItemChanges, so CreateTagItem must be
                // set after it for the next save to create rather than edit.
                TreeItemSelected(newTag);
                host.SaveMode = PropertiesSaveMode.CreateTagItem;
                viewProperties.SelectCategory(host.SelectedCategory);

                #endregion
            }

            /// <summary>
            /// Builds a proxy from the view's snapshot, checks the name, buffers it in TagsCreated
            /// and turns the placeholder into the final node. It returns false for an empty name, a
            /// visible duplicate or a missing placeholder, and true without creating anything when
            /// the duplicate is hidden, since that one is unhidden instead.
            /// </summary>
            [Updated("Robin", "17/1/2013")]
            public bool ApplyCreateItem()
            {
                #region SnapShot

                AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot snapShot = AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot.TakeSnapShot(viewProperties, false);
                // A snapshot ObjectID of -1 becomes MyTags (3000), the same id AddWorkspace falls
                // back to when nothing is selected.
                if (snapShot.ObjectID == -1) snapShot.ObjectID = (long)SystemObjects.MyTags;
                ManageFacade.TagProxy newTag = new ManageFacade.TagProxy(snapShot);
                // The snapshot proxy is new, so it takes the placeholder's temporary id; the link
                // record and UpdateItemInTree both match on that id.
                newTag.TemporaryId = viewProperties.TemporaryIdForLoadedTag;

                #endregion

                #region ExistCheck

                if (string.IsNullOrEmpty(newTag.Caption))
                {
                    CreateTag.TagNameEmpty();
                    return false;
                }

                #region Check Against Delete Queue

                // A same-name tag waiting for deletion, compared without case, cancels that
                // deletion and skips the duplicate checks; removing "Sales" and then adding
                // "sales" drops the queued delete and buffers the new proxy.
                if (host.TagsToDelete.Find(existingTag => existingTag.Caption.ToLower().Equals(newTag.Caption.ToLower())) == null)
                {


                    #region Check Against Regular Tags

                    // The stored lookup is scoped by caption and ObjectID, while the TagsCreated
                    // lookup below compares captions only.
                    ITag existingTagAsITag = QuariVia.Assistants.Tagging.Instance.GetTag(newTag.Caption, newTag.ObjectID);

                    #endregion

                    #region Check Against Tags Created

                    if (existingTagAsITag == null)
                    {
                        existingTagAsITag = host.TagsCreated.Find(existingTag => existingTag.Caption.ToLower().Equals(newTag.Caption.ToLower()));
                    }

                    #endregion

                    if (existingTagAsITag != null)
                    {
                        if (existingTagAsITag.Hidden)
                        {
                            existingTagAsITag.Hidden = false;
                            return true;
                        }
                        CreateTag.TagAlreadyExists(newTag.Caption);
                        return false;
                    }

                    #endregion
                }
                else
                {
                    host.TagsToDelete.RemoveAll(existingTag => existingTag.Caption.ToLower().Equals(newTag.Caption.ToLower()));
                }
                #endregion

                // IsNew lets RemoveSelectedItem drop the node without a confirmation prompt.
                newTag.IsNew = true;
                // "Add Workspace": this mode lists only workspaces (TaggingScope.Workspaces), so the new item is one.
                newTag.IsWorkspace = true;

                // The proxy is appended to TagsCreated before the placeholder check below.
                host.TagsCreated.Add(newTag);

                #region UpdateNode

                if (host.newNode == null) return false;

                #region Update NICE Item From TagProxy

                // Rewrites the placeholder item from the final proxy in place.
                ManageFacade.TagProxyNiceItemBuilder.Instance.Build(newTag, host.newNode);

                // The link record is applied and cleared in one step so it cannot attach to a
                // later creation; AddToLinksCreated does nothing when LinkToTag stays null.
                if (_newTagAdditionalInfo != null)
                {
                    _newTagAdditionalInfo.TryUpdateNewTag(newTag);
                    _newTagAdditionalInfo = null;
                }

                AddToLinksCreated(newTag.LinkToTag, newTag);

                #endregion

                // newNode is cleared before the tree is touched again, so further selection events
                // treat the node as an ordinary item.
                host.newNode.Invalidate();
                AlriTia.Controls.Complex.NiceItem nodeToRemove = host.newNode;
                host.newNode = null;

                #region Move This Node To Category

                host.niceTree1.BeginUpdate();

                // When the chosen ObjectID differs from the selected category, a copy of the node
                // is added under each top-level item whose id equals that ObjectID and the
                // placeholder is removed; with SelectedCategory 3000 and ObjectID 42, items with
                // id 42 receive the copy. With equal ids the placeholder stays as the final node.
                if (host.SelectedCategory.ObjectID != newTag.ObjectID)
                {
                    List<AlriTia.Controls.Complex.NiceItem> treeItems = host.niceTree1.FindTreeItems(new List<long>() { newTag.ObjectID });
                    if (treeItems != null)
                    {
                        foreach (AlriTia.Controls.Complex.NiceItem treeItem in treeItems)
                        {
                            if (treeItem.IsTopLevel)
                            {
                                AlriTia.Controls.Complex.NiceItem item = treeItem.AddItem<ManageFacade.TagProxy, AlriTia.Controls.Complex.NiceItem>(newTag, ManageFacade.TagProxyNiceItemBuilder.Instance);
                                item.ExpandToItem();
                                treeItem.Invalidate();
                            }
                        }
                    }


                    #region Remove From Highlighted

                    nodeToRemove.Remove();

                    #endregion
                }

                #endregion

                host.niceTree1.EndUpdate();
                // Reloads the view from the final proxy, which also returns SaveMode to
                // ApplyTagItemChanges.
                TreeItemSelected(newTag);
                #endregion


                return true;
            }

            /// <summary>
            /// Saves edits of the selected workspace. It returns true when there is nothing to save
            /// (no selection or a non-proxy Tag), false on an empty name, a public duplicate or an
            /// exception, and otherwise true after updating the proxy, moving its node if needed
            /// and refreshing every matching tree item.
            /// </summary>
            [Updated("Robin", "17/1/2013")]
            public bool ApplyItemChanges()
            {
                try
                {
                    if (host.SelectedNode == null) return true;

                    #region Preperations

                    ManageFacade.TagProxy tag = host.SelectedNode.Tag as ManageFacade.TagProxy;
                    if (tag == null) return true;

                    #endregion

                    #region ExistCheck

                    if (string.IsNullOrEmpty(viewProperties.NameField))
                    {
                        CreateTag.TagNameEmpty();
                        return false;
                    }

                    #endregion

                    string alernativeName = null;
                    ManageFacade.TagProxy snapShotTagProxy = new ManageFacade.TagProxy();
                    snapShotTagProxy.ID = tag.ID;
                    // Unsaved workspaces have ID 0, so the temporary id is what identifies them.
                    if (snapShotTagProxy.ID == 0) snapShotTagProxy.TemporaryId = tag.TemporaryId;

                    AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot snapShot = AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot.TakeSnapShot(viewProperties, false);
                    snapShotTagProxy.UpdateFromSnapShot(snapShot);
                    // ID is written again after UpdateFromSnapShot so the comparison proxy carries
                    // the edited tag's ID.
                    snapShotTagProxy.ID = tag.ID;

                    if (IsPublicTagAlreadyExists(snapShotTagProxy)) return false;

                    #region Check Against Original
                    string tempCaptionLower = snapShotTagProxy.Caption.ToLower();
                    long tempObjectId = snapShotTagProxy.ObjectID;
                    // A stored tag with the same caption in the same ObjectID, or failing that a
                    // buffered one with the same ObjectID and caption ignoring case.
                    ITag alreadyExistCompare = QuariVia.Assistants.Tagging.Instance.GetTag(snapShotTagProxy.Caption, snapShotTagProxy.ObjectID) ?? host.TagsCreated.Find(createdTag => createdTag.ObjectID == tempObjectId && createdTag.Caption.ToLower().Equals(tempCaptionLower));
                    // A match counts as a conflict only when it is another tag and the edited
                    // tag's current ObjectID differs from it or CategoryChanged is set; moving tag
                    // 10 from category 5 into category 8, where tag 11 has the same name, is such
                    // a conflict.
                    if (alreadyExistCompare != null && tag.ID != alreadyExistCompare.ID && (tag.ObjectID != alreadyExistCompare.ObjectID || tag.CategoryChanged))
                    {
                        CreateTag.TagAlreadyExists(snapShotTagProxy.Caption);

                        #region If Category Change Then Revert To Original
                        // For a category move the snapshot and the tag both go back to the
                        // selected category's ObjectID, so in the example above tag 10 stays in
                        // category 5; without a move a numbered name is generated instead.
                        if (tag.CategoryChanged || tag.ObjectID != snapShotTagProxy.ObjectID)
                        {
                            snapShot.ObjectID = host.SelectedCategory.ObjectID;
                            tag.ObjectID = host.SelectedCategory.ObjectID;
                        }
                        else
                        {
                            alernativeName = GenerateAlernativeTagName(tempObjectId, snapShotTagProxy.Caption, snapShotTagProxy.ObjectID);
                        }
                        #endregion
                    }

                    #endregion

                    #region ModifyExistTag

                    bool pendingChange = false;

                    // pendingChange reports whether the snapshot differed from the proxy; only
                    // then is the proxy queued in itemsUpdated.
                    tag.UpdateFromSnapShot(snapShot, out pendingChange);

                    host.niceTree1.BeginUpdate();

                    UpdateItemCategory(tag);

                    tag.IconID = Icons.Instance.GetTagIconID(tag);

                    // Applied after UpdateFromSnapShot, which would otherwise overwrite it with
                    // the colliding caption.
                    if (alernativeName != null) tag.Caption = alernativeName;

                    tag.PendingChange = pendingChange;

                    UpdateItemInTree(tag);

                    host.niceTree1.EndUpdate(false);

                    #endregion

                    host.niceTree1.Refresh();

                    #region Pending Changes

                    if (pendingChange)
                    {
                        if (itemsUpdated == null) itemsUpdated = new List<ManageFacade.TagProxy>();
                        itemsUpdated.Add(tag);
                    }

                    #endregion
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Appends "(n)" from 2 upward until neither a stored tag in objectId nor a buffered
            /// tag in tempObjectId has that name; with "Sales(2)" taken, "Sales" becomes
            /// "Sales(3)".
            /// </summary>
            [Updated("Robin", "21/3/2013")]
            private string GenerateAlernativeTagName(long tempObjectId, string baseName, long objectId)
            {
                int i;
                string alernativeName;
                i = 2;
                alernativeName = string.Format("{0}({1})", baseName, i);
                while ((QuariVia.Assistants.Tagging.Instance.GetTag(alernativeName, objectId) ?? (host.TagsCreated.Find(tag => tag.ObjectID == tempObjectId && tag.Caption.ToLower().Equals(alernativeName.ToLower())))) != null)
                {
                    i++;
                    alernativeName = string.Format("{0}({1})", baseName, i);
                }
                return alernativeName;
            }

            /// <summary>
            /// Only proxies with a TemplateID above 201 are checked for a public duplicate; a hit
            /// shows the message and returns true.
            /// </summary>
            [Updated("Robin", "21/3/2013")]
            private static bool IsPublicTagAlreadyExists(ManageFacade.TagProxy tagProxy)
            {
                if (tagProxy.TemplateID > 201 && QuariVia.Assistants.Tagging.Instance.PublicWorkspaceAlreadyExists(tagProxy))
                {
                    CreateTag.TagAlreadyExists(tagProxy.Caption);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Moves the selected node under the tree item whose id equals the tag's ObjectID when
            /// that differs from the selected category or CategoryChanged is set; FindTreeItem must
            /// find that item.
            /// </summary>
            [Updated("Robin", "21/3/2013")]
            private void UpdateItemCategory(ManageFacade.TagProxy itemUpdating)
            {
                if (itemUpdating.ObjectID != host.SelectedCategory.ObjectID || itemUpdating.CategoryChanged)
                {
                    AlriTia.Controls.Complex.NiceItem controllingItem = host.SelectedNode;

                    #region Move Node

                    AlriTia.Controls.Complex.NiceItem category = host.niceTree1.FindTreeItem(itemUpdating.ObjectID);

                    controllingItem.Remove();

                    category.AddItem(controllingItem);
                    host.SelectedNode = controllingItem;

                    #endregion
                }
            }

            /// <summary>
            /// Unsaved proxies (ID 0) are found by temporary id, saved ones by ID; every match is
            /// rebuilt and made filterable again, ending the placeholder's exemption.
            /// </summary>
            [Updated("Robin", "21/3/2013")]
            private void UpdateItemInTree(ManageFacade.TagProxy itemUpdating)
            {
                List<AlriTia.Controls.Complex.NiceItem> items;
                if (itemUpdating.ID == 0)
                {
                    long itemUpdatingTemporaryId = itemUpdating.TemporaryId;
                    items = host.niceTree1.FindTreeItems(item => item.Tag is ManageFacade.TagProxy && ((ManageFacade.TagProxy)item.Tag).TemporaryId == itemUpdatingTemporaryId);
                }
                else items = host.niceTree1.FindTreeItems(new List<long> { itemUpdating.ID });

                foreach (AlriTia.Controls.Complex.NiceItem niceItem in items)
                {
                    ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(itemUpdating, niceItem);
                    niceItem.CannotBeFiltered = false;
                    niceItem.Invalidate();
                }
            }

            /// <summary>
            /// TryAutoSave reads this to tell whether a pending new item still has no name.
            /// </summary>
            public string CurrentNameInput()
            {
                return viewProperties.NameField;
            }

            /// <summary>
            /// Categories are created by the dialog's own AddCategory and ApplyCategoryChanges.
            /// </summary>
            public CategoryClass CreateCategory(string name, bool isSingleChoice, List<ContactClass> members)
            {
                return null;
            }

            /// <summary>
            /// Builds the workspace tree from all categories and the workspace-scoped tags; errors
            /// are reported, not thrown.
            /// </summary>
            [Updated("Robin", "16/1/2013")]
            public void LoadItems()
            {
                #region Load Complete Workspaces Based Business Tree
                try
                {
                    List<CategoryClass> categoriesAll = QuariVia.Assistants.Tagging.Instance.GetAllCategories();
                    List<ITag> tagsAll = QuariVia.Assistants.Tagging.Instance.GetTags(TaggingScope.Workspaces);
                    _businessTreeCache = new AlriTia.Controls.Tagging.BusinessTreeCacheManage(categoriesAll, tagsAll, null);
                    // Assigns a new list of the hidden workspaces rather than appending to
                    // host.TagsHidden.
                    host.TagsHidden = new List<ManageFacade.TagProxy>(_businessTreeCache.Workspaces.Items.Values).FindAll(tag => tag.Hidden).ConvertAll<ManageFacade.IDataBuffer>(tag => tag);

                    _businessTreeCache.LoadToBusinessTree(host.niceTree1);
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                }
                #endregion
            }

            /// <summary>
            /// Predicate for HasChanges: groups and non-proxy items never count.
            /// </summary>
            private static bool FindItemWithChange(NiceVirtualItem niceItem)
            {
                if (niceItem.IsGroup) return false;
                var tagProxy = niceItem.Tag as ManageFacade.TagProxy;
                if (tagProxy == null) return false;
                return tagProxy.HasChanges();
            }

            /// <summary>
            /// True when any hidden or deleted entry is buffered or any proxy in the tree reports
            /// changes.
            /// </summary>
            public bool HasChanges()
            {
                return host.TagsHidden.Count > 0 || host.TagsToDelete.Count > 0 || host.niceTree1.FindTreeItem(FindItemWithChange) != null;
            }

            /// <summary>
            /// The default category and locked categories cannot be removed.
            /// </summary>
            public bool CanRemoveCategory(ManageFacade.CategoryBuffer categoryBuffer)
            {
                return !categoryBuffer.Locked && categoryBuffer.ObjectID != MetaData.DefaultCategoryID;
            }

            /// <summary>
            /// Writes in this order: created workspaces, edited ones, links, deletions of saved
            /// workspaces, then hides; both host lists are cleared. An exception is reported and
            /// the remaining steps are skipped.
            /// </summary>
            [Updated("Robin", "17/1/2013")]
            public void CommitAllChanges()
            {
                try
                {
                    foreach (ManageFacade.TagProxy itemToCreate in host.TagsCreated)
                    {
                        itemToCreate.CommitChanges();
                    }
                    foreach (ManageFacade.TagProxy itemUpdated in itemsUpdated)
                    {
                        {
                            #region Save Updated Items
                            itemUpdated.CommitChanges();

                            #endregion
                        }

                    }
                    #region Commit Buffers

                    #region Commit LINKS Changes

                    // Created proxies are committed above before links are written, and a child
                    // found in LinksCreatedChildren is tagged by that proxy's ID as it stands at
                    // this point.
                    foreach (KeyValuePair<long, List<ManageFacade.TagProxy>> entry in LinksCreated)
                    {
                        long parentKey = entry.Key;
                        ManageFacade.TagProxy parent;
                        LinksCreatedParents.TryGetValue(parentKey, out parent);
                        foreach (ManageFacade.TagProxy proxyToLink in entry.Value)
                        {
                            // Children that were removed in this session are not linked.
                            if (proxyToLink.PendingDelete) continue;
                            long tagId = proxyToLink.ID;
                            if (tagId == 0) tagId = proxyToLink.TemporaryId;
                            ManageFacade.TagProxy child;
                            if (LinksCreatedChildren.TryGetValue(tagId, out child))
                            {
                                tagId = child.ID;
                            }
                            QuariVia.Assistants.Tagging.Instance.Tag(tagId, parent);
                        }

                    }

                    #endregion

                    foreach (ManageFacade.IDataBuffer tagToDelete in host.TagsToDelete)
                    {
                        // Entries with ID 0 or less never reached storage, so there is nothing to
                        // delete.
                        if (tagToDelete != null && tagToDelete.ID > 0) tagToDelete.CommitChanges();
                    }
                    host.TagsToDelete.Clear();

                    foreach (ManageFacade.IDataBuffer hiddenTag in host.TagsHidden)
                    {
                        hiddenTag.Hide();

                    }
                    host.TagsHidden.Clear();

                    #endregion
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                }
            }

            /// <summary>
            /// A null parent records nothing; a parent or child already stored under a key keeps
            /// its first entry, and a child already listed for a parent is not added twice.
            /// </summary>
            [Updated("Robin", "17/1/2013")]
            private void AddToLinksCreated(ManageFacade.TagProxy parent, ManageFacade.TagProxy itemToLink)
            {
                if (parent == null) return;
                List<ManageFacade.TagProxy> items;

                long key = parent.ID;
                if (key == 0) key = parent.TemporaryId;
                if (!LinksCreatedParents.ContainsKey(key))
                {
                    LinksCreatedParents[key] = parent;
                }

                long keyItem = parent.ID;
                if (keyItem == 0) keyItem = itemToLink.TemporaryId;
                if (!LinksCreatedChildren.ContainsKey(keyItem))
                {
                    LinksCreatedChildren[keyItem] = itemToLink;
                }

                if (!LinksCreated.TryGetValue(key, out items))
                {
                    LinksCreated[key] = new List<ManageFacade.TagProxy> { itemToLink };
                }
                else if (!items.Contains(itemToLink)) items.Add(itemToLink);
            }

            #endregion

            #endregion

        }

        /// <summary>
        /// Handler for Tags and Workspaces modes: loads categories with their tags, and workspaces
        /// if enabled, as check groups ordered by OrderIndex, edits the selected tag, and commits
        /// by walking the whole tree.
        /// </summary>
        internal class TagManageMode : ManageFacade.IManageDataProxyHandler
        {
            #region Members

            private ManageTagsDialog host;
            /// <summary>
            /// Tracks whether View is currently in propertiesPanel, as _viewIsVisible does in the
            /// business handler.
            /// </summary>
            private bool visible;

            private AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl viewProperties;
            /// <summary>
            /// Raised after a tag has been loaded into the view; _AfterItemSelected then fills the
            /// category combobox after any subscribers.
            /// </summary>
            public event EventHandler<ManageFacade.TagProxyItemEventArgs> AfterItemSelected;

            /// <summary>
            /// Both flags are read by LoadItems and start true from the constructor.
            /// </summary>
            public bool IncludeWorkspaces { get; set; }
            public bool IncludeTags { get; set; }

            public TagManageMode(ManageTagsDialog host)
            {
                this.host = host;
                host.Title = "Manage Workspaces";
                host.labelTreeTitle.Text = "Manage Workspaces";
                IncludeTags = true;
                IncludeWorkspaces = true;
            }

            #endregion

            #region Properties

            public ManageFacade.TagType Mode
            {
                get { return ManageFacade.TagType.Tags; }
            }

            public RootFolderENUM RootFolder { get; private set; }

            /// <summary>
            /// True once View has been read.
            /// </summary>
            public bool HasView
            {
                get { return viewProperties != null; }
            }

            /// <summary>
            /// Same lazy construction as in the business handler; the facade is taken from the host
            /// at first read.
            /// </summary>
            public AlriTia.Controls.Tagging.Manage.TagProperties View
            {
                get
                {
                    if (viewProperties == null)
                    {
                        viewProperties = new AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl();
                        viewProperties.SetUIFacade(host.UIFacade);
                        viewProperties.Dock = DockStyle.Fill;
                        viewProperties.Anchor = ((((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
                        viewProperties.Location = new Point(0, 0);
                        viewProperties.Name = "viewProperties";
                        viewProperties.Size = new Size(250, 406);
                        viewProperties.TabIndex = 10;
                        viewProperties.AutoStandBy = true;
                        viewProperties.NameFieldStandByText = "Click here to enter a name.";
                        viewProperties.UpdateNofity += new EventHandler(viewProperties_UpdateNofity);
                        viewProperties.LoadContactsCache(host.contactsCache);
                    }
                    return viewProperties;
                }
            }

            /// <summary>
            /// Requires a selected node; mirrors the name field into the proxy and rebuilds its
            /// tree item.
            /// </summary>
            void viewProperties_UpdateNofity(object sender, EventArgs e)
            {
                ManageFacade.TagProxy selectedTag = host.SelectedNode.Tag as ManageFacade.TagProxy;
                if (selectedTag == null)
                {
                    return;
                }
                selectedTag.IconID = Icons.Instance.GetTagIconID(selectedTag);
                if (string.IsNullOrEmpty(selectedTag.Caption)) selectedTag.Caption = "<no name>";
                if (!selectedTag.Caption.Equals(viewProperties.NameField))
                {
                    selectedTag.Caption = viewProperties.NameField;
                }
                ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(selectedTag, host.SelectedNode);
                selectedTag.PendingChange = true;
                host.SelectedNode.Invalidate();
                host.niceTree1.Refresh();
            }

            /// <summary>
            /// Does the business handler's steps inline, but does not store the temporary id on the
            /// view and fills the categories through the AfterItemSelected path; a non-proxy item
            /// is reported, and layout is resumed either way.
            /// </summary>
            public void TreeItemSelected(object item)
            {
                host.SuspendLayout();
                host.propertiesPanel.SuspendLayout();

                try
                {
                    ManageFacade.TagProxy tag = item as ManageFacade.TagProxy;
                    if (tag == null) throw new NullReferenceException();

                    // The Hidden checkbox is set before the view is shown so it matches the loaded
                    // tag.
                    host.checkBoxHideTag.Checked = tag.Hidden;

                    host.exRemoveButton1.Enabled = !tag.Locked;

                    host.SaveMode = PropertiesSaveMode.ApplyTagItemChanges;

                    if (!UIConfigurationProxy.IsItMe(tag.Creator))
                    {
                        host.exRemoveButton1.Visible = false;
                        host.exLeaveWorkspaceButton1.Visible = true;
                        // Public 1 gives "Hide", 2 gives "Leave", and other values keep the
                        // current caption.
                        switch (tag.Public)
                        {
                            case 1:
                                host.exLeaveWorkspaceButton1.Text = "Hide";
                                break;
                            case 2:
                                host.exLeaveWorkspaceButton1.Text = "Leave";
                                break;
                        }
                    }
                    else
                    {
                        host.exRemoveButton1.Visible = true;
                        host.exLeaveWorkspaceButton1.Visible = false;
                    }

                    if (!visible)
                    {
                        visible = true;
                        host.RemoveCategoryPropertiesPanel();
                        if (!host.propertiesPanel.Controls.Contains(View)) host.propertiesPanel.Controls.Add(View);
                        host.checkBoxHideTag.Visible = true;
                    }

                    viewProperties.LoadTag(tag.Tag);
                    if (string.IsNullOrEmpty(tag.Caption)) viewProperties.FocusOnNameField();

                    //Fire Event
                    InvokeAfterItemSelected(new ManageFacade.TagProxyItemEventArgs(tag, host.SelectedNode));
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                }
                host.propertiesPanel.ResumeLayout(false);
                host.ResumeLayout(true);
            }

            public void RemovePropertiesPanel()
            {
                if (!visible) return;
                visible = false;
                host.propertiesPanel.Controls.Remove(View);
            }

            /// <summary>
            /// External subscribers run first, then the internal category refresh.
            /// </summary>
            private void InvokeAfterItemSelected(ManageFacade.TagProxyItemEventArgs e)
            {
                if (AfterItemSelected != null) AfterItemSelected(this, e);
                _AfterItemSelected(this, e);
            }

            /// <summary>
            /// Points the combobox at GetExistingAndBufferedCategories and preselects the tag's
            /// stored category while view updates are suspended.
            /// </summary>
            private void _AfterItemSelected(object sender, ManageFacade.TagProxyItemEventArgs e)
            {
                if (Mode != ManageFacade.TagType.Tags) return;

                host.SuspendLayout();
                viewProperties.SuspendUpdate = true;
                viewProperties.CategoriesCombobox.BeginUpdate();

                #region ViewProperties requests categories from host via the delegate 'CategoriesRetrieveMethodCustom'
                long currentCategoryId = e.Tag.ObjectID;
                viewProperties.CategoriesCombobox.CategoriesRetrieveMethodCustom = GetExistingAndBufferedCategories;

                #endregion

                viewProperties.CategoriesCombobox.CategoriesToDisplay = AlriTia.Extra.MoreQuameLia.Data.CategoriesType.Custom;
                viewProperties.CategoriesCombobox.SelectedCategory = QuariVia.Assistants.Tagging.Instance.GetCategory(e.Tag.ObjectID);
                viewProperties.CategoriesCombobox.EndUpdate();

                viewProperties.SuspendUpdate = false;
                host.ResumeLayout();
            }

            /// <summary>
            /// Stored Tags categories plus created ones not yet present by ID, minus removed ones;
            /// stored {1, 2}, created {7} and removed {2} give {1, 7}.
            /// </summary>
            private List<CategoryClass> GetExistingAndBufferedCategories(AlriTia.Extra.MoreQuameLia.Data.CategoriesType type)
            {
                List<CategoryClass> result = AlriTia.Extra.MoreQuameLia.Data.GetCategories(AlriTia.Extra.MoreQuameLia.Data.CategoriesType.Tags);
                foreach (CategoryClass cat in host.categoriesCreated)
                {
                    CategoryClass newCategory1 = cat;
                    if (!result.Exists(category => category.ID == newCategory1.ID)) result.Add(cat);
                }
                foreach (CategoryClass cat in host.categoriesRemoved)
                {
                    CategoryClass removedCategory1 = cat;
                    result.RemoveAll(category => category.ID == removedCategory1.ID);
                }
                return result;
            }

            /// <summary>
            /// The selected item sets SelectedCategory: a tag yields its category, a category
            /// itself. If that category has no tree item, a message is shown and nothing is
            /// created; otherwise a placeholder proxy is added under it, selected, and SaveMode
            /// switched to CreateTagItem after TreeItemSelected.
            /// </summary>
            public void CreateItemMode(Controls.Complex.NiceItem selectedItem)
            {
                #region New
                if (selectedItem != null)
                {
                    var tag = selectedItem.Tag as ITag;
                    if (tag != null)
                    {
                        // A null result falls back to the default category through the
                        // SelectedCategory setter.
                        host.SelectedCategory = AlriTia.Proxies.DataProxy.GetCategory(tag.ObjectID);
                    }

                    var itemAsCategory = selectedItem.Tag as CategoryClass;
                    if (itemAsCategory != null)
                    {
                        host.SelectedCategory = itemAsCategory;
                    }
                }

                AlriTia.Controls.Complex.NiceItem category = host.niceTree1.FindTreeItem<CategoryClass>(host.SelectedCategory, AlriTia.Controls.General.NiceTreeFormats.CategoryNiceFormat.Instance);

                if (category == null)
                {
                    AlriTia.Extra.ErrorMessages.Dialogs.Manage.CategoryNotFound();
                    return;
                }

                ManageFacade.TagProxy newTag = new ManageFacade.TagProxy(host.GenerateTemporaryId(), host.SelectedCategory.ObjectID);


                host.newNode = category.AddItem<ManageFacade.TagProxy, AlriTia.Controls.Complex.NiceItem>(newTag, ManageFacade.TagProxyNiceItemBuilder.Instance);

                host.newNode.CannotBeFiltered = true;

                if (string.IsNullOrEmpty(host.newNode.Text)) host.newNode.Text = "<no name>";

                category.Expand();

                host.niceTree1.ClearSelection();

                host.newNode.Inst.Select();

                host.SelectedNode = host.newNode.Inst;

                host.niceTree1.Invalidate();
                host.niceTree1.Refresh();

                TreeItemSelected(newTag);
                host.SaveMode = PropertiesSaveMode.CreateTagItem;
                viewProperties.SelectCategory(host.SelectedCategory);
                #endregion
            }

            /// <summary>
            /// Like the business version, but the new proxy keeps the snapshot's own id, is not
            /// marked as a workspace, and records no links. Empty names and visible duplicates
            /// return false, a hidden duplicate is unhidden and returns true, and a same-name
            /// queued deletion is cancelled.
            /// </summary>
            public bool ApplyCreateItem()
            {
                #region SnapShot

                AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot snapShot = AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot.TakeSnapShot(viewProperties, false);
                ManageFacade.TagProxy newTag = new ManageFacade.TagProxy(snapShot);

                #endregion

                #region ExistCheck

                if (string.IsNullOrEmpty(newTag.Caption))
                {
                    CreateTag.TagNameEmpty();
                    return false;
                }

                #region Check Against Delete Queue

                if (host.TagsToDelete.Find(existingTag => existingTag.Caption.ToLower().Equals(newTag.Caption.ToLower())) == null)
                {

                    #region Check Against Regular Tags

                    ITag existingTagAsITag = QuariVia.Assistants.Tagging.Instance.GetTag(newTag.Caption, newTag.ObjectID);

                    #endregion

                    #region Check Against Tags Created

                    if (existingTagAsITag == null)
                    {
                        existingTagAsITag = host.TagsCreated.Find(existingTag => existingTag.Caption.ToLower().Equals(newTag.Caption.ToLower()));
                    }

                    #endregion

                    if (existingTagAsITag != null)
                    {
                        if (existingTagAsITag.Hidden)
                        {
                            existingTagAsITag.Hidden = false;
                            return true;
                        }
                        CreateTag.TagAlreadyExists(newTag.Caption);
                        return false;
                    }

                    #endregion
                }
                else
                {
                    host.TagsToDelete.RemoveAll(existingTag => existingTag.Caption.ToLower().Equals(newTag.Caption.ToLower()));
                }
                #endregion

                ManageFacade.TagProxy tempNewTag = newTag;
                tempNewTag.IsNew = true;
                // Appended to TagsCreated before the placeholder check below.
                host.TagsCreated.Add(tempNewTag);

                #region UpdateNode

                if (host.newNode == null) return false;

                #region Update NICE Item From TagProxy

                ManageFacade.TagProxyNiceItemBuilder.Instance.Build(tempNewTag, host.newNode);

                #endregion

                host.newNode.Invalidate();
                AlriTia.Controls.Complex.NiceItem nodeToRemove = host.newNode;
                host.newNode = null;

                #region Move This Node To Category

                // When the snapshot chose another category, the placeholder itself is detached and
                // re-added under that category's tree item, which must exist.
                if (host.SelectedCategory.ObjectID != tempNewTag.ObjectID)
                {
                    AlriTia.Controls.Complex.NiceItem newParent = host.niceTree1.FindTreeItem<CategoryClass>(QuariVia.Assistants.Tagging.Instance.GetCategory(tempNewTag.ObjectID), AlriTia.Controls.General.NiceTreeFormats.CategoryNiceFormat.Instance);

                    #region Remove From Highlighted

                    nodeToRemove.Remove();

                    #endregion

                    newParent.AddItem(nodeToRemove);
                }
                #endregion

                TreeItemSelected(tempNewTag);

                #endregion


                return true;
            }

            /// <summary>
            /// Saves edits of the selected tag; host.SelectedNode must be non-null, which
            /// TryAutoSave ensures before it calls Save. Returns true when the Tag is not a proxy,
            /// false on empty name, public duplicate or exception.
            /// </summary>
            public bool ApplyItemChanges()
            {
                try
                {
                    #region Check For Null
                    ManageFacade.TagProxy tag = host.SelectedNode.Tag as ManageFacade.TagProxy;
                    if (tag == null) return true;
                    #endregion
                    #region ExistCheck

                    if (string.IsNullOrEmpty(viewProperties.NameField))
                    {
                        CreateTag.TagNameEmpty();
                        return false;
                    }
                    #endregion

                    // Set when a conflicting rename came with a category move, so the ObjectID is
                    // reset again after UpdateFromSnapShot restores the snapshot's value.
                    bool captionCollision = false;
                    string alernativeName = null;

                    ManageFacade.TagProxy snapShotTagProxy = new ManageFacade.TagProxy();

                    AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot snapShot = AlriTia.Controls.Tagging.Manage.TagSimplePropertiesControl.SnapShot.TakeSnapShot(viewProperties, false);
                    snapShotTagProxy.UpdateFromSnapShot(snapShot);
                    snapShotTagProxy.ID = tag.ID;

                    // Same public duplicate check as IsPublicTagAlreadyExists: only TemplateID
                    // values above 201 are checked.
                    if (snapShotTagProxy.TemplateID > 201 && QuariVia.Assistants.Tagging.Instance.PublicWorkspaceAlreadyExists(snapShotTagProxy))
                    {
                        CreateTag.TagAlreadyExists(snapShotTagProxy.Caption);
                        return false;
                    }

                    #region Check Against Original
                    string tempCaptionLower = snapShotTagProxy.Caption.ToLower();
                    long tempObjectID = snapShotTagProxy.ObjectID;
                    ITag alreadyExistCompare = QuariVia.Assistants.Tagging.Instance.GetTag(snapShotTagProxy.Caption, snapShotTagProxy.ObjectID) ?? host.TagsCreated.Find(createdTag => createdTag.ObjectID == tempObjectID && createdTag.Caption.ToLower().Equals(tempCaptionLower));
                    // Conflict only when another tag matches and the edited tag's ObjectID differs
                    // from it or CategoryChanged is set.
                    if (alreadyExistCompare != null && tag.ID != alreadyExistCompare.ID && (tag.ObjectID != alreadyExistCompare.ObjectID || tag.CategoryChanged))
                    {
                        CreateTag.TagAlreadyExists(snapShotTagProxy.Caption);

                        #region If Category Change Then Revert To Original
                        if (tag.CategoryChanged || tag.ObjectID != snapShotTagProxy.ObjectID)
                        {
                            captionCollision = true;
                            tag.ObjectID = host.SelectedCategory.ObjectID;
                        }
                        else
                        {
                            // Numbered name from 2 upward until no stored or buffered tag in the
                            // category has it; "Sales" with "Sales(2)" taken becomes "Sales(3)".
                            int i = 2;
                            string currentTempName = string.Format("{0}({1})", snapShotTagProxy.Caption, i);
                            while ((QuariVia.Assistants.Tagging.Instance.GetTag(currentTempName, snapShotTagProxy.ObjectID) ?? host.TagsCreated.Find(createdTag => createdTag.ObjectID == tempObjectID && createdTag.Caption.ToLower().Equals(currentTempName.ToLower()))) != null)
                            {
                                i++;
                                currentTempName = string.Format("{0}({1})", snapShotTagProxy.Caption, i);
                            }
                            alernativeName = currentTempName;
                        }
                        #endregion
                    }

                    #endregion

                    #region ModifyExistTag

                    // This overload reports no change flag, so PendingChange is set to true below
                    // for every successful save.
                    tag.UpdateFromSnapShot(snapShot);

                    if (captionCollision)
                    {
                        tag.ObjectID = host.SelectedCategory.ObjectID;
                    }

                    if (alernativeName != null) tag.Caption = alernativeName;

                    #region Move Node

                    // A changed category moves the selected node under the group of the tag's new
                    // ObjectID inside a Begin/EndUpdate pair; that group must be in the tree.
                    if (tag.ObjectID != host.SelectedCategory.ObjectID || tag.CategoryChanged)
                    {
                        AlriTia.Controls.Complex.NiceItem controllingItem = host.SelectedNode;

                        #region Move Node

                        host.niceTree1.BeginUpdate();

                        AlriTia.Controls.Complex.NiceItem category =
                            host.niceTree1.FindTreeItem<CategoryClass>(QuariVia.Assistants.Tagging.Instance.GetCategory(tag.ObjectID),
                                                                       AlriTia.Controls.General.NiceTreeFormats.
                                                                           CategoryNiceFormat.Instance);

                        controllingItem.Remove();
                        category.AddItem(controllingItem);


                        host.SelectedNode = controllingItem;

                        #endregion

                        host.niceTree1.EndUpdate(false);
                    }

                    #endregion

                    tag.IconID = Icons.Instance.GetTagIconID(tag);
                    ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(tag, host.SelectedNode);

                    #region Pending Changes

                    // Clears the placeholder's filter exemption once the tag has been saved.
                    host.SelectedNode.CannotBeFiltered = false;

                    tag.PendingChange = true;

                    #endregion

                    #endregion

                    host.SelectedNode.Invalidate();
                    host.niceTree1.Refresh();
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                    return false;
                }
                return true;
            }

            public string CurrentNameInput()
            {
                return viewProperties.NameField;
            }

            public CategoryClass CreateCategory(string name, bool isSingleChoice, List<ContactClass> members)
            {
                return null;
            }

            /// <summary>
            /// Fetches each category with its tags, hidden ones included, orders the categories by
            /// OrderIndex, moves hidden tags out of the lists into host.TagsHidden, and loads the
            /// rest into the tree as check groups. Errors are reported, not thrown.
            /// </summary>
            public void LoadItems()
            {
                try
                {
                    Dictionary<ManageFacade.CategoryBuffer, List<ManageFacade.TagProxy>> catsAndTags = AlriTia.Extra.MoreQuameLia.Data.GetDictionaryOfCategoriesAndTags
                        (includeTags: IncludeTags,
                        includeHiddenTags: true,
                        includeWorkspaces: IncludeWorkspaces,
                        withTodoRequest: false,
                        withFolders: false,
                        categoryConverter: inputCategory => new ManageFacade.CategoryBuffer(inputCategory),
                        tagConverter: inputTag => new ManageFacade.TagProxy(inputTag as QuariVia.Data.TagClass));

                    // Groups categories sharing an OrderIndex in one list; indexes 3, 1 and 3 for
                    // A, B and C give {1: [B], 3: [A, C]}, iterated in ascending key order.
                    SortedList<int, List<ManageFacade.CategoryBuffer>> categoriesSortedByIndex = new SortedList<int, List<ManageFacade.CategoryBuffer>>();

                    foreach (var cat in catsAndTags.Keys)
                    {
                        ManageFacade.CategoryBuffer category = cat as ManageFacade.CategoryBuffer;
                        List<ManageFacade.CategoryBuffer> categoryList;
                        if (!categoriesSortedByIndex.TryGetValue(category.OrderIndex, out categoryList))
                        {
                            categoriesSortedByIndex.Add(category.OrderIndex, new List<ManageFacade.CategoryBuffer> { category });
                        }
                        else categoryList.Add(category);
                    }

                    Dictionary<ManageFacade.CategoryBuffer, List<ManageFacade.TagProxy>> OrderedList = new Dictionary<ManageFacade.CategoryBuffer, List<ManageFacade.TagProxy>>();

                    foreach (KeyValuePair<int, List<ManageFacade.CategoryBuffer>> entry in categoriesSortedByIndex)
                    {
                        foreach (var item in entry.Value)
                        {
                            ManageFacade.CategoryBuffer cat = item as ManageFacade.CategoryBuffer;
                            List<ManageFacade.TagProxy> list;
                            // The guard adds each category to OrderedList once.
                            if (!OrderedList.TryGetValue(cat, out list))
                            {
                                OrderedList.Add(cat, catsAndTags[cat]);
                            }
                        }

                    }

                    foreach (var tagsForCategory in OrderedList.Values)
                    {
                        // Hidden tags are appended to host.TagsHidden and then removed from the
                        // lists, so they are left out of the tree.
                        host.TagsHidden.AddRange(tagsForCategory.FindAll(tag => tag.Hidden).ConvertAll<ManageFacade.IDataBuffer>(tag => tag));
                        tagsForCategory.RemoveAll(tag => tag.Hidden);
                    }

                    host.niceTree1.LoadCheckItems<AlriTia.Controls.Complex.NiceItemCheckGroup, AlriTia.Controls.Complex.NiceItem, ManageFacade.CategoryBuffer, ManageFacade.TagProxy>(OrderedList, ManageFacade.CategoryBufferNiceItemBuilder.Instance, ManageFacade.TagProxyNiceItemBuilder.Instance);
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                }
            }

            public void FocusInputStart()
            {
            }

            /// <summary>
            /// Tree walk callback for CommitAllChanges; only proxies still present in the tree are
            /// committed by it.
            /// </summary>
            private static void UpdateAllItems(NiceVirtualItem niceItem)
            {
                if (niceItem.IsGroup) return;
                var tagProxy = niceItem.Tag as ManageFacade.TagProxy;
                if (tagProxy == null) return;
                tagProxy.CommitChanges();
            }

            private static bool FindItemWithChange(NiceVirtualItem niceItem)
            {
                if (niceItem.IsGroup) return false;
                var tagProxy = niceItem.Tag as ManageFacade.TagProxy;
                if (tagProxy == null) return false;
                return tagProxy.HasChanges();
            }

            public bool HasChanges()
            {
                // True when any hidden or deleted entry is buffered or any proxy in the tree
                // reports changes.
                return host.TagsHidden.Count > 0 || host.TagsToDelete.Count > 0 || host.niceTree1.FindTreeItem(FindItemWithChange) != null;
            }

            public bool CanRemoveCategory(ManageFacade.CategoryBuffer categoryBuffer)
            {
                return !categoryBuffer.Locked && categoryBuffer.ObjectID != MetaData.DefaultCategoryID;
            }

            /// <summary>
            /// Commits every proxy in the tree, then every queued deletion, then hides the buffered
            /// hidden tags; both host lists are cleared. An exception is reported and later steps
            /// are skipped.
            /// </summary>
            public void CommitAllChanges()
            {
                try
                {
                    host.niceTree1.IterateTreeItems(UpdateAllItems);

                    foreach (ManageFacade.IDataBuffer itemToDelete in host.TagsToDelete)
                    {
                        itemToDelete.CommitChanges();
                    }
                    host.TagsToDelete.Clear();

                    foreach (ManageFacade.IDataBuffer hiddenTag in host.TagsHidden)
                    {
                        hiddenTag.Hide();

                    }
                    host.TagsHidden.Clear();
                }
                catch (Exception e)
                {
                    Errors.OnError(this, e);
                }
            }

            #endregion


        }

        #endregion

        #region Members

        /// <summary>
        /// Holds the Managing Mode
        /// </summary>
        private ManageFacade.IManageDataProxyHandler manageMode;
        /// <summary>
        /// Set by selection and creation; Save dispatches on it.
        /// </summary>
        private PropertiesSaveMode SaveMode;

        /// <summary>
        /// Keyed by the runtime type of a tree item's Tag, and by ContactBuffer or TagProxy for
        /// categories in AddWorkspace; LoadDataHandler fills it.
        /// </summary>
        private readonly Dictionary<Type, ManageFacade.IManageDataProxyHandler> dataHandlers = new Dictionary<Type, ManageFacade.IManageDataProxyHandler>();

        /// <summary>
        /// Never null: the setter replaces null with the default category.
        /// </summary>
        private CategoryClass _selectedCategory = MetaData.DefaultCategory;
        /// <summary>
        /// Starts true because InitializeComponent already puts panelCategoryProperties inside
        /// propertiesPanel, so the first RemoveCategoryPropertiesPanel really removes it.
        /// </summary>
        private bool _panelCategoryPropertiesDisplayed = true;
        /// <summary>
        /// The handler that served the last tag selection or creation; Save routes to it, and it is
        /// told to drop its view when another handler or a category takes over.
        /// </summary>
        private ManageFacade.IManageDataProxyHandler lastHandler;
        /// <summary>
        /// The unsaved placeholder node of a new tag or category; null when none is pending.
        /// </summary>
        private AlriTia.Controls.Complex.NiceItem newNode;

        #region Cache Buffer

        #region Tag Buffer

        /// <summary>
        /// GenerateTemporaryId pre-increments it, so the first id handed out is 1; new tags and new
        /// categories share this sequence.
        /// </summary>
        private long _currentTemporaryId = 0;
        /// <summary>
        /// Hidden tags kept out of the tree; handlers, the Hidden checkbox and HideHiddenTags add
        /// to it, ShowHiddenTags takes entries back, and commit calls Hide on what remains.
        /// </summary>
        private List<ManageFacade.IDataBuffer> TagsHidden = new List<ManageFacade.IDataBuffer>();
        /// <summary>
        /// Removed tags that have a saved ID; creating a tag of the same name cancels an entry.
        /// </summary>
        private readonly List<ManageFacade.IDataBuffer> TagsToDelete = new List<ManageFacade.IDataBuffer>();
        private readonly List<ManageFacade.TagProxy> TagsCreated = new List<ManageFacade.TagProxy>();
        private readonly List<ManageFacade.IDataBuffer> ContactsCreated = new List<ManageFacade.IDataBuffer>();

        #endregion

        #region Category Buffer

        /// <summary>
        /// Filled by ApplyCategoryChanges for new categories; undone by removing them from storage
        /// by ID.
        /// </summary>
        private readonly List<ManageFacade.CategoryBuffer> categoriesCreated = new List<ManageFacade.CategoryBuffer>();
        private readonly List<ManageFacade.CategoryBuffer> categoriesChanged = new List<ManageFacade.CategoryBuffer>();
        /// <summary>
        /// Removed categories that were not created in this session; a later new category of the
        /// same name restores an entry.
        /// </summary>
        private readonly List<ManageFacade.CategoryBuffer> categoriesRemoved = new List<ManageFacade.CategoryBuffer>();

        #endregion

        #endregion

        /// <summary>
        /// Shared with the handler views through LoadContactsCache and filled lazily by GetContact.
        /// </summary>
        private readonly Dictionary<long, ContactClass> contactsCache = new Dictionary<long, ContactClass>();
        #endregion

        #region CTor

        /// <summary>
        /// Active is set before the controls exist and cleared by the Closed handler; the skins are
        /// applied after InitializeComponent because they need the panels.
        /// </summary>
        public ManageTagsDialog()
        {
            Active = true;
            InitializeComponent();

            #region UI/Skin

            backgroundPanel2.Background = FactoryBackgrounds.BoundedBox(Color.White);
            propertiesPanel.Background = FactoryBackgrounds.BoundedBox(Color.White);
            seperator2.Background = FactoryBackgrounds.Border(Color.White, BackgroundBorder.BorderStyles.Solid_1);
            sidePanel.Background = FactoryBackgrounds.NoBackground;
            treeBorder.Background = AlriTia.Extra.MoreQuameLia.Theme.Backgrounds.ContourBackground;
            panelTreeFilter.Background = FactoryBackgrounds.StrechedImage(AlriTia.Properties.Resources.tag_bkg);

            #endregion

            Load += ManageTagsDialog_Load;

            #region Enterprise Edition Overrides

            exAddCategoryButton1.Enabled = !EnterpriseEdition;

            #endregion
        }

        /// <summary>
        /// Only writes a debug line when the form reports as already opened; loading continues
        /// either way.
        /// </summary>
        private void ManageTagsDialog_Load(object sender, EventArgs e)
        {
            if (QuariVia.Assistants.General.IsFormOpened(this))
            {
                Debug.WriteLine(GetType().Name + " already opened", "Load");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A second handler for the same type replaces the first.
        /// </summary>
        public void LoadDataHandler(Type type, ManageFacade.IManageDataProxyHandler handler)
        {
            dataHandlers[type] = handler;
        }
        private void ManageTagsDialog_Closed(object sender, EventArgs e)
        {
            Active = false;
        }

        /// <summary>
        /// TagsHidden is cleared first because the handlers fill it while loading; handlers load in
        /// dictionary order and the first tree level is expanded at the end.
        /// </summary>
        public void LoadItems()
        {
            TagsHidden.Clear();
            foreach (var manageDataProxyHandler in dataHandlers)
            {
                manageDataProxyHandler.Value.LoadItems();
            }

            niceTree1.ExpandFirstLevel();
        }

        #region Properties

        public ManageFacade.IManageDataProxyHandler ManageMode
        {
            get { return manageMode; }
        }

        /// <summary>
        /// The getter throws NullReferenceException until Mode has been set. Each set builds a new
        /// handler, whose constructor changes titles, so layout is suspended; Tags and Workspaces
        /// both use TagManageMode, Workspaces also sets the guide text, and other values keep the
        /// previous mode.
        /// </summary>
        public ManageFacade.TagType Mode
        {
            get { return manageMode.Mode; }
            set
            {
                SuspendLayout();
                switch (value)
                {
                    case ManageFacade.TagType.Tags:
                        manageMode = new TagManageMode(this);
                        break;
                    case ManageFacade.TagType.Workspaces:
                        manageMode = new TagManageMode(this);
                        labelGuide.Text = TextsResources.Instance.GetGuidingText(GuidingTextENUM.ManageWorkspaces);
                        break;
                    case ManageFacade.TagType.Business:
                        manageMode = new BusinessManageMode(this);
                        break;
                    default:
                        break;
                }
                ResumeLayout();
            }
        }


        #endregion

        #region UI Methods

        #region Manipulate Tags

        /// <summary>
        /// Will return a NiceTree4.NiceItem with a Tag matching the tag given.
        /// </summary>
        /// <param name="tag">In order to find the item this param must have a valid TagId property</param>
        /// <returns></returns>
        private AlriTia.Controls.Complex.NiceItem GetNiceItemByTagID(ITag tag)
        {
            // Matches an item whose UniqueID equals the tag's ID and returns its Inst, or null
            // when none matches.
            AlriTia.Controls.Complex.NiceItem item = niceTree1.FindTreeItem(candidate => candidate.UniqueID == tag.ID);
            if (item == null) return null;
            return item.Inst;
        }

        #region Remove

        private void exRemoveButton1_Click(object sender, EventArgs e)
        {
            RemoveSelectedItem();
        }

        /// <summary>
        /// Removes the selection in one of three ways. A pending placeholder is dropped without
        /// asking. A tag is confirmed unless new, flagged for deletion, queued only if saved, and
        /// every tree copy of it removed. A category is confirmed unless new, dropped from
        /// categoriesCreated or queued in categoriesRemoved, deleted, and its nodes removed.
        /// Anything else just clears the properties panel.
        /// </summary>
        [Updated("Robin", "17/1/2013")]
        private void RemoveSelectedItem()
        {
            if (newNode != null)
            { //Case new node selected
                // The neighbour to select next (next sibling, then previous, then parent) is taken
                // before the node is detached.
                AlriTia.Controls.Complex.NiceVirtualItem potentialParent = newNode.NextSibling ?? newNode.PrevSibling ?? newNode.Parent;
                newNode.Remove();
                newNode = null;
                if (potentialParent != null) potentialParent.Inst.Select(); else ResetPropertiesView();
            }
            else
            {//Case existing node selected
                if ((SelectedNode == null) || (SelectedNode.Tag == null)) return;
                ManageFacade.TagProxy tagProxy = SelectedNode.Tag as ManageFacade.TagProxy;
                if (tagProxy != null)
                {
                    if (!tagProxy.IsNew)
                        if (!(DialogResult.Yes == ConfirmationProxy.Manage.RemoveTag(tagProxy.Caption))) return;
                    tagProxy.RequestDelete();
                    // Unsaved tags (ID 0) only need their nodes removed, since nothing exists in
                    // storage.
                    if (tagProxy.ID > 0) TagsToDelete.Add(tagProxy);

                    AlriTia.Controls.Complex.NiceVirtualItem potentialParent = SelectedNode.NextSibling ?? SelectedNode.PrevSibling ?? SelectedNode.Parent;

                    #region Deal With The View

                    niceTree1.BeginUpdate();

                    List<AlriTia.Controls.Complex.NiceItem> treeItems = null;
                    // A saved tag can appear under several tree items, so every item with its
                    // UniqueID is removed; unsaved ones are matched by temporary id.
                    if (SelectedNode.UniqueID != 0)
                    {
                        treeItems = niceTree1.FindTreeItems(new List<long> { SelectedNode.UniqueID });
                    }
                    else//This means that the item wasn't saved to the DB and UniqueId cannot be used
                    {
                        ManageFacade.TagProxy nodeToRemove = SelectedNode.Tag as ManageFacade.TagProxy;
                        if (nodeToRemove != null)
                        {
                            long tempId = nodeToRemove.TemporaryId;
                            treeItems = niceTree1.FindTreeItems(item => item.Tag is ManageFacade.TagProxy && ((ManageFacade.TagProxy)item.Tag).TemporaryId == tempId);

                        }
                    }

                    if (treeItems != null)
                    {
                        foreach (AlriTia.Controls.Complex.NiceItem treeItem in treeItems)
                        {
                            treeItem.Remove();
                        }
                    }

                    niceTree1.EndUpdate(true);
                    if (potentialParent != null) potentialParent.Inst.Select(); else ResetPropertiesView();
                    #endregion
                }
                else
                {//Case removing selected category
                    ManageFacade.CategoryBuffer categoryBuffer = SelectedNode.Tag as ManageFacade.CategoryBuffer;

                    if (categoryBuffer != null)
                    {
                        if (!categoryBuffer.IsNew)
                            if (!(DialogResult.Yes == ConfirmationProxy.Manage.RemoveCategory(categoryBuffer))) return;

                        // A category created in this session (say id 7 in categoriesCreated) gives
                        // removed = 1 and is not queued; a stored one gives 0 and is queued.
                        int removed = categoriesCreated.RemoveAll(cat => cat.ID == categoryBuffer.ID);
                        if (removed == 0) categoriesRemoved.Add(categoryBuffer);
                        categoryBuffer.Delete();

                        List<AlriTia.Controls.Complex.NiceItem> treeItems = niceTree1.FindTreeItems(new List<long> { SelectedNode.UniqueID });

                        niceTree1.BeginUpdate();
                        foreach (AlriTia.Controls.Complex.NiceItem treeItem in treeItems)
                        {
                            treeItem.Remove();
                        }
                        niceTree1.EndUpdate(true);
                        // After removing a category the first tree item is selected, so the tree
                        // must not be empty.
                        niceTree1.FirstItem.Inst.Select();
                    }
                    else
                    {
                        RemoveCategoryPropertiesPanel();
                        ResetPropertiesView();
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Selection Handling

        #region Properties Related

        private AlriTia.Controls.Complex.NiceItem SelectedNode { get; set; }

        /// <summary>
        /// Assigning null yields the default category, so readers never get null.
        /// </summary>
        private CategoryClass SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value ?? MetaData.DefaultCategory; }
        }

        #endregion

        #region Selection Events

        /// <summary>
        /// Ignores selecting the placeholder or the current node. The current edit is saved first;
        /// if that fails, the previous node is selected again so the user stays on the invalid
        /// edit. On success the placeholder is dropped unless it is part of the new selection, and
        /// the item is dispatched.
        /// </summary>
        private void niceTree1_ItemSelected(object sender, AlriTia.Controls.Complex.NiceTree4.NiceTreeItemsEventArgs e)
        {
            if (e.Items.Count > 0 && ReferenceEquals(e.Items[0], newNode)) return;
            if (e.Items.Count == 0 || ReferenceEquals(e.Items[0], SelectedNode)) return;

            bool saved = TryAutoSave();
            if (!saved)
            {
                if (SelectedNode != null) SelectedNode.Select();
            }
            else
            {
                if (panelExplanation.Visible) panelExplanation.Visible = false;
                if (!exCancelButton1.Visible) exCancelButton1.Visible = true;
                if (newNode != null)
                {
                    if (e.Items.Contains(newNode)) return;
                    newNode.Remove();
                    newNode = null;
                }

                SelectedNode = e.Items[0];


                ItemSelected(SelectedNode);
            }
        }

        #region ItemSelected
        /// <summary>
        /// Needs at least one item in the tree.
        /// </summary>
        private void SelecteDefaultNode()
        {
            ItemSelected(niceTree1.FirstItem.Inst);
        }

        /// <summary>
        /// Marshals to the UI thread, then dispatches by the Tag's runtime type. A handler-typed
        /// item needs a non-null Tag and a parent, whose CategoryBuffer becomes SelectedCategory.
        /// The new handler shows its view before the previous, different handler drops its own; a
        /// category goes to CategorySelected and anything else clears the panel.
        /// </summary>
        [Updated("Robin", "17/1/2013", Comment = "Added category locked check for setting exRemoveButton1.Enabled")]
        private void ItemSelected(AlriTia.Controls.Complex.NiceItem nodeToSelect)
        {
            if (nodeToSelect == null) return;
            if (InvokeRequired)
            {
                Action<AlriTia.Controls.Complex.NiceItem> del = ItemSelected;
                Invoke(del, new object[] { nodeToSelect });
            }
            else
            {
                object item = nodeToSelect.Tag;
                ManageFacade.IManageDataProxyHandler handler;
                if (dataHandlers.TryGetValue(item.GetType(), out handler))
                {
                    SelectedCategory = nodeToSelect.Parent.Tag as ManageFacade.CategoryBuffer;
                    handler.TreeItemSelected(item);
                    if (lastHandler != null && !ReferenceEquals(lastHandler, handler)) lastHandler.RemovePropertiesPanel();
                    lastHandler = handler;
                }
                else
                {
                    var category = item as ManageFacade.CategoryBuffer;
                    SelectedCategory = category;
                    if (category != null)
                    {
                        if (lastHandler != null) lastHandler.RemovePropertiesPanel();
                        CategorySelected(category);
                        return;
                    }
                    else
                    {
                        AlriTia.Extra.DebugT.WriteLine("ManageTagsDialog niceTree1_ItemSelected item.Tag was null : could not parse NiceItem.Tag to ITag or CategoryClass");
                        ResetPropertiesView();
                        return;
                    }
                }
                // Only the handler path stores the node here; the other paths have already
                // returned.
                SelectedNode = nodeToSelect;
            }
        }

        #endregion

        #endregion

        #endregion

        #region Properties control

        #region Revert Changes

        /// <summary>
        /// Needs a selected node, which the button's visibility ensures. A tag is reset, rebuilt
        /// and reloaded through manageMode; a category is reset and rebuilt, and its node must be a
        /// NiceItemCheckGroup for the cast.
        /// </summary>
        private void exCancelButton1_Click(object sender, EventArgs e)
        {
            AlriTia.Controls.Complex.NiceItem nodeToRevert = SelectedNode;

            ManageFacade.TagProxy tag = nodeToRevert.Tag as ManageFacade.TagProxy;
            if (tag != null)
            {
                tag.Reset();
                ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(tag, nodeToRevert);
                manageMode.TreeItemSelected(tag);
            }

            ManageFacade.CategoryBuffer category = nodeToRevert.Tag as ManageFacade.CategoryBuffer;
            if (category != null)
            {
                category.Reset();
                ManageFacade.CategoryBufferNiceItemBuilder.Instance.BuildItem(category, (AlriTia.Controls.Complex.NiceItemCheckGroup)nodeToRevert);
                CategorySelected(category);
            }
        }

        #endregion

        #endregion

        #region Saving

        /// <summary>
        /// Returns false when no handler has served a tag yet, or for a mode with no case here.
        /// </summary>
        private bool Save()
        {
            switch (SaveMode)
            {
                case PropertiesSaveMode.CreateTagItem:
                    if (lastHandler != null) return lastHandler.ApplyCreateItem();
                    break;
                case PropertiesSaveMode.ApplyTagItemChanges:
                    if (lastHandler != null) return lastHandler.ApplyItemChanges();
                    break;
                case PropertiesSaveMode.ApplyCategoryChanges:
                    return ApplyCategoryChanges();
            }
            return false;
        }

        /// <summary>
        /// Applies the properties panel category to the currently selected node, finds COLLISION if needed and may possibly generate alernative name.
        /// </summary>
        /// <returns>False if the apply didnt succseed, True otherwise</returns>
        public bool ApplyCategoryChanges()
        {
            // The pending placeholder wins over the selected node; a non-category target returns
            // false. An empty name deletes the category and returns false, so the caller's
            // selection change does not go ahead.
            try
            {

                ManageFacade.CategoryBuffer category;
                AlriTia.Controls.Complex.NiceItem item;


                bool isNewCategory = false;
                if (newNode != null)
                {
                    item = newNode;
                    isNewCategory = true;
                    category = newNode.Tag as ManageFacade.CategoryBuffer;
                }
                else
                {
                    item = SelectedNode;
                    category = SelectedNode.Tag as ManageFacade.CategoryBuffer;
                }
                if (category == null) return false;

                #region Preperations


                string name = categoryPropertiesControl1.nameField.Text;

                #region CHECK EXIST

                if (string.IsNullOrEmpty(name))
                {
                    if (isNewCategory)
                    {

                        newNode.Remove();
                        newNode = null;
                        SelecteDefaultNode();
                        return false;
                    }
                    ConfirmationProxy.Manage.CategoryNameIsEmpty();

                    categoriesCreated.Remove(category);
                    category.Delete();

                    SelectedNode.Remove();
                    SelecteDefaultNode();
                    return false;
                }

                #endregion

                #endregion

                // From here on the category is no longer a placeholder, whatever the outcome
                // below.
                newNode = null;

                #region Check Against Original

                string categoryNameLower = name.ToLower();

                #region Name Colision Handling

                QuariVia.Assistants.Tagging taggingProxy = QuariVia.Assistants.Tagging.Instance;
                bool nameCollision = false;
                // Only a new category whose name changed is checked, against stored categories
                // and, ignoring case, against created ones.
                if (category.IsNew && !category.Caption.Equals(name) && (taggingProxy.CategoryExists(name) || categoriesCreated.Exists(cat => cat.Caption.ToLower().Equals(categoryNameLower))))
                {
                    #region Undo if the category was in the category removed

                    // A removed category of the same name is restored and edited in place of the
                    // new buffer, which leaves categoriesCreated.
                    ManageFacade.CategoryBuffer result = categoriesRemoved.Find(cat => cat.Caption.ToLower().Equals(categoryNameLower));
                    if (result != null)
                    {
                        categoriesCreated.Remove(category);
                        category = result;
                        categoriesRemoved.Remove(result);
                        result.DeleteRequested = false;
                    }

                    #endregion
                    else
                    {
                        #region Alernative Name Generation
                        {
                            // Counts from 2 until no stored category has the numbered name;
                            // "Projects" with "Projects(2)" taken becomes "Projects(3)". Buffered
                            // categories are not consulted in this loop.
                            int i = 2;
                            while (taggingProxy.CategoryExists(string.Format("{0}({1})", name, i)))
                            {
                                i++;
                            }
                            nameCollision = true;
                            name = string.Format("{0}({1})", name, i);
                        }
                        #endregion
                    }
                }
                #endregion

                #endregion

                #region ModifyExistCategory

                bool pendingChange;
                // Copies the edited values from the control; Caption is then overwritten with the
                // checked, possibly numbered, name.
                category.UpdateFromSnapShot(categoryPropertiesControl1, out pendingChange);
                if (nameCollision) pendingChange = true;

                category.Caption = name;

                category.IconID = 1000;

                // The category's OriginalCategory is captured before BuildItem and written back
                // after it.
                CategoryClass originalCategory = category.OriginalCategory;
                ManageFacade.CategoryBufferNiceItemBuilder.Instance.BuildItem(category, (AlriTia.Controls.Complex.NiceItemCheckGroup)item);
                // For a new category SelectedNode is the placeholder, since AddCategory sets both.
                SelectedNode.CannotBeFiltered = false;

                category.OriginalCategory = originalCategory;

                category.PendingChange = pendingChange;

                #region Decide to add or update the category buffer lists

                // A new category enters categoriesCreated only here; an existing one is listed as
                // changed once, when it has a pending change and is not already listed as created.
                if (isNewCategory)
                {
                    categoriesCreated.Add(category);
                }
                else if (pendingChange && !categoriesCreated.Contains(category) && !categoriesChanged.Contains(category)) categoriesChanged.Add(category);

                #endregion

                #endregion




                #region Update NICE Item From CategoryProxy

                // The item's UniqueID is recomputed from the buffer so later lookups by id find
                // it.
                item.UniqueID = ManageFacade.CategoryBufferNiceItemBuilder.Instance.Format.UniqueID(category);

                // this has a problem - the item will be added only 
                // if its parent is null, even if it is invisible
                if (item.Parent == null)
                {
                    niceTree1.AddGroup((AlriTia.Controls.Complex.NiceItemCheckGroup)item);
                }
                item.Invalidate();
                #endregion

                niceTree1.Refresh();

            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Saves the current edit before selection moves and returns whether the move may go ahead.
        /// No save is tried when nothing is selected or the node has no parent. A new tag with an
        /// empty name is discarded and selection moves to its parent or the first item; a new
        /// category with an empty name leaves categoriesCreated and then goes through Save, which
        /// deletes it. Exceptions give false.
        /// </summary>
        private bool TryAutoSave()
        {
            bool result;
            try
            {
                if ((SelectedNode == null) || (SelectedNode.Parent == null))
                {
                    result = true;
                }
                else
                {
                    if (newNode != null)
                    {
                        if ((SaveMode == PropertiesSaveMode.CreateTagItem) && string.IsNullOrEmpty(lastHandler.CurrentNameInput()))
                        {
                            if (ReferenceEquals(SelectedNode, newNode))
                            {
                                if (!newNode.IsTopLevel) SelectedNode = newNode.Parent; else SelectedNode = niceTree1.FirstItem.Inst;
                                if (niceTree1.SelectedItem != null) niceTree1.SelectedItem.Inst.UnSelectInternal();
                                SelectedNode.Select();
                            }
                            newNode.Remove();
                            newNode = null;
                            result = true;
                        }
                        else if ((SaveMode == PropertiesSaveMode.ApplyCategoryChanges) && string.IsNullOrEmpty(categoryPropertiesControl1.nameField.Text))
                        {
                            if (newNode.Tag is ManageFacade.CategoryBuffer)
                            {
                                categoriesCreated.Remove((ManageFacade.CategoryBuffer)newNode.Tag);
                                if (ReferenceEquals(SelectedNode, newNode))
                                {
                                    SelectedNode = null;
                                }
                            }
                            result = Save();
                        }
                        else
                        {
                            result = Save();
                        }
                    }
                    else
                    {
                        result = Save();
                    }
                }
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
                result = false;
            }
            return result;
        }

        #region CATEGORY

        /// <summary>
        /// Marshals to the UI thread, enables the add buttons (Add Category unless
        /// EnterpriseEdition), sets Remove from CanRemoveCategory, asks every handler to drop its
        /// view, puts the category panel back if needed and switches SaveMode to category changes.
        /// </summary>
        private void CategorySelected(ManageFacade.CategoryBuffer selectedCategory)
        {
            if (selectedCategory == null) return;
            if (InvokeRequired)
            {
                Action<ManageFacade.CategoryBuffer> del = CategorySelected;
                Invoke(del, new object[] { selectedCategory });
            }
            else
            {
                SuspendLayout();

                exAddCategoryButton1.Enabled = !EnterpriseEdition;
                exAddButton1.Enabled = true;

                panelExplanation.Visible = false;
                exCancelButton1.Visible = true;
                exRemoveButton1.Enabled = manageMode.CanRemoveCategory(selectedCategory);
                checkBoxHideTag.Visible = false;
                panelCategoryProperties.Visible = true;

                propertiesPanel.SuspendLayout();
                foreach (var dataHandler in dataHandlers)
                {
                    dataHandler.Value.RemovePropertiesPanel();
                }
                // Control.Contains also checks deeper descendants, not just direct children.
                if (!propertiesPanel.Contains(panelCategoryProperties))
                {
                    propertiesPanel.Controls.Add(panelCategoryProperties);
                    _panelCategoryPropertiesDisplayed = true;
                }
                categoryPropertiesControl1.LoadCategory(selectedCategory);
                SaveMode = PropertiesSaveMode.ApplyCategoryChanges;
                propertiesPanel.ResumeLayout(true);


                ResumeLayout(true);
            }
        }

        private void RemoveCategoryPropertiesPanel()
        {
            // The flag makes repeated calls harmless.
            if (!_panelCategoryPropertiesDisplayed) return;
            _panelCategoryPropertiesDisplayed = false;
            propertiesPanel.Controls.Remove(panelCategoryProperties);
        }

        /// <summary>
        /// Shows the explanation again, hides the editing controls, drops the last handler's view
        /// and clears SelectedNode.
        /// </summary>
        public void ResetPropertiesView()
        {
            SuspendLayout();
            propertiesPanel.SuspendLayout();

            panelExplanation.Visible = true;
            exCancelButton1.Visible = false;
            checkBoxHideTag.Visible = false;
            panelCategoryProperties.Visible = false;
            if (lastHandler != null) lastHandler.RemovePropertiesPanel();

            SelectedNode = null;
            propertiesPanel.ResumeLayout(true);
            ResumeLayout(true);
        }

        #endregion

        #endregion
        /// <summary>
        /// Pre-increment: a field of 0 yields 1, then 2, so an id of 0 is never handed out.
        /// </summary>
        [Updated("Robin", "17/1/2013")]
        private long GenerateTemporaryId()
        {
            return ++_currentTemporaryId;
        }

        #region Closing Dialog

        /// <summary>
        /// Also wired to the bottom close button and the category control's Done event. With
        /// nothing buffered it closes; otherwise the prompt decides: Cancel keeps the dialog open,
        /// Yes saves the current edit (a failure keeps it open) and commits categories before the
        /// mode's changes, and No undoes categories and created tags.
        /// </summary>
        public override void CloseClicked(object sender, EventArgs e)
        {
            if (!HasCategoryChanges() && !manageMode.HasChanges())
            {
                Close();
            }
            else
            {
                DialogResult result = ConfirmationProxy.Manage.ExitAndSaveConfirmation();
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                if (result == DialogResult.Yes)
                {
                    bool isSaved = TryAutoSave();
                    if (!isSaved)
                    {
                        return;
                    }
                    CommitAllCategoriesChanges();
                    manageMode.CommitAllChanges();
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    UndoAllCategoriesChanges();
                    UndoAllTagsChanges();
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
        }

        /// <summary>
        /// This method will revert all changes made to tags
        /// </summary>
        private void UndoAllTagsChanges()
        {
            #region Cancel Creates

            // Only TagsCreated is touched here: each created proxy is removed and the list
            // cleared.
            foreach (ManageFacade.TagProxy tagProxy in TagsCreated)
            {
                tagProxy.Remove();
            }
            TagsCreated.Clear();

            #endregion
        }

        /// <summary>
        /// This method will revert all change made to categories
        /// </summary>
        private void UndoAllCategoriesChanges()
        {
            // Reverts pending changes on the category groups still in the tree, removes created
            // categories by ID and recovers removed ones by ObjectID.
            niceTree1.IterateTreeItems(UndoCategoriesChanges);
            //Remove all new Categories createed
            foreach (ManageFacade.CategoryBuffer category in categoriesCreated)
            {
                QuariVia.Assistants.Tagging.Instance.RemoveCategory(category.ID);
            }
            categoriesCreated.Clear();
            //Recover all Categories removed
            foreach (ManageFacade.CategoryBuffer category in categoriesRemoved)
            {
                QuariVia.Assistants.Tagging.Instance.RecoverCategory(category.ObjectID);
            }
            categoriesRemoved.Clear();
        }

        /// <summary>
        /// This method will execute a commit to all changes the user had made to categories
        /// </summary>
        private void CommitAllCategoriesChanges()
        {
            // Commits created, changed and then removed categories, skipping removed ones with ID
            // 0 or less; each list is cleared after its loop, and an exception is reported and
            // stops the rest.
            try
            {
                foreach (ManageFacade.CategoryBuffer newCategory in categoriesCreated)
                {
                    newCategory.CommitChanges();
                }
                categoriesCreated.Clear();

                foreach (ManageFacade.CategoryBuffer updatedCategory in categoriesChanged)
                {
                    updatedCategory.CommitChanges();
                }
                categoriesChanged.Clear();

                foreach (ManageFacade.CategoryBuffer removedCategory in categoriesRemoved)
                {
                    if (removedCategory != null && removedCategory.ID > 0) removedCategory.CommitChanges();
                }
                categoriesRemoved.Clear();
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
            }
        }

        /// <summary>
        /// This method will check whether the user made any changes to categories
        /// </summary>
        /// <returns>True if the user did made any changes otherwise, false</returns>
        private bool HasCategoryChanges()
        {
            // Any non-empty category list counts as a change.
            return (categoriesChanged.Count > 0) || (categoriesRemoved.Count > 0) || (categoriesCreated.Count > 0);
        }

        private void UndoCategoriesChanges(AlriTia.Controls.Complex.NiceVirtualItem niceItem)
        {
            // Only groups whose CategoryBuffer has a pending change are undone.
            if (!niceItem.IsGroup) return;
            ManageFacade.CategoryBuffer category = niceItem.Tag as ManageFacade.CategoryBuffer;
            if (category == null || !category.PendingChange) return;
            category.UndoChanges();
        }
        #endregion


        /// <summary>
        /// A CheckBox changes Checked before it raises Click, so Checked holds the new state here.
        /// Hiding with hidden tags not shown queues the tag in TagsHidden and removes its node;
        /// otherwise the node is redrawn with the tag's new state.
        /// </summary>
        private void exHideTagButton1_Click(object sender, EventArgs e)
        {
            ManageFacade.TagProxy tag = SelectedNode.Tag as ManageFacade.TagProxy;
            if (tag == null) return;
            if (checkBoxHideTag.Checked)
            {
                if (!checkBoxShowHiddenTags.Checked) TagsHidden.Add(tag);
                tag.Hidden = true;
                tag.PendingChange = true;
                if (!checkBoxShowHiddenTags.Checked)
                {
                    SelectedNode.Remove();
                    SelectedNode = null;
                    niceTree1.ClearSelection();
                    ResetPropertiesView();
                }
                else
                {
                    ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(tag, SelectedNode);
                    SelectedNode.Invalidate();
                    niceTree1.Refresh();
                }
            }
            else
            {
                tag.PendingChange = true;
                tag.Hidden = false;
                ManageFacade.TagProxyNiceItemBuilder.Instance.BuildItem(tag, SelectedNode);
                SelectedNode.Invalidate();
                niceTree1.Refresh();
            }
        }


        /// <summary>
        /// A selected hidden tag may be removed below, so the properties panel is cleared first.
        /// Showing re-adds buffered hidden tags under their groups; hiding removes hidden tag nodes
        /// into TagsHidden.
        /// </summary>
        private void checkBoxShowHiddenTags_CheckedChanged(object sender, EventArgs e)
        {
            niceTree1.BeginUpdate();
            if (SelectedNode != null)
            {
                ManageFacade.TagProxy tag = SelectedNode.Tag as ManageFacade.TagProxy;//Try to parse as tag
                if (tag != null && tag.Hidden)
                {
                    ResetPropertiesView();
                    SelectedNode = null;
                    newNode = null;
                }
            }
            if (checkBoxShowHiddenTags.Checked)
            {
                niceTree1.IterateTreeItems(ShowHiddenTags);
            }
            else
            {
                niceTree1.IterateTreeItems(HideHiddenTags);
            }
            niceTree1.EndUpdate();
            niceTree1.Refresh();
        }

        private void HideHiddenTags(NiceVirtualItem item)
        {
            ManageFacade.TagProxy tag = item.Tag as ManageFacade.TagProxy;
            if (tag == null || !tag.Hidden) return;

            // Queued once per ID, however often the list is toggled.
            if (!TagsHidden.Exists(hiddenTag => hiddenTag.ID == tag.ID)) TagsHidden.Add(tag);
            item.Remove();
        }

        private void ShowHiddenTags(NiceVirtualItem item)
        {
            var category = item.Tag as ManageFacade.CategoryBuffer;
            if (category == null) return;
            var groupItem = item.Inst as NiceItemCheckGroup;
            if (groupItem == null) return;
            // Hidden tags go back under the group whose ObjectID they carry and leave TagsHidden,
            // so commit no longer calls Hide on them.
            List<ManageFacade.IDataBuffer> listOfTagsToAddToGroup = TagsHidden.FindAll(tag => tag.ObjectID == category.ObjectID);
            TagsHidden.RemoveAll(tag => tag.ObjectID == category.ObjectID);
            foreach (ManageFacade.IDataBuffer tag in listOfTagsToAddToGroup)
            {
                groupItem.AddItem<ManageFacade.TagProxy, AlriTia.Controls.Complex.NiceItem>((ManageFacade.TagProxy)tag, ManageFacade.TagProxyNiceItemBuilder.Instance);
            }
        }


        /// <summary>
        /// Saves the current edit first and stays open if that fails; then commits categories and
        /// the mode's changes and closes with OK.
        /// </summary>
        private void exDoneButton1_Click(object sender, EventArgs e)
        {
            bool isSaved = TryAutoSave();
            if (!isSaved)
            {
                return;
            }
            CommitCategoriesChanges();
            manageMode.CommitAllChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CommitCategoriesChanges()
        {
            // Created and removed categories are committed first and dropped from
            // categoriesChanged, so a category in two lists is committed once; the lists
            // themselves are not cleared here.
            foreach (ManageFacade.CategoryBuffer category in categoriesCreated)
            {
                category.CommitChanges();
                categoriesChanged.Remove(category);
            }

            foreach (ManageFacade.CategoryBuffer category in categoriesRemoved)
            {
                category.CommitChanges();
                categoriesChanged.Remove(category);
            }

            foreach (ManageFacade.CategoryBuffer category in categoriesChanged)
            {
                category.CommitChanges();
            }
        }

        #endregion

        #region Misc
        /// <summary>
        /// Selects the first item whose Tag is IData with the same ID; null input or no match does
        /// nothing.
        /// </summary>
        public void FocusOnElement(QuariVia.Data.IData element)
        {
            if (element == null) return;
            AlriTia.Controls.Complex.NiceItem found = niceTree1.FindTreeItem(item =>
            {
                QuariVia.Data.IData data = item.Tag as QuariVia.Data.IData;
                return data != null && element.ID == data.ID;
            });
            if (found == null) return;
            RemoveCategoryPropertiesPanel();//Correct UI
            found.Select();
            panelExplanation.Visible = false;
        }
        #endregion

        #region Misc Contol Based Actions
        private void niceTree1_MouseClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Matches exact types only: a CategoryBuffer gets add category, add workspace and remove
        /// category at positions 0 to 2, a TagProxy gets remove workspace at position 1, and any
        /// other element gets null.
        /// </summary>
        private MenuActions EnhanceItemMenu(IElementVisitorHost element, MenuActions actions)
        {
            if (element.GetType().Equals(typeof(ManageFacade.CategoryBuffer)))
            {
                actions.InsertMenuAction(AddCategoryAction, 0);
                actions.InsertMenuAction(AddWorkspaceAction, 1);
                actions.InsertMenuAction(RemoveCategoryAction, 2);
                return actions;
            }
            if (element.GetType().Equals(typeof(ManageFacade.TagProxy)))
            {
                actions.InsertMenuAction(RemoveWorkspaceAction, 1);
                return actions;
            }
            return null;
        }
        #endregion

        #region Menu Actions

        #region AddCategoryAction
        /// <summary>
        /// Each read builds a new MenuAction with a new 1x1 bitmap.
        /// </summary>
        public MenuAction AddCategoryAction
        {
            get
            {
                Bitmap img = new Bitmap(1, 1);
                img.MakeTransparent(Color.Magenta);
                return new MenuAction("Add Category", img, AddCategory);
            }
        }
        private void addCategoryAction_Click(object sender, EventArgs e)
        {
            AddCategory();
        }
        /// <summary>
        /// Saves the current edit first and gives up if that fails. The new group gets a temporary
        /// id, stays visible under any filter and becomes both newNode and SelectedNode;
        /// CategorySelected then sets SaveMode so the next save applies the category, which is only
        /// then added to categoriesCreated.
        /// </summary>
        private void AddCategory()
        {
            bool autoSaveSuccsesfull = TryAutoSave();
            if (!autoSaveSuccsesfull) return;
            newNode = null;
            ManageFacade.CategoryBuffer newCategory = new ManageFacade.CategoryBuffer(GenerateTemporaryId());
            if (SelectedNode != null)
            {
                SelectedNode.UnSelectInternal();
                SelectedNode = null;
            }
            AlriTia.Controls.Complex.NiceItemCheckGroup item = niceTree1.AddGroup<ManageFacade.CategoryBuffer, AlriTia.Controls.Complex.NiceItemCheckGroup>(newCategory, ManageFacade.CategoryBufferNiceItemBuilder.Instance);
            item.CannotBeFiltered = true;
            if (string.IsNullOrEmpty(item.Text)) item.Text = "<New Category>";
            niceTree1.ClearSelection();
            item.Select();
            newNode = item;

            niceTree1.ForceUpdateScrollMaximum();
            if (niceTree1.ScrollVisible) niceTree1.ScrollByDelta(1); // move the scroll lower by one pixel so the boundries of the new category were visible

            niceTree1.Refresh();
            SelectedNode = item;
            SelectedCategory = newCategory;
            CategorySelected(newCategory);
        }
        #endregion

        #region AddWorkspaceAction

        public MenuAction AddWorkspaceAction
        {
            get
            {
                Bitmap img = new Bitmap(1, 1);
                img.MakeTransparent(Color.Magenta);
                return new MenuAction("Add Workspace", img, AddWorkspace);
            }
        }
        private void exAddButton1_Click(object sender, EventArgs e)
        {
            AddWorkspace();
        }

        /// <summary>
        /// Saves the current edit first and gives up if that fails. The fallback lookup assumes at
        /// least one match, since results[0] is read directly. With no handler for the chosen type
        /// nothing is created; otherwise lastHandler is set before CreateItemMode so the next Save
        /// reaches it.
        /// </summary>
        private void AddWorkspace()
        {
            bool autoSaveSuccsesfull = TryAutoSave();
            if (!autoSaveSuccsesfull) return;
            AlriTia.Controls.Complex.NiceItem selectedItem = SelectedNode;

            newNode = null;
            // With no selection, creation falls back to the node with id MyTags (3000).
            if (selectedItem == null || selectedItem.Tag == null)
            {
                long tempSelectedCategory = (long)SystemObjects.MyTags; //Tag presets are not yet in the tagging cache which support the Dialog NICE tree and thus will have to be selected by a tag id in the tree.
                List<AlriTia.Controls.Complex.NiceItem> results = niceTree1.FindTreeItems(new List<long> { tempSelectedCategory });
                SelectedNode = selectedItem = results[0];
                panelExplanation.Visible = false;
            }
            Type expectedType = selectedItem.Tag.GetType();
            CategoryClass category = selectedItem.Tag as CategoryClass;
            if (category != null)
            {
                // A category picks its handler by ObjectID: Contacts selects the ContactBuffer
                // handler, and any other id selects the TagProxy handler. Other items use the
                // runtime type of their Tag.
                expectedType = category.ObjectID == (long)SystemObjects.Contacts ? typeof(ManageFacade.ContactBuffer) : typeof(ManageFacade.TagProxy);
            }

            ManageFacade.IManageDataProxyHandler handler;
            if (dataHandlers.TryGetValue(expectedType, out handler))
            {
                lastHandler = handler;
                handler.CreateItemMode(selectedItem);
                niceTree1.ForceUpdateScrollMaximum();

                #region Special case - we are using the 'SelectedNode' to create new node.
                // For a saved item the tree scrolls back to it after the placeholder was added.
                if (selectedItem.UniqueID > 0)
                {
                    AlriTia.Controls.Complex.NiceItem itemToSelect;
                    niceTree1.GotoItem(selectedItem.UniqueID, out itemToSelect);
                }
                #endregion

                niceTree1.Refresh();
            }
        }

        #endregion

        #region RemoveWorkspaceAction

        public MenuAction RemoveWorkspaceAction
        {
            get
            {
                Bitmap img = new Bitmap(1, 1);
                img.MakeTransparent(Color.Magenta);
                return new MenuAction("Remove Workspace", img, RemoveSelectedItem);
            }
        }

        #endregion

        #region RemoveCategoryAction
        public MenuAction RemoveCategoryAction
        {
            get
            {
                Bitmap img = new Bitmap(1, 1);
                img.MakeTransparent(Color.Magenta);
                return new MenuAction("Remove Category", img, RemoveSelectedItem);
            }
        }
        #endregion

        #region Alernative tests
        /// <summary>
        /// Both overloads open the menu at the current mouse position under the same menu name.
        /// </summary>
        private static void OpenMenu(MenuActions items)
        {
            ContextMenusManager.OpenMenu(MousePosition, items, "ItemMenu");
        }
        /// <summary>
        /// Will open a chalidble context menu at mouse position.
        /// </summary>
        /// <param name="listOfItems"></param>
        private static void OpenMenu(List<MenuActions> listOfItems)
        {
            ContextMenusManager.OpenMenu(MousePosition, listOfItems, "ItemMenu");
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Filters only when Enter was pressed: case-insensitive, ignoring checked items and
        /// groups, and keeping empty groups. Groups are re-initialised afterwards, and placeholders
        /// with CannotBeFiltered stay visible.
        /// </summary>
        private void filterTextControl1_SearchExecuteEvent(object sender, AlriTia.Controls.Search.SearchHandler.SearchEventArgs e)
        {
            if (e.UserPressedEnter)
            {
                niceTree1.BeginUpdate();
                niceTree1.OnApplyFilter(sender, new Controls.Complex.NiceTree4.NiceTreeFilterTextEventArgs()
                                                    {
                                                        Text = e.Text
                                                        ,
                                                        IgnoreChecked = true
                                                        ,
                                                        IgnoreGroups = true
                                                        ,
                                                        HideEmptyGroups = false
                                                        ,
                                                        IgnoreCase = true
                                                    });

                niceTree1.IterateTreeItems(obj =>
                {
                    if (obj.IsGroup)
                    {
                        obj.Inst.RequestReInit();
                    }
                });


                niceTree1.EndUpdate();
                niceTree1.Refresh();
            }
        }

        /// <summary>
        /// Cache miss generates and stores the contact, so a second call for the same id returns
        /// the same object.
        /// </summary>
        private ContactClass GetContact(long id)
        {
            ContactClass contact;
            if (!contactsCache.TryGetValue(id, out contact))
            {

                contactsCache[id] = contact = ElementsFactory.Instance.GenerateContact(id, true);
            }
            return contact;
        }

        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// Views created by handlers copy host.UIFacade when they are first built, so this should
        /// run before any item is selected.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            categoryPropertiesControl1.SetUIFacade(facade);
        }

        /// <summary>
        /// Static: set by the constructor and cleared when a dialog closes, so it is shared by all
        /// instances.
        /// </summary>
        public static bool Active { get; private set; }

        /// <summary>
        /// Save has no case for CreateCategory, so with that value it returns false.
        /// </summary>
        private enum PropertiesSaveMode
        {
            ApplyTagItemChanges,

            CreateTagItem,

            CreateCategory,

            ApplyCategoryChanges
        }
    }
}
