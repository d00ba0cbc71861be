/*
 * A wizard page that reuses WizardPicturePage with a built-in picture, a heading and a guide
 * label. Its Title and Image setters discard values, so the text and picture set in the designer
 * stay in place.
 */
using AlriTia.Auxilliary;
using QuariVia.Assistants;

using System.Windows.Forms;

namespace AlriTia.Windows.GettingStarted
{
    [NoNeedForUIFacade]
    public class WizardWorkspacesExplanationPage : WizardPicturePage
    {
        private Label labelGuide;
        private System.ComponentModel.IContainer components = null;
        public WizardWorkspacesExplanationPage()
        {
            InitializeComponent();
        }
        public override string  Title
        {
            get { return base.Title; }
            // Because this setter is empty, the this.Title assignment in InitializeComponent has
            // no effect and the heading keeps labelTitle's text.
            set { }
        }
        public override System.Drawing.Image  Image
        {
            get { return base.Image; }
            set { }
        }
        /// <summary>
        /// This replaces the base body, so pictureBox1 keeps its resource image instead of taking
        /// the stored Image.
        /// </summary>
        public override void PageEntered(WizardFacade.IWizardButtons buttons)
        {
        }
        private void linkLabelEditMembers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessAssistant.Instance.Start("http://portal.gardaria.example");
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelGuide = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.None;
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.WizardWorkspace;
            this.pictureBox1.Location = new System.Drawing.Point(1, 49);
            this.pictureBox1.Size = new System.Drawing.Size(401, 401);
            // 
            // labelTitle
            // 
            this.labelTitle.Text = "Online Workspaces";
            // 
            // labelGuide
            // 
            this.labelGuide.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelGuide.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelGuide.Location = new System.Drawing.Point(15, 65);
            this.labelGuide.Name = "labelGuide";
            this.labelGuide.Size = new System.Drawing.Size(234, 72);
            this.labelGuide.TabIndex = 29;
            this.labelGuide.TabStop = true;
            this.labelGuide.Text = "LiveDox adds social workspace extending your existing environment.\r\nSocial workspaces help you and your team to better manage conversations, documents and tasks.";
            this.labelGuide.UseCompatibleTextRendering = true;
            // 
            // WizardWorkspacesExplanationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelGuide);
            this.Name = "WizardWorkspacesExplanationPage";
            this.Title = "Social Workspaces";

            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.labelGuide, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

      

      
    }
}
