/*
 * A WinForms control that stacks a search panel, a hidden folder strip, a main document list, a
 * splitter and a related-items panel from top to bottom. A search runs when Enter is pressed in
 * the text box; it, and a change of the box combo, reload the main list for the last tag passed
 * in. Selecting an item in the main list loads that document into the related panel. When the
 * panel reports an update, the new element is written back into the selected item's Tag. The
 * checked-item dictionaries and the file-icon cache are shared by reference with both child lists.
 * This control disposes the cached icons only when it created the cache itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Folder_Strip;
using AlriTia.Controls.Search;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Extra.More;
using static AlriTia.Extra.More.Forms;
using static AlriTia.Extra.More.Generics;
using AlriTia.Properties;
using AlriTia.SimpleControls;
using UIInfrastructure.Strategies;
using Diagnostic;

namespace AlriTia.Controls.Complex.Documents
{
	/// <summary>
	/// Exists to allow a filter.
	/// </summary>
	[UsingUIFacade(true)]
	[UIFacadeAssigned(true)]
	[ToolboxItem(false)]
	public class DocumentsListExWithStrip : UserControl, IUseUIFacade
	{
		#region Variables

		private DocumentsListControl documentsListControl1;
		private BackgroundPanel panelFilter;
		private ComboBox comboBoxBoxes;
		private TextBox textBox1;
		private Label label4;
		private Label labelNoItems;
		private Splitter splitter1;
		private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton1;
		private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton2;
		private AlriTia.SimpleControls.Buttons.ExDelete exClearFilter1;
		private DocumentItemInfo documentItemInfo1;
		private FolderStrip folderStrip1;
		private BackgroundPanel backgroundFolderStrip;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Icon cache handed to both child lists; its icons are disposed here only while
		/// isCustomFileIconsCache is false.
		/// </summary>
		private Dictionary<string, Icon> fileIconsCache = new Dictionary<string, Icon>();
		/// <summary>
		/// True once a caller supplied a non-null cache; from then on this control neither clears
		/// nor disposes the icons.
		/// </summary>
		private bool isCustomFileIconsCache = false;
		
		/// <summary>
		/// Text of the last applied search. It starts null, so the first Enter is never skipped as
		/// a repeat, and it is reused by the LoadDocumentsOf overloads.
		/// </summary>
		private string lastFilter = null;
		/// <summary>
		/// Last item whose selection was handled; repeated events for it are ignored, and
		/// ElementUpdated writes back into its Tag.
		/// </summary>
		private ListViewItem lastSelectedItem = null;
		/// <summary>
		/// Tag whose documents are shown; search and box changes reload against it, and a contact
		/// load resets it to null.
		/// </summary>
		private ITag lastElementSelected = null;

		/// <summary>
		/// A 1x1 placeholder, so the first CreateSplitterBackground call can dispose it without a
		/// null check.
		/// </summary>
		private Image background = new Bitmap(1, 1);
		private ThinDocumentClass element = null;
		private bool _loadedPanel = false;
		/// <summary>
		/// While true, combo selection changes are ignored and BoxFilterChanged is not raised.
		/// </summary>
		private bool loadingBoxes = false;
		
		/// <summary>
		/// Determines if the user changed the box to load documents.
		/// Its used to ignore program loadings of the box.
		/// </summary>
		private bool userChangedBox = false;
		#endregion

		#region Constuctors

		public DocumentsListExWithStrip()
		{
			// Must run first, because every following line uses child controls created here.
			InitializeComponent();

			backgroundFolderStrip.Background = FactoryBackgrounds.Border(Color.FromArgb(112, 146, 190), BackgroundBorder.BorderStyles.Solid);

			searchHandler = new SearchHandler(textBox1);
			searchHandler.SearchExecuteEvent += new EventHandler<SearchHandler.SearchEventArgs>(searchHandler_SearchExecuteEvent);

			panelFilter.Background = FactoryBackgrounds.StrechedImage(Resources.HeaderBackgroundTitle);

			// Builds the splitter bitmap at the starting size; OnSizeChanged rebuilds it on every
			// non-empty resize.
			if (!this.DesignMode) CreateSplitterBackground();

			// Both dictionaries are handed to the child lists by reference, so checks made there
			// show through these properties; the private setters keep the references fixed.
			CheckedItems = new Dictionary<string, ThinDocumentClass>();
			CheckedItemsRelated = new Dictionary<string, ThinDocumentClass>();

			documentsListControl1.SetCheckedItemsCache(CheckedItems);
			documentsListControl1.SetCustomFileIconsCache(fileIconsCache);
			documentItemInfo1.SetCheckedItemsCache(CheckedItemsRelated);
			documentItemInfo1.SetCustomFileIconsCache(fileIconsCache);

			// The view-mode buttons and the folder strip start hidden; FolderStripVisible cannot
			// show the strip again.
			exImageButton1.Visible = false;
			exImageButton2.Visible = false;
			backgroundFolderStrip.Visible = false;
		}

		private UIFacade uiFacade;
		public UIFacade UIFacade
		{
			get { return uiFacade; }
			private set { uiFacade = value; }
		}
		/// <summary>
		/// Also forwards the facade to the folder strip, so both share one facade.
		/// </summary>
		public void SetUIFacade(UIFacade facade)
		{
			this.UIFacade = facade;
			folderStrip1.SetUIFacade(facade);
		}

		private Dictionary<string, ThinDocumentClass> checkedItems;
		[Browsable(false)]
		public Dictionary<string, ThinDocumentClass> CheckedItems
		{
			get { return checkedItems; }
			private set { checkedItems = value; }
		}

		private Dictionary<string, ThinDocumentClass> checkedItemsRelated;
		[Browsable(false)]
		public Dictionary<string, ThinDocumentClass> CheckedItemsRelated
		{
			get { return checkedItemsRelated; }
			private set { checkedItemsRelated = value; }
		}

		[Browsable(false)]
		public ListView.SelectedListViewItemCollection SelectedItemsRelated
		{
			get { return documentItemInfo1.SelectedItems; }
		}
		[Browsable(false)]
		public ListView.SelectedListViewItemCollection SelectedItemsMain
		{
			get { return documentsListControl1.SelectedItems; }
		}

		public MenuActions GenerateDefaultMenu(ThinDocumentClass doc, ListViewItem item)
		{
			return documentsListControl1.GenerateDefaultMenu(doc, item);
		}
		/// <summary>
		/// Allows to create the menu to shows when the right click occurs. If nothing is passed, default will be used.
		/// <c>GenerateMenu(ImperaCore.Data.ThinDocumentClass doc, ListViewItem item)<c>
		/// </summary>
		public Func<ThinDocumentClass, ListViewItem, MenuActions> GenerateMenu
		{
			get
			{
				return documentsListControl1.GenerateMenu;
			}
			set
			{
				documentsListControl1.GenerateMenu = value;
			}
		}
		/// <summary>
		/// The setter ignores the value, so assigning View has no effect; the view buttons change
		/// the inner list directly.
		/// </summary>
		public View View
		{
			get { return documentsListControl1.View; }
			set { }
		}

		/// <summary>
		/// Handlers are attached straight to the inner list's event, so removing one must go
		/// through this same accessor.
		/// </summary>
		public event MouseEventHandler ItemDoubleClick
		{
			add { documentsListControl1.ItemDoubleClick += value; }
			remove { documentsListControl1.ItemDoubleClick -= value; }
		}

		#endregion Constructors

		#region Misc

		/// <summary>
		/// If the current cache is this control's own and differs from the new one, its icons are
		/// disposed and it is cleared. Passing null installs a fresh owned dictionary. Passing the
		/// cache already in use disposes nothing.
		/// </summary>
		public void SetCustomFileIconsCache(Dictionary<string, Icon> customCache)
		{
			if (!isCustomFileIconsCache && this.fileIconsCache != null && !object.ReferenceEquals(this.fileIconsCache, customCache))
			{
				foreach (Icon icon in fileIconsCache.Values) if (icon != null) icon.Dispose();
				this.fileIconsCache.Clear();
			}
			this.fileIconsCache = customCache ?? new Dictionary<string, Icon>();
			this.isCustomFileIconsCache = customCache != null ? true : false;

			this.documentsListControl1.SetCustomFileIconsCache(this.fileIconsCache);
			// At this point customCache ?? fileIconsCache equals fileIconsCache, so both lists
			// receive the same dictionary.
			this.documentItemInfo1.SetCustomFileIconsCache(customCache ?? this.fileIconsCache);
		}

		/// <summary>
		/// Cached icons are disposed only when the cache is owned; a cache supplied by a caller is
		/// left for the caller to release.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				if (!isCustomFileIconsCache)
				{
					if (this.fileIconsCache != null)
					{
						foreach (Icon icon in fileIconsCache.Values) if (icon != null) icon.Dispose();
					}
					this.fileIconsCache.Clear();
				}
			}
			base.Dispose(disposing);
		}


		#endregion Misc

		#region Original Methods

		private void InitializeComponent()
		{
			this.labelNoItems = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.documentsListControl1 = new AlriTia.Controls.Complex.Documents.DocumentsListControl();
			this.panelFilter = new AlriTia.SimpleControls.BackgroundPanel();
			this.exClearFilter1 = new AlriTia.SimpleControls.Buttons.ExDelete();
			this.exImageButton2 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
			this.exImageButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
			this.comboBoxBoxes = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.documentItemInfo1 = new AlriTia.Controls.Complex.Documents.DocumentItemInfo();
			this.folderStrip1 = new AlriTia.Controls.Folder_Strip.FolderStrip();
			this.backgroundFolderStrip = new AlriTia.SimpleControls.BackgroundPanel();
			((System.ComponentModel.ISupportInitialize)(this.exImageButton1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exImageButton2)).BeginInit();
			this.panelFilter.SuspendLayout();
			this.backgroundFolderStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelNoItems
			// 
			this.labelNoItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelNoItems.BackColor = System.Drawing.Color.White;
			this.labelNoItems.Location = new System.Drawing.Point(101, 119);
			this.labelNoItems.Name = "labelNoItems";
			this.labelNoItems.Size = new System.Drawing.Size(251, 23);
			this.labelNoItems.TabIndex = 8;
			this.labelNoItems.Text = "No items to display";
			this.labelNoItems.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelNoItems.Visible = false;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.White;
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 246);
			this.splitter1.MinExtra = 107;
			this.splitter1.MinSize = 107;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(470, 4);
			this.splitter1.TabIndex = 9;
			this.splitter1.TabStop = false;
			this.splitter1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter1_Paint);
			// 
			// documentsListControl1
			// 
			this.documentsListControl1.BackColor = System.Drawing.Color.White;
			this.documentsListControl1.CheckBoxes = true;
			this.documentsListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentsListControl1.GenerateMenu = null;
			this.documentsListControl1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.documentsListControl1.Location = new System.Drawing.Point(0, 66);
			this.documentsListControl1.Name = "documentsListControl1";
			this.documentsListControl1.Size = new System.Drawing.Size(470, 180);
			this.documentsListControl1.TabIndex = 5;
			this.documentsListControl1.View = System.Windows.Forms.View.Details;
			this.documentsListControl1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.documentsListControl1_ItemSelectionChanged);
			// 
			// panelFilter
			// 
			this.panelFilter.BackColor = System.Drawing.Color.Transparent;
			this.panelFilter.Controls.Add(this.exClearFilter1);
			this.panelFilter.Controls.Add(this.exImageButton2);
			this.panelFilter.Controls.Add(this.exImageButton1);
			this.panelFilter.Controls.Add(this.comboBoxBoxes);
			this.panelFilter.Controls.Add(this.textBox1);
			this.panelFilter.Controls.Add(this.label4);
			this.panelFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFilter.Location = new System.Drawing.Point(0, 0);
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Size = new System.Drawing.Size(470, 31);
			this.panelFilter.TabIndex = 6;
			this.panelFilter.Click += new System.EventHandler(this.panelFilter_Click);
			// 
			// exClearFilter1
			// 
			this.exClearFilter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exClearFilter1.BackColor = System.Drawing.Color.Transparent;
			this.exClearFilter1.Location = new System.Drawing.Point(250, 11);
			this.exClearFilter1.MaximumSize = new System.Drawing.Size(17, 16);
			this.exClearFilter1.MinimumSize = new System.Drawing.Size(17, 16);
			this.exClearFilter1.Name = "exClearFilter1";
			this.exClearFilter1.ShowFocus = false;
			this.exClearFilter1.Size = new System.Drawing.Size(17, 16);
			this.exClearFilter1.TabIndex = 6;
			this.exClearFilter1.TabStop = false;
			this.exClearFilter1.Click += new System.EventHandler(this.exDelete1_Click);
			// 
			// exImageButton2
			// 
			this.exImageButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exImageButton2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.exImageButton2.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.exImageButton2.CornersRadious = 4;
			this.exImageButton2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exImageButton2.DialogResult = System.Windows.Forms.DialogResult.None;
			this.exImageButton2.ImageResName = "ListViewModeLargeIcons.png";
			this.exImageButton2.Location = new System.Drawing.Point(435, 7);
			this.exImageButton2.Name = "exImageButton2";
			this.exImageButton2.OutlineDownPenColor = System.Drawing.Color.Red;
			this.exImageButton2.OutlineNormalPenColor = System.Drawing.SystemColors.ActiveCaption;
			this.exImageButton2.OutlineOverPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.exImageButton2.ShowFocus = false;
			this.exImageButton2.Size = new System.Drawing.Size(29, 21);
			this.exImageButton2.TabIndex = 5;
			this.exImageButton2.Click += new System.EventHandler(this.exImageButton2_Click);
			// 
			// exImageButton1
			// 
			this.exImageButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exImageButton1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.exImageButton1.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.exImageButton1.CornersRadious = 4;
			this.exImageButton1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exImageButton1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.exImageButton1.ImageResName = "ListViewModeDetails.png";
			this.exImageButton1.Location = new System.Drawing.Point(400, 7);
			this.exImageButton1.Name = "exImageButton1";
			this.exImageButton1.OutlineDownPenColor = System.Drawing.Color.Red;
			this.exImageButton1.OutlineNormalPenColor = System.Drawing.SystemColors.ActiveCaption;
			this.exImageButton1.OutlineOverPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.exImageButton1.ShowFocus = false;
			this.exImageButton1.Size = new System.Drawing.Size(29, 21);
			this.exImageButton1.TabIndex = 4;
			this.exImageButton1.Click += new System.EventHandler(this.exImageButton1_Click);
			// 
			// comboBoxBoxes
			// 
			this.comboBoxBoxes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxBoxes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBoxes.FormattingEnabled = true;
			this.comboBoxBoxes.Location = new System.Drawing.Point(273, 7);
			this.comboBoxBoxes.Name = "comboBoxBoxes";
			this.comboBoxBoxes.Size = new System.Drawing.Size(121, 21);
			this.comboBoxBoxes.TabIndex = 3;
			this.comboBoxBoxes.SelectedIndexChanged += new System.EventHandler(this.comboBoxBoxes_SelectedIndexChanged);
			this.comboBoxBoxes.Visible = false;
			// 
			// textBox1
			// 
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox1.Location = new System.Drawing.Point(53, 7);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(191, 20);
			this.textBox1.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "Search";
			// 
			// documentItemInfo1
			// 
			this.documentItemInfo1.CheckBoxes = true;
			this.documentItemInfo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.documentItemInfo1.Location = new System.Drawing.Point(0, 250);
			this.documentItemInfo1.Name = "documentItemInfo1";
			this.documentItemInfo1.Size = new System.Drawing.Size(470, 107);
			this.documentItemInfo1.TabIndex = 11;
			this.documentItemInfo1.ElementUpdated += new System.EventHandler(this.documentItemInfo1_ElementUpdated);
			// 
			// folderStrip1
			// 
			this.folderStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(219)))), ((int)(((byte)(245)))));
			this.folderStrip1.Dock = System.Windows.Forms.DockStyle.Top;
			this.folderStrip1.Location = new System.Drawing.Point(0, 1);
			this.folderStrip1.Name = "folderStrip1";
			this.folderStrip1.Size = new System.Drawing.Size(470, 34);
			this.folderStrip1.TabIndex = 12;
			// 
			// backgroundFolderStrip
			// 
			this.backgroundFolderStrip.BackColor = System.Drawing.Color.Transparent;
			this.backgroundFolderStrip.Controls.Add(this.folderStrip1);
			this.backgroundFolderStrip.Dock = System.Windows.Forms.DockStyle.Top;
			this.backgroundFolderStrip.Location = new System.Drawing.Point(0, 31);
			this.backgroundFolderStrip.Name = "backgroundFolderStrip";
			this.backgroundFolderStrip.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.backgroundFolderStrip.Size = new System.Drawing.Size(470, 35);
			this.backgroundFolderStrip.TabIndex = 13;
			this.backgroundFolderStrip.Text = "backgroundPanel1";
			// 
			// DocumentsListExWithStrip
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelNoItems);
			this.Controls.Add(this.documentsListControl1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.documentItemInfo1);
			this.Controls.Add(this.backgroundFolderStrip);
			this.Controls.Add(this.panelFilter);
			this.Name = "DocumentsListExWithStrip";
			this.Size = new System.Drawing.Size(470, 357);
			this.panelFilter.ResumeLayout(false);
			this.panelFilter.PerformLayout();
			this.backgroundFolderStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.exImageButton1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exImageButton2)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Helper class for the combo box.
		/// </summary>
		internal class ComboBoxItemBox
		{
			/// <summary>
			/// Caption is shown in the combo; ID is returned by SelectedBoxID.
			/// </summary>
			public string Caption { get; set; }
			public long ID { get; set; }
		}

		/// <summary>
		/// Element to fill the combo box.
		/// </summary>
		internal class ComboBoxesItem : ListItem<ComboBoxItemBox>
		{
			/// <summary>
			/// The combo calls ToString for display, so each entry shows its Caption.
			/// </summary>
			public override string ToString()
			{
				return Obj.Caption;
			}
		}

		/// <summary>
		/// Gets a value indicating whether allow ticking elements in the list
		/// </summary>
		public bool CheckBoxes
		{
			get
			{
				return documentsListControl1.CheckBoxes;
			}

			// Applies to both lists, while the getter reads only the main list.
			set
			{
				documentsListControl1.CheckBoxes = value;
				documentItemInfo1.CheckBoxes = value;
			}
		}

		/// <summary>
		/// Fires when an item is selected in the main document list.
		/// </summary>
		public event ListViewItemSelectionChangedEventHandler ItemMainSelectionChanged
		{
			add { documentsListControl1.ItemSelectionChanged += value; }
			remove { documentsListControl1.ItemSelectionChanged -= value; }
		}

		/// <summary>
		/// Fires when an item is selected in the related document list.
		/// </summary>
		public event ListViewItemSelectionChangedEventHandler ItemRelatedSelectionChanged
		{
			add { documentItemInfo1.ItemSelectionChanged += value; }
			remove { documentItemInfo1.ItemSelectionChanged -= value; }
		}

		/// <summary>
		/// Fires when the checked state is chenged for an item
		/// </summary>
		public event EventHandler CheckedChanged
		{
			// One handler is subscribed to both lists, so it fires for a check change in either
			// list.
			add
			{
				documentsListControl1.CheckedChanged += value;
				documentItemInfo1.CheckedChanged += value;
			}
			remove
			{
				documentsListControl1.CheckedChanged -= value;
				documentItemInfo1.CheckedChanged -= value;
			}
		}

		public event EventHandler<EventArgs<Dictionary<ListViewItem, MenuActions>>> BeforeMenuOpen
		{
			add { documentsListControl1.BeforeMenuOpen += value; }
			remove { documentsListControl1.BeforeMenuOpen -= value; }
		}

		/// <summary>
		/// How many items is in the list.
		/// </summary>
		[Browsable(false)]
		public int ItemCount
		{
			get
			{
				return documentsListControl1.ItemCount;
			}
		}

		/// <summary>
		/// Determines if the filter panel will be visible.
		/// </summary>
		public bool ShowFilterPanel
		{
			get
			{
				return panelFilter.Visible;
			}
			set
			{
				panelFilter.Visible = value;
			}
		}

		/// <summary>
		/// Event that triggers when the click button (search) is pressed.
		/// </summary>
		public event EventHandler<SearchHandler.SearchEventArgs> SearchExecuteEvent
		{
			add { searchHandler.SearchExecuteEvent += value; }
			remove { searchHandler.SearchExecuteEvent -= value; }
		}


		private SearchHandler searchHandler;
		/// <summary>
		/// Skips events already handled, events not caused by Enter, and repeated text. For
		/// example, pressing Enter twice on "abc" reloads only once. lastFilter is set before
		/// loading, and the text is selected afterwards so that the next typing replaces it.
		/// </summary>
		private void searchHandler_SearchExecuteEvent(object sender, SearchHandler.SearchEventArgs e)
		{
			if (e.Handled) return;

			if (!e.UserPressedEnter) return;

			if (e.Text.Equals(lastFilter)) return;
			lastFilter = e.Text;

			Cursor.Current = Cursors.WaitCursor;
			documentsListControl1.LoadDocumentsOf(lastElementSelected, e.Text);
			Cursor.Current = Cursors.Default;

			textBox1.SelectAll();
			TryShowNoItemsLabel();
		}

		/// <summary>
		/// Shows the label exactly when the main list has zero items.
		/// </summary>
		public void TryShowNoItemsLabel()
		{
			labelNoItems.Visible = documentsListControl1.ItemCount == 0;
		}


		[Browsable(false)]
		public TextBox FilterTextBox
		{
			get
			{
				return textBox1;
			}
		}

		/// <summary>
		/// Id of the box selected to be filtered on this controler.
		/// 0 if it is nos used.
		/// </summary>
		public long SelectedBoxID
		{
			// Returns 0 when no box entry is selected.
			get
			{
				var item = comboBoxBoxes.GetSelectedValue<ComboBoxItemBox>();
				if (item == null) return 0;

				return item.ID;
			}
		}

		/// <summary>
		/// Determines if the filter box is visible, containing a list with the possible boxes to show.
		/// </summary>
		public bool FilterBoxVisible
		{
			get
			{
				return comboBoxBoxes.Visible;
			}
			set
			{
				comboBoxBoxes.Visible = value;
			}
		}

		/// <summary>
		/// The getter always reports false, and the setter hides the strip whatever value is
		/// passed.
		/// </summary>
		public bool FolderStripVisible
		{
			get
			{
				return false;
			}
			set
			{
				backgroundFolderStrip.Visible = false;
			}
		}

		/// <summary>
		/// lastSelectedItem is cleared so that selecting the first item is not ignored as a repeat.
		/// If no item can be selected, LoadElement(null) empties the related panel.
		/// lastElementSelected becomes null, so later searches reload with a null tag.
		/// </summary>
		public void LoadDocumentsOf(ContactClass contact)
		{
			lastSelectedItem = null;
			lastElementSelected = null;

			documentsListControl1.LoadDocumentsOf(contact, this.lastFilter, this.SelectedBoxID);

			this.labelNoItems.Visible =
				this.documentsListControl1.ItemCount == 0;

			if (!documentsListControl1.TrySelectFirstItem())
			{
				LoadElement(null);
			}
		}

		/// <summary>
		/// Like the contact overload but without the box ID; it remembers the tag for later
		/// searches and box changes.
		/// </summary>
		public void LoadDocumentsOf(ITag tag)
		{
			this.lastSelectedItem = null;
			this.lastElementSelected = tag;

			documentsListControl1.LoadDocumentsOf(tag, this.lastFilter);

			this.labelNoItems.Visible =
				this.documentsListControl1.ItemCount == 0;

			if (!documentsListControl1.TrySelectFirstItem())
			{
				this.LoadElement(null);
			}
		}

		/// <summary>
		/// Shows the given documents as they are; lastFilter is not applied here.
		/// </summary>
		public void LoadItems(List<ThinDocumentClass> documents, ITag tag)
		{
			this.lastSelectedItem = null;
			this.lastElementSelected = tag;
			documentsListControl1.LoadItems(documents);

			this.labelNoItems.Visible =
				documentsListControl1.ItemCount == 0;

			if (!documentsListControl1.TrySelectFirstItem())
			{
				this.LoadElement(null);
			}
		}

		#endregion

		#region List

		/// <summary>
		/// Deselection events are skipped, so only the newly selected item drives loading, and the
		/// same item is loaded only once in a row.
		/// </summary>
		private void documentsListControl1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (!e.IsSelected) return;
			if (object.ReferenceEquals(lastSelectedItem, e.Item)) return;
			lastSelectedItem = e.Item;

			if (e.Item == null)
			{
				element = null;
			}
			else
				LoadElement(e.Item.Tag as ThinDocumentClass);
		}

		#region Loading and reloading

		/// <summary>
		/// Triggers the reload of the selected item data.
		/// </summary>
		private void LoadElement(ThinDocumentClass item)
		{
			this.element = item;
			// Resizing is allowed only for a document with a positive ID; a null element or an ID
			// of 0 or less locks the splitter.
			splitter1.Enabled = this.element != null && this.element.ID > 0;
			documentItemInfo1.LoadElement(item);
		}

		/// <summary>
		/// Stores the updated element in the item's Tag, so reselecting the item later shows the
		/// updated data.
		/// </summary>
		private void documentItemInfo1_ElementUpdated(object sender, EventArgs e)
		{
			lastSelectedItem.Tag = documentItemInfo1.Element;
		}

		#endregion

		#endregion

		#region Vertical Splitter

		/// <summary>
		/// Draws the cached bitmap; exceptions are passed to Errors.OnError instead of escaping the
		/// paint handler.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void splitter1_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;
				g.DrawImage(background, 0, 0, background.Width, background.Height);
			}
			catch (Exception ex)
			{
				Errors.OnError(this, ex);
			}
		}

		[System.Diagnostics.DebuggerStepThrough()]
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// A zero width or height is skipped, because a Bitmap cannot be created with a zero
			// dimension.
			if (Width * Height > 0) CreateSplitterBackground();
		}
		/// <summary>
		/// The bitmap matches the whole control size. splitter_bkg is drawn at every x offset from
		/// 0 to Width-1, and splitter_dots is centred on top. For example, Width 470 with dots 20
		/// pixels wide gives x = 235 - 10 = 225.
		/// </summary>
		private void CreateSplitterBackground()
		{
			background.Dispose();
			background = new Bitmap(Width, Height);
			Graphics g = Graphics.FromImage(background);
			Bitmap image = Resources.splitter_bkg;
			for (int i = Width, x = 0; x < i; x++)
			{
				g.DrawImage(image, x, 0, image.Width, image.Height);
			}
			g.DrawImage((Image)Properties.Resources.splitter_dots, Width / 2 - Properties.Resources.splitter_dots.Width / 2, 0);
			g.Dispose();
		}

		#endregion

		private void panelFilter_Click(object sender, EventArgs e)
		{
			// Only sets the flag on the first click; the flag has no other effect.
			if (this._loadedPanel) return; this._loadedPanel = true;
		}

		#region Boxes

		/// <summary>
		/// Fires when the user changes the box to load documents.
		/// </summary>
		public event EventHandler<HandledEventArgs> BoxFilterChanged;

		/// <summary>
		/// Copying the handler to a local means a subscriber removed between the check and the call
		/// cannot cause a null call.
		/// </summary>
		private void InvokeBoxFilterChanged(HandledEventArgs e)
		{
			if (loadingBoxes) return;

			var handler = BoxFilterChanged;
			if (handler == null) return;

			handler(this, e);
		}

		#endregion

		/// <summary>
		/// userChangedBox is true only while subscribers run. If a subscriber sets Handled, the
		/// default reload is skipped. Otherwise the list reloads using the text box's current text
		/// rather than lastFilter.
		/// </summary>
		private void comboBoxBoxes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (loadingBoxes) return;

			var args = new HandledEventArgs();

			userChangedBox = true;
			InvokeBoxFilterChanged(args);
			userChangedBox = false;

			if (args.Handled) return;

			Cursor.Current = Cursors.WaitCursor;
			documentsListControl1.LoadDocumentsOf(lastElementSelected, this.textBox1.Text);
			TryShowNoItemsLabel();
			Cursor.Current = Cursors.Default;
		}

		internal void _internalRegisterTextBoxes()
		{
		}

		public void ReloadData()
		{
			documentItemInfo1.ReloadData();
		}

		/// <summary>
		/// Switches the main list to Details and saves the choice in the shared configuration;
		/// exImageButton2_Click does the same for LargeIcon.
		/// </summary>
		private void exImageButton1_Click(object sender, EventArgs e)
		{
			if (documentsListControl1.View != View.Details)
				documentsListControl1.View = View.Details;

			QuariVia.Assistants.Configuration.Instance.DocumentViewState = View.Details;
		}

		private void exImageButton2_Click(object sender, EventArgs e)
		{
			if (documentsListControl1.View != View.LargeIcon)
				documentsListControl1.View = View.LargeIcon;

			QuariVia.Assistants.Configuration.Instance.DocumentViewState = View.LargeIcon;
		}

		/// <summary>
		/// Clears the text and then asks the search handler to execute. The handler above still
		/// reloads only if the empty text differs from lastFilter.
		/// </summary>
		private void exDelete1_Click(object sender, EventArgs e)
		{
			textBox1.Clear();
			searchHandler.FireExecuteSearch(true);
		}

		/// <summary>
		/// Gets the item at the given location
		/// </summary>
		/// <param name="location">The Point representing the x- and y- coordinates of the item to retrieve relative to the upper-left corner of the document list.</param>
		/// <returns>A ListViewItem reference that represents the List View item at the specified coordinate.</returns>
		public ListViewItem GetItemAt(Point location)
		{
			return documentsListControl1.GetItemAt(location);
		}

		public void LoadFolderStripDirectory(NavigationTree.FolderNode folder)
		{
		}
	}
}
