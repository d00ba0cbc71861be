/*
 * A composite link control that holds child LinkControl objects and acts as one control. Its width
 * and height are the sums of the children's, and its region is the union of the children's regions
 * shifted by its own Location. Drawing and disposal are passed on to each child in list order. If
 * loadStates is set, the constructor builds four state objects, each sized from the children
 * present at that moment. Add appends a child and then calls InvalidateRegion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;

namespace UIInfrastructure.Controls
{
    [DebuggerStepThrough]
    public class MultiLinkControl : LinkControl
    {
        private List<LinkControl> controlList = null;
        public List<LinkControl> controls
        {
            get { return this.controlList; }
            private set { this.controlList = value; }
        }

        public override int Width
        {
            get
            {
                int width = 0;
                // Both Width and Height add up every child, so children of 40x20 and 60x20 report
                // 100 wide and 40 high.
                foreach (LinkControl ctrl in this.controls) width += ctrl.Width;
                return width;
            }
        }
        public override int Height
        {
            get
            {
                int height = 0;
                foreach (LinkControl ctrl in this.controls) height += ctrl.Height;
                return height;
            }
        }

        public override Region MyRegion
        {
            get
            {
                // The built region is cached and returned as-is until myRegion is null again.
                if (this.myRegion != null) return this.myRegion;

                // First, clear the region to a defined "empty" region.
                this.myRegion = new Region();
                this.myRegion.MakeEmpty();

                // A disabled or hidden control, or one with no list, yields the empty region, and
                // that empty region is cached too.
                if (!this.Enabled || !this.Visible || this.controls == null) return this.myRegion;
                foreach (LinkControl ctrl in this.controls) if (ctrl.MyRegion != null) this.myRegion.Union(ctrl.MyRegion);
                // The union is moved by this control's Location, so a child area at (0,0) ends up
                // at (10,5) when Location is (10,5).
                this.myRegion.Translate(this.Location.X, this.Location.Y);
                return this.myRegion;
            }
        }

        public MultiLinkControl(Point location, IList<LinkControl> newControls, bool loadStates) : base(location)
        {
            if (newControls != null)
            {
                // Copies the caller's list, so later changes to that list do not reach this
                // control.
                this.controls = new List<LinkControl>(newControls);
            }
            else
            {
                this.controls = new List<LinkControl>();
            }


            // State sizes are fixed here, so children added later through Add are not counted in
            // them.
            if (loadStates)
            {
                this.MouseNormalState = new MultiLinkControlStates.Normal(this.controls);
                this.MouseDownState = new MultiLinkControlStates.Down(this.controls);
                this.MouseHoverState = new MultiLinkControlStates.Hover(this.controls);
                this.MouseDisabledState = new MultiLinkControlStates.Disabled(this.controls);
                this.InvalidateRegion();
            }
        }

        public virtual void Add(LinkControl control)
        {
            this.controls.Add(control);

            // Any region already built no longer includes the new child, so the cache is reset
            // here.
            this.InvalidateRegion();
        }

        public override String Description
        {
            // The setter ignores its value, and the getter always returns an empty string.
            set { }
            get { return String.Empty; }
        }

        public override void Draw(Graphics graphics)
        {
            // Children are drawn in list order, so a later child paints over an earlier one where
            // they overlap.
            if (!this.Enabled || !this.Visible || this.Disposing || this.IsDisposed) return;
            foreach (LinkControl ctrl in this.controls)
                ctrl.Draw(graphics);
        }

        public override void Dispose()
        {
            // Set before the children are released, so Draw returns early while teardown is under
            // way.
            this.Disposing = true;

            if (this.controls != null)
            {
                foreach (LinkControl ctrl in this.controls)
                    if (ctrl != null) ctrl.Dispose();
                this.controls.Clear();
                // After this the list is null, and Draw, Width and Height, which loop over it, can
                // no longer be used.
                this.controls = null;
            }

            base.Dispose();
        }

        #region states classes

        internal abstract class MultiLinkControlStates : LinkControlStates
        {
            protected MultiLinkControlStates()
            {
            }

            internal abstract class MultiLinkControlState : LinkControlState
            {
                private int width;

                private int height;

                public override int Width
                {
                    get { return this.width; }
                    protected set { this.width = value; }
                }

                public override int Height
                {
                    get { return this.height; }
                    protected set { this.height = value; }
                }

                /// <summary>
                /// Sums the sizes once at construction; children of 30x10 and 50x10 give a state of
                /// 80x20.
                /// </summary>
                protected MultiLinkControlState(IEnumerable<LinkControl> controls)
                {
                    this.width = 0;
                    this.height = 0;
                    foreach (LinkControl ctrl in controls)
                    {
                        this.width += ctrl.Width;
                        this.height += ctrl.Height;
                    }
                }
                public override void Dispose()
                {
                    // Only LinkRegion is released here; the children belong to the owning control,
                    // which disposes them.
                    if (this.LinkRegion != null) this.LinkRegion.Dispose();
                }
            }

            internal sealed class Down: MultiLinkControlState
            {
                public Down(IList<LinkControl> controls)
                    : base(controls)
                {
                }
            }

            internal sealed class Normal: MultiLinkControlState
            {
                public Normal(IEnumerable<LinkControl> controls)
                    : base(controls)
                {
                }
            }

            internal sealed class Disabled: MultiLinkControlState
            {
                public Disabled(IEnumerable<LinkControl> controls)
                    : base(controls)
                {
                }
            }
            internal sealed class Hover: MultiLinkControlState
            {
                public Hover(IEnumerable<LinkControl> controls)
                    : base(controls)
                {
                }
            }
        }

        #endregion
    }
}
