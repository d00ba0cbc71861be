/*
 * An About dialog on frmBase's shaped, self-captioned window: a panel shows a picture on the left,
 * while the version, licence and a boxed warning are painted onto the form at fixed pixel
 * positions after the base paint, and OK closes through the base class's queued close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Presentations;

namespace lbxutl32.UI.Forms
{
    sealed class frmAbout : frmBase
    {
        private static readonly Brush CaptionBrush = new SolidBrush(Color.FromArgb(30, 54, 88));
        private static readonly Font CaptionFont = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        private static readonly Font MainTxtFont = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);

        private Panel panel1;
        private Components.CtrlButton ctrlBtn1;

        static string VersionText
        {
            get
            {
                // Rebuilt on each paint; DrawString honours the \n line breaks.
                return "Allavel® (" + TextsResources.Instance.CurrentVersionName + ")\n©2013 Allavel.All Rights Reserved.\n\n" +
                    lbxutl32.Properties.Resources.IDS_LICENSE +
                    "\n\n\nThis product is licensed to: " + TextsResources.Instance.GetText("IDS_DLG_ABOUT_ID2") +
                    "\n Client ID: " + TextsResources.Instance.GetText("IDS_DLG_ABOUT_ID3");
            }
        }

        static void RenderText_MainText(Graphics g)
        {
            Rectangle mainRct = new Rectangle(185, 38, 330, 350);
            g.DrawString(VersionText, MainTxtFont, CaptionBrush, mainRct);
        }
        static void RenderText_WarningTxt(Graphics g)
        {
            // The box sits under the picture panel; text is inset 4 pixels inside the white
            // outline. The ClearType hint stays on the Graphics, so only text drawn after it uses
            // it.
            Rectangle mainRct = new Rectangle(18, 425, 498, 60);
            StringFormat format = new StringFormat();

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // trace out text box
            g.DrawRectangle(Pens.White, mainRct);

            format.Alignment = StringAlignment.Near;
            format.Trimming = StringTrimming.None;

            g.DrawString(lbxutl32.Properties.Resources.IDS_WARNING, CaptionFont, CaptionBrush, Rectangle.Inflate(mainRct, -4, -4), format);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RequestClose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Base paint first, so the caption lies under the About text.
            base.OnPaint(e);

            // render About Text
            RenderText_MainText(e.Graphics);
            RenderText_WarningTxt(e.Graphics);
        }
        public frmAbout()
        {
            InitializeComponent();
            // Replaces the "LiveBox" caption that the base constructor set.
            this.Text = "About Allavel";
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctrlBtn1 = new Components.CtrlButton();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::lbxutl32.Properties.Resources.Talnenor;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Location = new System.Drawing.Point(21, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(165, 351);
            this.panel1.TabIndex = 0;
            // 
            // ctrlBtn1
            // 
            this.ctrlBtn1.BackColor = System.Drawing.Color.Transparent;
            this.ctrlBtn1.ButtonType = lbxutl32.Components.ButtonType.b95;
            this.ctrlBtn1.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlBtn1.Location = new System.Drawing.Point(425, 498);
            this.ctrlBtn1.Name = "ctrlBtn1";
            this.ctrlBtn1.Size = new System.Drawing.Size(96, 25);
            this.ctrlBtn1.TabIndex = 1;
            this.ctrlBtn1.Text = "OK";
            this.ctrlBtn1.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(533, 535);
            this.Controls.Add(this.ctrlBtn1);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmAbout";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
    }
}
