/*
 * Makes a fixed 36×24 image button from four bitmaps loaded through More.GetBitmap, one each for
 * its Normal, Over, Down and Disabled states, with magenta pixels made transparent. The
 * constructor runs InitializeComponent first to set the size limits, then assigns the states and
 * starts in Normal.
 */
namespace AlriTia.Controls.Simple.Buttons
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AlriTia.Extra;
    using AlriTia.SimpleControls.Buttons.Abstracts;
    using UIInfrastructure.Strategies;
    using AlriTia.Auxilliary;

    [ToolboxItem(false)]
    public class ExRightArrowButton : ExBase
    {
        public ExRightArrowButton()
        {
            InitializeComponent();

            // Magenta is the transparency key, so each image must be keyed before it is wrapped in
            // a background.
            Bitmap normalImage = More.GetBitmap("button_add_regular.bmp");
            normalImage.MakeTransparent(Color.Magenta);

            Bitmap overImage = More.GetBitmap("button_add_over.bmp");
            overImage.MakeTransparent(Color.Magenta);

            Bitmap downImage = More.GetBitmap("button_add_pushed.bmp");
            downImage.MakeTransparent(Color.Magenta);

            Bitmap disabledImage = More.GetBitmap("button_add_disable.bmp");
            disabledImage.MakeTransparent(Color.Magenta);

            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(normalImage));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(overImage));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(downImage));
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(disabledImage));

            // Current starts as Normal; otherwise no state image would be active until the first
            // state change.
            Current = Normal;
        }

        private void InitializeComponent()
        {
            SuspendLayout();


            AutoScaleDimensions = new SizeF(6F, 13F);
            MaximumSize = new Size(36, 24);
            MinimumSize = new Size(36, 24);
            Name = "ExRightArrowButton";
            Size = new Size(36, 24);
            this.ShowFocus = true;
            ResumeLayout(false);
        }
    }
}
