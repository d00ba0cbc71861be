/*
 * Dispatches mouse input to child LinkControls that share one location and hit-test against a
 * region moved to the origin. Setting Location moves every child to the same point, and MyRegion
 * is built from the base region once and then cached. Clicks, hover and mouse-down go to the child
 * whose region contains the pointer, and the inherited lastChanged remembers the child most
 * recently changed so it can be reset when the pointer leaves it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Controls;
using UIInfrastructure.Strategies;

namespace UIInfrastructure.Abstracts.Controls
{
    public abstract class LinksChildContainer : LinksContainer
    {
        public override Region MyRegion
        {
            get
            {
                // The region is cached and reused until myRegion is null again; the first call
                // moves the base region by minus Location, so a region starting at (10,20) with
                // Location (10,20) starts at (0,0).
                if (myRegion != null)
                    return myRegion;

                myRegion = base.MyRegion;
                myRegion.Translate(-Location.X, -Location.Y);
                return myRegion;
            }
        }

        /// <summary>
        /// The original region translated to zero pos. This because the child inside this item will share region.
        /// </summary>
        public override Point Location
        {
            get { return base.Location; }
            set
            {
                base.Location = value;

                // Every child gets the same location, and the region is invalidated only after all
                // of them have moved.
                foreach (LinkControl control in controls)
                {
                    control.Location = value; //only one enough because each child will share the same region
                }
                InvalidateRegion(); 
            }
        }

        protected LinksChildContainer(Point location) : base(location) { }

        protected LinksChildContainer(Point location, params LinkControl[] newControls)
            : base(location, newControls)
        { }

        #region Receiving events
        public override void FireMouseClick(MouseEventArgs e)
        {
            // Unlike OnMouseClick, neither Enabled nor child visibility is checked; only the first
            // child containing the point gets the click.
            foreach (LinkControl control in controls)
            {
                if (control.MyRegion.IsVisible(e.X, e.Y))
                {
                    control.FireMouseClick(e);
                    return;
                }
            }
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            foreach (LinkControl control in controls)
            {
                if (control.Visible && control.MyRegion.IsVisible(e.X, e.Y))
                {
                    control.FireMouseClick(e);
                    return;
                }
            }
        }

        public override void SetStateMouseHover(MouseEventArgs e)
        {
            // The previous child is reset first if the pointer has left it, so a stale hover does
            // not remain.
            if (!lastChanged.MyRegion.IsVisible(e.X, e.Y))
            {
                lastChanged.SetStateNormal(e);
            }

            #region TryCatch2
            try
            {
                // There is no break, so every child containing the point is hovered and
                // lastChanged ends as the last of them in list order; the child already hovered is
                // skipped.
                foreach (LinkControl control in controls)
                {
                    if (control == lastChanged && lastChanged.State == lastChanged.MouseHoverState) continue;

                    if (control.MyRegion.IsVisible(e.X, e.Y))
                    {
                        control.SetStateMouseHover(e); lastChanged = control;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // If the collection changes during enumeration the exception is only logged, and
                // the remaining children are not visited.
                Debug.WriteLine("Collection changed1 (" + ex.Message + ")");
            }
            #endregion
        }


        public override void SetStateMouseDown(MouseEventArgs e)
        {
            if (!Enabled) return;

            if (!lastChanged.MyRegion.IsVisible(e.X, e.Y))
            {
                lastChanged.SetStateNormal(e);
            }

            #region TryCatch2
            try
            {
                // A snapshot is iterated so that state changes which add or remove children do not
                // disturb the loop.
                LinkControl[] safecontrols = controls.ToArray();
                for (int i = 0; i < safecontrols.Length; i++)
                {
                    LinkControl control = safecontrols[i];

                    if (control == lastChanged && lastChanged.State == lastChanged.MouseDownState) continue;

                    if (!control.MyRegion.IsVisible(e.X, e.Y)) continue;
                    control.SetStateMouseDown(e);
                    lastChanged = control;

                    // Stops if a child's state change has left the container without a list.
                    if (controls == null) return;
                }
            }
            catch (InvalidOperationException ex)
            {
                Debug.WriteLine("Collection changed2 (" + ex.Message + ")");
            }
            #endregion
        }

        public override void SetStateNormal(MouseEventArgs e)
        {
            // Only the last changed child is reset; any other child keeps its state.
            lastChanged.SetStateNormal(e);
        }
        #endregion
    }
}
