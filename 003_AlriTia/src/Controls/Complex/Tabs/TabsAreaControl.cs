/*
 * Lays out a horizontal strip of tabs, moves the highlight when a tab is clicked, and draws each
 * tab's icon over it. Each tab keeps its looks as separate state objects chosen by
 * SelectedStateIndex: 0 is normal, 1 is selected, and 2 is the tab just left of the selected one.
 * A mouse down on a tab calls Select, which raises SelectedEvent into the area's listener. The
 * listener resets every tab to normal, marks the left neighbour and the clicked tab, lays out the
 * strip again and invalidates. Text tab states draw stretched background images plus a label, and
 * re-place those parts whenever their Location changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Controls;
namespace AlriTia.Controls.Complex.Tabs
{
    public class TabsAreaControl : LinksChildContainer
    {
        /// <summary>
        /// Kept in insertion order, which sets the left-to-right layout, the icon shifts in Draw,
        /// and which tab counts as the left neighbour on a click.
        /// </summary>
        private readonly List<ExTabControl> tabs;

        /// <summary>
        /// Added to Location.X to get the first tab's X; the constructor sets -6, so the strip
        /// starts 6 pixels left of the area's origin.
        /// </summary>
        public int LeftOffset { get; set; }

        public TabsAreaControl(Point location, IList<ExTabControl> listOfTabs) : base(location)
        {
            tabs = new List<ExTabControl>();
            foreach (var t in listOfTabs)
                AddTab(t);
            // Set after the tabs are added, which works because AddTab does no layout; the
            // ArrangeControls call below is the first to use it.
            LeftOffset = -6;
            ArrangeControls();
        }

        public void AddTab(ExTabControl tab)
        {
            Add(tab);
            ExTabControl previousTab = tabs.Count == 0 ? tab : tabs[tabs.Count - 1];
            // The clicked tab is the listener's caller; BubbleMouseDown finds the left neighbour
            // again from tabs on each click, so it follows later adds and removals.
            tab.SelectedEvent += new TabDownListener(tab, previousTab, this, tabs.Count - 1).BubbleMouseDown;
            tabs.Add(tab);
            // A mouse down on the tab runs Select, which selects the tab and raises SelectedEvent
            // into the listener above.
            tab.RegisterToMouseDownEvent(tab.Select);
        }
        public void RemoveTab(ExTabControl tab)
        {
            // Detached from the container before the list check, so a tab missing from tabs is
            // still removed from the container.
            Remove(tab);
            if (!tabs.Remove(tab)) return;
            // Assigning null to the public delegate field drops every SelectedEvent handler,
            // including the listener attached in AddTab.
            tab.SelectedEvent = null;
            tab.RemoveFromMouseDownEvent(tab.Select);
        }
        public void ArrangeControls()
        {
            var y = Location.Y;
            var x = Location.X + LeftOffset;
            // Invisible tabs are skipped and take no width. Example: Location.X 10, LeftOffset -6
            // and visible widths 80 and 90 give X values 4 and 84.
            foreach (var tab in tabs)
            {
                if (!tab.Visible)
                    continue;
                tab.Location = new Point(x, y);
                x += tab.Width;
            }
        }

        public override void Draw(Graphics graphics)
        {
            // Children are drawn first, so the icons land on top of the tab images.
            base.Draw(graphics);
            var haveSelected = false;
            foreach (var tab in tabs)
            {
                if (!tab.Visible)
                    continue;
                // Once a selected tab has been reached, this stays true for that tab and every
                // later one.
                haveSelected = haveSelected || tab.SelectedStateIndex == 1;
                var icoOffset = tab.Icon == null ? 0F : tab.Icon.Width/2F;
                // Centres the icon, then nudges it +5 before the selected tab, -1 from it on, and
                // 3 more on the selected tab itself. Example: X 100, width 80 and icon width 16
                // give 137 before, 134 on and 131 after the selected tab.
                var x = tab.Location.X + tab.Width/2F - icoOffset + (haveSelected ? -1 : 5);
                if (tab.SelectedStateIndex == 1)
                    x += 3;
                // The icon's Y is fixed at 2 and does not follow Location.Y.
                if (tab.Icon != null)
                    graphics.DrawImage(tab.Icon, x, 2, tab.Icon.Width, tab.Icon.Height);
            }
        }

        /// <summary>
        /// Returns every tab to state 0, hidden ones included.
        /// </summary>
        public void SetAllDown()
        {
            foreach (var tab in tabs)
                tab.SetNormal();
        }
        public override void Dispose()
        {
            if (tabs != null)
            {
                tabs.Clear();
            }
            base.Dispose();
        }


        /// <summary>
        /// Holds the clicked tab and the area, so each tab's SelectedEvent handler can redo the
        /// highlight for the whole strip.
        /// </summary>
        [DebuggerStepThrough]
        private class TabDownListener
        {
            private ExTabControl tab;
            private ExTabControl caller;
            private readonly TabsAreaControl parent;
            private int callerIndex;
            public TabDownListener(ExTabControl caller, ExTabControl tab, TabsAreaControl parent, int index)
            {
                this.caller = caller;
                this.tab = tab;
                this.parent = parent;
                callerIndex = index;
            }
            /// <summary>
            /// SetAllDown clears the old highlight before the two new states are set, and layout
            /// and repaint run after the state change.
            /// </summary>
            public void BubbleMouseDown(object sender, EventArgs e)
            {
                parent.SetAllDown();
                var index = parent.tabs.IndexOf(caller);
                // For the first tab (index 0), or a tab not found (-1), the caller itself is
                // marked under and is then overwritten by SetSelected just below.
                tab = index > 0 ? parent.tabs[index - 1] : caller;
                tab.SetUnder();
                caller.SetSelected();
                parent.ArrangeControls();
                parent.Invalidate();
            }
        }
        /// <summary>
        /// A tab whose look is one of several ExTabState objects; the indexes 0, 1 and 2 used below
        /// must match the order of the states given to the constructor.
        /// </summary>
        public class ExTabControl : MultiStateControl<ExTabState>
        {
            public string Name { get; private set; }
            public Image Icon { get; protected set; }
            /// <summary>
            /// A plain public field rather than an event, so RemoveTab can clear it by assigning
            /// null.
            /// </summary>
            public EventHandler SelectedEvent;
            public ExTabControl(int selectedIndex, string name, ExTabState state, params ExTabState[] states) : base(selectedIndex, state, states)
            {
                Name = name;
            }

            /// <summary>
            /// Marks this tab as the one left of the selected tab, shown through state 2.
            /// </summary>
            public void SetUnder()
            {
                SetStateNormal(new MouseEventArgs(MouseButtons.None,0,0,0,0));
                SelectedStateIndex = 2;
            }

            public void SetSelected()
            {
                SelectedStateIndex = 1;
            }
            /// <summary>
            /// Matches the mouse-down handler signature, so it can be registered in AddTab and
            /// removed in RemoveTab.
            /// </summary>
            public void Select(object sender, MouseEventArgs e)
            {
                Select();
            }
            public void Select()
            {
                // The tab is selected before the event fires, so handlers already see it at index
                // 1.
                SetSelected();
                if (SelectedEvent != null)
                    SelectedEvent(this, EventArgs.Empty);
            }

            public void SetNormal()
            {
                SetStateNormal(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                SelectedStateIndex = 0;
            }
        }
        [DebuggerStepThrough]
        internal class ExTabTextControl : ExTabControl
        {
            public string Text { get; private set; }
            public ExTabTextControl(Rectangle bounds, string text)
                : this(0, bounds, text)
            {
            }
            /// <summary>
            /// The states are passed as normal, selected and under, which gives the indexes 0, 1
            /// and 2 used by SetNormal, SetSelected and SetUnder.
            /// </summary>
            public ExTabTextControl(int selectedIndex, Rectangle bounds, string text)
                : base(selectedIndex, text,
                       new ExTabTextControlNormal(bounds, text),
                       new ExTabTextControlSelected(bounds, text), new ExTabTextControlUnder(bounds, text)
                )
            {
                Text = text;
            }
        }

        /// <summary>
        /// The base for one look of a tab; it tracks its own bounds and a hit region that follow
        /// Location changes.
        /// </summary>
        public abstract class ExTabState : LinksGroupControl
        {
            protected Rectangle bounds;
            private Region region;
            public override Region MyRegion
            {
                // Built lazily from bounds, so if a subclass narrows bounds before the first read,
                // the region uses the narrowed size.
                get { return region ?? (region = new Region(bounds)); }
            }
            public override Point Location
            {
                get
                {
                    return bounds.Location;
                }
                set
                {
                    // An existing region is shifted by the move, so its hit area stays in line
                    // with bounds. Example: moving X from 10 to 90 translates it by 80.
                    if (region != null) region.Translate(value.X - bounds.X, value.Y - bounds.Y);
                    bounds.Location = value;
                }
            }
            public override int Width
            {
                get
                {
                    return bounds.Width;
                }
            }
            protected ExTabState(Rectangle bounds, IList<LinkControl> newControls) : base(bounds.Location, newControls)
            {
                this.bounds = bounds;
            }
            public override void Dispose()
            {
                Disposing = true;
                if (region != null) region.Dispose();
                bounds = Rectangle.Empty; 
                base.Dispose();
            }
        }

        [DebuggerStepThrough]
        internal abstract class ExTabTextControlState : ExTabState
        {
            protected string text;
            protected Font TextFont;
            protected Brush TextBrush;

            public override Point Location
            {
                get
                {
                    return base.Location;
                }
                set
                {
                    base.Location = value;
                    // Each move re-places the part images so they follow the state.
                    ArrangeControls();
                }
            }
            protected ExTabTextControlState(Rectangle bounds, string text, Brush textBrush, Font textFont, IList<LinkControl> controls)
                : base(bounds, controls)
            {
                TextFont = textFont;
                TextBrush = textBrush;
                this.text = text;
            }
            public override void Dispose()
            {
                Disposing = true;
                // Each state creates its own font and brush in its constructor, so disposing them
                // here leaves the other states untouched.
                if (TextFont != null) TextFont.Dispose();
                if (TextBrush != null) TextBrush.Dispose();
                text = null;
                base.Dispose();
            }

            public abstract void ArrangeControls();
        }

        [DebuggerStepThrough]
        internal class ExTabTextControlSelected : ExTabTextControlState
        {
            /// <summary>
            /// Cast from controls by the list order built in the constructor: left cap, stretched
            /// centre, right cap.
            /// </summary>
            private readonly ImageLinkControlStateless leftPart;
            private readonly StratchedImageLinkControl centerPart;
            private readonly ImageLinkControlStateless rightPart;

            public ExTabTextControlSelected(Rectangle bounds, string text) : base(bounds, text, new SolidBrush(Color.White), new Font("Tahoma", 8F, FontStyle.Bold),
                                                 new List<LinkControl>
                                                     {
                                                         new ImageLinkControlStateless(bounds.Location, Properties.Resources.tabs_left_selected),
                                                         new StratchedImageLinkControl(bounds,
                                                                                       Properties.Resources.tabs_bkg_selected,
                                                                                       Properties.Resources.tabs_bkg_selected,
                                                                                       Properties.Resources.tabs_bkg_selected,
                                                                                       Properties.Resources.tabs_bkg_selected, false),
                                                         new ImageLinkControlStateless(bounds.Location, Properties.Resources.tabs_right_selected)
                                                     }
                                                )
            {
                leftPart = (ImageLinkControlStateless)controls[0];
                centerPart = (StratchedImageLinkControl)controls[1];
                rightPart = (ImageLinkControlStateless)controls[2];
            }

            public override void ArrangeControls()
            {
                if (Disposing || IsDisposed) return;
                leftPart.Location = Location;
                rightPart.Location = new Point(bounds.Right - rightPart.Width, Location.Y);
                // The centre fills what the caps leave. Example: bounds width 100 and caps of 5
                // and 5 give a centre 90 wide starting at X+5.
                var centerWidth = bounds.Width - leftPart.Width - rightPart.Width;
                centerPart.Location = new Point(leftPart.Location.X + leftPart.Width, Location.Y);
                centerPart.SetNewSize(centerWidth, leftPart.Height);                
            }
            public override void Draw(Graphics graphics)
            {
                base.Draw(graphics);
                if (!Visible || Disposing || IsDisposed) return;
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;                
                // The text sits 4 right of and 2 below the centre part's corner.
                graphics.DrawString(text, TextFont, TextBrush, Point.Add(centerPart.Location, new Size(4, 2)));
            }
        }
        [DebuggerStepThrough]
        internal class ExTabTextControlNormal : ExTabTextControlState
        {
            private readonly StratchedImageLinkControl centerPart;
            private readonly ImageLinkControlStateless rightPart;
            public ExTabTextControlNormal(Rectangle bounds, string text)
                : base(bounds, text, new SolidBrush(Color.FromArgb(30, 54, 88)), new Font("Tahoma", 8F),
                       new List<LinkControl>
                           {
                               new StratchedImageLinkControl(bounds, Properties.Resources.tabs_bkg, Properties.Resources.tabs_bkg,
                                                             Properties.Resources.tabs_bkg, Properties.Resources.tabs_bkg,false),
                               new ImageLinkControlStateless(bounds.Location, Properties.Resources.tabs_right)
                           }
                )
            {
                centerPart = (StratchedImageLinkControl)controls[0];
                rightPart = (ImageLinkControlStateless)controls[1];
                // Narrows the bounds kept by the base by 6 pixels, so this state reports a width 6
                // less than the selected state built from the same rectangle.
                this.bounds = new Rectangle(bounds.Location,
                                            Size.Subtract(bounds.Size, new Size(6, 0))
                                           );
                // Lays out the parts against the narrowed bounds, since the centre part was built
                // with the full rectangle.
                ArrangeControls();                
            }
            public override void Draw(Graphics graphics)
            {
                base.Draw(graphics);
                if (!Visible || Disposing || IsDisposed) return;
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;                
                graphics.DrawString(text, TextFont, TextBrush, Point.Add(centerPart.Location, new Size(8, 2)));
            }

            public override void ArrangeControls()
            {
                if (Disposing || IsDisposed) return;
                // Example: a narrowed width of 94 and a right cap 4 wide give a centre 90 wide,
                // with the cap at X+90.
                var centerWidth = (bounds.Width - rightPart.Width);
                centerPart.Location = new Point(Location.X, Location.Y);
                centerPart.SetNewSize(centerWidth, rightPart.Height);
                rightPart.Location = new Point(centerPart.Location.X + centerWidth, Location.Y);
            }
        }
        [DebuggerStepThrough]
        internal class ExTabTextControlUnder : ExTabTextControlState
        {
            /// <summary>
            /// Like the normal state but with no right cap, so the centre stretch covers the whole
            /// narrowed width and height.
            /// </summary>
            private readonly StratchedImageLinkControl centerPart;
            public ExTabTextControlUnder(Rectangle bounds, string text)
                : base(bounds, text, new SolidBrush(Color.FromArgb(30, 54, 88)), new Font("Tahoma", 8F),
                       new List<LinkControl>
                           {
                               new StratchedImageLinkControl(bounds, Properties.Resources.tabs_bkg, Properties.Resources.tabs_bkg,
                                                             Properties.Resources.tabs_bkg, Properties.Resources.tabs_bkg,false)
                           }
                )
            {
                centerPart = (StratchedImageLinkControl)controls[0];
                this.bounds = new Rectangle(bounds.Location,
                                            Size.Subtract(bounds.Size, new Size(6, 0))
                                           );
                ArrangeControls();
            }
            public override void Draw(Graphics graphics)
            {
                base.Draw(graphics);
                if (!Visible || Disposing || IsDisposed) return;
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                graphics.DrawString(text, TextFont, TextBrush, Point.Add(centerPart.Location, new Size(8, 2)));
            }

            public override void ArrangeControls()
            {
                if (Disposing || IsDisposed) return;
                centerPart.Location = new Point(Location.X, Location.Y);
                centerPart.SetNewSize(bounds.Width, bounds.Height);
            }
        }
    }
}
