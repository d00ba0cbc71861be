using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Simple.Buttons
{
    /// <summary>
    /// Implements an interface for a button with an image only
    /// </summary>
    [ToolboxItem(false)]
    public class ExWidgetSearchButton : ExBase
    {
        /// <summary>
        /// Sets up the button with normal, over and down images
        /// </summary>
        public ExWidgetSearchButton()
        {
            InitializeComponent();

            // Only normal, over and down looks are set; no disabled look is assigned.
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("WidgetSearchButton.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("WidgetSearchButton_over.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("WidgetSearchButton_pushed.png")));
            // The button starts out showing the normal image.
            Current = Normal;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExWidgetSearchButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExWidgetSearchButton";
            this.Size = new System.Drawing.Size(9, 9);
            this.ResumeLayout(false);

        }
    }
}
