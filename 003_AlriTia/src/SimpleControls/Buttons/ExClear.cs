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
    [ToolboxItem(true)]
    public class ExClear : ExBase
    {
        public ExClear()
        {
            InitializeComponent();

            Normal = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("search2_close.png")));
            Over = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("search2_close_over.png")));
            // Each state here has its own image, so a press looks different from hover.
            Down = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("search2_close_pushed.png")));
            TabStop = false;
            Current = Normal;
        }


        /// <summary>
        /// No minimum or maximum is set, so the 9x9 size can still change with layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExClear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExClearButton";
            this.Size = new System.Drawing.Size(9, 9);
            this.ShowFocus = false;
            
            this.ResumeLayout(false);

        }
    }
}
