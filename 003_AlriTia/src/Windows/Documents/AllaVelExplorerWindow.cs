/*
 * Hosts a document explorer control and turns its current selection into a toolbar menu. The
 * explorer's main and related lists share one selection handler, which collects the selected
 * items' tags as documents. Folder changes reuse the last file set. Both paths go through
 * UpdateMenu, which rebuilds the toolbar only when the file menu actually changes. A UI facade
 * given to the window is passed on to the explorer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex.Documents;
using static AlriTia.Controls.Complex.Documents.NavigationTree;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Controls.General.QuickActionsStrip;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.Properties;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons.Abstracts;

using QuariVia.Assistants;
using UIInfrastructure.Extra;

using EnumeratorMulti = AlriTia.Extra.More.Generics.EnumeratorMulti;
using Backgrounds = AlriTia.Extra.MoreQuameLia.Theme.Backgrounds;
using ThinDocumentExplorerMenu = AlriTia.Controls.Complex.Documents.DocumentsListControl.ThinDocumentExplorerMenu;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.Windows.Documents {
    [UsingUIFacade(true), UIFacadeAssigned(true)]
    public class AllaVelExplorerWindow : Form, IUseUIFacade {
        /// <summary>
        /// Guards the Load handler so its body runs only once, even if Load is raised again.
        /// </summary>
        private bool _loaded;        
        /// <summary>
        /// A disabled entry showing only the logo icon, placed first whenever the toolbar is
        /// rebuilt.
        /// </summary>
        private readonly MenuActions logoMenuItem = new MenuActions.MenuActionsDefault(
                                                    new Dictionary<string, MenuAction>{
                                                        {
                                                            "logo", new MenuAction(string.Empty, Resources.Logo16x16, null) {
                                                                Enabled = false
                                                            }
                                                        }
                                                    });
        /// <summary>
        /// Tag of the item named by the latest selection event, or of the first main selected item
        /// when the event carries no item.
        /// </summary>
        private ThinDocumentClass lastSelected;
        private FolderNode currentFolder;
        /// <summary>
        /// currentFilesMenu is MenuActions.Empty when nothing is selected. It is compared by
        /// reference to decide whether the toolbar needs rebuilding.
        /// </summary>
        private MenuActions currentFilesMenu, currentFolderMenu;        
        /// <summary>
        /// The dictionary last passed to UpdateMenu. Keeping the same reference is what lets folder
        /// changes skip a rebuild.
        /// </summary>
        private Dictionary<ThinDocumentClass, ListViewItem> currentFiles;


        public UIFacade UIFacade { get; private set; }
        
       
        /// <summary>
        /// Stores the facade and hands it to the explorer, so both use the same facade.
        /// </summary>
        public void SetUIFacade(UIFacade facade) {
            UIFacade = facade;
            quameLiaExplorer1.SetUIFacade(facade);
        }


        public AllaVelExplorerWindow() {
            InitializeComponent();
            Icon = GraphicAssistant.MakeIcon(More.GetImage("AllavelCircle.png"), 64, true);
            panel1.Background = Backgrounds.FooterBackground;
            toolStrip1.Renderer = new QuickActionsRenderer();
            toolStrip1.BackgroundImage = Resources.tag_bkg;
        }
        
        /// <summary>
        /// Only writes a debug trace when General.IsFormOpened reports this window; it neither
        /// closes nor reuses the form.
        /// </summary>
        private void DocumentSelectionDialog_Load(object sender, EventArgs e) {
            if (_loaded)
                return;
            _loaded = true;
            if (General.IsFormOpened(this))
                Debug.WriteLine(GetType().Name + " already opened", "Load");
        }        

        private void exCloseButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.None;
            Close();
        }

        /// <summary>
        /// Example: deselecting the last item gives count 0 and IsSelected false, so the label
        /// resets and the file menu is cleared. Any other case builds a fresh dictionary, which
        /// always differs by reference and so rebuilds the menu.
        /// </summary>
        private void imperaExplorer1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            EnumeratorMulti items = new EnumeratorMulti(quameLiaExplorer1.SelectedItemsMain,
                quameLiaExplorer1.SelectedItemsRelated);
            int count = quameLiaExplorer1.SelectedItemsMain.Count + quameLiaExplorer1.SelectedItemsRelated.Count;            
            if (count == 0 && (e.Item == null || !e.IsSelected)) {
                label3.Text = "No documents selected.";
                label3.LinkArea = new LinkArea(0, 0);
                UpdateMenu(currentFolder, null);
            } else {
                Dictionary<ThinDocumentClass, ListViewItem> selectedFiles = new Dictionary<ThinDocumentClass,
                    ListViewItem>();
                foreach (ListViewItem item in items) {
                    if (item.Tag == null)
                        continue;
                    // Dictionary.Add throws if one document is tagged in both lists. It also
                    // throws if a tag is not a ThinDocumentClass, because the cast yields a null
                    // key.
                    selectedFiles.Add(item.Tag as ThinDocumentClass, item);
                }
                // When both lists report nothing selected but the event carries a tagged item,
                // that item alone forms the selection.
                if (count == 0 && e.Item != null && e.Item.Tag != null) {
                    selectedFiles.Add(e.Item.Tag as ThinDocumentClass, e.Item);
                }
                if (e.Item != null)
                    lastSelected = e.Item.Tag as ThinDocumentClass;
                else
                    if (quameLiaExplorer1.SelectedItemsMain.Count > 0) {
                        lastSelected = quameLiaExplorer1.SelectedItemsMain[0].Tag as ThinDocumentClass;
                    }
                UpdateMenu(currentFolder, selectedFiles);
            }
        }

        private void label3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            quameLiaExplorer1.ShowSelectedItems();
        }                

        /// <summary>
        /// Passes currentFiles back unchanged, so only the folder is recorded and the file menu is
        /// left as it is.
        /// </summary>
        private void imperaExplorer1_FolderSelectionChanged(object sender, FolderNodeEventArgs e) {            
            UpdateMenu(e.FolderSelected, currentFiles);
        }

        /// <summary>
        /// Three cases: null or empty elements set the Empty menu, rebuilding only if it was not
        /// Empty already. A different dictionary gets one ThinDocumentExplorerMenu per entry,
        /// merged into one menu. The same reference causes no rebuild.
        /// </summary>
        private void UpdateMenu(FolderNode folder, Dictionary<ThinDocumentClass, 
            ListViewItem> elements) {
            try {
                bool change = false;
                currentFolder = folder;
                if (elements == null || elements.Count == 0) {
                    if (!ReferenceEquals(currentFilesMenu, MenuActions.Empty)) {
                        currentFilesMenu = MenuActions.Empty;
                        change = true;
                    }
                } else if (!ReferenceEquals(elements, currentFiles)) {
                    var elementMenus = new List<MenuActions>();
                    foreach (var element in elements)
                        elementMenus.Add(new ThinDocumentExplorerMenu(element.Key, element.Value));
                    currentFilesMenu = ContextMenusManager.GenerateMultiItemMenu(elementMenus, true);                    
                    change = true;
                }
                // Stored even when nothing changed, so the next folder change passes back this
                // exact reference.
                currentFiles = elements;
                if (!change)
                    return;

                // Rebuilds the strip from scratch with the logo first and the file menu second.
                toolStrip1.Items.Clear();
                ContextMenusManager.BuildMultiMenu(toolStrip1, MenuActions.ToolStripType.ToolStripTextAndIcons,
                    new List<MenuActions>(new[] { logoMenuItem, currentFilesMenu }),
                    "DocumentsList");
            } catch (Exception e) {
                // Any exception from menu building goes to Errors.OnError rather than escaping the
                // event handler.
                Errors.OnError(this, e);
            }
        }

        private IContainer components = null;
        private BackgroundPanel panel1;
        private LiveDoxExplorer quameLiaExplorer1;
        private ExTextButton exCloseButton;
        private PictureBox pictureBox1;
        private ExTextButton exTextButton1;
        private LinkLabel label3;
        private Label label1;
        private ToolStrip toolStrip1;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill-docked explorer is added before the bottom panel and the top strip, so it takes
        /// only the space they leave. The footer panel starts hidden, so its selection label and
        /// Close button stay out of view unless it is made visible.
        /// </summary>
        private void InitializeComponent() {
            toolStrip1 = new ToolStrip();
            quameLiaExplorer1 = new LiveDoxExplorer();
            panel1 = new BackgroundPanel();
            label1 = new Label();
            exTextButton1 = new ExTextButton();
            label3 = new LinkLabel();
            pictureBox1 = new PictureBox();
            exCloseButton = new ExTextButton();
            panel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // toolStrip1
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(918, 25);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // quameLiaExplorer1
            quameLiaExplorer1.CanShowFolderStrip = true;
            quameLiaExplorer1.Dock = DockStyle.Fill;
            quameLiaExplorer1.DoubleClickOpensItem = true;
            quameLiaExplorer1.GenerateMenu = null;
            quameLiaExplorer1.LoadComputerDirectories = false;
            quameLiaExplorer1.Location = new Point(0, 25);
            quameLiaExplorer1.MultiSelect = false;
            quameLiaExplorer1.Name = "quameLiaExplorer1";
            quameLiaExplorer1.ShowActionItemCategories = true;
            quameLiaExplorer1.Size = new Size(918, 333);
            quameLiaExplorer1.TabIndex = 1;
            quameLiaExplorer1.View = View.Details;
            quameLiaExplorer1.ItemMainSelectionChanged += new ListViewItemSelectionChangedEventHandler(imperaExplorer1_ItemSelectionChanged);
            quameLiaExplorer1.ItemRelatedSelectionChanged += new ListViewItemSelectionChangedEventHandler(imperaExplorer1_ItemSelectionChanged);
            quameLiaExplorer1.FolderSelectionChanged += new EventHandler<FolderNodeEventArgs>(imperaExplorer1_FolderSelectionChanged);
            // panel1
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(label1);
            panel1.Controls.Add(exTextButton1);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(pictureBox1);
            panel1.Controls.Add(exCloseButton);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 358);
            panel1.Name = "panel1";
            panel1.Size = new Size(918, 84);
            panel1.TabIndex = 0;
            panel1.Visible = false;
            // label1
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(173, 8);
            label1.Name = "label1";
            label1.Size = new Size(112, 13);
            label1.TabIndex = 6;
            label1.Text = "Selected Documents :";
            // exTextButton1
            exTextButton1.BackColor = Color.Transparent;
            exTextButton1.Caption = "Save Selected as..";
            exTextButton1.DialogResult = DialogResult.None;
            exTextButton1.Icon = null;
            exTextButton1.Location = new Point(172, 29);
            exTextButton1.Name = "exTextButton1";
            exTextButton1.ShowFocus = false;
            exTextButton1.Size = new Size(113, 24);
            exTextButton1.TabIndex = 1;
            exTextButton1.TextColorDown = Color.FromArgb(56, 56, 56);
            exTextButton1.TextColorNormal = Color.FromArgb(21, 66, 139);
            exTextButton1.TextColorOver = Color.FromArgb(56, 56, 56);
            // label3
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label3.AutoEllipsis = true;
            label3.LinkArea = new LinkArea(0, 0);
            label3.Location = new Point(291, 8);
            label3.Name = "label3";
            label3.Size = new Size(615, 17);
            label3.TabIndex = 7;
            label3.Text = "No documents selected.";
            label3.LinkClicked += new LinkLabelLinkClickedEventHandler(label3_LinkClicked);
            // pictureBox1
            pictureBox1.Image = Resources.ImperaLogo_Big;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(176, 84);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // exCloseButton
            exCloseButton.BackColor = Color.Transparent;
            exCloseButton.Caption = "Close";
            exCloseButton.DialogResult = DialogResult.None;
            exCloseButton.Icon = null;
            exCloseButton.Location = new Point(600, 48);
            exCloseButton.Name = "exCloseButton";
            exCloseButton.ShowFocus = false;
            exCloseButton.Size = new Size(55, 24);
            exCloseButton.TabIndex = 0;
            exCloseButton.TextColorDown = Color.FromArgb(56, 56, 56);
            exCloseButton.TextColorNormal = Color.FromArgb(21, 66, 139);
            exCloseButton.TextColorOver = Color.FromArgb(56, 56, 56);
            exCloseButton.Click += new EventHandler(exCloseButton_Click);
            // AllaVelExplorerWindow
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(918, 442);
            Controls.Add(quameLiaExplorer1);
            Controls.Add(panel1);
            Controls.Add(toolStrip1);
            MinimumSize = new Size(600, 280);
            Name = "AllaVelExplorerWindow";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "AllaVel Documents Explorer";
            Load += new EventHandler(DocumentSelectionDialog_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        
    }
}
