/*
 * A toolbar button hidden from the designer toolbox that paints a Background image. The
 * constructor builds that image from the tag icon resource, making its top-left pixel color
 * transparent. UpdateGraphics swaps in another icon and repaints the button.
 */
using System.ComponentModel;
using AlriTia.Controls.Search.SuperSearchBox;
using UIInfrastructure.Strategies;
using System.Windows.Forms;

namespace AlriTia.Controls.Search.HyperSearch
{
    [ToolboxItem(false)]
    public class ExSearchToolBarButton : ExButtonExternalPaint
    {
        Background NormalTag = null;
        public ExSearchToolBarButton()
        {
            var tagIcon = Properties.Resources.toolbar_icon_tag;
            tagIcon.MakeTransparent(tagIcon.GetPixel(0, 0));
            NormalTag = FactoryBackgrounds.SimpleImage(tagIcon);
            Current = NormalTag;
        }

        public void UpdateGraphics(System.Drawing.Image icon)
        {            
            // The new icon is wrapped as given, without the transparency step the constructor
            // applies, and it replaces both the normal and the current background.
            Current = NormalTag = FactoryBackgrounds.SimpleImage(icon);
            Invalidate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "ExFlatButton";
            this.Size = AlriTia.Properties.Resources.toolbar_icon_tag.Size;
            this.ResumeLayout(false);            
        }
    }
}
