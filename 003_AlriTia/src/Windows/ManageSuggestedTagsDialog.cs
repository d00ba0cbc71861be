/*
 * Shows suggested tags grouped by category in a checkable tree and lets the user choose which ones
 * to accept. The dialog passes almost all of its behaviour to a mode object chosen through the
 * Mode property. Setting Mode to Tags installs TagSuggestionMode, which replaces the Close button
 * with Cancel and Create and adds selection buttons under the tree. The caller sets Mode first and
 * then calls LoadItems, which gets suggestions from TagSuggestionsFacade, wraps each one in a
 * SuggestedTagBuffer and builds the tree. Selecting a tree item auto-saves the previous item's
 * edits into its buffer, and Create accepts every checked buffer and tags its selected linked
 * content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlriTia.Controls.Complex;
using QuariVia.Data;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Data;
using QuariVia.Assistants;
using QuariVia.Assistants.Suggestion;
using UIInfrastructure.Strategies;
using System.Drawing;
using QuariVia.Presentations;
using static AlriTia.Extra.MoreQuameLia;
using System.Diagnostics;
using AlriTia.Auxilliary;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons;
using AlriTia.Proxies;
using Errors = Diagnostic.Errors;

namespace AlriTia.Windows {
    /// <summary>
    /// Active turns true in the constructor and false only in the Closed handler, so a dialog that
    /// is built but never shown leaves it true.
    /// </summary>
    [NoNeedForUIFacade]
    public class ManageSuggestedTagsDialog : Abstracts.DialogBase {

        private static bool active;

        public static bool Active { get => ManageSuggestedTagsDialog.active; private set => ManageSuggestedTagsDialog.active = value; }

        /// <summary>
        /// Reads and writes tagSuggestions.Strategy directly; the dialog keeps no copy of the
        /// strategy itself.
        /// </summary>
        public QuariVia.Assistants.Suggestion.ITagSuggestionsStrategy TagSuggestionsStrategy {
            get { return tagSuggestions.Strategy; }
            set { tagSuggestions.Strategy = value; }
        }

		private System.ComponentModel.IContainer components = null;
        #region components

		/// <summary>
		/// Disposes the designer component container when one exists, then hands the rest of
		/// disposal to DialogBase.
		/// </summary>
		protected override void Dispose( bool disposing )        {
			if( disposing
                && (
                    this.components!=null
                )
            )  {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private AlriTia.SimpleControls.BackgroundPanel backgroundPanel2;
        private System.Windows.Forms.Panel panel1;
        private Label labelExplanation;
        private AlriTia.SimpleControls.BackgroundPanel sidePanel;
        private NiceTree4 niceTree1;
        private AlriTia.SimpleControls.BackgroundPanel propertiesPanel;
        private Panel panelExplanation;
        private SimpleControls.Buttons.ExDoneButton exDoneButton1;
        private Label labelPropertiesTitle;
        private Label labelTreeTitle;
        private System.Windows.Forms.Panel panelSaveProperties;
        private AlriTia.Controls.Simple.Buttons.ExCancelButton exCancelButton1;
        private System.Windows.Forms.Label labelGuide;
        private AlriTia.SimpleControls.BackgroundPanel seperator2;
        private System.Windows.Forms.Panel panelTreeButtons;
        private AlriTia.SimpleControls.BackgroundPanel treeBorder;
        private System.Windows.Forms.Panel panelDialogButtons;
        private Label labelNoSuggested;

		/// <summary>
		/// Builds a two-column layout. panel1 fills the left side with the tree, its title and a
		/// bottom strip for tree buttons, and sidePanel docks 261 pixels wide on the right for the
		/// properties area. labelNoSuggested sits over the tree and stays hidden until LoadItems
		/// finds an empty tree. exCancelButton1 stays hidden until an item is selected.
		/// </summary>
		private void InitializeComponent() {
			this.backgroundPanel2 = new AlriTia.SimpleControls.BackgroundPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.treeBorder = new AlriTia.SimpleControls.BackgroundPanel();
			this.labelNoSuggested = new System.Windows.Forms.Label();
			this.niceTree1 = new AlriTia.Controls.Complex.NiceTree4();
			this.labelTreeTitle = new System.Windows.Forms.Label();
			this.panelTreeButtons = new System.Windows.Forms.Panel();
			this.sidePanel = new AlriTia.SimpleControls.BackgroundPanel();
			this.labelPropertiesTitle = new System.Windows.Forms.Label();
			this.propertiesPanel = new AlriTia.SimpleControls.BackgroundPanel();
			this.panelSaveProperties = new System.Windows.Forms.Panel();
			this.exCancelButton1 = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
			this.panelExplanation = new System.Windows.Forms.Panel();
			this.labelExplanation = new System.Windows.Forms.Label();
			this.seperator2 = new AlriTia.SimpleControls.BackgroundPanel();
			this.exDoneButton1 = new AlriTia.SimpleControls.Buttons.ExDoneButton();
			this.labelGuide = new System.Windows.Forms.Label();
			this.panelDialogButtons = new System.Windows.Forms.Panel();
			this.ContentPane.SuspendLayout();
			this.backgroundPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.treeBorder.SuspendLayout();
			this.sidePanel.SuspendLayout();
			this.propertiesPanel.SuspendLayout();
			this.panelSaveProperties.SuspendLayout();
			this.panelExplanation.SuspendLayout();
			this.panelDialogButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContentPane
			// 
			this.ContentPane.Controls.Add(this.panelDialogButtons);
			this.ContentPane.Controls.Add(this.seperator2);
			this.ContentPane.Controls.Add(this.labelGuide);
			this.ContentPane.Controls.Add(this.backgroundPanel2);
			this.ContentPane.Size = new System.Drawing.Size(563, 477);
			this.ContentPane.TabIndex = 0;
			// 
			// backgroundPanel2
			// 
			this.backgroundPanel2.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel2.Controls.Add(this.panel1);
			this.backgroundPanel2.Controls.Add(this.sidePanel);
			this.backgroundPanel2.Location = new System.Drawing.Point(11, 39);
			this.backgroundPanel2.Name = "backgroundPanel2";
			this.backgroundPanel2.Size = new System.Drawing.Size(543, 397);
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
			this.panel1.Size = new System.Drawing.Size(282, 397);
			this.panel1.TabIndex = 0;
			// 
			// treeBorder
			// 
			this.treeBorder.BackColor = System.Drawing.Color.Transparent;
			this.treeBorder.Controls.Add(this.labelNoSuggested);
			this.treeBorder.Controls.Add(this.niceTree1);
			this.treeBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.treeBorder.Location = new System.Drawing.Point(6, 26);
			this.treeBorder.Name = "treeBorder";
			this.treeBorder.Padding = new System.Windows.Forms.Padding(1);
			this.treeBorder.Size = new System.Drawing.Size(270, 317);
			this.treeBorder.TabIndex = 1;
			this.treeBorder.Text = "backgroundPanel3";
			// 
			// labelNoSuggested
			// 
			this.labelNoSuggested.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelNoSuggested.BackColor = System.Drawing.Color.White;
			this.labelNoSuggested.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.labelNoSuggested.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.labelNoSuggested.Location = new System.Drawing.Point(15, 90);
			this.labelNoSuggested.Name = "labelNoSuggested";
			this.labelNoSuggested.Size = new System.Drawing.Size(242, 48);
			this.labelNoSuggested.TabIndex = 4;
			this.labelNoSuggested.Text = "There are no suggested items.";
			this.labelNoSuggested.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelNoSuggested.UseMnemonic = false;
			this.labelNoSuggested.Visible = false;
			// 
			// niceTree1
			// 
			this.niceTree1.AutoScroll = true;
			this.niceTree1.AutoScrollMinSize = new System.Drawing.Size(251, 0);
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
			this.niceTree1.Location = new System.Drawing.Point(1, 1);
			this.niceTree1.MultiSelectEnabled = false;
			this.niceTree1.Name = "niceTree1";
			this.niceTree1.OnlyClickForMultiSelect = false;
			this.niceTree1.ReleaseLockOnClick = false;
			this.niceTree1.Size = new System.Drawing.Size(268, 315);
			this.niceTree1.SpaceBetweenItems = 0;
			this.niceTree1.TabIndex = 0;
			this.niceTree1.TreeEnabled = true;
			this.niceTree1.TreeLocked = false;
			this.niceTree1.UseMonitor = false;
			this.niceTree1.ItemSelectionChanged += new System.EventHandler<AlriTia.Controls.Complex.NiceTree4.NiceTreeItemsEventArgs>(this.niceTree1_ItemSelected);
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
			this.panelTreeButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelTreeButtons.Location = new System.Drawing.Point(6, 343);
			this.panelTreeButtons.Name = "panelTreeButtons";
			this.panelTreeButtons.Size = new System.Drawing.Size(270, 48);
			this.panelTreeButtons.TabIndex = 2;
			// 
			// sidePanel
			// 
			this.sidePanel.BackColor = System.Drawing.Color.Transparent;
			this.sidePanel.Controls.Add(this.labelPropertiesTitle);
			this.sidePanel.Controls.Add(this.propertiesPanel);
			this.sidePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.sidePanel.Location = new System.Drawing.Point(282, 0);
			this.sidePanel.Name = "sidePanel";
			this.sidePanel.Size = new System.Drawing.Size(261, 397);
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
			this.propertiesPanel.Controls.Add(this.panelSaveProperties);
			this.propertiesPanel.Controls.Add(this.panelExplanation);
			this.propertiesPanel.Location = new System.Drawing.Point(5, 25);
			this.propertiesPanel.Name = "propertiesPanel";
			this.propertiesPanel.Size = new System.Drawing.Size(250, 366);
			this.propertiesPanel.TabIndex = 1;
			this.propertiesPanel.Text = "propertiesPanel";
			// 
			// panelSaveProperties
			// 
			this.panelSaveProperties.Controls.Add(this.exCancelButton1);
			this.panelSaveProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelSaveProperties.Location = new System.Drawing.Point(0, 325);
			this.panelSaveProperties.Name = "panelSaveProperties";
			this.panelSaveProperties.Size = new System.Drawing.Size(250, 41);
			this.panelSaveProperties.TabIndex = 3;
			// 
			// exCancelButton1
			// 
			this.exCancelButton1.BackColor = System.Drawing.Color.Transparent;
			this.exCancelButton1.Caption = "Save";
			this.exCancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exCancelButton1.Location = new System.Drawing.Point(190, 3);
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
			this.panelExplanation.Size = new System.Drawing.Size(250, 326);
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
			this.seperator2.Size = new System.Drawing.Size(2, 366);
			this.seperator2.TabIndex = 6;
			this.seperator2.TabStop = false;
			this.seperator2.Text = "backgroundPanel3";
			// 
			// exDoneButton1
			// 
			this.exDoneButton1.BackColor = System.Drawing.Color.Transparent;
			this.exDoneButton1.Caption = "Close";
			this.exDoneButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.exDoneButton1.Dock = System.Windows.Forms.DockStyle.Right;
			this.exDoneButton1.Location = new System.Drawing.Point(207, 0);
			this.exDoneButton1.MaximumSize = new System.Drawing.Size(55, 24);
			this.exDoneButton1.MinimumSize = new System.Drawing.Size(55, 24);
			this.exDoneButton1.Name = "exDoneButton1";
			this.exDoneButton1.ShowFocus = true;
			this.exDoneButton1.Size = new System.Drawing.Size(55, 24);
			this.exDoneButton1.TabIndex = 2;
			this.exDoneButton1.Click += new System.EventHandler(this.Close_Click);
			// 
			// labelGuide
			// 
			this.labelGuide.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.labelGuide.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.labelGuide.Location = new System.Drawing.Point(20, 4);
			this.labelGuide.Name = "labelGuide";
			this.labelGuide.Size = new System.Drawing.Size(530, 32);
			this.labelGuide.TabIndex = 0;
			this.labelGuide.Text = "Here you can create Workspaces instantly by accepting LiveDox suggestions.";
			this.labelGuide.UseMnemonic = false;
			// 
			// panelDialogButtons
			// 
			this.panelDialogButtons.Controls.Add(this.exDoneButton1);
			this.panelDialogButtons.Location = new System.Drawing.Point(292, 442);
			this.panelDialogButtons.Name = "panelDialogButtons";
			this.panelDialogButtons.Size = new System.Drawing.Size(262, 24);
			this.panelDialogButtons.TabIndex = 7;
			// 
			// ManageSuggestedTagsDialog
			// 
			this.AcceptButton = this.exDoneButton1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(565, 506);
			this.Name = "ManageSuggestedTagsDialog";
			this.Text = "Manage";
			this.Title = "Manage";
			this.Closed += new System.EventHandler(this.ManageTagsDialog_Closed);
			this.ContentPane.ResumeLayout(false);
			this.backgroundPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.treeBorder.ResumeLayout(false);
			this.sidePanel.ResumeLayout(false);
			this.propertiesPanel.ResumeLayout(false);
			this.panelSaveProperties.ResumeLayout(false);
			this.panelExplanation.ResumeLayout(false);
			this.panelDialogButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion

        /// <summary>
        /// Never null, because the SelectedCategory setter replaces null with
        /// MetaData.DefaultCategory.
        /// </summary>
        private CategoryClass _selectedCategory = MetaData.DefaultCategory;
        /// <summary>
        /// Only the Mode setter assigns this, so Mode must be set before LoadItems, Close_Click or
        /// a tree selection call into it.
        /// </summary>
        private ITagManageMode mode;
        /// <summary>
        /// Created in the constructor. It supplies the suggestions in LoadItems and accepts the
        /// checked buffers in ApplyAllChanges.
        /// </summary>
        private TagSuggestionsFacade tagSuggestions;
        /// <summary>
        /// SaveMode is assigned only by CategorySelected and ItemSelected, and it starts as
        /// ApplyTagItemChanges, the first enum member. That means an auto-save normally goes
        /// through mode.ApplyItemChanges.
        /// </summary>
        private ManageSuggestedTagsDialog.PropertiesSaveMode SaveMode;

        /// <summary>
        /// Backgrounds are assigned only after InitializeComponent, because the panels are created
        /// there. The Load handler is attached here rather than in the designer code.
        /// </summary>
        public ManageSuggestedTagsDialog() {
            Active = true;
            this.InitializeComponent();

            backgroundPanel2.Background = FactoryBackgrounds.BoundedBox(Color.White);
            propertiesPanel.Background = FactoryBackgrounds.BoundedBox(Color.White);
            seperator2.Background = FactoryBackgrounds.Border(Color.White, BackgroundBorder.BorderStyles.Bottom);
            sidePanel.Background = FactoryBackgrounds.NoBackground;
            treeBorder.Background = Backgrounds.ContourBackground;

            tagSuggestions = new TagSuggestionsFacade();
            this.Load += new System.EventHandler(this.ManageSuggestedTagsDialog_Load);
        }

        /// <summary>
        /// Only writes a debug line when General.IsFormOpened reports this form; loading goes on
        /// either way.
        /// </summary>
        private void ManageSuggestedTagsDialog_Load(object sender, System.EventArgs e)
        {
            if (General.IsFormOpened(this))
            {
                Debug.WriteLine(this.GetType().Name + " already opened", "Load");
            }
        }

        /// <summary>
        /// Clears the static Active flag; this is the only place it becomes false.
        /// </summary>
        private void ManageTagsDialog_Closed(object sender, EventArgs e) {
            Active = false;
        }

        /// <summary>
        /// Fills the tree: the facade supplies the suggestion list, and the mode turns it into a
        /// category dictionary before calling the private overload below.
        /// </summary>
        public void LoadItems() {
            mode.LoadItems(tagSuggestions.LoadData());
        }

        /// <summary>
        /// Builds one check group per category and one check item per suggestion. It uses the
        /// shared category builder and a fresh item builder whose AfterBuild hook preselects linked
        /// content. The empty-state label shows only when the finished tree has no items.
        /// </summary>
        private void LoadItems(Dictionary<CategoryClass, List<ISuggestedTag>> data) {
			ManageFacade.TagSuggestedNiceItemBuilder format = new ManageFacade.TagSuggestedNiceItemBuilder();
			format.AfterBuild += new EventHandler<ManageFacade.TagSuggestedNiceItemBuilder.SuggestedNiceItemEventArgs>(format_AfterBuild);

            niceTree1.LoadCheckItems<AlriTia.Controls.Complex.NiceItemCheckGroup, AlriTia.Controls.Complex.NiceItem, CategoryClass, ISuggestedTag>(data, ManageFacade.CategorySuggestedNiceItemBuilder.Instance, format);
            niceTree1.IterateTreeItems(FirstCheckSelected);
            niceTree1.ExpandFirstLevel();
			labelNoSuggested.Visible = niceTree1.IsEmpty;
        }

		/// <summary>
		/// Runs for each built item. When the item's data is a SuggestedTagBuffer, its selected
		/// links are replaced by the full linked content list, so every linked item starts out
		/// selected. Clearing first keeps a rebuilt buffer from holding duplicates.
		/// </summary>
		void format_AfterBuild(object sender, ManageFacade.TagSuggestedNiceItemBuilder.SuggestedNiceItemEventArgs e)
		{
			if (e.Item is ManageFacade.SuggestedTagBuffer)
			{
				ManageFacade.SuggestedTagBuffer buffer = e.Item as ManageFacade.SuggestedTagBuffer;
				buffer.SuggestedLinksSelected.Clear();
				buffer.SuggestedLinksSelected.AddRange(buffer.SuggestedLinkedContent);
			}
		}

        private void FirstCheckSelected(NiceVirtualItem obj) {
        }

        /// <summary>
        /// The getter reads from the installed mode object. The Tags case creates a new
        /// TagSuggestionMode, whose constructor rearranges the dialog's buttons. The Workspaces
        /// case only swaps the guide text for the MetaGroupsManage guiding text. Layout is
        /// suspended so these control changes are laid out once.
        /// </summary>
        public ManageFacade.TagType Mode
        {
            get { return mode.Mode; }
            set
            {
                this.SuspendLayout();
                switch (value)
                {
                    case ManageFacade.TagType.Tags:
                        mode = new TagSuggestionMode(this);
                        break;
                    case ManageFacade.TagType.Workspaces:
                        labelGuide.Text = TextsResources.Instance.GetGuidingText(GuidingTextENUM.MetaGroupsManage);
                        break;
                }
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Shared by the designer's Close button and the Create button that TagSuggestionMode adds.
        /// TryAutoSave runs first so edits still open in the properties view reach the selected
        /// buffer before ApplyAllChanges reads the checked buffers. Both calls report their own
        /// errors, so the dialog closes with OK even if one of them fails.
        /// </summary>
        private void Close_Click(object sender, EventArgs e)
        {
			TryAutoSave();
            mode.ApplyAllChanges();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The item whose properties are shown. ResetPropertiesView sets it to null, which makes
        /// TryAutoSave return without saving.
        /// </summary>
        private NiceItem SelectedNode { get; set; }

        private CategoryClass SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value ?? MetaData.DefaultCategory; }
        }

        /// <summary>
        /// A pending item. While it is set, selecting it again is ignored, and TryAutoSave may
        /// remove it instead of saving.
        /// </summary>
        private NiceItem newNode;

		/// <summary>
		/// Handles every selection change in the main tree. The order matters: TryAutoSave saves
		/// the previous item while SelectedNode still points at it, and only then does SelectedNode
		/// move to the first selected item.
		/// </summary>
		private void niceTree1_ItemSelected(object sender, NiceTree4.NiceTreeItemsEventArgs e)
		{
			// Reselecting the pending newNode does nothing, so its unfinished input is neither
			// auto-saved nor discarded.
			if (e.Items.Count > 0 && object.ReferenceEquals(e.Items[0], newNode)) return;
			TryAutoSave();
			panelExplanation.Visible = false;
			exCancelButton1.Visible = true;
			// Selecting any other item removes the pending node from the tree. If the selection
			// still contains it, the handler stops before changing SelectedNode.
			if (newNode != null)
			{
				if (e.Items.Contains(newNode)) return;
				newNode.Remove();
				newNode = null;
			}
			SelectedNode = e.Items[0];
			ItemSelected(SelectedNode);
		}

		/// <summary>
		/// Chooses what the properties area shows from the item's Tag. An ITag is loaded into the
		/// mode with SaveMode set for item changes. A CategoryClass switches to category mode.
		/// Anything else resets the panel.
		/// </summary>
		private void ItemSelected(NiceItem selectedNode)
		{
			object tag = selectedNode.Tag;
			ITag selectedTag = tag as ITag;
			if (selectedTag == null)
			{
				CategoryClass cat = tag as CategoryClass;
				SelectedCategory = cat;
				if (cat != null)
				{
					CategorySelected();
				}
				else
				{
					DebugT.WriteLine("ManageTagsDialog niceTree1_ItemSelected item.Tag was null : could not parse NiceItem.Tag to ITag or CategoryClass");
					ResetPropertiesView();
				}
			}
			else
			{
				SaveMode = PropertiesSaveMode.ApplyTagItemChanges;
				mode.TreeItemSelected(selectedTag);
				mode.FocusInputStart();
			}
		}

        /// <summary>
        /// Reverts the selected suggestion: the buffer is reset, its tree item is rebuilt from it,
        /// and the properties view is reloaded. The button is hidden until a selection sets
        /// SelectedNode, and it is hidden again when ResetPropertiesView clears it.
        /// </summary>
        private void exCancelButton1_Click(object sender, EventArgs e)
        {
			NiceItem item = SelectedNode;
			if (item.Tag is ManageFacade.SuggestedTagBuffer)
			{
				ManageFacade.SuggestedTagBuffer buffer = item.Tag as ManageFacade.SuggestedTagBuffer;
				buffer.Reset();
				ManageFacade.TagSuggestedNiceItemBuilder.Instance.BuildItem(buffer, item);
			}
			mode.TreeItemSelected(item.Tag as ManageFacade.SuggestedTagBuffer);
        }

		/// <summary>
		/// Only CreateTagItem and ApplyTagItemChanges have a case. After a category is selected,
		/// SaveMode is ApplyCategoryChanges, so Save returns without effect; the same holds for
		/// CreateCategory.
		/// </summary>
		private void Save()
		{
			switch (SaveMode)
			{
				case PropertiesSaveMode.CreateTagItem:
					mode.CreateItem();
					break;
				case PropertiesSaveMode.ApplyTagItemChanges:
					mode.ApplyItemChanges();
					break;
			}
		}

        /// <summary>
        /// Called before the selection moves and before closing. With no selected item nothing is
        /// saved. Exceptions from saving are reported through Errors.OnError and not rethrown, so
        /// callers carry on.
        /// </summary>
        internal void TryAutoSave()
        {
            try
            {
                if (SelectedNode == null) return;
                if (newNode != null)
                {
                  // A pending node that is a new category, or a new tag item with an empty name
                  // input, is removed from the tree instead of saved.
                  // TagSuggestionMode.CurrentNameInput returns null, so here any pending
                  // CreateTagItem node counts as unnamed.
                  if (SaveMode==PropertiesSaveMode.CreateCategory||(SaveMode==PropertiesSaveMode.CreateTagItem && String.IsNullOrEmpty(mode.CurrentNameInput()))) {
                    newNode.Remove();
                    newNode = null;
                    return;
                  }
                }

                Save();

            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Shows the properties area and sets SaveMode so a later auto-save skips item changes; no
        /// editor is loaded into the view here.
        /// </summary>
        private void CategorySelected()
        {
            this.SuspendLayout();
            panelExplanation.Visible = false;
            exCancelButton1.Visible = true;
            SaveMode = PropertiesSaveMode.ApplyCategoryChanges;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Puts the side panel back to its explanation state and clears SelectedNode, which also
        /// makes the next TryAutoSave return early.
        /// </summary>
        public void ResetPropertiesView()
        {
            this.SuspendLayout();
            panelExplanation.Visible = true;
            exCancelButton1.Visible = false;
            SelectedNode = null;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Only the first two members have a case in Save.
        /// </summary>
        private enum PropertiesSaveMode
        {
            ApplyTagItemChanges,CreateTagItem,CreateCategory,ApplyCategoryChanges
        }
        /// <summary>
        /// Carries an ITag for AfterItemUpdated handlers; the setter is public, so a handler can
        /// replace the tag.
        /// </summary>
        internal class TagEventArgs : EventArgs {
            private ITag tag;

            public ITag Tag { get => this.tag; set => this.tag = value; }

            public TagEventArgs(ITag tag) {
                Tag = tag;
            }
        }

        #region Fake modes

		/// <summary>
		/// Mode for reviewing suggestions. It owns the buttons it adds to the host and keeps Create
		/// and Clear Selection enabled only while some tree item is checked. Being nested in the
		/// dialog class lets it reach the host's private controls and methods.
		/// </summary>
		internal class TagSuggestionMode : ITagManageMode {
			private ManageSuggestedTagsDialog host;
            private SimpleControls.Buttons.Abstracts.ExTextButton createButton;
            private SimpleControls.Buttons.Abstracts.ExTextButton clearSelectionButton;
            private SimpleControls.Buttons.Abstracts.ExTextButton selectAllButton;

            private AlriTia.Windows.Parts.TagSuggestedPropertiesControl viewProperties;

			public event EventHandler<TagEventArgs> AfterItemUpdated;

            private NiceTree4 linksTree;
            private SimpleControls.BackgroundPanel linksPanel;

			/// <summary>
			/// Retitles the host and removes the designer's Close button before adding its own
			/// buttons, so the dialog ends up with Cancel and Create instead.
			/// </summary>
			public TagSuggestionMode(ManageSuggestedTagsDialog host)
			{
				this.host = host;

                host.Title = "Suggested Workspaces";
                host.labelTreeTitle.Text = "Suggested Workspaces";

                #region dialog buttons

                host.panelDialogButtons.Controls.Remove(host.exDoneButton1);

                SetDialogButtons();

                #endregion
            }

            /// <summary>
            /// Cancel docks to the right of panelDialogButtons, and Create sits 4 pixels to its
            /// left at x = panel width 262 minus both button widths minus 4. Create is the
            /// AcceptButton and calls the host's Close_Click, so Enter or a click both auto-save
            /// and accept. Select All starts at x 0 and is 60 wide, Clear Selection starts at 62,
            /// and the most-relevant button is right-aligned in the tree button strip.
            /// </summary>
            private void SetDialogButtons()
            {
                SimpleControls.Buttons.Abstracts.ExTextButton cancelButton1 = new SimpleControls.Buttons.Abstracts.ExTextButton();
                cancelButton1.Text = "Cancel";
                cancelButton1.Dock = DockStyle.Right;
                cancelButton1.Click += new EventHandler(cancelButton_Click);
                host.panelDialogButtons.Controls.Add(cancelButton1);

                createButton = new SimpleControls.Buttons.Abstracts.ExTextButton();
                createButton.Text = "Create";
                createButton.Location = new Point(host.panelDialogButtons.Width - cancelButton1.Width - createButton.Width - 4, 0);
                host.panelDialogButtons.Controls.Add(createButton);
                host.AcceptButton = createButton;
                createButton.Click += new EventHandler(host.Close_Click);


                selectAllButton = new SimpleControls.Buttons.Abstracts.ExTextButton();
                selectAllButton.Text = "Select All";
                selectAllButton.Location = new Point(0, 10);
                selectAllButton.Size = new Size(60, 24);
                selectAllButton.Click += new EventHandler(selectAllButton_Click);
                host.panelTreeButtons.Controls.Add(selectAllButton);

                clearSelectionButton = new SimpleControls.Buttons.Abstracts.ExTextButton();
                clearSelectionButton.Text = "Clear Selection";
                clearSelectionButton.Location = new Point(selectAllButton.Right + 2, 10);
                clearSelectionButton.Size = new Size(88, 24);
                clearSelectionButton.Click += new EventHandler(clearSelectionButton_Click);
                host.panelTreeButtons.Controls.Add(clearSelectionButton);

                var selectRelevantBtn = new AlriTia.Controls.Simple.Buttons.ExSelectMostRelevantButton();
                selectRelevantBtn.Location = new Point(host.panelTreeButtons.Width - selectRelevantBtn.Width, 10);
                selectRelevantBtn.Click += new EventHandler(selectRelevantButton_Click);
                host.panelTreeButtons.Controls.Add(selectRelevantBtn);

            }

            /// <summary>
            /// Unchecks every checked item in the main tree, then disables Create and Clear
            /// Selection because nothing is left checked.
            /// </summary>
            private void clearSelectionButton_Click(object sender, EventArgs e)
            {
                host.niceTree1.IterateTreeItems((niceItem) =>
                {
                    if ((niceItem.IsCheckItem) && (niceItem.IsChecked))
                    {
                      niceItem.Inst.IsChecked = false;
                      niceItem.Inst.Invalidate();
                    }
                });

                createButton.Enabled = false;
                clearSelectionButton.Enabled = false;

                host.niceTree1.Refresh();
            }

            /// <summary>
            /// Touches only items that are still unchecked, so items the user already checked stay
            /// checked. An unchecked item becomes checked when its buffer is MostRelevent. The
            /// buttons then follow the real checked count: with no relevant items and none checked,
            /// Create stays disabled.
            /// </summary>
            private void selectRelevantButton_Click(object sender, EventArgs e)
            {
                host.niceTree1.IterateTreeItems((niceItem) =>
                {
                    if (niceItem.IsCheckItem && !niceItem.IsChecked)
                    {
                        ManageFacade.SuggestedTagBuffer buffer = niceItem.Inst.Tag as ManageFacade.SuggestedTagBuffer;
                        if (buffer != null)
                        {
                            niceItem.Inst.IsChecked = buffer.MostRelevent;
                            niceItem.Inst.Invalidate();
                        }
                    }
                });

                if (host.niceTree1.GetCheckedTreeItemsCount() == 0)
                {
                    createButton.Enabled = false;
                    clearSelectionButton.Enabled = false;
                }
                else
                {
                    createButton.Enabled = true;
                    clearSelectionButton.Enabled = true;
                }

                host.niceTree1.Refresh();
            }


            /// <summary>
            /// Checks every check item and enables both buttons without looking at the checked
            /// count.
            /// </summary>
            private void selectAllButton_Click(object sender, EventArgs e)
            {
                host.niceTree1.IterateTreeItems((niceItem) =>
                {
                    if ((niceItem.IsCheckItem) && (!niceItem.IsChecked))
                    {
                        niceItem.Inst.IsChecked = true;
                        niceItem.Inst.Invalidate();
                    }
                });

                createButton.Enabled = true;
                clearSelectionButton.Enabled = true;

                host.niceTree1.Refresh();
            }

            /// <summary>
            /// Same unchecking pass as clearSelectionButton_Click, but on LinksTree, and it leaves
            /// the dialog buttons alone. Reading LinksTree creates the tree on first use.
            /// </summary>
            private void clearSelectionInsideButton_Click(object sender, EventArgs e)
            {
                LinksTree.IterateTreeItems((niceItem) =>
                {
                    if ((niceItem.IsCheckItem) && (niceItem.IsChecked))
                    {
                        niceItem.Inst.IsChecked = false;
                        niceItem.Inst.Invalidate();
                    }
                });

                LinksTree.Refresh();
            }

            private void selectAllInsideButton_Click(object sender, EventArgs e)
            {               
                LinksTree.IterateTreeItems((niceItem) =>
                {
                    if ((niceItem.IsCheckItem) && (!niceItem.IsChecked))
                    {
                        niceItem.Inst.IsChecked = true;
                        niceItem.Inst.Invalidate();
                    }
                });

                LinksTree.Refresh();
            }

            /// <summary>
            /// With any item checked, asks for confirmation and closes only on Yes; with nothing
            /// checked it closes at once. Closing with Cancel skips ApplyAllChanges, so no
            /// suggestion is accepted.
            /// </summary>
            private void cancelButton_Click(object sender, EventArgs e)
            {
                if (host.niceTree1.GetCheckedTreeItems().Count > 0)
                {
                    var dialogResult = ConfirmationProxy.Manage.Cancel();

                    if (dialogResult != DialogResult.Yes) {
                        return;
                    }
                }

                host.DialogResult = DialogResult.Cancel;
                host.Close();
            }


            public ManageFacade.TagType Mode
            {
                get
                {
                    return ManageFacade.TagType.Tags;
                }
            }

            /// <summary>
            /// Never assigned inside this class, so it keeps the enum's default value.
            /// </summary>
            public RootFolderENUM RootFolder { get; private set; }

            /// <summary>
            /// Creates the properties control on first access and returns the same instance after
            /// that. It is not given a parent here; TreeItemSelected adds it to the properties
            /// panel.
            /// </summary>
            private AlriTia.Windows.Parts.TagSuggestedPropertiesControl View {
                get {
                    if (viewProperties == null) {
                        viewProperties = new AlriTia.Windows.Parts.TagSuggestedPropertiesControl();
                        viewProperties.Dock = DockStyle.Fill;
                        viewProperties.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                        viewProperties.Location = new Point(0, 0);
                        viewProperties.Name = "viewProperties";
                        viewProperties.Size = new Size(250, 322);
                        viewProperties.TabIndex = 10;
                    }

                    return viewProperties;
                }
            }

            private void viewProperties_UpdateNofity(object sender, EventArgs e)
            {
                ApplyItemChanges();
            }

            /// <summary>
            /// Built once on first access and reused afterwards; the inside selection buttons act
            /// on it.
            /// </summary>
            private NiceTree4 LinksTree
            {
                get
                {
                    if (linksTree == null)
                    {
                        linksTree = new NiceTree4();
                        linksTree.Dock = DockStyle.Fill;
                        linksTree.Location = new Point(6, 122);
                        linksTree.Name = "linksPanel";
                        linksTree.Size = new Size(250, 122);
                        linksTree.TabIndex = 0;
                    }
                    return linksTree;
                }
            }

            /// <summary>
            /// Built once on first access. That first access also adds Select All and Clear
            /// Selection buttons for LinksTree to the host's save strip, level with the top of
            /// exCancelButton1, so those buttons are added only once.
            /// </summary>
            private SimpleControls.BackgroundPanel LinksPanel
            {
                get
                {
                    if (linksPanel == null)
                    {
                        linksPanel = new SimpleControls.BackgroundPanel();
                        linksPanel.Dock = DockStyle.None;
                        linksPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                        linksPanel.Location = new Point(6, 122);
                        linksPanel.Name = "linksPanel";
                        linksPanel.Size = new Size(250, 196);
                        linksPanel.TabIndex = 11;

                        linksPanel.Background = Backgrounds.ContourBackground;
                        linksPanel.Padding = new Padding(1);

                        SimpleControls.Buttons.Abstracts.ExTextButton selectAllInsideButton1 = new SimpleControls.Buttons.Abstracts.ExTextButton();
                        selectAllInsideButton1.Text = "Select All";
                        selectAllInsideButton1.Location = new Point(4, host.exCancelButton1.Top);
                        selectAllInsideButton1.Click += new EventHandler(selectAllInsideButton_Click);
                        host.panelSaveProperties.Controls.Add(selectAllInsideButton1);

                        SimpleControls.Buttons.Abstracts.ExTextButton clearSelectionInsideButton1 = new SimpleControls.Buttons.Abstracts.ExTextButton();
                        clearSelectionInsideButton1.Text = "Clear Selection";
                        clearSelectionInsideButton1.Location = new Point(selectAllInsideButton1.Right + 6, selectAllInsideButton1.Top);
                        clearSelectionInsideButton1.Click += new EventHandler(clearSelectionInsideButton_Click);
                        host.panelSaveProperties.Controls.Add(clearSelectionInsideButton1);

                    }

                    return linksPanel;
                }
            }

            /// <summary>
            /// Updates the Create and Clear Selection buttons from the checked count, then puts the
            /// view on the properties panel and loads the buffer into it. View is read before
            /// viewProperties is used, which makes sure the field is set. A tag that is not a
            /// SuggestedTagBuffer is passed on as null. Errors are reported, and layout resumes
            /// either way.
            /// </summary>
            public void TreeItemSelected(ITag tag)
            {
                if (host.niceTree1.GetCheckedTreeItemsCount() == 0)
                {
                    createButton.Enabled = false;
                    clearSelectionButton.Enabled = false;
                }
                else
                {
                    createButton.Enabled = true;
                    clearSelectionButton.Enabled = true;
                }

                host.SuspendLayout();
                ManageFacade.SuggestedTagBuffer buffer = tag as ManageFacade.SuggestedTagBuffer;
                try
                {

                    host.propertiesPanel.Controls.Add(View);

                    viewProperties.LoadTag(buffer);

                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }
                host.ResumeLayout(true);
            }

            public void CreateItemMode(NiceItem item) {
            }

            public void CreateItem() {
            }

            public void CreateItem(Tagging.PreTagDataContainer newGroup) {
            
            }

            /// <summary>
            /// Copies the properties view back into the selected buffer, then rebuilds and repaints
            /// its tree item so the shown text matches the edited data. Items whose Tag is not a
            /// SuggestedTagBuffer are skipped, and errors are reported rather than thrown.
            /// </summary>
            public void ApplyItemChanges() {
                try
                {
                    ManageFacade.SuggestedTagBuffer originSuggestedTag = host.SelectedNode.Tag as ManageFacade.SuggestedTagBuffer;
                    if (originSuggestedTag == null) return;

                    originSuggestedTag.UpdateFromSnapShot(View);
                    ManageFacade.TagSuggestedNiceItemBuilder.Instance.BuildItem(originSuggestedTag, host.SelectedNode);
                    host.SelectedNode.Invalidate();
                    host.niceTree1.Refresh();
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }
            }

            public void ApplyItemChanges(Tagging.PreTagDataContainer newGroup) {
            }

            public string CurrentNameInput() {
                return null;
            }

            public CategoryClass CreateCategory(String name, Boolean isSingleChoice, List<ContactClass> members) {
                return null;
            }

            /// <summary>
            /// Each suggestion is wrapped in a new SuggestedTagBuffer so dialog edits go to the
            /// buffer, then the buffers are grouped by category and handed to the host. A non-empty
            /// tree starts with the most relevant suggestions checked. An empty tree leaves Create
            /// and Clear Selection disabled.
            /// </summary>
            public void LoadItems(List<ISuggestedTag> data)
            {
                Dictionary<CategoryClass, List<ISuggestedTag>> combined = BuildElementDictionaryFromElements(data.ConvertAll<ISuggestedTag>(tag => new ManageFacade.SuggestedTagBuffer(tag)));
                host.LoadItems(combined);

                if (host.niceTree1.IsEmpty)
                {
                    createButton.Enabled = false;
                    clearSelectionButton.Enabled = false;
                }
                else
                {
                    selectRelevantButton_Click(null, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Groups elements under the suggested category whose ObjectID equals the element's
            /// ObjectID, caching the lookup per ObjectID so each ID is searched once. Elements with
            /// no match share one "No Category" category with id 0, created per call. Example:
            /// ObjectIDs 5, 5, 9 with only a category of ObjectID 5 give two elements under that
            /// category and one under "No Category", each list in input order.
            /// </summary>
            public static Dictionary<CategoryClass, List<T>> BuildElementDictionaryFromElements<T>(List<T> elements) where T : IData
            {
                Dictionary<long, CategoryClass> elementCategory = new Dictionary<long, CategoryClass>();
                Dictionary<CategoryClass, List<T>> elementCategoryDictionary = new Dictionary<CategoryClass, List<T>>();
                CategoryClass unknownCategory = new CategoryClass(0, "No Category");
                List<T> elementList;

                foreach (var element in elements) {
                    CategoryClass category;
                    if (!elementCategory.TryGetValue(element.ObjectID, out category)) {
                        category = QuariVia.Assistants.Tagging.Instance.SuggestedCategories.Find((cat) => cat.ObjectID == element.ObjectID) ?? unknownCategory;
                        elementCategory[element.ObjectID] = category;
                    }
                    if (!elementCategoryDictionary.TryGetValue(category, out elementList)) {
                        elementCategoryDictionary[category] = elementList = new List<T>();
                    }
                    elementList.Add(element);
                }

                return elementCategoryDictionary;
            }

            public void FocusInputStart() {
            }

            /// <summary>
            /// Accepts every checked buffer through the facade, then tags each selected linked
            /// item, by ObjectID and ID, with the returned tag. If nothing is checked, nothing is
            /// done. The whole loop shares one try block, so an exception is reported and stops the
            /// loop at that buffer; earlier buffers are not revisited.
            /// </summary>
            public void ApplyAllChanges()
            {
                try {
                    List<ManageFacade.SuggestedTagBuffer> updatedBuffers = host.niceTree1.GetCheckedItems<ManageFacade.SuggestedTagBuffer>();

                    if ((updatedBuffers == null) || (updatedBuffers.Count == 0)) {
                        return;
                    }

                    foreach (var buffer in updatedBuffers)
                    {
                        ITag tag = host.tagSuggestions.AcceptSuggestedTag(buffer);

	                    foreach (var selectedContent in buffer.SuggestedLinksSelected)
	                    {
		                    QuariVia.Assistants.Tagging.Instance.Tag(selectedContent.ObjectID, selectedContent.ID, tag);
	                    }
                    }
                } catch (Exception ex) {
                    Errors.OnError(this, ex);
                }
            }
        }

        /// <summary>
        /// Contract between the dialog and its mode object: the dialog sends loading, selection,
        /// saving and final acceptance through it, and TagSuggestionMode implements it.
        /// </summary>
        private interface ITagManageMode
        {
            ManageFacade.TagType Mode { get; }
            RootFolderENUM RootFolder { get; }
            void TreeItemSelected(ITag suggested);
            void CreateItemMode(NiceItem item);
            void CreateItem();
            void CreateItem(Tagging.PreTagDataContainer newGroup);
            void ApplyItemChanges();
            void ApplyItemChanges(Tagging.PreTagDataContainer newGroup);
            event EventHandler<TagEventArgs> AfterItemUpdated;
            String CurrentNameInput();
            CategoryClass CreateCategory(String name, Boolean isSingleChoice, List<ContactClass> members);
            void LoadItems(List<ISuggestedTag> data);
            void FocusInputStart();
            void ApplyAllChanges();
        }


        #endregion
    }
}
