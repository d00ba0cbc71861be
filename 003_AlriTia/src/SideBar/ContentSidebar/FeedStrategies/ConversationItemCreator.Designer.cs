using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    partial class ConversationItemCreator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonShare = new Button();
            this.pictureBox1 = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.exDualModeSendEmail = new ExDualModeButton();
            this.shareFieldBorder = new BackgroundPanel();
            this.textBox1 = new ExTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeSendEmail)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonShare
            // 
            this.buttonShare.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonShare.Enabled = false;
            this.buttonShare.FlatStyle = FlatStyle.Flat;
            this.buttonShare.Location = new Point(168, 69);
            this.buttonShare.Name = "buttonShare";
            this.buttonShare.Size = new Size(59, 23);
            this.buttonShare.TabIndex = 0;
            this.buttonShare.Text = "Share";
            this.buttonShare.TextAlign = ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.buttonShare, "Share");
            this.buttonShare.UseVisualStyleBackColor = true;
            this.buttonShare.Click += new System.EventHandler(this.buttonShare_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(2, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // exDualModeSendEmail
            // 
            this.exDualModeSendEmail.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.exDualModeSendEmail.BackColor = Color.Transparent;
            this.exDualModeSendEmail.BorderStyle = BorderStyle.FixedSingle;
            this.exDualModeSendEmail.Location = new Point(17, 51);
            this.exDualModeSendEmail.Lock = false;
            this.exDualModeSendEmail.Name = "exDualModeSendEmail";
            this.exDualModeSendEmail.AutoChangeMode = true;
            this.exDualModeSendEmail.ShowFocus = false;
            this.exDualModeSendEmail.Size = new Size(16, 15);
            this.exDualModeSendEmail.TabIndex = 5;
            this.toolTip1.SetToolTip(this.exDualModeSendEmail, "Send as Email");
            this.exDualModeSendEmail.Click += new System.EventHandler(this.exDualModeSendEmail_Click);
            // 
            // shareFieldBorder
            // 
            this.shareFieldBorder.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.shareFieldBorder.BackColor = Color.Transparent;
            this.shareFieldBorder.Location = new Point(40, 47);
            this.shareFieldBorder.Name = "shareFieldBorder";
            this.shareFieldBorder.Padding = new Padding(1);
            this.shareFieldBorder.Size = new Size(187, 20);
            this.shareFieldBorder.TabIndex = 1;
            this.shareFieldBorder.Text = "backgroundPanelShareFieldBorder";
            this.shareFieldBorder.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox1.AutoStandBy = true;
            this.textBox1.BackColor = Color.Transparent;
            this.textBox1.Location = new Point(40, 4);
            this.textBox1.MinimumSize = new Size(20, 20);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = false;
            this.textBox1.SelectedText = "";
            this.textBox1.SelectionLength = 0;
            this.textBox1.SelectionStart = 0;
            this.textBox1.Size = new Size(187, 63);
            this.textBox1.StandByText = "Write a comment..";
            this.textBox1.TabIndex = 2;
            this.textBox1.TextChangedEvent += new System.EventHandler(this.textBox1_TextChangedEvent);
            // 
            // ConversationItemCreator
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.shareFieldBorder);
            this.Controls.Add(this.exDualModeSendEmail);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonShare);
            this.Name = "ConversationItemCreator";
            this.Size = new Size(230, 94);
            this.Load += new System.EventHandler(this.ConversationItemCreator_Load);
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeSendEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Button buttonShare;
        private PictureBox pictureBox1;
        private ExTextBox textBox1;
        private BackgroundPanel shareFieldBorder;
        private HyperSearchBoxStrip shareWithField;
        private ExDualModeButton exDualModeSendEmail;
        private ToolTip toolTip1;
    }
}
