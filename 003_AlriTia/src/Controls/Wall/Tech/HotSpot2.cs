/*
 * Holds a bitmap image of a bound control, which Paint draws for a wall owner. Instantiate binds
 * an IComeToLife control, sizes and places it, and captures it into InactiveBuffer. Activate sets
 * the active flag and raises Activation. Destruct clears the flag, raises Deactivating and
 * captures the control again into a fresh buffer. Clean empties the spot for reuse, Dispose
 * retires it, and Deactivate hands it to the pool callback set through SetPoolDeactivate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.Controls.Wall.Tech
{
    public class HotSpot2 : IDisposable
    {
        public WallDrawableGroup2 Owner { get; private set; }
        public Region Region { get; private set; }
        public Action<HotSpot2> Deactivating;
        public EventHandler Activation;

        bool active = false;
        public Bitmap InactiveBuffer = new Bitmap(1, 1);
        private Rectangle bounds;

        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                // When the new bounds equal the old ones, the setter returns early, so the Region
                // and the buffer are rebuilt only on a real change.
                if (bounds.Equals(value)) return;
                bounds = value;

                Region.Dispose();
                Region = new Region(value);

                // The buffer is replaced only when the size changes, so a move keeps the old
                // image. Bitmaps need positive sizes, so bounds of 0x20 get a 1x20 buffer.
                if (bounds.Size.Equals(InactiveBuffer.Size)) return;
                InactiveBuffer.Dispose();
                InactiveBuffer = new Bitmap(Math.Max(1, bounds.Width), Math.Max(1, bounds.Height));
            }
        }

        public bool DeactivateOnLostFocus { get; set; }
        public bool DeactivateOnMouseLeave { get; set; }
        public Type ControlType { get; set; }

        public bool Active
        {
            get { return active; }
        }

        public void Paint(Graphics g)
        {
            // Draws the last captured image at the spot's location. Nothing is drawn after Dispose
            // or when the bounds are empty.
            if (g == null || IsDisposed || InactiveBuffer == null || bounds.IsEmpty) return;
            g.DrawImage(InactiveBuffer, bounds.Location);
        }

        public Action<IComeToLife, HotSpot2, bool> InstantiateStrategy;

        public delegate void RedrawControlDelegate(HotSpot2 spot, IComeToLife control);

        #region Base

        public HotSpot2(WallDrawableGroup2 owner)
        {
            Owner = owner;
            Region = new Region();
            Region.MakeEmpty();
            DeactivateOnMouseLeave = false;
            // By default the spot deactivates when focus is lost, but not when the mouse leaves.
            DeactivateOnLostFocus = true;
        }

        public void Activate()
        {
            if (IsDisposed) return;
            active = true;

            if (Activation != null) Activation(this, EventArgs.Empty);
        }

        public IComeToLife Control { get; private set; }

        private bool inactiveCustomDraw;

        private PaintEventHandler _InactiveCustomDrawEvent;

        public bool InactiveCustomDraw
        {
            // This is true only when the flag is set and a handler is attached, so it can serve as
            // the guard before calling InvokeInactiveCustomDraw.
            get { return inactiveCustomDraw && _InactiveCustomDrawEvent != null; }
            set { inactiveCustomDraw = value; }
        }

        public event PaintEventHandler InactiveCustomDrawEvent
        {
            add { _InactiveCustomDrawEvent += value; }
            remove { _InactiveCustomDrawEvent -= value; }
        }

        public void InvokeInactiveCustomDraw()
        {
            if (IsDisposed || InactiveBuffer == null) return;
            try
            {
                Rectangle clip = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
                _InactiveCustomDrawEvent(this, new PaintEventArgs(Graphics.FromImage(InactiveBuffer), clip));
            }
            catch (ArgumentException e)
            {
                // An ArgumentException resets the spot through Clean, which leaves a 1x1 buffer
                // and no bound control.
                DebugT.WriteLine("Error. Probably Out of Memory." + e.Message);
                Clean();
            }

        }

        public IComeToLife Instantiate(IComeToLife c, Rectangle bounds, bool fixPosition)
        {
            if (IsDisposed ||
                c == null ||
                c.control == null ||
                c.control.Disposing ||
                c.control.IsDisposed)
                return null;

            // A call from another thread is run again on the control's UI thread through Invoke,
            // and the result of that call is returned.
            if (c.InvokeRequired)
            {
                return (IComeToLife)c.control.Invoke(new Func<IComeToLife, Rectangle, bool, IComeToLife>(Instantiate), c, bounds, fixPosition);
            }
            // Binding goes both ways: the spot keeps the control, and the control records the spot
            // as its CurrentOwner before ResetEvents runs.
            this.Control = c;
            c.CurrentOwner = this;
            Control.ResetEvents();
            // Only the control's size and location come from the bounds argument, which hides the
            // field of the same name. The spot's own Bounds is not changed here.
            Control.Size = bounds.Size;
            if (InstantiateStrategy != null) {
                InstantiateStrategy(Control, this, fixPosition);
            } else Control.Location = bounds.Location;
            // The owner is invalidated after this redraw only when fixPosition is true.
            RedrawControl(Control, fixPosition);
            return Control;
        }

        public IComeToLife Destruct()
        {
            if (!active) return Control;
            active = false;

            if (Deactivating != null)
                Deactivating(this);
            // Deactivating runs before the buffer is replaced and the control is redrawn, so
            // handlers can change the control first.
            InactiveBuffer.Dispose();
            InactiveBuffer = new Bitmap(Math.Max(1, Bounds.Width), Math.Max(1, Bounds.Height));

            if (Control != null)
            {
                RedrawControl(Control, false);
            }

            return Control;

        }

        public void Clean()
        {
            // Unlike Dispose, this keeps the spot usable: IsDisposed, Owner and the bounds field
            // are kept.
            InstantiateStrategy = null;
            Control = null;
            InactiveBuffer.Dispose();
            InactiveBuffer = new Bitmap(1, 1);
            Region.Dispose();
            Region = new Region();
            Region.MakeEmpty();
            Activation = null;
            _DeactivateFromPool = null;
            Deactivating = null;
        }

        private Action<HotSpot2, bool> _DeactivateFromPool;

        public void SetPoolDeactivate(Action<HotSpot2, bool> deactivatePool)
        {
            _DeactivateFromPool = deactivatePool;
        }

        public void Deactivate()
        {
            // Passes the spot to the pool callback with true. SetPoolDeactivate must have been
            // called before this.
            _DeactivateFromPool(this, true);
        }

        public void RedrawControl(IComeToLife c, bool invalidate)
        {
            if (IsDisposed || c == null) return;
            if (bounds.IsEmpty)
                return;
            Control control = c.control;
            if (control == null || control.IsDisposed || control.Disposing) return;

            try
            {
                Rectangle clip = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
                // A link label lays out its text only once it has a window handle, which Mono's DrawToBitmap does not create.
                if (!control.IsHandleCreated) { IntPtr handle = control.Handle; }
                // Update makes the control finish any pending paints before its image is copied
                // into the buffer.
                control.Update();
                c.DrawToBitmap(InactiveBuffer, clip);
            } catch (Exception e)
            {
                Errors.OnError(this, e);
            }

            if (invalidate && !Owner.ValidationNeeded)
                Owner.Invalidate();
        }

        #endregion

        public bool IsDisposed { get; private set; }
        public void Dispose()
        {
            // Dispose runs only once. The null buffer it leaves makes Paint and
            // InvokeInactiveCustomDraw return early.
            if (IsDisposed) return;
            IsDisposed = true;
            _DeactivateFromPool = null;
            Deactivating = null;
            if (Region != null) Region.Dispose();

            if (InactiveBuffer != null)
            {
                InactiveBuffer.Dispose();
                InactiveBuffer = null;
            }

            InstantiateStrategy = null;

            Activation = null;
            Owner = null;
        }
    }
}
