/*
 * A wizard page that lists suggested tags in a checkable tree grouped by category, next to a
 * properties panel for the selected suggestion. LoadStrategy pulls suggestions from a strategy,
 * and LoadItems wraps each one in a SuggestedTagBuffer, groups them and fills the tree with
 * everything checked. Selecting another node first writes the panel's edits back into the buffer
 * being left. Accepting turns each checked buffer into a tag, applies that tag to the buffer's
 * selected linked content, and then reloads the page from the empty strategy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Extra;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Windows.Parts;
using QuariVia.Assistants.Suggestion;
using Diagnostic;
namespace AlriTia.Windows.GettingStarted
{
    [ToolboxItem(false)]
    public class WizardSuggestedPage : WizardPageControl
    {
        private bool _loaded;
        /// <summary>
        /// Guards the one-time wiring of the page buttons in PageEntered. The Skip caption is still
        /// set on every entry.
        /// </summary>
        private bool pageLoadFirstTime = true;

        public WizardSuggestedPage()
        {
            InitializeComponent();
        }
        private void WizardSuggestedPage_Load(object sender, EventArgs e)
        {
            if (_loaded) return;
            _loaded = true;
        }
        TagSuggestionsFacade tagSuggestions = new TagSuggestionsFacade();
        public ITagSuggestionsStrategy TagSuggestionsStrategy { get { return tagSuggestions.Strategy; }set { tagSuggestions.Strategy = value; } }
        /// <summary>
        /// The strategy is set before its data is loaded, so the facade that ApplyAllChanges later
        /// uses holds the strategy that produced the tree.
        /// </summary>
        public void LoadStrategy(QuariVia.Assistants.Suggestion.ITagSuggestionsStrategy strategy)
        {
            TagSuggestionsStrategy = strategy;
           LoadItems(strategy.LoadData());
        }
        /// <summary>
        /// The tree items carry buffers rather than the raw tags, and ApplyItemChanges and
        /// ApplyAllChanges read those buffers back. All items start checked with the first level
        /// expanded. An empty tree shows labelNoSuggested and disables the accept button.
        /// </summary>
        public void LoadItems(List<ISuggestedTag> data)
        {
            ManageFacade.TagSuggestedNiceItemBuilder builder=new ManageFacade.TagSuggestedNiceItemBuilder();
            builder.AfterBuild += format_AfterBuild; 
            Dictionary<CategoryClass, List<ISuggestedTag> > dictionary = BuildElementDictionaryFromElements<ISuggestedTag >(data.ConvertAll<ISuggestedTag>(  (tag)=>new ManageFacade.SuggestedTagBuffer(tag)));
            niceTree1.LoadCheckItems<NiceItemCheckGroup, NiceItem, CategoryClass, ISuggestedTag>(dictionary, ManageFacade.CategorySuggestedNiceItemBuilder.Instance, builder);
            niceTree1.IterateTreeItems(CheckAll);
            niceTree1.ExpandFirstLevel();
            labelNoSuggested.Visible = niceTree1.IsEmpty;
            exTextButtonAccept.Enabled  = !niceTree1.IsEmpty;
        }

        private void CheckAll(NiceVirtualItem item)
        {
            item.IsChecked = true;
        }

        /// <summary>
        /// Handles AfterBuild for the builder used in LoadItems. It preselects every suggested
        /// linked item of the buffer, so accepting without edits links the tag to all of them.
        /// Items that are not buffers are left alone.
        /// </summary>
        private void format_AfterBuild(object sender, ManageFacade.TagSuggestedNiceItemBuilder.SuggestedNiceItemEventArgs e)
        {
            var tag = e.Item as ManageFacade.SuggestedTagBuffer;
            if (tag != null)
            {
                tag.SuggestedLinksSelected.Clear();
                tag.SuggestedLinksSelected.AddRange(tag.SuggestedLinkedContent);
            }
        }
        /// <summary>
        /// Caches the category found for each ObjectID, so the category list is searched once per
        /// distinct ID. A category matches when its ObjectID equals the element's; otherwise the
        /// element goes under a No Category entry created fresh on each call. Example: ObjectIDs 5,
        /// 5 and 9 with only category 5 known give {cat5: [first, second], No Category: [third]}.
        /// Empty input gives an empty dictionary.
        /// </summary>
        public static Dictionary<CategoryClass, List<T>> BuildElementDictionaryFromElements<T>(List<T> elements) where T : IData
        {
            Dictionary<long, CategoryClass> dictionary = new Dictionary<long, CategoryClass>();
            Dictionary<CategoryClass, List<T>> dictionaryNew = new Dictionary<CategoryClass, List<T>>();
            CategoryClass noCategory = new CategoryClass(0, "No Category", true, RootFolderENUM.RootFolderNone);
            foreach (T element in elements)
            {
                List<T>  list;
                CategoryClass key;
                if (!dictionary.TryGetValue(element.ObjectID, out key))
                {
                    key = QuariVia.Assistants.Tagging.Instance.SuggestedCategories.Find(cat => cat.ObjectID == element.ObjectID) ?? noCategory;
                    dictionary[element.ObjectID] = key;
                    // Distinct IDs can resolve to the same category, for example two unknown IDs
                    // both falling under No Category, so an existing list is reused.
                    if (!dictionaryNew.TryGetValue(key, out list))
                        dictionaryNew[key] = list = new List<T>();
                }
                else
                    list = dictionaryNew[key];
                list.Add(element);
            }
            return dictionaryNew;
        }
        public override void PageEntered(WizardFacade.IWizardButtons buttons)
        {
            base.PageEntered(buttons);
            buttons.NextCaption = "Skip";
            if (!pageLoadFirstTime) return;
            pageLoadFirstTime = false;
            // Adding these handlers on every entry would make one click fire Prev or Next several
            // times.
            exButtonSimple.Click += buttons.OnPrevClick;
            exTextButtonAccept.Click += buttons.OnNextClick;
        }

        /// <summary>
        /// This handler is subscribed in InitializeComponent, before PageEntered adds the wizard's
        /// Next handler to the same Click. As a result, the changes are applied before the wizard
        /// moves on.
        /// </summary>
        private void exTextButtonAccept_Click(object sender, EventArgs e)
        {
            ApplyAllChanges();
            LoadStrategy(QuariVia.Assistants.Suggestion.Strategies.TagSuggestionsStrategyEmpty.Instance);
        }
        private NiceItem SelectedNode { get; set; }

        /// <summary>
        /// TryAutoSave runs before SelectedNode changes, so it saves the node being left. Only the
        /// first item of the event is used.
        /// </summary>
        private void niceTree1_ItemSelected(object sender, NiceTree4.NiceTreeItemsEventArgs e)
        {
            TryAutoSave();
            SelectedNode = e.Items[0];
            ItemSelected(SelectedNode);
        }
        private CategoryClass _selectedCategory = MoreQuameLia.MetaData.DefaultCategory;
        private CategoryClass SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value ?? MoreQuameLia.MetaData.DefaultCategory; }
        }
        /// <summary>
        /// A buffer node is loaded into the panel and given focus. A category node is recorded and
        /// the panel disabled. Any other tag is only logged.
        /// </summary>
        private void ItemSelected(NiceItem selectedNode)
        {
            object tag = selectedNode.Tag;
            var tagBuffer = tag as ManageFacade.SuggestedTagBuffer;
            if (tagBuffer == null)
            {
                CategoryClass cat = tag as CategoryClass;
                SelectedCategory = cat;
                if (cat != null)
                {
                    View.Enabled  = false;
                }
                else
                    DebugT.WriteLine("ManageTagsDialog niceTree1_ItemSelected item.Tag was null : could not parse NiceItem.Tag to ITag or CategoryClass");
            }
            else
            {
                TreeItemSelected(tagBuffer);
                tagSuggestedPropertiesControl1.Focus();
            }
        }
        /// <summary>
        /// Nothing is saved before the first selection. Failures are reported through
        /// Errors.OnError and do not stop the selection change.
        /// </summary>
        private void TryAutoSave()
        {
            try
            {
                if (SelectedNode == null) return;

                ApplyItemChanges();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }
        public void ApplyCategoryChanges()
        {
            try
            {

                ManageFacade.SuggestedTagBuffer item = SelectedNode.Tag as ManageFacade.SuggestedTagBuffer;
                if (item == null) return;
                item.UpdateFromSnapShot(View);
                ManageFacade.TagSuggestedNiceItemBuilder.Instance.BuildItem(item, SelectedNode);
                SelectedNode.Invalidate();
                niceTree1.Refresh();
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }
        /// <summary>
        /// Copies the panel's state into the selected buffer, rebuilds the node from it and
        /// repaints the tree. Category nodes carry no buffer and are skipped.
        /// </summary>
        public void ApplyItemChanges()
        {
            try
            {

                ManageFacade.SuggestedTagBuffer item = SelectedNode.Tag as ManageFacade.SuggestedTagBuffer;
                if (item == null) return;

                item.UpdateFromSnapShot(View);
             
                ManageFacade.TagSuggestedNiceItemBuilder.Instance.BuildItem(item,SelectedNode);
                SelectedNode.Invalidate();
                niceTree1.Refresh();



            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }
        /// <summary>
        /// Each checked buffer is accepted through the facade, and the resulting tag is attached to
        /// every linked item still selected in that buffer. An exception stops the remaining
        /// buffers and is only reported. Nothing checked means nothing happens.
        /// </summary>
        public void ApplyAllChanges()
        {

            try
            {
             
                List<ManageFacade.SuggestedTagBuffer> buffers = niceTree1.GetCheckedItems<ManageFacade.SuggestedTagBuffer>();
                  if (buffers == null || buffers.Count == 0) return;

                ITag newTag;
                foreach (ManageFacade.SuggestedTagBuffer buffer in buffers)
                {
                    newTag = tagSuggestions.AcceptSuggestedTag(buffer);
                    foreach (var content in buffer.SuggestedLinksSelected)
                    {
                        QuariVia.Assistants.Tagging.Instance.Tag(content.ObjectID, content.ID, newTag);
                    }
                }


            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
         }
        /// <summary>
        /// Layout is resumed even when loading fails, because the catch swallows the error. A tag
        /// that is not a buffer casts to null, and that null is passed to LoadTag.
        /// </summary>
        public void TreeItemSelected(ITag tag)
        {
            SuspendLayout();

            try
            {
                var newTag = tag as ManageFacade.SuggestedTagBuffer;

                View.Enabled = true;
                View.LoadTag(newTag);
            }
            catch (Exception Ex)
            {
                Errors.OnError(this, Ex);
            }

            ResumeLayout(true);
        }

        private TagSuggestedPropertiesControl View { get { return tagSuggestedPropertiesControl1; } }

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox2;
        private Label label1;
        private Label labelGuide;
        private TagSuggestedPropertiesControl tagSuggestedPropertiesControl1;
        private BackgroundPanel treeBorder;
        private Label labelNoSuggested;
        private NiceTree4 niceTree1;
        private ExTextButton exButtonSimple;
        private ExTextButton exTextButtonAccept;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Wires tree selection and the accept click to their handlers. The properties panel starts
        /// disabled and labelNoSuggested hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardSuggestedPage));
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelGuide = new System.Windows.Forms.Label();
            this.tagSuggestedPropertiesControl1 = new AlriTia.Windows.Parts.TagSuggestedPropertiesControl();
            this.treeBorder = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelNoSuggested = new System.Windows.Forms.Label();
            this.niceTree1 = new AlriTia.Controls.Complex.NiceTree4();
            this.exButtonSimple = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exTextButtonAccept = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.treeBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(15, 49);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(37, 35);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(383, 39);
            this.label1.TabIndex = 9;
            this.label1.Text = "Workspaces Suggestions";
            this.label1.UseMnemonic = false;
            // 
            // labelGuide
            // 
            this.labelGuide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGuide.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelGuide.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelGuide.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelGuide.Location = new System.Drawing.Point(61, 49);
            this.labelGuide.Name = "labelGuide";
            this.labelGuide.Size = new System.Drawing.Size(330, 69);
            this.labelGuide.TabIndex = 8;
            this.labelGuide.Text = "LiveDox\r\nWelcome\r\nScreen";
            this.labelGuide.UseMnemonic = false;
            this.labelGuide.Visible = false;
            // 
            // tagSuggestedPropertiesControl1
            // 
            this.tagSuggestedPropertiesControl1.Enabled = false;
            this.tagSuggestedPropertiesControl1.Location = new System.Drawing.Point(205, 92);
            this.tagSuggestedPropertiesControl1.Name = "tagSuggestedPropertiesControl1";
            this.tagSuggestedPropertiesControl1.Size = new System.Drawing.Size(200, 322);
            this.tagSuggestedPropertiesControl1.TabIndex = 11;
            // 
            // treeBorder
            // 
            this.treeBorder.BackColor = System.Drawing.Color.Transparent;
            this.treeBorder.Controls.Add(this.labelNoSuggested);
            this.treeBorder.Controls.Add(this.niceTree1);
            this.treeBorder.Location = new System.Drawing.Point(7, 101);
            this.treeBorder.Name = "treeBorder";
            this.treeBorder.Padding = new System.Windows.Forms.Padding(1);
            this.treeBorder.Size = new System.Drawing.Size(199, 300);
            this.treeBorder.TabIndex = 12;
            this.treeBorder.Text = "backgroundPanel3";
            // 
            // labelNoSuggested
            // 
            this.labelNoSuggested.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNoSuggested.BackColor = System.Drawing.Color.White;
            this.labelNoSuggested.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelNoSuggested.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelNoSuggested.Location = new System.Drawing.Point(15, 90);
            this.labelNoSuggested.Name = "labelNoSuggested";
            this.labelNoSuggested.Size = new System.Drawing.Size(171, 48);
            this.labelNoSuggested.TabIndex = 4;
            this.labelNoSuggested.Text = "There are no suggested items.";
            this.labelNoSuggested.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNoSuggested.UseMnemonic = false;
            this.labelNoSuggested.Visible = false;
            // 
            // niceTree1
            // 
            this.niceTree1.AutoScroll = true;
            this.niceTree1.AutoScrollMinSize = new System.Drawing.Size(192, 0);
            this.niceTree1.BorderColor = System.Drawing.Color.FromArgb(87, 124, 174);
            this.niceTree1.CheckChildrenOnClick = false;
            this.niceTree1.ChildIndent = 14;
            this.niceTree1.CollapsedIcon = ((System.Drawing.Bitmap)(resources.GetObject("niceTree1.CollapsedIcon")));
            this.niceTree1.CustomDrawBackground = false;
            this.niceTree1.CustomDrawSpaceBetweenItems = false;
            this.niceTree1.CustomHotTracking = false;
            this.niceTree1.DeselectOnItemClick = false;
            this.niceTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.niceTree1.ExpandedIcon = ((System.Drawing.Bitmap)(resources.GetObject("niceTree1.ExpandedIcon")));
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
            this.niceTree1.Size = new System.Drawing.Size(197, 298);
            this.niceTree1.SpaceBetweenItems = 0;
            this.niceTree1.TabIndex = 0;
            this.niceTree1.TreeEnabled = true;
            this.niceTree1.TreeLocked = false;
            this.niceTree1.UseMonitor = false;
            this.niceTree1.ItemSelectionChanged += new System.EventHandler<AlriTia.Controls.Complex.NiceTree4.NiceTreeItemsEventArgs>(this.niceTree1_ItemSelected);
            // 
            // exButtonSimple
            // 
            this.exButtonSimple.BackColor = System.Drawing.Color.Transparent;
            this.exButtonSimple.Caption = " Simple View ";
            this.exButtonSimple.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exButtonSimple.Location = new System.Drawing.Point(189, 420);
            this.exButtonSimple.Name = "exButtonSimple";
            this.exButtonSimple.ShowFocus = false;
            this.exButtonSimple.Size = new System.Drawing.Size(80, 24);
            this.exButtonSimple.TabIndex = 16;
            this.exButtonSimple.TextColorDown = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exButtonSimple.TextColorNormal = System.Drawing.Color.FromArgb(21, 66, 139);
            this.exButtonSimple.TextColorOver = System.Drawing.Color.FromArgb(56, 56, 56);
            // 
            // exTextButtonAccept
            // 
            this.exTextButtonAccept.BackColor = System.Drawing.Color.Transparent;
            this.exTextButtonAccept.Caption = "Accept Suggestions";
            this.exTextButtonAccept.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exTextButtonAccept.Location = new System.Drawing.Point(275, 420);
            this.exTextButtonAccept.Name = "exTextButtonAccept";
            this.exTextButtonAccept.ShowFocus = false;
            this.exTextButtonAccept.Size = new System.Drawing.Size(116, 24);
            this.exTextButtonAccept.TabIndex = 15;
            this.exTextButtonAccept.TextColorDown = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exTextButtonAccept.TextColorNormal = System.Drawing.Color.FromArgb(21, 66, 139);
            this.exTextButtonAccept.TextColorOver = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exTextButtonAccept.Click += new System.EventHandler(this.exTextButtonAccept_Click);
            // 
            // WizardSuggestedPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exButtonSimple);
            this.Controls.Add(this.exTextButtonAccept);
            this.Controls.Add(this.treeBorder);
            this.Controls.Add(this.tagSuggestedPropertiesControl1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelGuide);
            this.Name = "WizardSuggestedPage";
            this.Load += new System.EventHandler(this.WizardSuggestedPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.treeBorder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
