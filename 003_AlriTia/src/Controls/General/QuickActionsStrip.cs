using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.General
{
    /// <summary>
    /// Look of the quick-action tool strips (pickers, documents explorer).
    /// </summary>
    public static class QuickActionsStrip
    {
        /// <summary>
        /// Flat strip in its own BackColor, no border; a hovered or pressed item gets a light
        /// framed highlight.
        /// </summary>
        public class QuickActionsRenderer : ToolStripProfessionalRenderer
        {
            private static readonly Color hotFill = Color.FromArgb(232, 240, 252);
            private static readonly Color pressedFill = Color.FromArgb(190, 210, 240);
            private static readonly Color frame = Color.FromArgb(125, 162, 206);

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                using (var brush = new SolidBrush(e.BackColor))
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }

            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }

            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                DrawHighlight(e);
            }

            protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
            {
                DrawHighlight(e);
                base.DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, e.Item, ((ToolStripSplitButton)e.Item).DropDownButtonBounds, Color.Black, ArrowDirection.Down));
            }

            protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
            {
                DrawHighlight(e);
            }

            private static void DrawHighlight(ToolStripItemRenderEventArgs e)
            {
                ToolStripItem item = e.Item;
                if (!item.Selected && !item.Pressed) return;
                var bounds = new Rectangle(0, 0, item.Width - 1, item.Height - 1);
                using (var brush = new SolidBrush(item.Pressed ? pressedFill : hotFill))
                    e.Graphics.FillRectangle(brush, bounds);
                using (var pen = new Pen(frame))
                    e.Graphics.DrawRectangle(pen, bounds);
            }
        }
    }
}
