/*
 * A wizard page that shows a title label above a picture docked at the bottom. Image only stores
 * the picture, and the first PageEntered call copies it into pictureBox1, so an Image set after
 * that is never shown. Title reads and writes the label text directly.
 */
using System.ComponentModel;

using System.Windows.Forms;

using System.Drawing;
using AlriTia.Auxilliary;
using QuariVia.Assistants;
using System.Diagnostics;

namespace AlriTia.Windows.GettingStarted
{
    [ToolboxItem(false)]
    [NoNeedForUIFacade]
    public class WizardPicturePage : WizardPageControl
    {
        protected PictureBox pictureBox1;
        protected Label labelTitle;
    
        private IContainer components = null;
        private Image _image;
        private bool _loaded = false;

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(1, 52);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Dock =  DockStyle.Bottom;
            this.pictureBox1.Size = new System.Drawing.Size(401, 398);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTitle.Location = new System.Drawing.Point(8, 10);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(382, 39);
            this.labelTitle.TabIndex = 28;
            this.labelTitle.Text = "Title";
            this.labelTitle.UseMnemonic = false;
            // 
            // WizardPicturePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pictureBox1);
            this.Name = "WizardPicturePage";
            this.Padding = new System.Windows.Forms.Padding(1);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        public WizardPicturePage()
        {
            InitializeComponent();
        }

        public virtual Image Image
        {
            get { return _image; }
            set { _image = value; }
        }
        
        public virtual string Title
        {
            get { return labelTitle.Text;}
            set { labelTitle.Text = value;}
        }
        /// <summary>
        /// The _loaded flag makes the body run once per instance. An exception while assigning the
        /// image is only written to debug output.
        /// </summary>
        public override void PageEntered(WizardFacade.IWizardButtons buttons)
        {
            if (_loaded) return;
            _loaded = true;
            try
            {
                pictureBox1.Image = Image;}
            catch (System.Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }
    }
}
