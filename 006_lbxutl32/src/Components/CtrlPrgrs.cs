/*
 * Draws a progress bar shaped to a bitmap: the control's window region comes from one of two
 * embedded images. Each paint layers a vertical gradient background, a row of gradient bricks
 * sized from Value against Maximum, a one-pixel frame along the region's edge with a white inner
 * rectangle, and a centred percentage. Maximum and Value guard each other, so raising both needs
 * Maximum set first and lowering both needs Value set first; a rejected value is dropped silently.
 * Each accepted change repaints at once, through Invoker when called off the UI thread.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace lbxutl32.Components
{
    public class CtrlPrgrs : Control
    {
        internal bool LocalFormMode
        {
            get { return m_LocalFormMode; }
            set { m_LocalFormMode = value; }
        }

        public bool TextMode
        {
            get { return m_TextMode; }
            set { m_TextMode = value; }
        }

        /// <summary>
        /// The percentage is truncated: Value 37 of Maximum 150 gives 24.67, so "24 %". A result
        /// outside 1..100 yields the empty string, so OnPaint draws no text at 0%.
        /// </summary>
        private string GetText()
        {
            string zRetval = string.Empty;

            int i = (int)(((double)Value / (double)Maximum) * 100);

            if (i > 0 && i <= 100)
                zRetval = string.Format("{0} {1}", i, "%");

            return zRetval;
        }

        public int Maximum
        {
            get
            {
                return m_Max;
            }
            set
            {
                // Ignoring a maximum below the current Value keeps Value <= Maximum; setting the
                // same maximum skips the repaint.
                if (value >= Value)
                {
                    if (m_Max != value)
                    {
                        m_Max = value;
                        HandleParamsChanged();
                    }
                }
            }
        }
        public int Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // A value above Maximum is ignored; negative values are stored, but RenderBricks
                // then draws nothing and GetText returns empty.
                if (value <= Maximum)
                {
                    if (m_Value != value)
                    {
                        m_Value = value;
                        HandleParamsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the counters directly, bypassing the setters' range checks and their repaint.
        /// </summary>
        private void UpdateCountersEx(int max, int val, int cnt, bool gliph, bool wait)
        {
            m_Max = max;
            m_Value = val;
            m_Count = cnt;
        }
        private void HandleParamsChanged()
        {
            // Invoke blocks the caller until Refresh has run on the handle's thread; Invoker is
            // null only until the constructor assigns it.
            if (InvokeRequired && null != Invoker)
                Invoke(Invoker);
            else
                Refresh();
        }
        private IntPtr HRGN
        {
            get { return m_hRgn; }
            set { m_hRgn = value; }
        }
        private Region RegionObj
        {
            get { return m_RegionObj; }
            set { m_RegionObj = value; }
        }
        private Graphics HRGNGRPHOBJ
        {
            get { return m_RgnGraphics; }
            set { m_RgnGraphics = value; }
        }

        private const string RESOURCE_PATH = "_Resources._bar";
        private const string IDR_BAR_IMGN1 = "prg0.png";
        private const string IDR_BAR_IMGN2 = "prg1.png";

        /// <summary>
        /// Order matters because each layer paints over the one before; bricks use the first colour
        /// set and a 10-pixel step.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            string zGliph;
            Rectangle rc = ClientRectangle;

            RenderBckGnd(rc, pe);

            RenderBricks(rc, pe, Maximum, Value, 10, true);

            RenderFrame(pe, RegionObj, Width, Height);

            if (!string.IsNullOrEmpty(zGliph = GetText()))
                RenderText(pe, zGliph);
        }

        private static ColorBlend get_blendBrick(bool Default)
        {
            // Positions and Colors must be equal in length, starting at 0 and ending at 1, for the
            // brush to accept the blend.
            ColorBlend blend = new ColorBlend(4);
            blend.Positions = new float[] { 0, 0.58f, 0.67f, 1 };
            if (Default)
            {
                blend.Colors = new Color[]{
                 Color.FromArgb(205, 222, 245),
                 Color.FromArgb(111, 143, 187),
                  Color.FromArgb(87, 144, 204),
                 Color.FromArgb(148, 181, 224)
            };
            }
            else
            {
                blend.Colors = new Color[]{
                 Color.GhostWhite,
                 Color.LightGray,
                 Color.LightGray,
                 Color.Gray
            };
            }
            return blend;
        }
        private static ColorBlend get_blendBk()
        {
            ColorBlend blend = new ColorBlend(4);
            // These three-element arrays replace the ones sized by the constructor's count, so the
            // blend has three stops.
            blend.Positions = new float[] { 0, 0.5f, 1f };

            blend.Colors = new Color[]{
                Color.FromArgb(255, 255, 255),
                 Color.FromArgb(227, 237, 250),
                 Color.FromArgb(244, 243, 245)
            };
            return blend;
        }

        private static LinearGradientBrush get_blendBrush(Rectangle rc, bool Default)
        {
            // The gradient spans rc plus one pixel on each side, the area RenderBckGnd fills, so
            // each brick shows only the band of it between its own top and bottom; the two colours
            // given here are overridden by InterpolationColors.
            return new LinearGradientBrush(Rectangle.Inflate(rc, 1, 1),
                Color.FromArgb(205, 222, 245),
                Color.FromArgb(148, 181, 224),
                LinearGradientMode.Vertical)
            { InterpolationColors = get_blendBrick(Default) };
        }
        private static LinearGradientBrush get_blendBrush(Rectangle rc)
        {
            return new LinearGradientBrush(Rectangle.Inflate(rc, 1, 1),
                Color.FromArgb(255, 255, 255),
                Color.FromArgb(244, 243, 245),
                LinearGradientMode.Vertical)
            { InterpolationColors = get_blendBk() };
        }
        private static void RenderBckGnd(Rectangle rc, PaintEventArgs e)
        {
            using (LinearGradientBrush blend = get_blendBrush(rc))
            {
                e.Graphics.FillRectangle(blend, Rectangle.Inflate(rc, 1, 1));
            }
        }
        /// <summary>
        /// Frames the region one pixel wide in the border colour (what GDI's FrameRgn did): the
        /// border is the region less the points whose four neighbours are all inside it.
        /// </summary>
        private static void RenderFrame(PaintEventArgs e, Region rgn, int Width, int Height)
        {
            // With no region, only the white inner rectangle is drawn.
            if (null != rgn)
                using (Region inner = rgn.Clone())
                using (Brush color = new SolidBrush(Color.FromArgb(162, 185, 219)))
                {
                    foreach (Point d in new[] { new Point(1, 0), new Point(-1, 0), new Point(0, 1), new Point(0, -1) })
                        using (Region moved = rgn.Clone()) { moved.Translate(d.X, d.Y); inner.Intersect(moved); }
                    using (Region border = rgn.Clone()) { border.Exclude(inner); e.Graphics.FillRegion(color, border); }
                }

            // DrawRectangle covers one pixel beyond its width and height, so for Width 100 the
            // outline runs from x 2 to x 97, a two-pixel margin on both sides.
            Rectangle inf = new Rectangle(2, 2, Width - 5, Height - 5);

            /// render inf bck
            e.Graphics.DrawRectangle(Pens.White, inf);
        }
        private static void RenderBricks(Rectangle rc, PaintEventArgs e, int Max, int Val, int Step, bool Default)
        {
            int stop, i = 0, cnt;

            using (LinearGradientBrush brush = get_blendBrush(rc, Default))
            {
                if (Max > 0 && Val > 0)
                {
                    if (Val <= Max)
                    {
                        // stop is the filled length in pixels: Val 50 of Max 100 on a 200-pixel
                        // control gives 100; under one pixel truncates to 0 and nothing is drawn.
                        if ((stop = (int)((double)Val / (double)Max * (double)rc.Width)) > 0)
                        {
                            // One brick per Step pixels up to and including stop, so floor(stop /
                            // Step) + 1 bricks: 11 for stop 100 and Step 10.
                            for (cnt = 0, i = 0; !(i > stop); i += Step)
                            {
                                // Brick n starts at x = 4 + n * (Step + 1), inset 4 pixels top and
                                // bottom and Step - 2 wide: with Step 10 at 4, 15, 26, each 8 wide
                                // with 3-pixel gaps.
                                Rectangle brick = new Rectangle(2 + cnt * (Step - 1) + (2 * (cnt + 1)), 4, Step - 2, rc.Height - 8);
                                e.Graphics.FillRectangle(brush, brick);
                                cnt += 1;
                            }
                        }
                    }
                }
            }
        }
        private static void RenderText(PaintEventArgs e, string zText)
        {
            // The text is centred both ways inside the paint event's clip rectangle, the whole
            // client area when Refresh started the paint.
            StringFormat sf = new StringFormat();

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (Brush captionBrush = new SolidBrush(Color.FromArgb(30, 54, 88)))
            {
                e.Graphics.DrawString(zText, SystemFonts.SmallCaptionFont, captionBrush, e.ClipRectangle, sf);
            }
        }

        private void ReleaseRegion()
        {
            // Acts only after Loadregion has set HRGNGRPHOBJ, and clears the fields so Loadregion
            // can run again.
            if (null != HRGNGRPHOBJ)
            {
                Region.Dispose();
                RegionObj.ReleaseHrgn(HRGN);
                HRGNGRPHOBJ.Dispose();
                HRGNGRPHOBJ = null;
                HRGN = IntPtr.Zero;
                Region = null;
            }
        }
        /// <summary>
        /// The bitmap's region becomes the control's Region and the control takes the image's size;
        /// the GDI handle and its Graphics stay held until ReleaseRegion, which must run before
        /// another load.
        /// </summary>
        private void Loadregion(Image img)
        {
            HRGNGRPHOBJ = CreateGraphics();

            RegionObj = Utils.GetRegion(img as Bitmap);

            HRGN = RegionObj.GetHrgn(HRGNGRPHOBJ);

            Width = img.Width;
            Height = img.Height;

            Region = RegionObj;
        }

        /// <summary>
        /// true shapes the control to prg0.png, false to prg1.png; every set reloads, even with an
        /// unchanged value.
        /// </summary>
        [Category("Appearance")]
        public bool IsDefaultType
        {
            get
            {
                return m_bIsDefaultType;
            }
            set
            {
                m_bIsDefaultType = value;
                ReleaseRegion();
                Loadregion(value ? Images[0] : Images[1]);
            }
        }

        /// <summary>
        /// Loaded once for the type and shared by all instances.
        /// </summary>
        static Image[] Images = new Image[]{
            Utils.GetImage(RESOURCE_PATH,IDR_BAR_IMGN1),
            Utils.GetImage(RESOURCE_PATH,IDR_BAR_IMGN2)
        };

        private MethodInvoker Invoker;
        private int m_Max;
        private int m_Value;
        private int m_Count;
        private bool m_LocalFormMode;
        private bool m_TextMode;
        private IntPtr m_hRgn;
        private Region m_RegionObj;
        private Graphics m_RgnGraphics;
        private bool m_bIsDefaultType = false;
        [DllImport("gdi32.dll")]
        private static extern Boolean FrameRgn(int hdc, int hrgn, int hrb, int dx, int dy);
        [DllImport("gdi32.dll")]
        private static extern Int32 CreateSolidBrush(int clr);
        [DllImport("gdi32.dll")]
        private static extern Boolean DeleteObject(int hGdi);
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Double buffering with all painting in WM_PAINT keeps frequent repaints from flickering;
        /// loading prg1.png here matches the false default of IsDefaultType.
        /// </summary>
        public CtrlPrgrs()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Loadregion(Images[1]);

            m_Max = 0;
            m_Value = 0;
            m_Count = 0;

            Invoker = new MethodInvoker(this.Refresh);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
