using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using veltatra.Office.Outlook;
using veltatra.UI;

namespace veltatra.Windows.Sidbar
{
    /// <summary>
    /// The caption strip of a frame (its top padding) with its close button and its collapse or
    /// expand button; the buttons stand at the outer edge (the left one in RTL orientation).
    /// </summary>
    public sealed class FrameCaption : IDisposable
    {
        public readonly Rectangle Bounds, CloseButton, CollapseButton;
        public readonly bool Collapsed;

        public FrameCaption(Frame frame)
        {
            FrameSpecs p = frame.Properties;
            int g = FrameSpecs.DEFAULT_GLIPH_SIZE, top = Math.Max(0, (p.Top - g) / 2);
            Bounds = new Rectangle(0, 0, frame.Width, p.Top);
            Collapsed = p.Collapsed;
            bool rtl = p.Orientation == FrameOrientation.RTL;
            int outer = rtl ? 4 : Bounds.Width - g - 4, inner = rtl ? outer + g + 2 : outer - g - 2;
            CloseButton = new Rectangle(outer, top, g, g);
            // Collapsed, the frame is too narrow for two buttons: only the expand button shows.
            CollapseButton = Collapsed ? CloseButton : new Rectangle(inner, top, g, g);
        }

        public TGripAction HitTest(int x, int y)
        {
            if (CollapseButton.Contains(x, y)) return Collapsed ? TGripAction.Expand : TGripAction.Collapes;
            if (CloseButton.Contains(x, y)) return TGripAction.Close;
            return Bounds.Contains(x, y) ? TGripAction.Drag : TGripAction.Normal;
        }

        public void Dispose() { }
    }

    /// <summary>Paints a frame's caption strip: background, border, text and button glyphs.</summary>
    public static class FramePainter
    {
        public static void DrawCaption(FrameCaption caption, Graphics g, string text, bool active)
        {
            Rectangle r = caption.Bounds;
            if (r.Width <= 0 || r.Height <= 0) return;
            using (var b = new LinearGradientBrush(r, FramePalette.FrameBkGrnd, active ? SystemColors.Highlight : FramePalette.Caption, LinearGradientMode.Vertical))
                g.FillRectangle(b, r);
            using (var pen = new Pen(FramePalette.Frame))
            {
                g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                DrawGlyph(g, pen, caption.CloseButton, caption.Collapsed ? '>' : 'x');
                if (!caption.Collapsed) DrawGlyph(g, pen, caption.CollapseButton, '<');
            }
            if (caption.Collapsed || string.IsNullOrEmpty(text)) return;
            var tr = Rectangle.FromLTRB(r.Left + 4, r.Top, Math.Min(caption.CloseButton.Left, caption.CollapseButton.Left) - 2, r.Bottom);
            TextRenderer.DrawText(g, text, SystemFonts.CaptionFont, tr, SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }

        static void DrawGlyph(Graphics g, Pen pen, Rectangle b, char kind)
        {
            b.Inflate(-4, -4);
            int my = b.Top + b.Height / 2;
            switch (kind)
            {
                case 'x': g.DrawLine(pen, b.Left, b.Top, b.Right, b.Bottom); g.DrawLine(pen, b.Left, b.Bottom, b.Right, b.Top); break;
                case '<': g.DrawLine(pen, b.Right, b.Top, b.Left, my); g.DrawLine(pen, b.Left, my, b.Right, b.Bottom); break;
                default: g.DrawLine(pen, b.Left, b.Top, b.Right, my); g.DrawLine(pen, b.Right, my, b.Left, b.Bottom); break;
            }
        }
    }

    /// <summary>The version of the hosting Office application and where its side-bar docks.</summary>
    public static class OutlookInfo
    {
        /// <summary>From the host process's file version: 11 = 2003, 12 = 2007, 14 = 2010, 15 and later = 2013+.</summary>
        public static OLVersion GetVersion()
        {
            int major;
            try { major = Process.GetCurrentProcess().MainModule.FileVersionInfo.FileMajorPart; }
            catch (Exception ex) { CCOM.TraceDebugInfo("GetVersion", ex); return OLVersion.v2000; }
            return major >= 15 ? OLVersion.v2015 : major == 14 ? OLVersion.v2010 : major == 12 ? OLVersion.v2007
                 : major == 11 ? OLVersion.v2003 : major == 10 ? OLVersion.v2002 : OLVersion.v2000;
        }

        /// <summary>The side-bar docks on the right in a left-to-right user interface.</summary>
        public static bool IsDockedRight() => !CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
    }
}

namespace veltatra.UI
{
    /// <summary>Frame colours of the panes and side-bar, from the current Office colour table.</summary>
    public static class FramePalette
    {
        static readonly OfficePalette palette = new OfficePalette();
        public static Color Frame => palette.ToolStripBorder;
        public static Color FrameBkGrnd => palette.ToolStripContentPanelGradientBegin;
        public static Color Caption => palette.ToolStripGradientEnd;
    }
}
