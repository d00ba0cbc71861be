/*
 * A fixed 9 by 9 delete button that swaps between three images for the normal, hover and pressed
 * states.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System.Drawing;
using AlriTia.Controls.Wall.Tech;
using System.Security;


namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExDeleteSmall : ExBase
    {
        public ExDeleteSmall()
        {
            InitializeComponent();

            Normal = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("search2_close.png")));
            Over = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("search2_close_over.png")));
            Down = new ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(Extra.More.GetImage("search2_close_pushed.png")));
            TabStop = false;
            Current = Normal;
        }

        /// <summary>
        /// Virtual so a subclass can change how the click handler is attached; here it adds to the
        /// control's Click event.
        /// </summary>
        public virtual void RegisterToClick(EventHandler handler)
        {
            Click += handler;            
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExDelete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExDelete";
            Size size = new Size(9,9);
            this.Size = size;
            this.MaximumSize = size;
            this.MinimumSize = size;
            
            this.ResumeLayout(false);

        }
    }
}
