/*
 * A fixed 16×16 reset button with separate normal, hover and pressed images; the constructor sets
 * it up and starts it in the normal look.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;
using AlriTia.Extra;

namespace AlriTia.SimpleControls.Buttons
{
    [Description("Custom Button - ExResetDocument")]
    [DesignerCategory("AlriTia Buttons")]
    [ToolboxItem(false)]
    [Category("AlriTia Buttons")]
    [DisplayName("Custom Button - ExResetDocument")]
    public class ExResetDocument : ExBase
    {
        public ExResetDocument()
        {
            InitializeComponent();
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Reset_Normal.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Reset_Hover.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Reset_Down.png")));
            Current = Normal;
        }
        /// <summary>
        /// The handler is attached straight to Control.Click, so any number of handlers can be
        /// registered.
        /// </summary>
        public void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExResetDocument";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);
        }
    }
}
