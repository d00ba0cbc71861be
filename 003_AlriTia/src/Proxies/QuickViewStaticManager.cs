/*
 * Runs the same hover-delay tooltip as QuickViewManager, but through one lazily created shared
 * instance. The static event handlers forward to Instance, so every control registered anywhere
 * uses one timer, one ToolTip and one text table. The constructor builds the ToolTip and a stopped
 * 400 ms timer. MouseEnter stores the sender and starts the timer, and the tick shows the
 * registered text, or the control's CustomToolTip when the stored text is null. Dispose releases
 * the timer and tooltip and drops the shared instance, so a later Instance call builds a fresh
 * one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.Proxies
{
    public class QuickViewStaticManager : IDisposable
    {
        #region Public Static Methods

        #region Register

        public static void Register(Control control, string tag = null)
        {

        }
        #endregion

        #region Control Events handlers

        private static void control_Disposed(object sender, EventArgs e)
        {
            Control senderControl = sender as Control;
            if (senderControl == null) return;
            if (senderControl.IsDisposed || senderControl.Disposing || senderControl.IsHandleCreated)
                Instance.registeredItems.Remove(senderControl);
            else
                UnRegister(senderControl);
        }

        private static void control_MouseLeave(object sender, EventArgs e)
        {
            Instance.StopTimer();
        }
        private static void control_MouseEnter(object sender, EventArgs e)
        {
            Component component = sender as Component;
            if (component == null) return;
            Instance.StartTimer(component);
        } 


        #endregion

        #region UnRegister

        public static void UnRegister(Control control)
        {
        }


        #endregion

        #endregion

        #region Private Methods


        #region Timer Handlers
        private void timer_Tick(object sender, EventArgs e)
        {
            if (disposing || isDisposed || toolTip == null) return;
            try
            {
                timer.Stop();
                toolTip.RemoveAll();
                String tipText; 
                var control = (Control)timer.Tag;
                if (control == null || control.IsDisposed || control.Disposing || !control.IsHandleCreated) return;
                
                if (!registeredItems.TryGetValue(control, out tipText)) return;
                if (tipText == null)
                {
                    var customTooltip = control as IHaveCustomTooltip;
                    if (customTooltip == null) return;
                    tipText = customTooltip.CustomToolTip;
                }
                toolTip.Show(tipText, control, control.PointToClient(Control.MousePosition) + OffsetExtra, 4000);
            }
            catch(Exception ex)
            {
                Errors.OnError(this,ex);
            }
        }

        #endregion

        #endregion

        #region Properties

        private static QuickViewStaticManager inst;
        /// <summary>
        /// Lets callers check for the shared instance without the getter creating one.
        /// </summary>
        public static bool IsInstanceCreated { get { return inst != null; } }
        public static QuickViewStaticManager Instance
        {
            // Created without locking on first access, including from any of the static event
            // handlers.
            get { return inst ?? (inst = new QuickViewStaticManager()); }
        }


        #endregion

        #region Parameters

        private Timer timer;
        private ToolTip toolTip;
        private Dictionary<Component, string> registeredItems = new Dictionary<Component, string>();
        private readonly System.Drawing.Size OffsetExtra = new System.Drawing.Size(12, 20);

        private bool isDisposed = false;
        private bool disposing = false;

        #endregion

        #region Constructor

        public QuickViewStaticManager()
        {
            toolTip = new ToolTip
            {
                OwnerDraw = false,
                AutomaticDelay = 500,
                InitialDelay = 400,
                ShowAlways = true,
                AutoPopDelay = 5000,
                Active = true,
                ReshowDelay = 100,
                UseFading = true,
                UseAnimation = true
            };
            // Enabled = true starts the timer and Stop halts it at once, so the first tick comes
            // 400 ms after StartTimer; the Tick handler is attached only here.
            timer = new Timer { Enabled = true, Interval = 400 };
            timer.Stop();
            timer.Tick += timer_Tick;
        }

        #endregion

        #region Public Methods
        public void Dispose()
        {
            // disposing is set before any cleanup so a second call returns at once. inst is
            // cleared first, so static handlers that fire during cleanup create a new instance
            // rather than reuse this one.
            if (disposing) return;
            disposing = true;
            inst = null;
            try
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                if (toolTip != null)
                {
                    toolTip.RemoveAll();
                    toolTip.Dispose();
                }
                if (registeredItems != null) registeredItems.Clear();
                registeredItems = null;
            }
            catch (Exception e)
            {
                Errors.OnError(typeof(QuickViewManager), e);
            }
            // Set even when cleanup threw, so the guard in timer_Tick treats this instance as
            // finished.
            isDisposed = true;
        }

        #endregion

        #region Private Methods

        #region Timer Methods
        private void StartTimer(Component caller)
        {
            // The sender reaches the tick through Tag; a second MouseEnter before the tick
            // replaces it, so the tip goes to the last control entered.
            timer.Tag = caller;
            timer.Start();
        }
        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop(); timer.Tag = null;
            }
            if (toolTip != null)
                toolTip.RemoveAll();
        }
        #endregion

        #endregion
    }
}
