/*
 * Builds a toolbar button whose only look is an arrow icon loaded by name, wrapped as a plain
 * image background and set as Current.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Search.SuperSearchBox
{
    [ToolboxItem(false)]
    public class ExToolbarDropDownButton : ExButtonExternalPaint
    {
        private readonly Background Normal;

        public ExToolbarDropDownButton()
        {
            Bitmap arrowIcon = Extra.More.GetBitmap("toolbar_icon_arrow.png");
            // Every pixel matching the top-left colour turns transparent, so that colour is
            // treated as the icon's backdrop.
            arrowIcon.MakeTransparent(arrowIcon.GetPixel(0, 0));
            Normal = UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(arrowIcon);
            this.Current = Normal;
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "ExFlatButton";
            this.Size = Extra.More.GetImage("toolbar_icon_arrow.png").Size;
            this.ResumeLayout(false);

        }
        
    }
}
