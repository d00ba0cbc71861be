using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlriTia.Controls.Complex;
using static AlriTia.Controls.Complex.NiceTree4;
using System.ComponentModel;
using System.Drawing;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.Proxies
{
    /// <summary>
    /// Automatic hover tooltips
    /// </summary>
    public class WallQuickViewManager : IDisposable
    {
        #region Singleton
        /// <summary>
        /// Created lazily on first access. Dispose resets it, so the next Instance access builds a
        /// fresh manager.
        /// </summary>
        private static WallQuickViewManager inst;

        public static WallQuickViewManager Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new WallQuickViewManager();
                }
                return inst;
            }
        }
        #endregion

        /// <summary>
        /// The timer used to POP the tooltips on delay.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// The instance of the tooltip.
        /// </summary>
        private ToolTip toolTip;

        /// <summary>
        /// List of registered controls that accept automatic tooltips
        /// Used for lookup, whenever they request a tip, runs
        /// from a mousehover on a NiceTree
        /// </summary>
        private Dictionary<System.ComponentModel.Component, string> registeredItems = new Dictionary<Component, string>();

        /// <summary>
        /// Default offset
        /// </summary>
        private readonly Size OffsetExtra = new Size(12, 20);

        /// <summary>
        /// Creates the tooltip and the delay timer
        /// </summary>
        public WallQuickViewManager()
        {
            toolTip = new ToolTip()
            {
                OwnerDraw = true,
                AutomaticDelay = 500,
                InitialDelay = 400,
                ShowAlways = true,
                AutoPopDelay = 5000,
                Active = true,
                ReshowDelay = 100,
                UseFading = true,
                UseAnimation = true
            };
            toolTip.Draw += toolTip_Draw;

            // Enabled then stopped at once, so the countdown only runs after StartTimer. The
            // Windows Forms timer ticks on the UI thread, so the handler may touch controls.
            timer = new Timer()
            {
                Enabled = true,
                Interval = 400,
            };
            timer.Stop();
            timer.Tick += new EventHandler(timer_Tick);
        }
        
        /// <summary>
        /// Draws the owner-drawn tooltip with its background, border and text
        /// </summary>
        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            e.DrawText();
        }

        /// <summary>
        /// The timer has decided to POP the tooltip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                timer.Stop();
                // Drops any visible tip before showing the next one, so at most one is shown.
                toolTip.RemoveAll();
                // Tag holds the component that started the countdown. Anything that is not a
                // Control ends up null and shows nothing.
                var control = timer.Tag as System.Windows.Forms.Control;
                
                if(control == null || control.IsDisposed) return;
                // Throws if the control was unregistered after the countdown started. The catch
                // below reports it.
                string tipText = registeredItems[control];
                // Cursor in client coordinates plus the 12,20 offset. A cursor at 100,50 places
                // the tip at 112,70 for 4000 ms.
                toolTip.Show(tipText, control, Point.Add(control.PointToClient(Control.MousePosition), OffsetExtra), 4000);
                
            }
            catch(Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }
        
        /// <summary>
        /// Registers the specified control.
        /// Fires mouse hover events
        /// </summary>
        public static void Register(System.Windows.Forms.Control control, string tag)
        {
            // Only a null tag is refused. An empty tag is still registered.
            if(tag == null) return;
            // Re-registering a control overwrites its tag.
            Instance.registeredItems[control] = tag;
            control.MouseEnter += control_MouseEnter;
            control.MouseLeave += control_MouseLeave;
            // Unregisters on disposal so the dictionary does not hold disposed controls.
            control.Disposed += control_Disposed;
        }
        
        /// <summary>
        /// Registers the specified control.
        /// Fires mouse hover events
        /// Also starts the timer
        /// </summary>
        public static void RegisterAndStartTimer(System.Windows.Forms.Control control, string tag)
        {
            if (tag == null) return;
            Register(control,tag);
            // Starts the countdown immediately, for when the cursor is already over the control.
            control_MouseEnter(control, EventArgs.Empty);
        }
        
        private static void tree_MouseLeave(object sender, EventArgs e)
        {
            Instance.StopTimer();
        }

        internal static void tree_ItemHotTracked(object sender, AlriTia.Controls.Complex.NiceTree4.NiceItemHotTrackingEventArgs e)
        {
            try
            {

                // Stopping first makes every change of hovered item restart the delay. A null item
                // leaves no tip pending.
                Instance.StopTimer();
                if (e.CurrentItem == null) return;
                NiceTree4 tree = e.CurrentItem.Inst.Tree;
                
                if (tree.IsDisposed)
                {
                    return;
                }
                var tipText = e.CurrentItem.Inst.Tag as string;
                if (string.IsNullOrEmpty(tipText)) return;
                
                // One entry per tree, so the most recently hovered item's tag wins.
                Instance.registeredItems[tree] = tipText;
                Instance.StartTimer(tree);
            }
            catch (Exception ex)
            {
                Errors.OnError(sender, ex);
            }
        }

        private static void control_Disposed(object sender, EventArgs e)
        {
            UnRegister((Control)sender);
        }

        private static void control_MouseLeave(object sender, EventArgs e)
        {
            Instance.StopTimer();
        }

        private static void control_MouseEnter(object sender, EventArgs e)
        {
            Instance.StartTimer((Component)sender);
        }

        /// <summary>
        /// Unregisters the specified control.
        /// Returns the mouse hover events to empty
        /// </summary>
        public static void UnRegister(System.Windows.Forms.Control control)
        {
            Instance.registeredItems.Remove(control);
            control.MouseLeave -= control_MouseLeave;
            control.MouseEnter -= control_MouseEnter;
        }

        /// <summary>
        /// Detach all components and stop the timers
        /// Mark the control as Disposed
        /// </summary>
        public void Dispose()
        {
            // Clearing the singleton makes later Instance calls create a new manager instead of
            // using this disposed one.
            inst = null;
            timer.Stop();
            timer.Dispose();
            toolTip.RemoveAll();
            toolTip.Dispose();
            registeredItems.Clear();
            // After this the instance cannot register anything.
            registeredItems = null;
        }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        private void StartTimer(Component caller)
        {
            timer.Tag = caller;
            timer.Start();
            DebugT.WriteLine("Start");
        }

        /// <summary>
        /// Stops the timer and removes the last tooltip.
        /// </summary>
        private void StopTimer()
        {
            timer.Stop();
            // Cleared so a later tick has no target.
            timer.Tag = null;
            toolTip.RemoveAll();
        }
    }
}
