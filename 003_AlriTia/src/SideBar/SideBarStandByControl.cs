/*
 * A side-bar panel for when there is no active collaborative item: it shows a logo, a message
 * label, and either connect controls or a top link with a parent arrow. LoadUI, StandBy and
 * StandByNotRegistered each switch which child controls are visible. They also set the message
 * text and mode, all inside one SuspendLayout/ResumeLayout pair. The images are loaded on the
 * first Load event. The connect link and the text button both call Connect, which sends an export
 * request with a null item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Proxies;
using AlriTia.Extra;
using UIInfrastructure.Strategies;
using AlriTia.Data.Menus;
using QuariVia.Outlook;

namespace AlriTia.SideBar {
	[UIFacadeAssigned(true)]
	[ToolboxItem(false)]
	[UsingUIFacade(true)]
	public class SideBarStandByControl : UserControl, IUseUIFacade {

		#region Private members

		const string NotRegisteredText = "This is collaboration the way it should be: automatic and effortless. QuameLia is seamlessly integrated into your apps, making collaboration easier than ever.";
		const string LoginToQuameLiaText = "Log in to QuameLia";

		/// <summary>
		/// Set by the first Load event so that later Load events return early and the images are
		/// fetched at most once.
		/// </summary>
		private bool _loaded = false;

		private Image QuameLiaLogo;
		private Image BottomRightImage;

		private bool isDisconnected = false;

		/// <summary>
		/// When non-null, LoadUI copies this into the label, overwriting any text already there.
		/// </summary>
		private string StandByTextBuffer;

		/// <summary>
		/// Starts as NoItem and is reassigned by LoadDataProvider, StandBy and
		/// StandByNotRegistered.
		/// </summary>
		private ItemMode mode = ItemMode.NoItem;

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBarStandByControl));
			this.standByPanel = new SimpleControls.BackgroundPanel();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.exButtonGotoParent = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
			this.exTextButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
			this.linkLabelTopLink = new System.Windows.Forms.LinkLabel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.exHelp = new AlriTia.SimpleControls.Buttons.ExHelp();
			this.mainMenuButton = new AlriTia.SimpleControls.Buttons.ExSidebarMainMenu();
			this.linkLabelConnect = new System.Windows.Forms.LinkLabel();
			this.labelStandBy = new System.Windows.Forms.Label();
			this.standByPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exButtonGotoParent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exTextButton1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// standByPanel
			// 
			this.standByPanel.BackColor = System.Drawing.Color.Transparent;
			this.standByPanel.Controls.Add(this.pictureBox3);
			this.standByPanel.Controls.Add(this.exButtonGotoParent);
			this.standByPanel.Controls.Add(this.exTextButton1);
			this.standByPanel.Controls.Add(this.linkLabelTopLink);
			this.standByPanel.Controls.Add(this.pictureBox2);
			this.standByPanel.Controls.Add(this.pictureBox1);
			this.standByPanel.Controls.Add(this.exHelp);
			this.standByPanel.Controls.Add(this.mainMenuButton);
			this.standByPanel.Controls.Add(this.linkLabelConnect);
			this.standByPanel.Controls.Add(this.labelStandBy);
			this.standByPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.standByPanel.Location = new System.Drawing.Point(0, 0);
			this.standByPanel.Name = "standByPanel";
			this.standByPanel.Size = new System.Drawing.Size(235, 498);
			this.standByPanel.TabIndex = 5;
			this.standByPanel.Text = "backgroundPanel1";
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackgroundImage = global::AlriTia.Properties.Resources.MakingDocumentsSmarter;
			this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureBox3.Location = new System.Drawing.Point(1, 52);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(220, 16);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox3.TabIndex = 36;
			this.pictureBox3.TabStop = false;
			// 
			// exButtonGotoParent
			// 
			this.exButtonGotoParent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exButtonGotoParent.BackColor = System.Drawing.Color.Transparent;
			this.exButtonGotoParent.BorderSize = 0;
			this.exButtonGotoParent.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.exButtonGotoParent.CornersRadious = 4;
			this.exButtonGotoParent.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exButtonGotoParent.DialogResult = System.Windows.Forms.DialogResult.None;
			this.exButtonGotoParent.Image = ((System.Drawing.Image)(resources.GetObject("exButtonGotoParent.Image")));
			this.exButtonGotoParent.ImageDownResName = "arrow_up_Down.png";
			this.exButtonGotoParent.ImageOverResName = "arrow_up_Hover.png";
			this.exButtonGotoParent.ImageResName = "arrow_up.png";
			this.exButtonGotoParent.Location = new System.Drawing.Point(205, 65);
			this.exButtonGotoParent.Name = "exButtonGotoParent";
			this.exButtonGotoParent.OutlineDownPenColor = System.Drawing.Color.Black;
			this.exButtonGotoParent.OutlineNormalPenColor = System.Drawing.Color.Black;
			this.exButtonGotoParent.OutlineOverPenColor = System.Drawing.Color.Black;
			this.exButtonGotoParent.ShowFocus = false;
			this.exButtonGotoParent.Size = new System.Drawing.Size(17, 16);
			this.exButtonGotoParent.TabIndex = 9;
			this.exButtonGotoParent.Visible = false;
			// 
			// exTextButton1
			// 
			this.exTextButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.exTextButton1.BackColor = System.Drawing.Color.Transparent;
			this.exTextButton1.Caption = "Add to QuameLia! ";
			this.exTextButton1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.exTextButton1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.exTextButton1.Icon = null;
			this.exTextButton1.Location = new System.Drawing.Point(14, 182);
			this.exTextButton1.Name = "exTextButton1";
			this.exTextButton1.ShowFocus = false;
			this.exTextButton1.Size = new System.Drawing.Size(205, 42);
			this.exTextButton1.TabIndex = 37;
			this.exTextButton1.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exTextButton1.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.exTextButton1.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exTextButton1.Click += new System.EventHandler(this.exTextButton1_Click);
			// 
			// linkLabelTopLink
			// 
			this.linkLabelTopLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelTopLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.linkLabelTopLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkLabelTopLink.Location = new System.Drawing.Point(14, 65);
			this.linkLabelTopLink.Name = "linkLabelTopLink";
			this.linkLabelTopLink.Size = new System.Drawing.Size(185, 65);
			this.linkLabelTopLink.TabIndex = 3;
			this.linkLabelTopLink.TabStop = true;
			this.linkLabelTopLink.Text = "topLink";
			this.linkLabelTopLink.Visible = false;
			this.linkLabelTopLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTopLink_LinkClicked);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox2.Location = new System.Drawing.Point(31, 301);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(204, 197);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(155, 46);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// exHelp
			// 
			this.exHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exHelp.BackColor = System.Drawing.Color.Transparent;
			this.exHelp.Location = new System.Drawing.Point(200, 2);
			this.exHelp.MaximumSize = new System.Drawing.Size(16, 16);
			this.exHelp.MinimumSize = new System.Drawing.Size(16, 16);
			this.exHelp.Name = "exHelp";
			this.exHelp.ShowFocus = false;
			this.exHelp.Size = new System.Drawing.Size(16, 16);
			this.exHelp.TabIndex = 35;
			this.exHelp.Visible = false;
			// 
			// mainMenuButton
			// 
			this.mainMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mainMenuButton.BackColor = System.Drawing.Color.Transparent;
			this.mainMenuButton.Location = new System.Drawing.Point(216, 2);
			this.mainMenuButton.Name = "mainMenuButton";
			this.mainMenuButton.ShowFocus = false;
			this.mainMenuButton.Size = new System.Drawing.Size(16, 15);
			this.mainMenuButton.TabIndex = 25;
			this.mainMenuButton.TabStop = false;
			this.mainMenuButton.Click += new System.EventHandler(this.mainMenuButton_Click);
			// 
			// linkLabelConnect
			// 
			this.linkLabelConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelConnect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.linkLabelConnect.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkLabelConnect.Location = new System.Drawing.Point(14, 182);
			this.linkLabelConnect.Name = "linkLabelConnect";
			this.linkLabelConnect.Size = new System.Drawing.Size(205, 61);
			this.linkLabelConnect.TabIndex = 3;
			this.linkLabelConnect.TabStop = true;
			this.linkLabelConnect.Text = "linkLabel1";
			this.linkLabelConnect.Visible = false;
			this.linkLabelConnect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelConnect_LinkClicked);
			// 
			// labelStandBy
			// 
			this.labelStandBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelStandBy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.labelStandBy.ForeColor = System.Drawing.Color.Navy;
			this.labelStandBy.Location = new System.Drawing.Point(14, 65);
			this.labelStandBy.Name = "labelStandBy";
			this.labelStandBy.Size = new System.Drawing.Size(205, 263);
			this.labelStandBy.TabIndex = 1;
			this.labelStandBy.Text = "Sample text";
			// 
			// SideBarStandByControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.standByPanel);
			this.Name = "SideBarStandByControl";
			this.Size = new System.Drawing.Size(235, 498);
			this.Load += new System.EventHandler(this.SideBarStandByControl_Load);
			this.standByPanel.ResumeLayout(false);
			this.standByPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exButtonGotoParent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exTextButton1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

        }

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private AlriTia.SimpleControls.BackgroundPanel standByPanel;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label labelStandBy;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel linkLabelConnect;
		private System.Windows.Forms.LinkLabel linkLabelTopLink;
		private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exButtonGotoParent;
		private AlriTia.SimpleControls.Buttons.ExHelp exHelp;
		private AlriTia.SimpleControls.Buttons.ExSidebarMainMenu mainMenuButton;
		private System.Windows.Forms.PictureBox pictureBox3;
		private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exTextButton1;

		#endregion

		#region IUseUIFacade Members

		private UIFacade uiFacade;

		public UIFacade UIFacade {
			get {
				return uiFacade;
			}
			private set {
				uiFacade = value;
			}
		}

		/// <summary>
		/// The setter is private, so this is the only way to assign the facade; UIFacade stays null
		/// until this is called.
		/// </summary>
		public void SetUIFacade(UIFacade facade) {
			this.UIFacade = facade;
		}

		#endregion

		#region Constructor

		[QuariVia.Extentions.Updated("Robin", "23/8/2012")]
		public SideBarStandByControl() {
			// InitializeComponent runs inside init, so every child control exists once the
			// constructor returns.
			init();
		}


		#endregion

		#region Events

		[QuariVia.Extentions.Updated("Robin", "23/8/2012")]
		private void SideBarStandByControl_Load(object sender, EventArgs e) {
			if (_loaded) return;
			_loaded = true;

			QuameLiaLogo = More.GetImage("logo_horizontal.png");
			pictureBox1.Image = QuameLiaLogo;
			BottomRightImage = More.GetImage("Background_BottomRight.png");
			pictureBox2.Image = BottomRightImage;
		}

		/// <summary>
		/// Subscriptions go straight to exHelp.Click, so handlers see exHelp as the sender.
		/// </summary>
		public event EventHandler HelpClick {
			add {
				exHelp.Click += value;
			}
			remove {
				exHelp.Click -= value;
			}
		}

		#endregion

		public string StandByText {
			get {
				return labelStandBy.Text;
			}
			set {
				labelStandBy.Text = value;
			}
		}

		private IQuameLiaCoreDataProvider _dataProvider;
		private IQuameLiaCoreDataProvider DataProvider {
			get {
				return _dataProvider;
			}
			set {
				_dataProvider = value;
			}
		}

		[QuariVia.Extentions.Updated("Robin", "26/8/2012")]
		public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider) {
			DataProvider = dataProvider;
			// A null provider gives NoItem. Otherwise IsCurrentElementDisconnected picks the mode:
			// true gives NotConnected and false gives NotCollaborated.
			if(null == DataProvider)
				mode = ItemMode.NoItem;
			if(DataProvider != null)
				if(DataProvider.IsCurrentElementDisconnected)
					mode = ItemMode.NotConnected;
				else mode = ItemMode.NotCollaborated;
		}

		[QuariVia.Extentions.Updated("Robin", "23/8/2012")]
		public void LoadUI(bool disconnected) {
			// Batching the visibility changes between SuspendLayout and ResumeLayout lets the
			// layout run once, not after each change.
			SuspendLayout();
				// When disconnected is true, the label, connect link and export button are shown. When
				// false, the parent arrow and top link are shown instead.
				isDisconnected = disconnected;
				exButtonGotoParent.Visible = !isDisconnected;
				labelStandBy.Visible = isDisconnected;
				linkLabelTopLink.Visible = !isDisconnected;
				linkLabelConnect.Visible = isDisconnected;
				
				exTextButton1.Text = "Add to Allavel";
				exTextButton1.Visible = isDisconnected;
				exButtonGotoParent.Visible = !isDisconnected;
				labelStandBy.Visible = isDisconnected;
				linkLabelTopLink.Visible = !isDisconnected;

				// A null buffer leaves the label's current text in place.
				if (StandByTextBuffer != null)
					StandByText = StandByTextBuffer;
			ResumeLayout();
		}
		[QuariVia.Extentions.Updated("Robin", "23/8/2012")]
		public void StandBy() {
			
			SuspendLayout();
			
				// linkLabelConnect is not touched here, so it keeps whatever visibility LoadUI
				// last gave it.
				exButtonGotoParent.Visible = false;
				labelStandBy.Visible = true;
				linkLabelTopLink.Visible = false;
				StandByText = "Item not connected.";
				exTextButton1.Visible = false;
				mode = ItemMode.NoItem;

				ResumeLayout();
		}
		[QuariVia.Extentions.Updated("Robin", "9/9/2012")]
		public void StandByNotRegistered() {
			SuspendLayout();

			exButtonGotoParent.Visible = false;
			labelStandBy.Visible = true;
			linkLabelTopLink.Visible = false;
			StandByText = NotRegisteredText;

			// Unlike StandBy, this mode shows the text button with the login text; clicking it
			// still goes through Connect.
			exTextButton1.Visible = true;
			exTextButton1.Text = LoginToQuameLiaText;

			mode = ItemMode.NotRegistered;

			ResumeLayout();
		}
		/// <summary>
		/// עבור אל התפריט הראשי
		/// </summary>
		private void mainMenuButton_Click(object sender, EventArgs e) {
			// Builds the main menu anchored on the menu button, passing the facade that
			// SetUIFacade stored.
			AlriTia.Data.Menus.MainMenu.GenerateMenu(mainMenuButton, "OutlookControl", UIFacade);
		}

		private void linkLabelTopLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
		}

		[QuariVia.Extentions.Updated("Robin", "14/2/2013")]
		private void linkLabelConnect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			Connect();
		}

		[QuariVia.Extentions.Updated("Robin", "14/2/2013")]
		private void exTextButton1_Click(object sender, EventArgs e) {
			Connect();
		}

		[QuariVia.Extentions.Updated("Kim", "24/10/2012")]
		private void Connect() {
			// Both the connect link and the text button end here; the export request is sent
			// through the gateway singleton with a null argument.
			OutlookRequestsGateway.Instance.FireExportItem(null);
		}

		private void init() {
			InitializeComponent();
			// This must follow InitializeComponent, because standByPanel is only created there.
			standByPanel.Background =
					FactoryBackgrounds.GradientBG(Color.FromArgb(196, 217, 244),
																			Color.FromArgb(205, 221, 245),
																			System.Drawing.Drawing2D.LinearGradientMode.Vertical);
		}

		/// <summary>
		/// The mode values: NoItem and NotConnected/NotCollaborated come from the provider check,
		/// and NotRegistered comes from StandByNotRegistered.
		/// </summary>
		private enum ItemMode : int {
			NotConnected,
			NotCollaborated,
			NoItem,
			NotRegistered
		}
	}
}
