/*
 * Provides a fixed 16x16 open-file button that shows one image each for its normal, hover and
 * pressed states and starts in the normal state. RegisterToClick adds a handler to the control's
 * Click event.
 */
using UIInfrastructure.Strategies;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System;
using System.ComponentModel;
using System.Drawing;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExOpenFile : ExBase
    {
        public ExOpenFile()
        {
            InitializeComponent();
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("OpenFile.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("OpenFile_Hover.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("OpenFile_Down.png")));
            // Without this assignment the button would have no visual state until the first mouse
            // interaction.
            Current = Normal;
        }

        public void RegisterToClick(EventHandler handler)
        {
            this.Click += handler;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExOpenFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExOpenFile";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);

        }
    }
}
