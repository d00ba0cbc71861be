/*
 * A fixed 20x18 edit button. Its normal, hover and pushed images come from edit.png, edit_over.png
 * and edit_pushed.png. It shows the normal image at start, and callers attach Click handlers
 * through RegisterToClick.
 */
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Category("AlriTia Buttons")]
    [System.ComponentModel.DisplayName("Custom Button - Edit2")]
    [System.ComponentModel.Description("Custom Button - Edit D")]
    public class ExEdit : ExBase
    {
        public const int WIDTH = 20;
        public const int HEIGHT = 18;

        public ExEdit()
        {
            InitializeComponent();
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("edit.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("edit_over.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("edit_pushed.png")));
            Current = Normal;
        }

        /// <summary>
        /// The handler is added to the ordinary Click event, and nothing here ever removes it.
        /// </summary>
        public void RegisterToClick(System.EventHandler handler)
        {
            Click += handler;
        }

        /// <summary>
        /// Size, MinimumSize and MaximumSize are all set to WIDTH by HEIGHT, so layout cannot
        /// stretch or shrink the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExEdit";
            this.Size = new System.Drawing.Size(WIDTH, HEIGHT);
            this.MaximumSize = new System.Drawing.Size(WIDTH, HEIGHT);
            this.MinimumSize = new System.Drawing.Size(WIDTH, HEIGHT);
            this.ResumeLayout(false);
        }
    }
}
