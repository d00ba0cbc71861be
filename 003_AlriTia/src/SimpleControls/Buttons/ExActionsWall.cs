/*
 * Builds the wall actions button's look from image files. The regular image serves the normal
 * state, and the pressed image serves both hover and down. Magenta is made transparent in each
 * bitmap, and the button starts in the normal state.
 */
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ExActionsWall : ExBase
    {
        public ExActionsWall()
        {
            InitializeComponent();
            #region ActionsButtonWall
            var bitmap = More.GetBitmap("Actions_Wall_Regular.png");
            // MakeTransparent changes the bitmap in place, so it must run before the bitmap is
            // wrapped in a background.
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            bitmap = More.GetBitmap("Actions_wall_Pressed.png");
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            bitmap = More.GetBitmap("Actions_wall_Pressed.png");
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            Current = Normal;
            #endregion ActionsButtonWall
        }
    }
}
