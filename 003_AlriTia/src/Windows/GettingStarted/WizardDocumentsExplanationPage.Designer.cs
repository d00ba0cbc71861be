namespace AlriTia.Windows.GettingStarted
{
  partial class WizardDocumentsExplanationPage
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
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.labelTitle = new System.Windows.Forms.Label();
      this.labelText = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pictureBox1.Image = AlriTia.Properties.Resources.WizardDocuments;
      this.pictureBox1.Location = new System.Drawing.Point(1, 52);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(401, 398);
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      // 
      // labelTitle
      // 
      this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.labelTitle.Location = new System.Drawing.Point(8, 10);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(393, 39);
      this.labelTitle.TabIndex = 28;
      this.labelTitle.Text = "Manage Your Documents";
      this.labelTitle.UseMnemonic = false;
      // 
      // labelText
      // 
      this.labelText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.labelText.BackColor = System.Drawing.Color.Transparent;
      this.labelText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
      this.labelText.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
      this.labelText.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
      this.labelText.Location = new System.Drawing.Point(11, 64);
      this.labelText.Name = "labelText";
      this.labelText.Size = new System.Drawing.Size(248, 69);
      this.labelText.TabIndex = 29;
      this.labelText.Text = "With QuameLia you can better control your documents and access documents easily when you need them.";
      this.labelText.UseMnemonic = false;
      // 
      // WizardDocumentsExplanationPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelText);
      this.Controls.Add(this.labelTitle);
      this.Controls.Add(this.pictureBox1);
      this.Name = "WizardDocumentsExplanationPage";
      this.Padding = new System.Windows.Forms.Padding(1);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    protected System.Windows.Forms.PictureBox pictureBox1;
    protected System.Windows.Forms.Label labelTitle;
    protected System.Windows.Forms.Label labelText;
  }
}
