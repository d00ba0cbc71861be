using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Proxies;

namespace AlriTia.Controls.Wall.Tech
{
    /// <summary>
    /// Lends the live controls of the wall to its hot spots. One control per type is shown on the
    /// container for the active spot; a second, hidden one per type (IsTemp) only draws the
    /// inactive images of the other spots. One spot is active at a time. The wall can be locked
    /// (LockWall) so that no spot reacts until it is unlocked.
    /// </summary>
    public class HotSpotsManager : IDisposable
    {
        public class WallLockEventArgs : EventArgs
        {
            public bool Gray { get; set; }
            public bool ReleaseOnClick { get; set; }
            public CancelEventHandler BeforeReleaseEvent { get; set; }
            public EventHandler ReleaseEvent { get; set; }
        }

        private readonly Control container;
        private readonly FactoryControlAnalyzer factory;
        private readonly Dictionary<Type, IComeToLife> controls = new Dictionary<Type, IComeToLife>();
        private readonly Dictionary<Type, IComeToLife> tempControls = new Dictionary<Type, IComeToLife>();
        private HotSpot2 lastActive;
        private bool hotSpotsLocked;

        public HotSpotsManager(Control container, FactoryControlAnalyzer factory)
        {
            this.container = container;
            this.factory = factory;
            QuickViewManager = new QuickViewManager();
        }

        public QuickViewManager QuickViewManager { get; private set; }

        public bool IsDisposed { get; private set; }

        public bool HotSpotsLocked
        {
            get { return hotSpotsLocked; }
        }

        public event EventHandler<WallLockEventArgs> HotSpotsLockedChangedEvent;

        /// <summary>
        /// The control shown for active spots of this type (created on first use, hidden on the
        /// container).
        /// </summary>
        public IComeToLife GetControl(Type type)
        {
            return Get(controls, type, false);
        }

        /// <summary>
        /// The hidden control that draws inactive spots of this type.
        /// </summary>
        public IComeToLife GetTempControl(Type type)
        {
            return Get(tempControls, type, true);
        }

        private IComeToLife Get(Dictionary<Type, IComeToLife> pool, Type type, bool temp)
        {
            if (IsDisposed || type == null)
                return null;
            IComeToLife control;
            if (pool.TryGetValue(type, out control) && control.control != null && !control.control.IsDisposed)
                return control;
            control = factory.Create(type);
            if (control == null || control.control == null)
                return null;
            control.IsTemp = temp;
            control.Visible = false;
            if (!temp)
                container.Controls.Add(control.control);
            pool[type] = control;
            return control;
        }

        /// <summary>
        /// Puts the live control on the spot (the previous active spot is deactivated first).
        /// </summary>
        public void Activate(HotSpot2 spot)
        {
            if (IsDisposed || hotSpotsLocked || spot == null || spot.IsDisposed)
                return;
            if (lastActive != null && !ReferenceEquals(lastActive, spot))
                Deactivate(lastActive, true);
            IComeToLife control = GetControl(spot.ControlType);
            if (control == null || spot.Instantiate(control, spot.Bounds, true) == null)
                return;
            spot.SetPoolDeactivate(Deactivate);
            if (spot.DeactivateOnLostFocus)
                control.LostFocus += (sender, e) => Deactivate(spot, true);
            if (spot.DeactivateOnMouseLeave)
                control.MouseLeave += (sender, e) => Deactivate(spot, true);
            control.Visible = true;
            control.control.BringToFront();
            lastActive = spot;
        }

        /// <summary>
        /// Takes the live control off the spot, which keeps its image; with repaint, the spot's
        /// item is repainted.
        /// </summary>
        public void Deactivate(HotSpot2 spot, bool repaint)
        {
            if (spot == null)
                return;
            if (ReferenceEquals(lastActive, spot))
                lastActive = null;
            if (!spot.Active || spot.IsDisposed)
                return;
            IComeToLife control = spot.Destruct();
            if (control != null && ReferenceEquals(control.CurrentOwner, spot))
                control.Visible = false;
            if (repaint && spot.Owner != null)
                spot.Owner.Invalidate();
        }

        public void DeactivateLastActive()
        {
            if (lastActive != null)
                Deactivate(lastActive, true);
        }

        /// <summary>
        /// Redraws the image of the spot from its control (the live one when active).
        /// </summary>
        public void RepaintSpot(HotSpot2 spot)
        {
            if (IsDisposed || spot == null || spot.IsDisposed || spot.Bounds.Width <= 0 || spot.Bounds.Height <= 0)
                return;
            if (spot.Active && spot.Control != null)
                spot.RedrawControl(spot.Control, true);
            else if (spot.InactiveCustomDraw)
                spot.InvokeInactiveCustomDraw();
            else
            {
                IComeToLife temp = GetTempControl(spot.ControlType);
                if (temp != null)
                    spot.Instantiate(temp, spot.Bounds, true);
            }
        }

        public void LockWall(bool gray, bool releaseOnClick, CancelEventHandler beforeRelease, EventHandler release)
        {
            DeactivateLastActive();
            hotSpotsLocked = true;
            OnLockedChanged(new WallLockEventArgs { Gray = gray, ReleaseOnClick = releaseOnClick, BeforeReleaseEvent = beforeRelease, ReleaseEvent = release });
        }

        public void UnlockWall()
        {
            if (!hotSpotsLocked)
                return;
            hotSpotsLocked = false;
            OnLockedChanged(new WallLockEventArgs());
        }

        public void UnlockWall(object sender, EventArgs e)
        {
            UnlockWall();
        }

        private void OnLockedChanged(WallLockEventArgs e)
        {
            if (HotSpotsLockedChangedEvent != null)
                HotSpotsLockedChangedEvent(this, e);
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            lastActive = null;
            foreach (var pool in new[] { controls, tempControls })
            {
                foreach (IComeToLife control in pool.Values)
                    if (control.control != null)
                        control.control.Dispose();
                pool.Clear();
            }
            QuickViewManager.Dispose();
            HotSpotsLockedChangedEvent = null;
        }
    }
}
