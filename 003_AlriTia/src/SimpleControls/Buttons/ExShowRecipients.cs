/*
 * A fixed 16 by 16 image-only button with comment icons for each state, starting in the normal
 * state. Its disabled look reuses the normal icon, and callers attach click handlers through
 * RegisterToClick.
 */
using System.Drawing;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExShowRecipients : ExBase
    {
        public ExShowRecipients()
        {
            InitializeComponent();

            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("comment_icon_normal.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("comment_icon_hover.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("comment_icon_down.png")));
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("comment_icon_normal.png")));
            Current = Normal;
        }

        /// <summary>
        /// Each call adds another subscription to Click, so registering the same handler twice runs
        /// it twice per click.
        /// </summary>
        public virtual void RegisterToClick(EventHandler handler)
        {
            this.Click += handler;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExShowRecipients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExShowRecipients";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);

        }
    }
}
