/*
 * Hosts a strip of LinkControl items inside a rectangle, paints a background behind them and
 * positions them with a pluggable StripLayout strategy. The StripLayout subclasses, created
 * through FactoryStripLayout, do one of three things: wrap controls into rows from the left or the
 * right, stack them one per line, or shift their existing positions by the strip's origin. The
 * strip keeps its own bounds, which back Width, Height and the drawing area. It passes those
 * bounds to the layout, shrunk by LeftOffset and TopOffset, together with LineHeight. Layout runs
 * in the constructor and again whenever SetNewSize changes the size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Abstracts.View;
using UIInfrastructure.Strategies;

namespace UIInfrastructure.Containers
{
    public class ActionsStripControl : LinksChildContainer
    {
        #region subclasses
        /// <summary>
        /// Strategy that positions controls within the given bounds; lineHeight is the vertical
        /// step from one row to the next.
        /// </summary>
        public abstract class StripLayout
        {
            public abstract void ArrangeControls(Rectangle bounds,int lineHeight,List<LinkControl> controls);
        }
        /// <summary>
        /// this class creates differents instances of concrete Strip layout strategy 
        /// </summary>
        public class FactoryStripLayout
        {
            /// <summary>
            /// Each property access returns a new instance with default settings.
            /// </summary>
            public static StripLayout WrapLTR{get { return new StripLayoutWrapLTR(); }}
            public static StripLayout WrapRTL  { get { return new StripLayoutWrapRTL(); } }
            public static StripLayout List{get { return new StripLayoutList(); }}
            public static StripLayout RelativePosition{get {return new StripLayoutRelativePosition ();}}

        }
        public class StripLayoutWrapLTR : StripLayout
        {
            private readonly int padding;

            public StripLayoutWrapLTR() : this(5)
            {
            }

            public StripLayoutWrapLTR(int padding)
            {
                this.padding = padding;
            }

            public override void ArrangeControls(Rectangle bounds, int lineHeight, List<LinkControl> controls)
            {
                var curX = bounds.Left;
                var curY = bounds.Top;
                // Only the first row keeps padding clear at the right edge; after a wrap,
                // boundsRight becomes bounds.Right. With Left 0, Right 100 and padding 5, three
                // controls 40 wide land at x 0 and 45. The third then starts a new row at x 0, one
                // lineHeight lower, because 90 + 40 exceeds 95.
                var boundsRight = bounds.Right - padding;
                foreach (LinkControl c in controls)
                {
                    if (!c.Visible)
                        continue;
                    // A control wider than the remaining row moves down a line even when it is the
                    // first one placed. It is then put at bounds.Left whatever its width.
                    if (curX + c.Width > boundsRight)
                    {
                        curY += lineHeight;
                        curX = bounds.Left;
                        boundsRight = bounds.Right;
                    }
                    c.Location = new Point(curX, curY);
                    curX += c.Width + padding;
                }
            }
        }

        /// <summary>
        /// Treats each control's current Location as relative and shifts it by the bounds origin.
        /// Visibility is ignored, and each call adds the offset again.
        /// </summary>
        internal class StripLayoutRelativePosition : StripLayout
        {
            public override void ArrangeControls(Rectangle bounds, int lineHeight, List<LinkControl> controls)
            {
                foreach(LinkControl c in controls)
                {
                    // Location is a struct property, so the offset copy is assigned back.
                    var location = c.Location;
                    location.Offset(bounds.Location);
                    c.Location = location;
                }
            }
        }
    

        public class StripLayoutWrapRTL : StripLayout
        {
            private readonly int padding;

            public StripLayoutWrapRTL() : this(5)
            {
            }

            public StripLayoutWrapRTL(int padding)
            {
                this.padding = padding;
            }

            public override void ArrangeControls(Rectangle bounds, int lineHeight, List<LinkControl> controls)
            {
                // Fills rows from the right, with each control's right edge at curX. With Right
                // 100 and padding 5, a control 30 wide goes to x 65 and curX becomes 60.
                var curX = bounds.Right - padding;
                var curY = bounds.Top;
                var boundsLeft = bounds.Left + padding;
                foreach (LinkControl c in controls)
                {
                    if (!c.Visible)
                        continue;
                    if (curX - c.Width < boundsLeft)
                    {
                        curY += lineHeight;
                        curX = bounds.Right - padding;
                        boundsLeft = bounds.Left + padding;
                    }
                    c.Location = new Point(curX -c.Width, curY);
                    curX -= c.Width + padding;
                }
            }
        }
        /// <summary>
        /// Stacks visible, non-null controls one per line at bounds.Left, ignoring their widths.
        /// </summary>
        internal class StripLayoutList : StripLayout
        {
            public override void ArrangeControls(Rectangle bounds, int lineHeight, List<LinkControl> controls)
            {
                var curX = bounds.Left;
                var curY = bounds.Top;
                foreach (LinkControl c in controls)
                {
                    if (c == null || !c.Visible)
                        continue;
                    c.Location = new Point(curX, curY);
                    curY += lineHeight;
                }
            }
        }
        #endregion


        /// <summary>
        /// Defaults to FactoryBackgrounds.SimpleColor with blue.
        /// </summary>
        Background background = FactoryBackgrounds.SimpleColor(Color.Blue);
        /// <summary>
        /// The strip's own area: Width, Height and Draw read it, and the Location setter keeps its
        /// origin in step with the base location.
        /// </summary>
        protected Rectangle bounds;

        StripLayout layout;

        public StripLayout Layout
        {
            get { return layout; }
            set { layout = value; }
        }
        public Background Background
        {
            get { return background; }
            set
            {
                // The outgoing background is disposed here, so the strip owns whichever background
                // it holds.
                background.Dispose();
                background = value;
            }
        }

        /// <summary>
        /// Zero until set, so wrap and list layouts place every row at the same y.
        /// </summary>
        int lineHeight;

        public int LineHeight
        {
            get { return lineHeight; }
            set { lineHeight = value; }
        }

        public override Int32 Width
        {
            get { return bounds.Width; }
        }

        public override Int32 Height
        {
            get { return bounds.Height; }
        }
        public override Point Location
        {
            get
            { return base.Location;} 
            set
            {base.Location =value;
            bounds.Location = value;}
        }


#region offsets

        /// <summary>
        /// Rectangle.Inflate with the negated offsets shrinks the area on both sides: bounds
        /// (0,0,200,50) with LeftOffset 10 and TopOffset 4 gives (10,4,180,42).
        /// </summary>
        int leftOffset = 0;

        public int LeftOffset
        {
            get { return leftOffset; }
            set { leftOffset = value; }
        }

        int topOffset = 0;

        public int TopOffset
        {
            get { return topOffset; }
            set { topOffset = value; }
        } 
#endregion

        /// <summary>
        /// Runs the default wrap layout once at construction, while both offsets and LineHeight are
        /// still 0, so the layout sees the full bounds.
        /// </summary>
        public ActionsStripControl(Rectangle bounds) : base(bounds.Location)
        {
            Layout = FactoryStripLayout.WrapLTR;
            this.bounds = bounds;

            Layout.ArrangeControls(
                Rectangle.Inflate(bounds, -LeftOffset, -TopOffset),LineHeight,controls);
        }

        public void SetNewSize(int newWidth, int newHeight)
        {
            if (Disposing || IsDisposed)
                return;
            // Keeps the current origin and replaces only the size before re-running the layout.
            bounds.Size = new Size(newWidth, newHeight);
            RearrangeControls();
        }
        void RearrangeControls()
        {
            if (Disposing || IsDisposed)
                return;
            // The Layout setter accepts null; in that case controls keep their positions.
            if (Layout == null)
                return;
         Layout.ArrangeControls(
               Rectangle.Inflate(bounds, -LeftOffset, -TopOffset), LineHeight, controls);
        }
   


        /// <summary>
        /// Only delegates to the base. Adding a control does not rearrange, so the layout positions
        /// it on the next SetNewSize.
        /// </summary>
        public override void Add(LinkControl control)
        {
            base.Add(control);
        }
        public override void Draw(Graphics graphics)
        {
            if (Disposing || IsDisposed)
                return;
            // The background is painted first so that base.Draw paints over it.
            background.Draw(graphics, bounds);
            base.Draw(graphics);

        }
        public override void Dispose()
        {
            if (background != null) background.Dispose();
            base.Dispose();
        }
    }
}
