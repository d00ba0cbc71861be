/*
 * A link control that holds several controls of type T and shows only the one selected in Current.
 * Drawing, size, region, location and mouse handling are delegated to Current, while the base gets
 * four empty states. Setting SelectedStateIndex switches which child is drawn and receives input.
 * Location changes are pushed to every child, so switching keeps the position. Dispose releases
 * every child.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;

namespace UIInfrastructure.Controls
{
    public class MultiStateControl<T> : LinkControl where T : LinkControl
    {
        public List<T> States
        {
            get; private set;
        }

        public T Current
        {
            get; private set;
        }

        public override string Description { get; set; }

        public override int Width => Current.Width;

        public override int Height => Current.Height;

        /// <summary>
        /// Index 0 is the first constructor argument, and 1 onward are the params entries in order.
        /// The setter does not check the range; the List indexer does.
        /// </summary>
        public int SelectedStateIndex {
            get { return selectedStateIndex; }
            set {
                selectedStateIndex = value;
                Current = States[value];
            }
        }

        public MultiStateControl(T state, params T[] states) : this(0, state, states) {}
        private int selectedStateIndex = 0;

        /// <summary>
        /// The base receives four EmptyState objects because the visuals and the state come from
        /// Current, not from the base.
        /// </summary>
        public MultiStateControl(int selectedIndex, T state, params T[] states)
            : base(state.Location,
                new LinkControl.EmptyLinkControl.EmptyState(),
                new LinkControl.EmptyLinkControl.EmptyState(),
                new LinkControl.EmptyLinkControl.EmptyState(),
                new LinkControl.EmptyLinkControl.EmptyState())
        {
            // States holds states.Length + 1 items, so valid indices are 0..states.Length. For
            // example, with two extra states an index of 2 is kept, while 5 or -1 falls back to 0.
            if (selectedIndex < 0 || selectedIndex > states.Length) {
                selectedIndex = 0;
            }

            States = new List<T> { state };
            States.AddRange(states);

            SelectedStateIndex = selectedIndex;
        }

        public override void Draw(Graphics graphics)
        {
            Current.Draw(graphics);
        }

        /// <summary>
        /// The normal, mouse-down and hover overrides, and FireMouseClick, update the base first
        /// and then Current. SetStateDisabled and the Bubble methods go to Current only.
        /// </summary>
        public override void SetStateNormal(MouseEventArgs e)
        {
            base.SetStateNormal(e);
            Current.SetStateNormal(e);
        }

        public override void SetStateDisabled(MouseEventArgs e)
        {
            Current.SetStateDisabled(e);
        }

        public override void SetStateMouseDown(MouseEventArgs e)
        {
            base.SetStateMouseDown(e);
            Current.SetStateMouseDown(e);
        }

        public override void SetStateMouseHover(MouseEventArgs e)
        {
            base.SetStateMouseHover(e);
            Current.SetStateMouseHover(e);
        }

        public override void FireMouseClick(MouseEventArgs e)
        {
            base.FireMouseClick(e);
            Current.FireMouseClick(e);
        }

        public override void BubbleMouseDown(object sender, MouseEventArgs e)
        {
            Current.BubbleMouseDown(sender, e);
        }

        public override void BubbleMouseHover(object sender, EventArgs e)
        {
            Current.BubbleMouseHover(sender, e);
        }

        public override void BubbleMouseMove(object sender, MouseEventArgs e)
        {
            Current.BubbleMouseMove(sender, e);
        }

        public override void BubbleMouseNormal(object sender, MouseEventArgs e)
        {
            Current.BubbleMouseNormal(sender, e);
        }

        /// <summary>
        /// Disposes each child, then the base, and clears Current last. After this, the members
        /// that read States or Current can no longer be used.
        /// </summary>
        public override void Dispose()
        {
            foreach (var state in States) {
                state.Dispose();
            }
            States.Clear();
            States = null;

            base.Dispose();
            Current = default(T);
        }

        /// <summary>
        /// The getter reads Current's location, while the setter moves the base and every state, so
        /// the hidden children stay aligned.
        /// </summary>
        public override Point Location
        {
            get { return Current.Location; }
            set
            {
                base.Location = value;

                foreach (var state in States) {
                    state.Location = value;
                }
            }
        }

        public override Region MyRegion => Current.MyRegion;
    }
}
