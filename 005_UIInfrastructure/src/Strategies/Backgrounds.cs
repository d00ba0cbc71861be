/*
 * Paints the area given to Draw using one of several Background strategies: nothing at all, a
 * solid fill, a one-rectangle outline, a single border line, a positioned or stretched picture, or
 * a cached bitmap of a rounded rectangle. Pens and brushes are built once in the constructors from
 * the colour and thickness passed in and are reused by every Draw call, and the Dispose overrides
 * release the pen or brush they created before calling base.Dispose. The picture and rounded
 * frames rely on the inherited image and on UpdateBackgroundImage to prepare their drawing when
 * the bounds change, so Draw itself stays cheap.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace UIInfrastructure.Strategies
{
    /// <summary>
    /// Simple class for creating special background
    /// </summary>

    // *********************************************************************************************
    // All simple color backgrounds
    // *********************************************************************************************
    //
    // Background with no drawing
    //
    //*********************************************************************************************
    [DebuggerStepThrough]
    public class BackgroundEmpty : Background
    {
        /// <summary>
        /// Leaves the bounds untouched, so whatever is already on the surface remains.
        /// </summary>
        [DebuggerStepThrough]
        public override void Draw(Graphics g, Rectangle bounds)
        {
        }
    }

    //*********************************************************************************************
    //
    // Simple Color background, you can ask a Solid brush with all the desired characteristics
    //
    //*********************************************************************************************
    [DebuggerStepThrough]
    public class BackgroundSimpleColor : Background
    {
        #region Backgrounds
        /// <summary>
        /// Created once in the constructor and reused by every Draw until Dispose releases it.
        /// </summary>
        public Brush Brush { get; private set; }
        #endregion

        public BackgroundSimpleColor(Color bgcolor)
        {
            Brush = new SolidBrush(bgcolor);
        }

        [DebuggerStepThrough]
        public override void Draw(Graphics g, Rectangle bounds)
        {
            // Fills the whole bounds, including the last row and column.
            g.FillRectangle(Brush, bounds);
        }

        public override void Dispose()
        {
            Brush.Dispose();
            base.Dispose();
        }
    }

    [DebuggerStepThrough]
    class BackgroundBoundedBox : Background
    {
        #region Backgrounds
        public Pen Pen { get; private set; }
        #endregion

        public BackgroundBoundedBox(Color bgcolor)

            : this(bgcolor, 1f)
        {
        }

        /// <summary>
        /// The one-argument constructor passes a thickness of 1.
        /// </summary>
        public BackgroundBoundedBox(Color bgcolor, float thickness)
        {
            Pen = new Pen(bgcolor, thickness);
        }

        [DebuggerStepThrough]
        public override void Draw(Graphics g, Rectangle bounds)
        {
            // Width and height are reduced by one because a GDI+ outline spans Width + 1 pixels;
            // bounds (0,0,100,50) give an outline covering x 0..99 and y 0..49.
            g.DrawRectangle(Pen, new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1));
        }

        #region Overrides of Background
        /// <summary>
        /// Releases all resources used by this control.
        /// </summary>
        public override void Dispose()
        {
            Pen.Dispose();
            base.Dispose();
        }
        #endregion
    }

    //*********************************************************************************************
    //
    // Background border, it's a simple custom border that draws a desired line, where you ask.
    // There exisat the capability of scalated the border to a certain witdth, but beware that sometimes this type
    // makes a const space between controls that have borders and other spaces variables.
    //
    //*********************************************************************************************
    [DebuggerStepThrough]
    public class BackgroundBorder : Background
    {
        /// <summary>
        /// Solid and Solid_1 draw the same rectangle, and any value not matched by another case is
        /// drawn as Top.
        /// </summary>
        public enum BorderStyles
        {
            Top,
            Left,
            Bottom,
            Right,
            Solid,
            Solid_1
        }

        #region Backgrounds
        public Pen Pen { get; private set; }
        public BorderStyles BorderStyle { get; set; }
        #endregion

        public BackgroundBorder(Color bgcolor):this(bgcolor, 1f)
        {
        }

        public BackgroundBorder(Color bgcolor, float thickness)
        {
            Pen = new Pen(bgcolor, thickness);
        }

        [DebuggerStepThrough]
        public override void Draw(Graphics g, Rectangle bounds)
        {
            switch (BorderStyle)
            {
                case BorderStyles.Right:
                    // Right and Bottom are drawn at X+Width-1 and Y+Height-1, the last pixel
                    // inside the bounds.
                    g.DrawLine(Pen, bounds.X + bounds.Width - 1, bounds.Y, bounds.X + bounds.Width - 1, bounds.Y + bounds.Height);
                    break;
                case BorderStyles.Left:
                    // The left line runs the full height from bounds.Y to bounds.Y + Height.
                    g.DrawLine(Pen, bounds.X, bounds.Y, bounds.X, bounds.Y + bounds.Height);
                    break;
                case BorderStyles.Bottom:
                    g.DrawLine(Pen, bounds.X, bounds.Y + bounds.Height - 1, bounds.Width - 1, bounds.Y + bounds.Height - 1);
                    break;
                case BorderStyles.Solid:
                case BorderStyles.Solid_1:
                    // The same one-pixel reduction as in BackgroundBoundedBox keeps the outline
                    // inside the bounds.
                    g.DrawRectangle(Pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    break;
                default:
                case BorderStyles.Top:
                    g.DrawLine(Pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Y);
                    break;
            }
        }

        public override void Dispose()
        {
            Pen.Dispose();
            base.Dispose();
        }
    }

    //*********************************************************************************************
    //
    // Right Border, it's a simple border that draws a right line (Example: line of a menus)
    // 
    //
    //*********************************************************************************************
    [DebuggerStepThrough]
    class BackgroundRightBorder : Background
    {
        #region Backgrounds
        public Pen Pen { get; private set; }
        #endregion

        public BackgroundRightBorder(Color bgcolor):this(bgcolor, 1f)
        {
        }

        public BackgroundRightBorder(Color bgcolor, float thickness)
        {
            Pen = new Pen(bgcolor, thickness);
        }

        public override void Draw(Graphics g, Rectangle bounds)
        {
            // The line is placed from the Graphics origin rather than bounds.X and bounds.Y;
            // bounds 200 wide give a line at x = 199 from y 0 to Height.
            g.DrawLine(Pen, bounds.Width - 1, 0, bounds.Width - 1, bounds.Height);
        }

        public override void Dispose()
        {
            Pen.Dispose();
            base.Dispose();
        }
    }

    // *********************************************************************************************
    // All picture backgrounds
    // *********************************************************************************************
    //
    //*********************************************************************************************
    //
    // Stretchs any input image
    //
    //*********************************************************************************************
    // A background specified picture to the control
    [DebuggerStepThrough]
    class BackgroundPicture : Background
    {
        /// <summary>
        /// Set only through the bool constructor; when true, Draw stretches the image to the size
        /// of the bounds.
        /// </summary>
        private readonly bool scaled;
        private readonly FactoryBackgrounds.PictureAlignment alignment;
        /// <summary>
        /// Drawing offsets worked out by UpdateBackgroundImage and kept until the bounds change.
        /// </summary>
        private int left;
        private int top;

        /// <summary>
        /// Without an alignment the picture sits at the top-left of the bounds, unscaled.
        /// </summary>
        public BackgroundPicture(Image backgroundImage):this(backgroundImage, FactoryBackgrounds.PictureAlignment.TopLeftUnscaled)
        {
        }

        public BackgroundPicture(Image backgroundImage, FactoryBackgrounds.PictureAlignment alignment)
        {
            image = backgroundImage;
            this.alignment = alignment;
        }

        /// <summary>
        /// Chains to TopLeftUnscaled first, so a scaled picture is stretched from the bounds'
        /// top-left corner.
        /// </summary>
        public BackgroundPicture(Image backgroundImage, bool scaled):this(backgroundImage, FactoryBackgrounds.PictureAlignment.TopLeftUnscaled)
        {
            this.scaled = scaled;
        }

        [DebuggerStepThrough]
        protected override void UpdateBackgroundImage(Rectangle bounds)
        {
            // Any alignment other than BottomRight and TopRight uses the bounds' top-left corner.
            switch (alignment)
            {
                default:
                    left = bounds.Left;
                    top = bounds.Top;
                    break;
                case FactoryBackgrounds.PictureAlignment.BottomRight:
                    // Places the image against the right and bottom edges: bounds 200x100 with a
                    // 40x30 image give left 160 and top 70. An image wider than the bounds gets a
                    // negative left and is cut off on that side.
                    left = bounds.Width - image.Width;
                    top = bounds.Height - image.Height;
                    break;
                case FactoryBackgrounds.PictureAlignment.TopRight:
                    top = bounds.Top;
                    left = bounds.Width - image.Width;

                    break;
            }

        }

        [DebuggerStepThrough]
        public override void Draw(Graphics g, Rectangle bounds)
        {
            // Offsets are recomputed only when the bounds differ from the last ones drawn, so
            // repeated paints at one size skip the work.
            if (!lastRectangle.Equals(bounds))
            {
                lastRectangle = bounds;
                UpdateBackgroundImage(bounds);
            }

            if (Enabled)
            {
                if (scaled)
                    g.DrawImage(image, left, top, bounds.Width, bounds.Height);
                else
                    g.DrawImage(image, left, top, image.Width, image.Height);
            }
            else
            {
                // The disabled image is drawn grayed at the bounds' corner, without the alignment
                // offsets or scaling.
                ControlPaint.DrawImageDisabled(g, image, bounds.X, bounds.Y, Color.Gray);
            }
        }
        #region Overrides of Background
        /// <summary>
        /// Releases all resources used by this control, except the image when HoldDispose is set.
        /// </summary>
        public override void Dispose()
        {
            // Only the image is released here, and only when HoldDispose is not set.
            if (image != null && !HoldDispose) image.Dispose();
        }
        #endregion
    }

    //*********************************************************************************************
    //
    // All Shape Counter Backgrounds for Round Buttons
    //
    // Squares back ground
    // Round Squares Background
    //
    //*********************************************************************************************
    [DebuggerStepThrough]
    class BackgroundRoundFrame : Background
    { 
        #region Backgrounds
        private readonly Pen pen;
        private readonly Brush brush;
        #endregion


        public BackgroundRoundFrame(Color borderColor, Color insideColor)
        {
            pen = new Pen(borderColor);
            brush = new SolidBrush(insideColor);
        }

        /// <summary>
        /// Rebuilds the cached bitmap at the size of the bounds, disposing the previous bitmap
        /// first.
        /// </summary>
        protected override void UpdateBackgroundImage(Rectangle bounds)
        {
            image.Dispose();
            image = new Bitmap(bounds.Width, bounds.Height); 
            System.Drawing.Drawing2D.GraphicsPath graph = Extra.GraphicAssistant.GetRoundRectangle(
                new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1), 7);
            using (Graphics g = Graphics.FromImage(image))
            {
                // Filling before drawing the outline keeps the border on top of the fill.
                g.FillPath(brush, graph);
                g.DrawPath(pen, graph);
            }
        }
        #region Overrides of Background
        public override void Dispose()
        {
            pen.Dispose(); base.Dispose();
        }
        #endregion

    }

    [DebuggerStepThrough]
    class BackgroundRoundFrameBottom : Background
    {
        #region Backgrounds
        private readonly Pen pen;
        private readonly Brush brush;
        #endregion

        public BackgroundRoundFrameBottom(Color borderColor, Color insideColor)
        {
            pen = new Pen(borderColor);
            brush = new SolidBrush(insideColor);
        }

        protected override void UpdateBackgroundImage(Rectangle bounds)
        {
            image.Dispose();
            image = new Bitmap(bounds.Width, bounds.Height);
            // The rectangle starts 7 pixels above the bounds and is 7 pixels taller, so its top
            // lies outside the bitmap and is clipped: bounds (0,0,100,40) give a rectangle
            // spanning y -7 to 39, leaving only the bottom corners visibly rounded.
            System.Drawing.Drawing2D.GraphicsPath graph = Extra.GraphicAssistant.GetRoundRectangle(new Rectangle(bounds.X, bounds.Y - 7, bounds.Width - 1, bounds.Height - 1 + 7), 7);
            using (Graphics g = Graphics.FromImage(image))
            {
                // The fill is painted before the outline so the border stays visible on top.
                g.FillPath(brush, graph);
                g.DrawPath(pen, graph);
            }
        }
        #region Overrides of Background
        public override void Dispose()
        {
            pen.Dispose(); base.Dispose();
        }
        #endregion

    }
}
