/*
 * Shows a plain-text tooltip after the pointer rests on a registered control. MouseEnter stores
 * the control in the timer's Tag and starts the timer, MouseLeave stops it and clears any shown
 * tip, and the tick looks the control up in registeredItems and shows its text near the cursor. An
 * entry with null text takes its text from the control's IHaveCustomTooltip implementation
 * instead. The timer, tooltip and table are instance state shared by every registered control, so
 * only one tip is pending at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.Proxies
{
    public class QuickViewManager:IDisposable
    {
        #region Private Methods
        private Timer timer;
        private ToolTip toolTip;

        private Dictionary<Component, string> registeredItems = new Dictionary<Component, string>();
        /// <summary>
        /// Added to the cursor's client position so the tip appears 12 px to the right of and 20 px
        /// below the pointer.
        /// </summary>
        private readonly System.Drawing.Size OffsetExtra = new System.Drawing.Size(12, 20);

        private bool isDisposed = false;
        private bool disposing = false;

        public QuickViewManager()
        {
        }

        #region Timer Handlers
        private void timer_Tick(object sender, EventArgs e)
        {
            if (disposing || isDisposed || toolTip == null) return;
            try
            {
                // Stopping first means each hover shows at most one tip; the timer restarts only
                // on the next MouseEnter.
                timer.Stop();
                toolTip.RemoveAll();
                String tipText;
                var control = (Control) timer.Tag;
                // PointToClient below needs a live handle, so controls without one are skipped.
                if (control == null || control.IsDisposed || control.Disposing || !control.IsHandleCreated ) return;
                if(!registeredItems.TryGetValue(control,out tipText)) return;
                if (tipText == null)
                {
                    var customTooltip = control as IHaveCustomTooltip;
                    if (customTooltip == null) return;
                    tipText = customTooltip.CustomToolTip;
                }
                // The tip stays for 4000 ms unless MouseLeave removes it earlier.
                toolTip.Show(tipText, control, control.PointToClient(Control.MousePosition) + OffsetExtra, 4000);
            }
            catch(Exception ex)
            {
                Errors.OnError(this,ex);
            }
        }
        #endregion

        #endregion

        #region Public Methods

        #region Register

        public void Register(Control control, string tag = null)
        {

        }
        #endregion

        #region Control Events handlers

        private void control_Disposed(object sender, EventArgs e)
        {
            if (registeredItems == null) return;
            Control senderControl = sender as Control;
            if (senderControl == null) return;
            if (senderControl.IsDisposed || senderControl.Disposing || senderControl.IsHandleCreated)
                registeredItems.Remove(senderControl);
            else
                UnRegister(senderControl);
        }

        private void control_MouseLeave(object sender, EventArgs e)
        {
            StopTimer();
        }
        private void control_MouseEnter(object sender, EventArgs e)
        {
            Component component = sender as Component;
            if (component == null) return;
            StartTimer(component);
        } 


        #endregion

        #region UnRegister

        public void UnRegister(Control control)
        {
        }


        #endregion

        public void Dispose()
        {
        }
        #endregion

        #region Private Methods

        #region Timer Methods
        private void StartTimer(Component caller)
        {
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
