/*
 * Shows owner-drawn quick-view tooltips for registered controls, tool-strip items and NiceTree4
 * items after the pointer rests on them for a configured delay. Registration hooks mouse-enter,
 * mouse-leave and dispose events and records each component's IData in registeredItems on the one
 * shared instance; a tree instead has the tag of whichever item is hot-tracked stored under the
 * tree itself. Entering starts the timer with the component as its Tag, leaving stops it and
 * clears the tips, and the tick shows a tooltip on the control or on the item's owning strip. The
 * Popup and Draw events look the data up again by associated control, or by the strip item under
 * the pointer, and pass it to ImperaQuickViewHandler.
 */
namespace AlriTia.Proxies
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Windows.Forms;

    using QuariVia.Data;
    using QuariVia.Extentions;

    using AlriTia.Controls.Complex;
    using AlriTia.Extra;
    using static AlriTia.Extra.More.Generics;
    using Diagnostic;

    /// <summary>
    /// impera quick view manager
    /// </summary>
    public partial class ImperaQuickViewManager : IDisposable
    {
        /// <summary>
        /// Lazily created shared instance; Dispose resets it to null, so the next Instance access
        /// builds a fresh manager.
        /// </summary>
        private static ImperaQuickViewManager inst;

        private const string UnimportantString = "0";

        /// <summary>
        /// Maps each hooked component to the data its tip shows; for a tree the entry is
        /// overwritten with the hot-tracked item's tag. Dispose sets it to null.
        /// </summary>
        private Dictionary<Component, IData> registeredItems
            = new Dictionary<Component, IData>();

        /// <summary>
        /// Added to the pointer's client position, so a pointer at (100, 50) puts the tip at (112,
        /// 70), below and to the right.
        /// </summary>
        private readonly Size OffsetExtra
           = new Size(12, 20);

        private Timer timer;
        private ToolTip toolTip;

        /// <summary>
        /// Set at the start of Dispose so Popup events arriving during teardown are suppressed;
        /// isDisposed is set at its end.
        /// </summary>
        private bool disposing;
        private bool isDisposed;

        public static ImperaQuickViewManager Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new ImperaQuickViewManager();
                }

                return inst;
            }
        }

        /// <summary>
        /// Lets callers check for the manager without the getter above creating one.
        /// </summary>
        public static bool IsInstanceCreated
        {
            get { return inst != null; }
        }

        public ImperaQuickViewManager()
        {
            // With owner drawing, the tip's content comes from toolTip_Draw and not from the text
            // passed to Show.
            this.toolTip = new ToolTip()
            {
                // used for itembased tooltips via "NiceTree4.ItemHotTracked"
                OwnerDraw
                    = true,

                AutomaticDelay
                    = 500,
                InitialDelay
                    = 400,

                ShowAlways
                    = true,
                AutoPopDelay
                    = 5000,
                
                Active
                    = true,

                ReshowDelay
                    = 100,

                UseFading
                    = true,
                UseAnimation
                    = true
            };

            this.toolTip.Popup += this.toolTip_Popup;
            this.toolTip.Draw += this.toolTip_Draw;


            // Created enabled and then stopped at once, so nothing fires until StartTimer, which
            // also replaces this interval from the options.
            this.timer = new Timer()
            {
                Enabled
                    = true,
                Interval
                    = 400
            };

            this.timer.Stop();
            this.timer.Tick += this.timer_Tick;
        }

        /// <summary>
        /// This methood can be used to manually register a custom control for the quick view manager
        /// </summary>
        /// <param name="control"></param>
        /// <param name="tag"></param>
        public static void Register(Control control, IData tag)
        {
            // Disposal removes the control from the map through UnRegister; enter and leave start
            // and stop the hover timer.
            control.Disposed += control_Disposed;
            control.MouseEnter += control_MouseEnter;
            control.MouseLeave += control_MouseLeave;

            // Entries are keyed by the control, so registering it again replaces its data.
            if (Instance.registeredItems != null)
            {
                Instance.registeredItems[control] = tag;
            }
        }

        /// <summary>
        /// This methood can be used to manually register a custom control for the quick view manager
        /// </summary>
        /// <param name="control"></param>
        /// <param name="tag"></param>
        public static void Register(ToolStripItem control, IData tag)
        {
            // Tool-strip items are Components, not Controls, so their tip is shown on the owning
            // strip, and Draw and Popup find the item again by hit-testing that strip.
            control.MouseEnter             += control_MouseEnter;
            control.MouseLeave             += control_MouseLeave;
            control.Disposed               += stripItem_Disposed;

            if (Instance.registeredItems != null)
            {
                Instance.registeredItems[control] = tag;
            }
        }

        /// <summary>
        /// Registers every current item whose extractor result isn't null (TryExtractFromTag fits
        /// this signature), and hooks ItemAdded so items added later are handled the same way;
        /// removed items are unregistered.
        /// </summary>
        public static void RegisterToolStrip(ToolStrip strip, System.Func<ToolStripItem, IData> extractor)
        {
            foreach (ToolStripItem item in strip.Items)
            {
                var data = extractor(item);

                if (data != null)
                {
                    Register(item, data);
                }
            }

            strip.ItemAdded += (_, evArg) =>
            {
                var data = extractor(evArg.Item);

                if (data != null)
                {
                    Register(evArg.Item, data);
                }
            };
            strip.ItemRemoved += strip_ItemRemoved;
        }

        /// <summary>
        /// Trees get no fixed data; custom hot tracking raises ItemHotTracked as the pointer moves
        /// between items, and that handler stores the current item's tag.
        /// </summary>
        public static void RegisterNiceTree(NiceTree4 tree)
        {
            tree.CustomHotTracking               = true;
            tree.HotTracking                     = true;

            tree.ItemHotTracked                 += tree_ItemHotTracked;
            tree.MouseLeave                     += tree_MouseLeave;
            tree.Disposed                       += tree_Disposed;
        }

        static void tree_Disposed(object sender, EventArgs e)
        {
            try
            {
                NiceTree4 tree = sender as NiceTree4;

                if (tree == null)
                { return; }

                // Uses inst rather than Instance so that a tree disposed after the manager is gone
                // doesn't create a new one.
                if (Proxies.ImperaQuickViewManager.inst != null)
                {
                    Proxies.ImperaQuickViewManager.inst.toolTip.Hide(tree);

                    // The timer is stopped only when this tree is the pending hover target, so a
                    // pending tip for another component is left alone.
                    if (Proxies.ImperaQuickViewManager.inst.timer.Tag != null
                        && Object.ReferenceEquals(tree, ImperaQuickViewManager.inst.timer.Tag))
                    {
                        Proxies.ImperaQuickViewManager.inst.StopTimer();
                    }

                    Proxies.ImperaQuickViewManager.inst.registeredItems.Remove(tree);
                }

                // Undoes the settings and handlers that RegisterNiceTree set up.
                tree.CustomHotTracking = false;
                tree.HotTracking = false;

                tree.ItemHotTracked -= tree_ItemHotTracked;
                tree.MouseLeave -= tree_MouseLeave;
                tree.Disposed -= tree_Disposed;
            }
            catch (Exception ex)
            {
                Errors.OnError(sender, ex);
            }
        }

        static void tree_MouseLeave(object sender, EventArgs e)
        {
            Proxies.ImperaQuickViewManager.Instance.StopTimer();
        }

        internal static void tree_ItemHotTracked(object sender, NiceTree4.NiceItemHotTrackingEventArgs e)
        {
            try
            {
                // Stopping first restarts the delay on every item change, so the tip opens only
                // after the pointer rests on one item; a null current item or an item without
                // IData ends with no tip pending.
                Proxies.ImperaQuickViewManager.Instance.StopTimer();

                if (e.CurrentItem == null)
                { return; }

                NiceTree4 tree = e.CurrentItem.Inst.Tree;

                if (tree.IsDisposed)
                {
                    return;
                }

                IData tag = e.CurrentItem.Inst.Tag as IData;

                if (tag == null)
                { return; }

                // Keyed by the tree because the tooltip's AssociatedControl will be the tree,
                // which is how Draw and Popup find this tag.
                Proxies.ImperaQuickViewManager.Instance.registeredItems[tree] = tag;

                Proxies.ImperaQuickViewManager.Instance.StartTimer(tree);
            }
            catch (Exception ex)
            {
                Errors.OnError(sender, ex);
            }
        }

        static void strip_ItemRemoved(object sender, ToolStripItemEventArgs e)
        {
            UnRegister(e.Item);
        }

        static void control_Disposed(object sender, EventArgs e)
        {
            UnRegister((Control)sender);
        }

        static void stripItem_Disposed(object sender, EventArgs e)
        {
            UnRegister((ToolStripItem)sender);
        }

        static void control_MouseLeave(object sender, EventArgs e)
        {
            Proxies.ImperaQuickViewManager.Instance.StopTimer();
        }

        static void control_MouseEnter(object sender, EventArgs e)
        {
            // The sender becomes the timer's Tag, which timer_Tick uses to choose where to show
            // the tip.
            Proxies.ImperaQuickViewManager.Instance.StartTimer((Component)sender);
        }

        /// <summary>
        /// Reads inst directly so that unregistering doesn't create a manager; with none present
        /// only the handlers are removed.
        /// </summary>
        public static void UnRegister(Control control)
        {
            control.Disposed -= control_Disposed;
            control.MouseEnter -= control_MouseEnter;
            control.MouseLeave -= control_MouseLeave;

            if (Proxies.ImperaQuickViewManager.inst != null)
            {
                Proxies.ImperaQuickViewManager.inst.registeredItems.Remove(control);
            }
        }

        public static void UnRegister(ToolStripItem control)
        {
            control.MouseEnter -= control_MouseEnter;
            control.MouseLeave -= control_MouseLeave;

            if (Proxies.ImperaQuickViewManager.inst != null)
            {
                Proxies.ImperaQuickViewManager.inst.registeredItems.Remove(control);
            }
        }

        protected void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            if (inst == null)
            {
                // no instance present...
                return;
            }

            try
            {
                IData tag;

                // Controls and trees are found directly. A tip for a tool-strip item was shown on
                // its owner strip, so on a miss the item under the current pointer position is
                // looked up instead.
                if (this.registeredItems.TryGetValue(e.AssociatedControl, out tag))
                {
                    ImperaQuickViewHandler.Draw(tag, e);
                }
                else
                {
                    ToolStrip strip = e.AssociatedControl as ToolStrip;

                    if (strip != null)
                    {
                        // The strip and its parent must be live and have handles before
                        // PointToClient and GetItemAt are used.
                        if (strip.IsDisposed
                            || !strip.IsHandleCreated
                            || strip.Parent == null
                            || strip.Parent.IsDisposed
                            || !strip.Parent.IsHandleCreated)
                        { return; }

                        ToolStripItem item 
                            = strip.GetItemAt(strip.PointToClient(Control.MousePosition));

                        if (item == null
                            || !this.registeredItems.TryGetValue(item, out tag))
                        {
                            // If the pointer has moved off any registered item, nothing is drawn
                            // and only a debug line is written.
                            DebugT.WriteLine(
                                String.Format(
                                    "Couldn't draw tooltip for toolStripItem {0}",
                                    e.AssociatedControl.Name));
                            return;
                        }

                        if (tag != null)
                        {
                            ImperaQuickViewHandler.Draw(tag, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        protected void toolTip_Popup(object sender, PopupEventArgs e)
        {
            // Cancelling first means every early return and every miss keeps the tip hidden; only
            // the paths that reach ImperaQuickViewHandler.Popup pass the event on with the data.
            e.Cancel = true;

            // Also covers a manager that is disposed or being disposed and a target control that
            // is going away.
            if (inst == null
                || this.isDisposed
                || this.disposing
                || e.AssociatedControl == null
                || e.AssociatedControl.Disposing
                || e.AssociatedControl.IsDisposed)
            {
                // no instance present...
                return;
            }

            try
            {
                IData tag;

                if (this.registeredItems.TryGetValue(e.AssociatedControl, out tag))
                {
                    ImperaQuickViewHandler.Popup(tag, e);
                }
                else
                {
                    ToolStrip strip = e.AssociatedControl as ToolStrip;

                    if (strip != null)
                    {
                        // The strip and its parent must be live and have handles before
                        // PointToClient and GetItemAt are used.
                        if (strip.IsDisposed
                            || !strip.IsHandleCreated
                            || strip.Parent == null
                            || strip.Parent.IsDisposed
                            || !strip.Parent.IsHandleCreated)
                        {
                            return; 
                        }

                        ToolStripItem item
                            = strip.GetItemAt(strip.PointToClient(Control.MousePosition));

                        if (item == null
                            || !this.registeredItems.TryGetValue(item, out tag))
                        {
                            DebugT.WriteLine(
                                String.Format(
                                    "Couldn't popup tooltip for toolStripItem {0}",
                                    e.AssociatedControl.Name));
                            return;
                        }

                        if (tag != null)
                        {
                            ImperaQuickViewHandler.Popup(tag, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        public void Dispose()
        {
            try
            {
                // The flag and inst are cleared before the timer and tooltip are torn down, so
                // Draw and Popup events raised meanwhile return early.
                this.disposing
                    = true;

                inst = null;

                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Dispose();
                }

                if (this.toolTip != null)
                {
                    this.toolTip.RemoveAll();
                    this.toolTip.Dispose();
                }

                if (this.registeredItems != null)
                    this.registeredItems.Clear();
            }
            catch(Exception ex)
            {    
                Errors.OnError(this, ex);
            }

            // These run after the try block, so the manager is marked disposed even when a step
            // above failed and was reported.
            this.registeredItems
                = null;
            this.isDisposed
                = true;
        }

        void StartTimer(Component caller)
        {
            try
            {
                // Options are read on every hover, so a change to QuickViewEnabled or
                // QuickViewDelay applies from the next hover.
                var currOpts = QuariVia.Assistants.StaticOptions.Instance.UIOptions.GetUIInterfaceOptions();

                if (currOpts.QuickViewEnabled == false)
                { return; }
                
                this.timer.Stop();
                this.timer.Tag = null;

                this.timer.Tag      = caller;
                // Timer.Interval rejects values below 1, so a delay of 0 or less becomes 1 ms,
                // while 750 stays 750.
                this.timer.Interval = currOpts.QuickViewDelay < 1 ? 1 : currOpts.QuickViewDelay;
                this.timer.Start();
            }
            catch(Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// The hover delay ran out: the quick view of the hovered control (for a tool-strip item,
        /// of its strip) opens below right of the pointer. Its text is only a placeholder, since
        /// the tip is owner drawn from the registered data.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping here makes the tip show once per hover instead of on every interval.
                this.timer.Stop();
                var item = this.timer.Tag as ToolStripItem;
                // A tool-strip item has no window of its own, so its Owner strip hosts the tip;
                // that is why Draw and Popup fall back to hit-testing strips.
                Control control = item != null ? item.Owner : this.timer.Tag as Control;
                if (control == null || control.IsDisposed || !control.IsHandleCreated)
                { return; }

                Point location = Point.Add(control.PointToClient(Control.MousePosition), this.OffsetExtra);
                // The tip stays up for AutoPopDelay, which the constructor sets to 5000 ms.
                this.toolTip.Show(UnimportantString, control, location, this.toolTip.AutoPopDelay);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Called on leave and on every hot-track change; clearing the Tag and all tooltips drops
        /// any pending or shown tip.
        /// </summary>
        void StopTimer()
        {
            try
            {
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Tag
                         = null;
                }

                if ( this.toolTip != null )
                    this.toolTip.RemoveAll();
            }
            catch(Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// Takes an item's data from its Tag; a Tag that isn't IData gives null, so
        /// RegisterToolStrip skips that item.
        /// </summary>
        public static IData TryExtractFromTag(ToolStripItem value)
        {
            return value.Tag as IData;
        }
    }
}
