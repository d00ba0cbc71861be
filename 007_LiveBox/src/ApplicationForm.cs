#region [using...]

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using lbxutl32;
using GardaRia.Utils;
using LiveBox.Properties;
using AlriTia;
using QuariVia.Assistants;
using QuariVia.Drivers;

#endregion

namespace LiveBox
{
    public class ApplicationForm : Form
    {

        private NotifyIcon  TrayIcon;
        #region IDE GENERATED CODE !!! DO NOT TOUCH BELOW THIS LINE !!!
        private ContextMenuStrip PopupMenu;
        private ToolStripMenuItem mnuExplorer;
        private ToolStripMenuItem mnuSynch;
        private ToolStripMenuItem mnuOpenPortal;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuManage;
        private ToolStripMenuItem mnuStatus;
        private ToolStripSeparator SEP00;
        private ToolStripMenuItem mnuRegister;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            TrayIcon = new System.Windows.Forms.NotifyIcon(components);
            PopupMenu = new System.Windows.Forms.ContextMenuStrip(components);
            mnuOpenPortal = new System.Windows.Forms.ToolStripMenuItem();
            mnuExplorer = new System.Windows.Forms.ToolStripMenuItem();
            mnuManage = new System.Windows.Forms.ToolStripMenuItem();
            mnuSynch = new System.Windows.Forms.ToolStripMenuItem();
            mnuStatus = new System.Windows.Forms.ToolStripMenuItem();
            SEP00 = new System.Windows.Forms.ToolStripSeparator();
            mnuRegister = new System.Windows.Forms.ToolStripMenuItem();
            mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.PopupMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // TrayIcon
            // 
            this.TrayIcon.BalloonTipText = "Allavel - Search no more";
            this.TrayIcon.ContextMenuStrip = this.PopupMenu;
            this.TrayIcon.BalloonTipClicked += new System.EventHandler(this.OnBaloonToolTipClicked);
            // 
            // PopupMenu
            // 
            this.PopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenPortal,
            this.mnuExplorer,
            this.mnuManage,
            this.mnuSynch,
            this.mnuStatus,
            this.SEP00,
            this.mnuRegister,
            this.mnuHelp,
            this.mnuExit});
            this.PopupMenu.Name = "PopupMenu";
            this.PopupMenu.Size = new System.Drawing.Size(184, 186);
            // 
            // mnuOpenPortal
            // 
            this.mnuOpenPortal.Name = "mnuOpenPortal";
            this.mnuOpenPortal.Size = new System.Drawing.Size(183, 22);
            this.mnuOpenPortal.Text = "Allavel Online";
            this.mnuOpenPortal.Click += new System.EventHandler(this.OnOpenPortalClick);
            // 
            // mnuExplorer
            // 
            this.mnuExplorer.Name = "mnuExplorer";
            this.mnuExplorer.Size = new System.Drawing.Size(183, 22);
            this.mnuExplorer.Text = "Documents Explorer";
            this.mnuExplorer.ToolTipText = "Open Allavel Documents Explorer";
            this.mnuExplorer.Click += new System.EventHandler(this.OnOpenLiveBoxDocumentsExplorer);
            // 
            // mnuManage
            // 
            this.mnuManage.Name = "mnuManage";
            this.mnuManage.Size = new System.Drawing.Size(183, 22);
            this.mnuManage.Text = "Manage Workspaces";
            this.mnuManage.ToolTipText = "Manage Allavel Workspaces";
            this.mnuManage.Click += new System.EventHandler(this.OnOpenManageWorkspaces);
            // 
            // mnuSynch
            // 
            this.mnuSynch.Name = "mnuSynch";
            this.mnuSynch.Size = new System.Drawing.Size(183, 22);
            this.mnuSynch.Text = "Synchronize Allavel";
            this.mnuSynch.Click += new System.EventHandler(this.OnSync);
            // 
            // mnuStatus
            // 
            this.mnuStatus.Enabled = false;
            this.mnuStatus.Name = "mnuStatus";
            this.mnuStatus.Size = new System.Drawing.Size(183, 22);
            this.mnuStatus.Text = "mnuStatus";
            this.mnuStatus.Visible = false;
            // 
            // SEP00
            // 
            this.SEP00.Name = "SEP00";
            this.SEP00.Size = new System.Drawing.Size(180, 6);
            // 
            // mnuRegister
            // 
            this.mnuRegister.Name = "mnuRegister";
            this.mnuRegister.Size = new System.Drawing.Size(183, 22);
            this.mnuRegister.Text = "mnuRegister";
            this.mnuRegister.Click += new System.EventHandler(this.OnRegisterClick);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(183, 22);
            this.mnuHelp.Text = "Help";
            this.mnuHelp.Click += new System.EventHandler(this.OnHelpClick);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(183, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.OnExitClick);
            // 
            // ApplicationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(10, 10);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationForm";
            this.Opacity = 0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "lbxtray";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.PopupMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        public Boolean IsRegistered
        {
            get { return LModule.RPC_E_FLAG_REGSTATE; }
        }

        /// <summary>
        /// Staging configuration
        /// </summary>
        /// <returns>true if staging configuration</returns>
        private bool IsStaging
        {
            get { return Configuration.CurrentConfiguration() == ProductConfiguration.Staging; }
        }

        private string UserEmail
        {
            get { return LModule.RPC_E_USERMAIL; }
        }
#endregion

        public ApplicationForm()
        {
            this.InitializeComponent();
            // The empty size, along with the designer's zero opacity and hidden border, keeps the
            // host form small and see-through; it is never shown (CreateParams, OnCreateControl), so
            // only the tray icon is visible.
            Size = System.Drawing.Size.Empty;
            this.mnuOpenPortal.ToolTipText = "Share and access workspaces online";
            this.TrayIcon.Icon = Resources.Allavel;
            TrayIcon.Text = IsStaging ? "Allavel (Staging)" : "Allavel, Search no more";
            // The menu is rebuilt on every opening so it always reflects the current registration
            // state.
            PopupMenu.Opening += PopupMenuOnOpening;
            this.TrayIcon.Visible = true;
        }
        private void OnFormLoad(object sender, EventArgs e)
        {
            this.TrayIcon.MouseDoubleClick += OnNotifyMouseDbClick;
            if (!IsRegistered)
            {
                // When the user is not registered, a 5-second warning balloon asks them to sign
                // in. Clicking that balloon starts the sign-in flow in OnBaloonToolTipClicked.
                TrayIcon.ShowBalloonTip(5000
                                        , "Allavel" + (IsStaging ? " (Staging)" : "")
                                        , "Please sign in to Allavel"
                                        , ToolTipIcon.Warning);
            }
            else
            {
                TrayIcon.BalloonTipTitle = "Allavel" + (IsStaging ? " (Staging)" : "");
                // When the user is registered, the designer's BalloonTipText is shown for 1 second
                // under a title that carries the staging marker.
                TrayIcon.ShowBalloonTip(1000);
            }

            // Balloon messages raised by LocalDriversEngine are routed to OnSharedMessage from
            // this point on.
            QuariVia.Drivers.LocalDriversEngine.SendBalloonCommunication += OnSharedMessage;
            this.Hide();
        }
        private void OnNotifyMouseDbClick(object sender, MouseEventArgs e)
        {
            DoAction(IcotrayCId.mnuOpenImperaBox);
        }

        private void PopupMenuOnOpening(object sender, CancelEventArgs e)
        {
            SetPopupMenu();
        }

        private void OnSharedMessage(string zTooltipText)
        {
            TrayIcon.BalloonTipTitle = "Allavel";
            // This overwrites the default start-up balloon text, so any later call to the
            // single-argument ShowBalloonTip shows this message instead.
            TrayIcon.BalloonTipText = zTooltipText;
            TrayIcon.ShowBalloonTip(500);

        }

        private void OnRegisterClick(object sender, EventArgs e)
        {
            OpenSignupForm();
        }

        public void OpenSignupForm()
        {
            DoAction(IcotrayCId.mnuRegister);
        }

        private void OnOpenGardaRiaWindowsFolderClick(object sender, EventArgs e)
        {
            DoAction(IcotrayCId.mnuOpenImperaBox);
        }

        private void OnBaloonToolTipClicked(object sender, EventArgs e)
        {
            if (!IsRegistered)
                OnRegisterClick(sender, e);

        }
        private void OnOpenLiveBoxDocumentsExplorer(object sender, EventArgs e)
        {
            OpenLiveBoxDocumentsExplorer();
        }

        public void OpenLiveBoxDocumentsExplorer()
        {
            DoAction(IcotrayCId.mnuExplorer);
        }

        private void OnOpenPortalClick(object sender, EventArgs e)
        {
            DoAction(IcotrayCId.mnuOpenPortal);
        }

        private void OnOpenManageWorkspaces(object sender, EventArgs e)
        {
            DoAction(IcotrayCId.mnuManage);
        }

        private void OnSync(object sender, EventArgs e)
        {
            DoAction(IcotrayCId.mnuSynch);
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            DoAction(IcotrayCId.mnuHelp);
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            // Close is posted rather than called directly, so the form closes after the menu click
            // handler has returned and the context menu has finished closing.
            BeginInvoke(Close);
            
        }

        /// <summary>
        /// Each action is sent to the global event handler as the module name followed by the pair
        /// (35, action id). OpenWorkspacesWindowsFolder has no effect, so double-clicking the icon
        /// does nothing.
        /// </summary>
        private void DoAction(IcotrayCId e)
        {
            switch (e)
            {
                case IcotrayCId.mnuOpenImperaBox:
                {
                    break;
                }

                // The Exit action closes the global event handler before the WinForms message loop
                // ends.
                case IcotrayCId.mnuExit:
                {
                    QuariVia.Assistants.Application.GlobalEventHandler.Source.Close();
                    System.Windows.Forms.Application.Exit();
                    break;
                }

                default:
                {
                    QuariVia.Assistants.Application.GlobalEventHandler.Source.Notify(new object[]
                    {
                        Resources.EX_MODULE_NAME
                        , new object[] { 35, (int)e}
                    });
                    break;
                }
            }
        }

        private void SetPopupMenu()
        {
            try
            {
                // Every time the menu opens, visibility and text are reset to a known baseline
                // before the registration-specific settings are applied, so nothing is carried
                // over from the previous state.
                mnuHelp.Visible = true;
                mnuExit.Visible = true;
                mnuRegister.Visible = false;
                mnuStatus.Visible = false;
                mnuSynch.Visible = false;;
                mnuRegister.Text = "";
                mnuRegister.ToolTipText = "";
                mnuSynch.Text = "";
                if (IsRegistered)
                {
                    string zUserEmail = UserEmail;
                    if (!String.IsNullOrEmpty(zUserEmail))
                        mnuRegister.Text = "Sign out (" + zUserEmail + ")";
                    else
                        mnuRegister.Text = "Sign out";
                    // When signed in under the staging configuration, Sign out is shown but
                    // disabled.
                    mnuRegister.Enabled = !IsStaging;
                    mnuRegister.ToolTipText = "Sign out from Allavel";
                    mnuExplorer.Visible = true;
                    mnuManage.Visible = true;
                    mnuOpenPortal.Visible = true;

                }
                else
                {
                    mnuRegister.Text = "Sign in";
                    mnuRegister.ToolTipText = "Sign in to Allavel";
                    mnuExplorer.Visible = false;
                    mnuOpenPortal.Visible = false;
                    mnuManage.Visible = false;

                    // The registry check only runs while Sign in is still enabled. Once the item
                    // has been disabled here it stays disabled, and the tray text stays "Allavel
                    // (Offline)", for the rest of the session, because nothing shown re-enables it
                    // when the user is unregistered.
                    if (mnuRegister.Enabled)
                    {
                        // Have a look into registry if user couldnt sign off
                        String ServerOnlineSwitch = Registry.GetValue(Registry.CurrentUserRegistryKeyFullName + "\\Client", "Registration");
                        // Any non-empty Registration value under the Client key is treated as
                        // offline. The actual content of the value is never examined.
                        if (!string.IsNullOrEmpty(ServerOnlineSwitch))
                        {
                            Debug.WriteLine("Allavel communication is offline.", "ERROR");
                            TrayIcon.Text = "Allavel (Offline)";
                            mnuRegister.Enabled = false;
                        }
                    }
                }

                // The register item is shown only when one of the branches above gave it text. If
                // an exception is thrown before this line, it keeps the hidden, empty state set at
                // the start.
                mnuRegister.Visible = !string.IsNullOrEmpty(mnuRegister.Text);
            }
                
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);

            }
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The tray icon is hidden while the form is closing, so that no icon stays in the
                // notification area after the process exits.
                this.TrayIcon.Visible = false;
            }

            catch { }

        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams pCreator = base.CreateParams;
                // WS_MINIMIZE makes the window get created minimized and without WS_VISIBLE it is
                // created hidden, so that together with zero opacity and no taskbar button the form
                // never flashes on screen before it is hidden in OnCreateControl.
                pCreator.Style |= 0x20000000;// WS_MINIMIZE
                pCreator.Style &= ~0x10000000;// WS_VISIBLE
                return pCreator;

            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Load has run: the form is hidden before it is shown (Mono shows it again after the
            // Hide in OnFormLoad, as a window over the whole screen that takes every click).
            Hide();
        }




    }
}
