using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System.Drawing;
using AlriTia.Controls.Wall.Tech;
using System.Security;


namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// class implements behavior of the button like: changing the shape of the button on the mouse hover event, and restoring it to 
    /// it's original shape and color on the escape event
    /// </summary>
    [ToolboxItem(false)]
    public class ExDelete : ExBase
    {
        public ExDelete()
        {
            InitializeComponent();

            Normal = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("clear_row.png")));
            Over = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("clear_row_over.png")));
            // The pressed state reuses the hover image, so a press looks the same as hover.
            Down = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("clear_row_over.png")));
            TabStop = false;
            // This is set after all three states exist, so the button starts in its normal look.
            Current = Normal;
        }

        public virtual void RegisterToClick(EventHandler handler)
        {
            Click += handler;            
        }

        /// <summary>
        /// Minimum and maximum equal the size, which pins the button at 17x16 whatever the layout
        /// asks for.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExDelete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExDelete";
            Size size = new Size(17,16);
            this.Size = size;            
            this.MaximumSize = size;
            this.MinimumSize = size;
            
            this.ResumeLayout(false);

        }
    }
}
