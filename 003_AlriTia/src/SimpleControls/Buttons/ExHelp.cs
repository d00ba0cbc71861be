/*
 * A 16 by 16 help icon button that is offered in the designer toolbox. It has separate images for
 * the normal, hover and pressed states, and it lets callers attach click handlers through a
 * method.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using AlriTia.Extra;
using UIInfrastructure.Strategies;

using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [Category("AlriTia Buttons")]
    [DesignerCategory("AlriTia Buttons")]
    [Description("Custom Button - ExHelp")]
    [DisplayName("Custom Button - ExHelp")]
    [ToolboxItem(true)]
    public class ExHelp : ExBase
    {
        public ExHelp()
            : base()
        {
            InitializeComponent();

            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Help2.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Help2_Hover.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Help2_Down.png")));
            // Only three states are assigned; Disabled is not set here.
            Current = Normal;
        }

        /// <summary>
        /// Adds the handler to Click; registering the same handler twice makes it run twice per
        /// click.
        /// </summary>
        public void RegisterToClick(EventHandler handler)
        {
            this.Click += handler;
        }

        /// <summary>
        /// Equal minimum, maximum and current sizes keep the button at 16 by 16.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExHelp";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);
        }
    }
}
