/*
 * A 16 by 16 image-only button that loads comment icons, makes their magenta pixels transparent,
 * and gives each of the normal, hover, pressed and disabled states its own image, starting in the
 * normal state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// Implements an interface for a button with an image only
    /// </summary>
    [ToolboxItem(false)]
    public class ExCommentWall : ExBase
    {
        /// <summary>
        /// Sets up the button with normal, over, down and disabled images
        /// </summary>
        public ExCommentWall()
        {
            InitializeComponent();

            // Magenta is the key color here, and MakeTransparent turns every magenta pixel of this
            // bitmap transparent.
            Bitmap bmp = More.GetBitmap("Comment_normal.png");
            bmp.MakeTransparent(Color.Magenta);
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(bmp));

            bmp = More.GetBitmap("Comment_hover.png");
            bmp.MakeTransparent(Color.Magenta);
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(bmp));

            // The pressed state reuses the normal image, so pressing looks the same as the resting
            // button.
            bmp = More.GetBitmap("Comment_normal.png");
            bmp.MakeTransparent(Color.Magenta);
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(bmp));

            bmp = More.GetBitmap("Comment_disabled.png");
            bmp.MakeTransparent(Color.Magenta);
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(bmp));

            Current = Normal;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExCommentWall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExCommentWall";
            this.Size = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);

        }
    }
}
