/*
 * A history "previous" button built on ExBase whose four visual states (normal, hover, pushed,
 * disabled) are each a plain image background made from a named bitmap with magenta pixels made
 * transparent; it starts in the normal state.
 */
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// Кнопка перехода к предыдущему элементу истории
    /// </summary>
    [ToolboxItem(false)]
    public class ExHistoryPrev : ExBase
    {
        public ExHistoryPrev()
        {
            InitializeComponent();

            // Each state repeats the same three steps: load the named bitmap, clear its magenta
            // pixels, wrap it as a simple image background.
            Bitmap bitmap = More.GetBitmap("History_Prev.png");
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            bitmap = More.GetBitmap("History_PrevOver.png");
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            bitmap = More.GetBitmap("History_PrevPushed.png");
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            bitmap = More.GetBitmap("History_PrevDisabled.png");
            bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(bitmap));

            // Current is set only after Normal has been built.
            Current = Normal;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExHistoryPrev
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExHistoryPrev";
            this.Size = new System.Drawing.Size(14, 16);
            this.ResumeLayout(false);
        }
    }
}
