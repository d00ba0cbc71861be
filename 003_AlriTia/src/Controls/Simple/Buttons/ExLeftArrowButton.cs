/*
 * A fixed 36 by 24 image button. The constructor loads four bitmaps by name through
 * More.GetBitmap, clears their magenta pixels, and wraps each one as the visual state for the
 * normal, hover, pressed and disabled looks.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;

using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExLeftArrowButton : ExBase
    {
        public ExLeftArrowButton()
            : base()
        {
            InitializeComponent();
            
            Bitmap reg   = AlriTia.Extra.More.GetBitmap("button_remove_regular.bmp");
            // Magenta is the key colour here: MakeTransparent turns every magenta pixel of the
            // bitmap transparent.
            reg.MakeTransparent(Color.Magenta);

            Bitmap over   = AlriTia.Extra.More.GetBitmap("button_remove_over.bmp");
            over.MakeTransparent(Color.Magenta);

            Bitmap down   = AlriTia.Extra.More.GetBitmap("button_remove_pushed.bmp");
            down.MakeTransparent(Color.Magenta);

            Bitmap dis   = AlriTia.Extra.More.GetBitmap("button_remove_disable.bmp");
            dis.MakeTransparent(Color.Magenta);
            
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(reg));
            Over   = new ExVisualState(FactoryBackgrounds.SimpleImage(over));
            Down   = new ExVisualState(FactoryBackgrounds.SimpleImage(down));
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(dis));
            // All four states are built before Current is pointed at the normal one.
            Current = Normal;
        }

        /// <summary>
        /// The minimum and maximum sizes both equal Size, which pins the control at 36 by 24.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.MaximumSize = new Size(36, 24);
            this.MinimumSize = new Size(36, 24);
            this.Name = "ExLeftArrowButton";
            this.Size = new Size(36, 24);
            this.ShowFocus = true;
            this.ResumeLayout(false);
        }
    }
}
