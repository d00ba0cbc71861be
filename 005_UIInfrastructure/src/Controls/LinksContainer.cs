/*
 * Holds a list of LinkControls, hooks the mouse and resize events of an optional host Control, and
 * hit-tests pointer coordinates against each child's region to move children between normal, hover
 * and down states. lastChanged tracks the child changed most recently so it can be reset when the
 * pointer leaves it, and each child is also registered with this container for down, hover and
 * normal events and has its click bubbled. Every visible change ends in Invalidate, which calls
 * the repaint handlers registered through RegisterToInvalidate; those handlers are stored in one
 * delegate field that is updated with compare-and-swap loops.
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
    public class LinksContainer : MultiLinkControl
    {
        /// <summary>
        /// Starts as the LinkControl.Empty sentinel rather than null, so handlers can call into it
        /// before any child has been hit.
        /// </summary>
        protected LinkControl lastChanged = LinkControl.Empty;
        public LinksContainer(Point location):this(location, null)
        {
        }

        public LinksContainer() : this(new Point(0, 0), null)
        {
        }

        public LinksContainer(Point location, IList<LinkControl> newControls):
            this(location, newControls, null, null)
        {
        }

        /// <summary>
        /// Children are registered before the host and client are hooked up, and the final
        /// Invalidate reaches only the handlers registered by this point, such as those of the
        /// client.
        /// </summary>
        public LinksContainer(Point location, IList<LinkControl> newControls, Control control, IHandleInvalidate client)
            : base(location, newControls, true)
        {

            if (newControls != null)
            {
                foreach (LinkControl item in newControls)
                {
                    item.RegisterToMouseDownEvent(this);
                    item.RegisterToMouseHoverEvent(this);
                    item.RegisterToMouseNormalEvent(this);

                    item.MouseClickEvent += BubbleMouseClick;
                }
            }

            if (control != null)
            {
                // Subscribing to the host's events ties this container to that control; none of
                // these subscriptions is removed in the code here.
                control.MouseDown += OnMouseDown;
                control.MouseClick += OnMouseClick;
                control.MouseHover += OnMouseHover;
                control.MouseMove += OnMouseMove ;
                control.Resize += OnResize;
            }

            if (client != null)
            {
                RegisterToInvalidate(client);
            }

            Invalidate();
        }

        void OnResize(object sender, EventArgs e)
        {
            InvalidateRegion();
        }

        /// <summary>
        /// Mirrors the constructor's per-child registration, so added children behave like those
        /// passed in at construction.
        /// </summary>
        public override void Add(LinkControl control)
        {
            base.Add(control);
            control.RegisterToMouseDownEvent(this);
            control.RegisterToMouseHoverEvent(this);
            control.RegisterToMouseNormalEvent(this);
            control.MouseClickEvent += BubbleMouseClick;
        }

        /// <summary>
        /// Undoes each registration made by Add before dropping the child from the list.
        /// </summary>
        public void Remove(LinkControl linkControl)
        {
            linkControl.RemoveFromMouseDownEvent(this);
            linkControl.RemoveFromMouseHoverEvent(this);
            linkControl.RemoveFromMouseNormalEvent(this);
            linkControl.MouseClickEvent -= BubbleMouseClick;
            controls.Remove(linkControl);
        }

        public void RemoveAt(int index)
        {
            Remove(controls[index]);
        }

        #region Receiving events
        public virtual void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            // Only the first child in list order containing the point is clicked, and unlike the
            // child container's override no visibility check is made.
            foreach (LinkControl control in controls)
            {
                if (control.MyRegion.IsVisible(e.X, e.Y))
                {
                    control.FireMouseClick(e);
                    break;
                }
            }
        }

        public virtual void OnMouseHover(object sender, EventArgs e)
        {
            // Hover states are set from OnMouseMove, so this handler only checks Enabled.
            if (!Enabled) return;
        }

        public virtual void OnMouseNormal(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            // The child is reset with empty arguments at coordinates (0,0), and a repaint is
            // always requested.
            lastChanged.SetStateNormal(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            Invalidate();
        }

        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            bool changed = false;
            if (controls == null || controls.Count == 0) return;

            // Example: moving from child A into child B resets A and this container, then the loop
            // hovers B, sets lastChanged to B and stops, giving one Invalidate. Staying inside an
            // already hovered A changes nothing, so no repaint happens.
            if (!lastChanged.MyRegion.IsVisible(e.X, e.Y))
            {
                lastChanged.SetStateNormal(e);
                SetStateNormal(e);
                changed = true;
            }

            foreach (LinkControl control in controls)
            {
                if (control == lastChanged && lastChanged.State == lastChanged.MouseHoverState) continue;

                if (control.MyRegion.IsVisible(e.X, e.Y))
                {
                    control.SetStateMouseHover(e);
                    lastChanged = control;
                    changed = true;
                    break;
                }
            }

            if (changed) Invalidate();
        }

        public virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            bool changed = false;

            if (!lastChanged.MyRegion.IsVisible(e.X, e.Y))
            {
                lastChanged.SetStateNormal(e);
                changed = true;
            }

            // A snapshot is iterated so that state changes which modify the list do not affect the
            // loop; only the first child hit is pressed.
            LinkControl[] safecontrols = controls.ToArray();
            for (int i = 0; i < safecontrols.Length; i++)
            {
                LinkControl control = safecontrols[i];
                
                if (control == lastChanged && lastChanged.State == lastChanged.MouseDownState) continue;

                if (!control.MyRegion.IsVisible(e.X, e.Y)) continue;
                control.SetStateMouseDown(e);
                lastChanged = control;
                changed = true;
                break;
            }

            if (changed)
            {
                Invalidate();
            }
        }
        #endregion
        #region Changing state
        public delegate void InvalidateControl();
        private InvalidateControl invalidateHandlers;
        private event InvalidateControl InvalidateEvent
        {
            // The handler field is read, combined with the new delegate and swapped in only if no
            // other thread replaced it meanwhile; otherwise the loop retries with the newer value.
            add
            {
                InvalidateControl orignal;
                InvalidateControl prev;
                do
                {
                    orignal = invalidateHandlers;
                    InvalidateControl combined = (InvalidateControl)Delegate.Combine(orignal, value);
                    prev = System.Threading.Interlocked.CompareExchange(ref invalidateHandlers, combined, orignal);
                } while (prev != orignal);
            }
            remove
            {
                InvalidateControl orignal;
                InvalidateControl prev;
                do
                {
                    orignal = invalidateHandlers;
                    // Removal follows the same retry loop, with Delegate.Remove building the new
                    // invocation list.
                    InvalidateControl combined = (InvalidateControl)Delegate.Remove(orignal, value);
                    prev = System.Threading.Interlocked.CompareExchange(ref invalidateHandlers, combined, orignal);
                } while (prev != orignal);
            }
        }

        protected void Invalidate()
        {
            // With no registered handler this is a no-op; otherwise the handlers run in the order
            // they were registered.
            if (invalidateHandlers != null)
            {
                invalidateHandlers();
            }
        }

        public void RegisterToInvalidate(InvalidateControl handler)
        {
            InvalidateEvent += handler;
        }

        public void RegisterToInvalidate(IHandleInvalidate client)
        {
            // Both client methods are added, so each Invalidate calls InvalidateDoubleBuffered and
            // then Invalidate on the client.
            InvalidateEvent += client.InvalidateDoubleBuffered;
            InvalidateEvent += client.Invalidate;
        }
        #endregion
    }
}
