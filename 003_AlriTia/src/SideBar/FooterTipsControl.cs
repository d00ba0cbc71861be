/*
 * A footer panel that greets the current user and shows one random tip at a time, with an optional
 * action link and icon, plus buttons for the next tip, closing, asking for help and sending
 * invitations. The constructor builds a new TipsFacade through LoadProviders, which loads the
 * manage provider. It then calls FirstLoad, which sets the greeting, adds the other tip providers
 * and shows a tip through ReloadTip. Clicking a tip's link runs the action stored with it: an
 * absolute URI is opened, and a named action opens a dialog through UIFacade. For that reason
 * SetUIFacade must be called before those links are used.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Assistants.Tips;
using QuariVia.Assistants.Tips.Providers;
using AlriTia.Auxilliary;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Proxies;
using QuariVia.Outlook;
using UIInfrastructure.Strategies;
using System.Diagnostics;
using Errors = Diagnostic.Errors;

namespace AlriTia.SideBar
{
	[ToolboxItem(false)]
	[UIFacadeAssigned(true)]
	[UsingUIFacade(true)]
	public class FooterTipsControl : UserControl, IUseUIFacade
	{
		#region variables

		private bool _loaded;
		private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
		private System.Windows.Forms.LinkLabel linkTip;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelHello;
		private AlriTia.SimpleControls.Buttons.ExClear exClear1;
		private AlriTia.SimpleControls.Buttons.ExHistoryNext exHistoryNext1;
		private AlriTia.Controls.Simple.Buttons.ExImperaLogoDropDown exImperaLogoDropDown1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.LinkLabel linkNextTip;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel linkLabelAskUs;
		private LinkLabel linkSendInvitation;
		private UIFacade _uiFacade;

		#endregion

		#region UIFacade mandatory implementation

		/// <summary>
		/// You <b>MUST</b> mark your class with the attribute [UIFacadeAssigned]<p>
		/// Explicit implementation of IUsesUIFacade
		/// </summary>
		public UIFacade UIFacade
		{
			get { return _uiFacade; }
			private set { _uiFacade = value; }
		}

		/// <summary>
		/// Method invoked by UIFacadeFactoryManager
		/// </summary>
		public void SetUIFacade(UIFacade facade)
		{
			UIFacade = facade;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Tips in this control
		/// </summary>
		private TipsFacade TipsFacade { get; set; }

		#endregion

		#region constructor - destructor

		public FooterTipsControl()
		{
			InitializeComponent();
			backgroundPanel1.Background = FactoryBackgrounds.GradientBG(Colors.FooterGradientStart, Colors.FooterGradientEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			// The invitation link is shown only when the configured invitation count is above
			// zero.
			linkSendInvitation.Visible = Configuration.Instance.Invitations > 0;
			LoadProviders();
		}

		#endregion

		#region Public interface

		public event EventHandler LogoClicked
		{
			add
			{
				// Subscribers are attached to the logo button's Click, so the sender they receive
				// is that button and not this control.
				exImperaLogoDropDown1.Click += value;
			}
			remove
			{
				exImperaLogoDropDown1.Click -= value;
			}
		}

		#endregion

		#region Event handlers

		private void FooterTipsControl_Load(object sender, EventArgs e)
		{
			if (_loaded) return;

			_loaded = true;
		}

		/// <summary>
		/// Responder for the LoadProviders method
		/// </summary>
		private void LoadProviders(object sender, EventArgs e)
		{
			LoadProviders();
		}

		/// <summary>
		/// Loads the tipsProviders that will be in use
		/// </summary>
		[UsingExternalEvent]
		private void LoadProviders()
		{
			// A call from another thread is re-run synchronously on the control's own thread
			// before any child control is touched.
			if (InvokeRequired)
			{
				var invoker = new MethodInvoker(LoadProviders);
				Invoke(invoker);
				return;
			}
			#region manage tips
			TipsFacade = new TipsFacade();
			TipsFacade.LoadProvider(new TipsProviderManage());

			TipsFacade.RestartTipIteration();
			// HasNext is read while only the manage provider is loaded, before FirstLoad adds the
			// rest.
			exHistoryNext1.Enabled = TipsFacade.HasNext;
			#endregion
			FirstLoad();
		}

		/// <summary>
		/// Ad-hoc loader mechanism from WelcomeScreenDialog
		/// </summary>
		private void FirstLoad()
		{
			// Without a current user the tip link is hidden and the greeting carries no name.
			if (UIConfigurationProxy.Me == null)
			{
				linkTip.Visible = false;
				labelHello.Text = string.Format(@"Hello!");
			}
			else
			{
				linkTip.Visible = true;
				labelHello.Text = string.Format(@"Hello {0}!", UIConfigurationProxy.Me.Caption);
			}

			TipsFacade.LoadProvider(new TipsProviderSuggested());
			TipsFacade.LoadProvider(new TipsProviderTagRecievedTags()); // default query in Tag Navigation
			TipsFacade.LoadProvider(new TipsProviderTagThreading());  // action plan panel
			TipsFacade.LoadProvider(new TipsProviderConvertedFolders());
			TipsFacade.LoadProvider(new TipsProviderFilterByTag()); // task panel

			ReloadTip(TipsFacade.GetRandomTip());
		}

		/// <summary>
		/// Handler for When AfterRegister occurs
		/// </summary>
		private void Instance_AfterRegister(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				var invoker = new EventHandler(Instance_AfterRegister);
				Invoke(invoker, sender, e);
				return;
			}
			FirstLoad();
		}

		/// <summary>
		/// Responder for the Close link
		/// </summary>
		private void exClear1_Click(object sender, EventArgs e)
		{
			var result = ConfirmationProxy.SideBar.CloseTips();

			// Cancel changes nothing. Yes sets GettingStarted to true and any other answer sets it
			// to false, and in both cases the footer is then hidden.
			if (result == DialogResult.Cancel) return;

			Configuration.Instance.GettingStarted = (result == DialogResult.Yes);

			Visible = false;
		}

		/// <summary>
		/// Responder for the Action Tip link
		/// </summary>
		private void linkTip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// LinkData is the tip's Action, attached to the link by ReloadTip.
			var type = e.Link.LinkData.ToString();
			// Non impera references will be always http urls
			if (Uri.IsWellFormedUriString(type, UriKind.Absolute))
			{
				ProcessAssistant.Instance.Start(type);
			}
			else
				switch (type)
				{
					case @"Manage":
						UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(false, null, false, true);
						break;
					case @"Tags Suggestion Wizard":
						UIFacade.Dialogs.ManageTagsWizard();
						break;
					case @"Feedback":
						// Feedback is accepted here but does nothing.
						break;
					default:
						Debug.WriteLine(@"FooterTipsControl invalid argument for Link Tip");
						break;
				}
		}

		/// <summary>
		/// Applies tips to controls
		/// </summary>
		/// <param name="tipGuide"></param>
		private void ReloadTip(IGuideTip tipGuide)
		{

			try
			{
				var tipText = string.Format(@"{0} {1}", tipGuide.Text, tipGuide.ActionText);
				linkTip.Text = tipText;
				linkTip.Links.Clear();
				// The link covers the first occurrence of ActionText in the combined text. For
				// example, Text "Try tags" and ActionText "Manage" give "Try tags Manage", linked
				// from index 9 for 6 characters. If ActionText also appears inside Text, the
				// earlier copy is the one linked.
				if (tipGuide.HasAction && !string.IsNullOrEmpty(tipGuide.ActionText)) linkTip.Links.Add(tipText.IndexOf(tipGuide.ActionText), tipGuide.ActionText.Length, tipGuide.Action);
				toolTip1.SetToolTip(linkTip, tipGuide.ToolTipText);
				// Icon 0 means no icon, so any earlier image is cleared.
				if (tipGuide.TipIcon == 0)
				{
					pictureBox1.Image = null;
				}
				else
					pictureBox1.Image = UIProxyIconsLibrary.Instance.GetIcon(tipGuide.TipIcon);

			}
			catch (Exception ex)
			{
				// Any failure, including a null tip, is reported through Errors.OnError and may
				// leave the controls partly updated.
				Errors.OnError(this, ex);
			}
		}

		/// <summary>
		/// Responder for the Next Tip link
		/// </summary>
		private void exHistoryNext1_Click(object sender, EventArgs e)
		{
			try
			{
				// This handler is shared by the Next link and the next button, and its failures
				// reach only the debug output.
				ReloadTip(TipsFacade.GetRandomTip());
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
			}
		}

		private void linkLabelAskUs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OutlookRequestsGateway.Instance.FireCreateRequestEmail();
		}
		private void linkSendInvitation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The invitation form receives this control's window handle.
			UIFacade.Dialogs.ImperaInvitationForm(Handle, false);
		}

		#endregion

		#region Generated dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.exImperaLogoDropDown1 = new AlriTia.Controls.Simple.Buttons.ExImperaLogoDropDown();
			this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
			this.linkSendInvitation = new System.Windows.Forms.LinkLabel();
			this.linkLabelAskUs = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.linkNextTip = new System.Windows.Forms.LinkLabel();
			this.exHistoryNext1 = new AlriTia.SimpleControls.Buttons.ExHistoryNext();
			this.exClear1 = new AlriTia.SimpleControls.Buttons.ExClear();
			this.linkTip = new System.Windows.Forms.LinkLabel();
			this.labelHello = new System.Windows.Forms.Label();
			this.backgroundPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// exImperaLogoDropDown1
			// 
			this.exImperaLogoDropDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.exImperaLogoDropDown1.BackColor = System.Drawing.Color.Transparent;
			this.exImperaLogoDropDown1.Location = new System.Drawing.Point(208, 43);
			this.exImperaLogoDropDown1.Name = "exImperaLogoDropDown1";
			this.exImperaLogoDropDown1.ShowFocus = false;
			this.exImperaLogoDropDown1.Size = new System.Drawing.Size(24, 25);
			this.exImperaLogoDropDown1.TabIndex = 11;
			this.toolTip1.SetToolTip(this.exImperaLogoDropDown1, "Click here to get started");
			this.exImperaLogoDropDown1.Visible = false;
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel1.Controls.Add(this.linkSendInvitation);
			this.backgroundPanel1.Controls.Add(this.linkLabelAskUs);
			this.backgroundPanel1.Controls.Add(this.pictureBox1);
			this.backgroundPanel1.Controls.Add(this.linkNextTip);
			this.backgroundPanel1.Controls.Add(this.exImperaLogoDropDown1);
			this.backgroundPanel1.Controls.Add(this.exHistoryNext1);
			this.backgroundPanel1.Controls.Add(this.exClear1);
			this.backgroundPanel1.Controls.Add(this.linkTip);
			this.backgroundPanel1.Controls.Add(this.labelHello);
			this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel1.Name = "backgroundPanel1";
			this.backgroundPanel1.Size = new System.Drawing.Size(235, 84);
			this.backgroundPanel1.TabIndex = 0;
			this.backgroundPanel1.Text = "backgroundPanel1";
			// 
			// linkSendInvitation
			// 
			this.linkSendInvitation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.linkSendInvitation.AutoEllipsis = true;
			this.linkSendInvitation.AutoSize = true;
			this.linkSendInvitation.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkSendInvitation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.linkSendInvitation.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkSendInvitation.Location = new System.Drawing.Point(4, 68);
			this.linkSendInvitation.Name = "linkSendInvitation";
			this.linkSendInvitation.Size = new System.Drawing.Size(122, 13);
			this.linkSendInvitation.TabIndex = 15;
			this.linkSendInvitation.TabStop = true;
			this.linkSendInvitation.Text = "Invite friends and peers";
			this.linkSendInvitation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSendInvitation_LinkClicked);
			// 
			// linkLabelAskUs
			// 
			this.linkLabelAskUs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelAskUs.AutoEllipsis = true;
			this.linkLabelAskUs.AutoSize = true;
			this.linkLabelAskUs.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkLabelAskUs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.linkLabelAskUs.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkLabelAskUs.Location = new System.Drawing.Point(189, 68);
			this.linkLabelAskUs.Name = "linkLabelAskUs";
			this.linkLabelAskUs.Size = new System.Drawing.Size(43, 13);
			this.linkLabelAskUs.TabIndex = 14;
			this.linkLabelAskUs.TabStop = true;
			this.linkLabelAskUs.Text = "Ask Us!";
			this.linkLabelAskUs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAskUs_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBox1.Location = new System.Drawing.Point(3, 22);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 40);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 13;
			this.pictureBox1.TabStop = false;
			// 
			// linkNextTip
			// 
			this.linkNextTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkNextTip.AutoEllipsis = true;
			this.linkNextTip.AutoSize = true;
			this.linkNextTip.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkNextTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.linkNextTip.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkNextTip.Location = new System.Drawing.Point(173, 4);
			this.linkNextTip.Name = "linkNextTip";
			this.linkNextTip.Size = new System.Drawing.Size(30, 13);
			this.linkNextTip.TabIndex = 12;
			this.linkNextTip.TabStop = true;
			this.linkNextTip.Text = "Next";
			this.linkNextTip.Click += new System.EventHandler(this.exHistoryNext1_Click);
			// 
			// exHistoryNext1
			// 
			this.exHistoryNext1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exHistoryNext1.BackColor = System.Drawing.Color.Transparent;
			this.exHistoryNext1.Location = new System.Drawing.Point(202, 4);
			this.exHistoryNext1.Name = "exHistoryNext1";
			this.exHistoryNext1.ShowFocus = false;
			this.exHistoryNext1.Size = new System.Drawing.Size(15, 15);
			this.exHistoryNext1.TabIndex = 9;
			this.exHistoryNext1.Click += new System.EventHandler(this.exHistoryNext1_Click);
			// 
			// exClear1
			// 
			this.exClear1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exClear1.BackColor = System.Drawing.Color.Transparent;
			this.exClear1.Location = new System.Drawing.Point(223, 4);
			this.exClear1.Name = "exClear1";
			this.exClear1.ShowFocus = false;
			this.exClear1.Size = new System.Drawing.Size(9, 9);
			this.exClear1.TabIndex = 4;
			this.exClear1.TabStop = false;
			this.exClear1.Click += new System.EventHandler(this.exClear1_Click);
			// 
			// linkTip
			// 
			this.linkTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.linkTip.AutoEllipsis = true;
			this.linkTip.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.linkTip.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkTip.Location = new System.Drawing.Point(48, 22);
			this.linkTip.Name = "linkTip";
			this.linkTip.Size = new System.Drawing.Size(150, 46);
			this.linkTip.TabIndex = 1;
			this.linkTip.TabStop = true;
			this.linkTip.Text = "linkLabel1";
			this.linkTip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTip_LinkClicked);
			// 
			// labelHello
			// 
			this.labelHello.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelHello.AutoEllipsis = true;
			this.labelHello.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelHello.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.labelHello.Location = new System.Drawing.Point(4, 4);
			this.labelHello.Name = "labelHello";
			this.labelHello.Size = new System.Drawing.Size(167, 17);
			this.labelHello.TabIndex = 0;
			this.labelHello.Text = "hello";
			// 
			// FooterTipsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.backgroundPanel1);
			this.MinimumSize = new System.Drawing.Size(235, 27);
			this.Name = "FooterTipsControl";
			this.Size = new System.Drawing.Size(235, 84);
			this.Load += new System.EventHandler(this.FooterTipsControl_Load);
			this.backgroundPanel1.ResumeLayout(false);
			this.backgroundPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
