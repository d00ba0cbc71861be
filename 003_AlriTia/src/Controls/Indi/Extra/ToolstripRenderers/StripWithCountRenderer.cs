using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Indi.Extra.ToolstripRenderers
{
    /// <summary>
    /// Renders a tool strip whose overflow button shows how many items do not fit, as
    /// "+N MoreCaption" (for example "+3 tags").
    /// </summary>
    public class StripWithCountRenderer : ToolStripProfessionalRenderer
    {
        private readonly ToolStrip strip;

        public string MoreCaption { get; set; }

        private StripWithCountRenderer(ToolStrip strip)
        {
            this.strip = strip;
            RoundedEdges = false;
        }

        /// <summary>
        /// Makes a renderer for the strip and sets it as the strip's renderer.
        /// </summary>
        public static StripWithCountRenderer WrapToolStrip(ToolStrip strip)
        {
            var renderer = new StripWithCountRenderer(strip);
            strip.Renderer = renderer;
            return renderer;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // The strip keeps the look of its parent.
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            int hidden = 0;
            foreach (ToolStripItem item in strip.Items)
                if (item.IsOnOverflow)
                    hidden++;
            string text = string.Format("+{0} {1}", hidden, MoreCaption);
            TextRenderer.DrawText(e.Graphics, text, strip.Font, new Rectangle(Point.Empty, e.Item.Size), SystemColors.HotTrack,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
