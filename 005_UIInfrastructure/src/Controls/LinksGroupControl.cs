/*
 * Treats a list of LinkControls as one control whose state is copied onto every member. The group
 * owns four state objects, one each for normal, down, hover and disabled, and all of them wrap the
 * same list passed to the base. Each SetState method first calls the base implementation, then,
 * when the guard allows it, selects the matching state object and has it apply the corresponding
 * setter to each member in list order. The group's width and height are the sums of the members'
 * sizes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Controls
{
    /// <summary>
    /// Group of LinkControls are considered as one indivisible unit. That is every LinkControl got the same state of the group.
    /// </summary>
    public class LinksGroupControl : MultiLinkControl
    {
        #region Link States
        internal class LinksGroupControlStates : LinkControlStates
        {
            public LinksGroupControlStates() { }

            internal abstract class LinksGroupControlState: LinkControlState
            {
                /// <summary>
                /// This is the list reference passed in, not a copy, and the constructor gives the
                /// same reference to all four states.
                /// </summary>
                private readonly IList<LinkControl> controls;
                private int width;
                public override int Width
                {
                    get { return width; }
                    protected set { width = value; }
                }
                private int height;
                public override int Height
                {
                    get { return height; }
                    protected set { height = value; }
                }

                /// <summary>
                /// Both sizes are sums over all members, computed once here: members of 30x10 and
                /// 20x15 give Width 50 and Height 25. Later changes to the list do not update them.
                /// </summary>
                protected LinksGroupControlState(IList<LinkControl> controls)
                {
                    this.controls = controls;
                    foreach (LinkControl item in controls)
                    {
                        Width += item.Width; Height += item.Height;
                    }
                }

                /// <summary>
                /// Applies the subclass's StateAction to each member in list order.
                /// </summary>
                public void StateChange(MouseEventArgs e)
                {
                    foreach (LinkControl item in controls)
                    {
                        StateAction(item, e);
                    }
                }
                public abstract void StateAction(LinkControl control, MouseEventArgs e);

                /// <summary>
                /// Because all four states share one list, clearing it here empties the list seen
                /// by the other states and by the group.
                /// </summary>
                public override void Dispose()
                {
                    if (LinkRegion != null)
                        LinkRegion.Dispose();
                    if (controls != null)
                    {
                        controls.Clear();
                    }
                }
            }

            internal class Down : LinksGroupControlState
            {
                public Down(IList<LinkControl> controls) : base(controls) { }
                #region Overrides of LinkControlState

                public override void StateAction(LinkControl control, MouseEventArgs e)
                {
                    control.SetStateMouseDown(e);
                }
                #endregion
            }

            internal class Normal : LinksGroupControlState
            {
                public Normal(IList<LinkControl> controls) : base(controls) { }
                #region Overrides of LinkControlState

                public override void StateAction(LinkControl control, MouseEventArgs e)
                {
                    control.SetStateNormal(e);
                }
                #endregion
            }

            internal class Disabled : LinksGroupControlState
            {
                public Disabled(IList<LinkControl> controls) : base(controls) { }
                #region Overrides of LinkControlState

                public override void StateAction(LinkControl control, MouseEventArgs e)
                {
                    control.SetStateDisabled(e);
                }
                #endregion
            }

            internal class Hover : LinksGroupControlState
            {
                public Hover(IList<LinkControl> controls) : base(controls) { }
                #region Overrides of LinkControlState

                public override void StateAction(LinkControl control, MouseEventArgs e)
                {
                    control.SetStateMouseHover(e);
                }
                #endregion
            }
        }
        #endregion

        public LinksGroupControl(Point location, IList<LinkControl> newControls):
            base(location, newControls, false)
        {
            
            // The states are created after the base constructor has filled controls, and the
            // region is invalidated only once all four exist.
            MouseNormalState = new LinksGroupControlStates.Normal(controls);
            MouseDownState = new LinksGroupControlStates.Down(controls);
            MouseHoverState = new LinksGroupControlStates.Hover(controls);
            MouseDisabledState = new LinksGroupControlStates.Disabled(controls);
            InvalidateRegion();
        }

        #region Changing state
        public override void SetStateMouseDown(MouseEventArgs e)
        {
            base.SetStateMouseDown(e);
            // The base call runs even when the group is disabled or disposed, but members are only
            // updated when this guard passes.
            if (!(Enabled && !Disposing && !IsDisposed)) return;
            // The cast that follows is valid because State has just been set to one of the group
            // state objects made in the constructor.
            State = MouseDownState;
            ((LinksGroupControlStates.LinksGroupControlState)State).StateChange(e);
        }

        public override void SetStateMouseHover(MouseEventArgs e)
        {
            base.SetStateMouseHover(e);
            if (!(Enabled && !Disposing && !IsDisposed)) return;
            // The guard matches the one in SetStateMouseDown, so a disabled group leaves its
            // members' hover state unchanged.
            State = MouseHoverState;
            ((LinksGroupControlStates.LinksGroupControlState)State).StateChange(e);
        }

        /// <summary>
        /// This does not require Enabled, so the members become disabled even when the group
        /// is already disabled.
        /// </summary>
        public override void SetStateDisabled(MouseEventArgs e)
        {
            // Only disposal stops the members from being updated here.
            base.SetStateDisabled(e);
            if (Disposing || IsDisposed) return;
            State = MouseDisabledState;
            ((LinksGroupControlStates.LinksGroupControlState) State).StateChange(e);
        }

        public override void SetStateNormal(MouseEventArgs e)
        {
            base.SetStateNormal(e);
            // A disabled group does not put its members back to normal; only SetStateDisabled
            // reaches them then.
            if (!(Enabled && !Disposing && !IsDisposed)) return;
            State = MouseNormalState;
            ((LinksGroupControlStates.LinksGroupControlState)State).StateChange(e);
        }
        #endregion
    }
}
