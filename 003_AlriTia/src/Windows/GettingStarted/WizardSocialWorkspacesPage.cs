/*
 * A wizard page that shows a picture and a link label about reaching workspaces from the web.
 * Clicking the linked part starts the address through ProcessAssistant. The Title and Image
 * overrides return the base values and ignore every set. PageEntered leaves the wizard buttons
 * unchanged.
 */
using AlriTia.Windows;
using QuariVia.Assistants;
using System.Windows.Forms;

namespace AlriTia.Windows.GettingStarted
{
    public class WizardSocialWorkspacesPage : WizardPicturePage
    {
        private System.ComponentModel.IContainer components = null;
        private LinkLabel linkLabelEditMembers;
        public WizardSocialWorkspacesPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.linkLabelEditMembers = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.None;
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.WizardAccessWebWorkspaces;
            this.pictureBox1.Location = new System.Drawing.Point(1, 98);
            this.pictureBox1.Size = new System.Drawing.Size(401, 352);
            // 
            // labelTitle
            // 
            this.labelTitle.Text = "Social Workspaces";
            // 
            // linkLabelEditMembers
            // 
            this.linkLabelEditMembers.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabelEditMembers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabelEditMembers.LinkArea = new System.Windows.Forms.LinkArea(74, 28);
            this.linkLabelEditMembers.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelEditMembers.Location = new System.Drawing.Point(12, 49);
            this.linkLabelEditMembers.Name = "linkLabelEditMembers";
            this.linkLabelEditMembers.Size = new System.Drawing.Size(363, 47);
            this.linkLabelEditMembers.TabIndex = 29;
            this.linkLabelEditMembers.TabStop = true;
            this.linkLabelEditMembers.Text = "You and your team can access and interact the workspace from the web.\r\n \r\nhttp:/" +
                "/portal.vendor.example";
            this.linkLabelEditMembers.UseCompatibleTextRendering = true;
            this.linkLabelEditMembers.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEditMembers_LinkClicked);
            // 
            // WizardSocialWorkspacesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabelEditMembers);
            this.Name = "WizardSocialWorkspacesPage";
            this.Title = "Social Workspaces";
            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.linkLabelEditMembers, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #region overrides

        /// <summary>
        /// The setter discards its value, so the Title assignment in InitializeComponent has no
        /// effect here; the visible heading comes from labelTitle.Text.
        /// </summary>
        public override string Title
        {
            get
            {
                return base.Title;
            }
            set { }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return base.Image;
            }
            set { }
        }

        /// <summary>
        /// Leaves the buttons passed in untouched when the page is shown.
        /// </summary>
        public override void PageEntered(WizardFacade.IWizardButtons buttons)
        {
        }
        #endregion overrides
        #region events application


        private void linkLabelEditMembers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the same address that appears in the label text.
            ProcessAssistant.Instance.Start("http://portal.vendor.example");
        }

        #endregion events appliction
    }
}
