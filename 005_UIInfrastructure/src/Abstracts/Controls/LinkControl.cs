/*
 * Provides an abstract clickable, drawable link whose look and hit area come from four state
 * objects: normal, hover, down and disabled. Mouse handlers call the SetState methods. These
 * switch the current State and invoke bubble delegates, so parents registered through the Register
 * methods hear about hover, down and normal transitions. MyRegion is built lazily from the current
 * state's region moved to Location. It stays cached until Visible, Enabled or Location changes or
 * the control is disposed. Subclasses supply Draw, Width, Height and Description, and
 * EmptyLinkControl is a do-nothing instance with an empty hit area.
 */
namespace UIInfrastructure.Abstracts.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using UIInfrastructure.Abstracts.Events;
    using UIInfrastructure.Abstracts.View;

    [System.Diagnostics.DebuggerStepThrough()]
    public abstract class LinkControl : IHaveMouseStates, IHandleMouseEvents, IHandleMouseClickEvent, IHandleMouseDownEvent, IHandleMouseHoverEvent, IHandleMouseNormalEvent, IDrawable, IHaveRegion, IHaveLocation, IDisposable, IHaveDescription, ISupportInitialize
    {

        #region Feilds
        private bool _visible;
        private bool _enabled;
        /// <summary>
        /// The control owns these four state objects: each property setter below disposes the
        /// object it replaces, and Dispose releases all four.
        /// </summary>
        private LinkControlStates.LinkControlState _mouseHoverState;
        private LinkControlStates.LinkControlState _mouseNormalState;
        private LinkControlStates.LinkControlState _mouseDisabledState;
        private LinkControlStates.LinkControlState _mouseDownState;
        /// <summary>
        /// The Register and Remove methods maintain these delegates; the matching SetState method
        /// invokes one after switching State, and the Bubble methods forward through it.
        /// </summary>
        private MouseEventHandler mouseDownEventBubble;
        private MouseEventHandler mouseNormalEventBubble;
        private EventHandler mouseHoverEventBubble;
        /// <summary>
        /// Public delegate field, so outside code can invoke or overwrite it as well as add
        /// handlers; FireMouseClick and BubbleMouseClick raise it.
        /// </summary>
        public MouseEventHandler MouseClickEvent;
        #endregion
               
        public abstract string Description { get; set; }
    
        public abstract int Width { get; }   
    
        public abstract int Height { get; }
   
        public abstract void Draw(Graphics graphics);

        #region IHaveMouseStates Members
        public bool Visible
        {
            get { return _visible; }
            // Dropping the cached region makes the next MyRegion read return an empty region while
            // hidden, or the state region again once shown.
            set 
            {
                _visible = value; 
                InvalidateRegion();
            }
        }
        public bool Enabled
        {
            get { return _enabled; }
            set 
            {
                _enabled = value; 
                // Re-enabling does not restore an earlier state; State stays the disabled state
                // until a SetState call moves it.
                if(!value) State = MouseDisabledState;
                InvalidateRegion();
            }
        }

        /// <summary>
        /// Compared by reference against the four state properties; MyRegion clones this object's
        /// region.
        /// </summary>
        public LinkControlStates.LinkControlState State { get; protected set; }

        public LinkControlStates.LinkControlState MouseHoverState 
        {
            get { return _mouseHoverState; }
            protected set
            {
                // Replacing a state disposes the previous object, so a caller must not keep using
                // a state it passed in earlier.
                if (_mouseHoverState != null) _mouseHoverState.Dispose();
                _mouseHoverState = value; 
            }
        }

        public LinkControlStates.LinkControlState MouseNormalState 
        { 
            get { return _mouseNormalState; }
            protected set
            {
                if (_mouseNormalState != null) _mouseNormalState.Dispose();
                _mouseNormalState = value; 
            }
        }

        public LinkControlStates.LinkControlState MouseDisabledState 
        {
            get { return _mouseDisabledState; }
            protected set
            {
                if (_mouseDisabledState != null) _mouseDisabledState.Dispose();
                _mouseDisabledState = value; 
            }
        }
        
        public LinkControlStates.LinkControlState MouseDownState 
        { 
            get { return _mouseDownState; }
            protected set
            {
                if (_mouseDownState != null) _mouseDownState.Dispose();
                _mouseDownState = value; 
            }
        }
        #endregion
        
        /// <summary>
        /// BeginInit sets this flag and EndInit clears it; only subclasses can read it.
        /// </summary>
        protected bool suspandUI = false;
        /// <summary>
        /// Leaves all four states and State null. Until a subclass assigns them, MyRegion returns a
        /// default Region, which is infinite, while visible and enabled.
        /// </summary>
        protected LinkControl(Point location)
        {
            this.location = location;
            Visible = true;
            Enabled = true;
        }

        protected LinkControl(Point location, 
                    LinkControlStates.LinkControlState normal, 
                    LinkControlStates.LinkControlState disabled, 
                    LinkControlStates.LinkControlState down, 
                    LinkControlStates.LinkControlState hover
        )
        {
            // Enabled = true does not touch State, so State is assigned explicitly after all four
            // states exist.
            Visible = true;
            Enabled = true;
            this.location = location;
            MouseNormalState = normal;
            MouseDisabledState = disabled;
            MouseDownState = down;
            MouseHoverState = hover;
            State = MouseNormalState;
        }

        public virtual void SetStateMouseHover(MouseEventArgs e)
        {
            // Ignored while disabled, and during or after disposal.
            if (!Enabled || Disposing || IsDisposed) return;
            // With the left button held, the control keeps its down look while the pointer moves
            // over it. After release, the next call turns down into hover without raising the
            // hover bubble. The bubble fires only when hover is entered from another state.
            if (e.Button == MouseButtons.Left) return;
            if (State == MouseDownState)
            {
                State = MouseHoverState;
                return;
            }
            if (State == MouseHoverState) return;
            State = MouseHoverState;
            if (mouseHoverEventBubble != null)
            {
                mouseHoverEventBubble(this, e);
            }
        }
        public virtual void SetStateNormal(MouseEventArgs e)
        {
            if (!Enabled || Disposing || IsDisposed) return;
            // The early return makes the normal bubble fire once per transition rather than on
            // every mouse move.
            if (State == MouseNormalState) return;
            State = MouseNormalState;
            if (mouseNormalEventBubble != null)
            {
                mouseNormalEventBubble(this, e);
            }
        }
        public virtual void SetStateDisabled(MouseEventArgs e)
        {
            // Acts only while enabled and not disposing or disposed. It changes State but leaves
            // Enabled true, so a later mouse method can move it out again.
            if (!(Enabled && !Disposing) || IsDisposed) return;
            State = MouseDisabledState;
        }
        public virtual void SetStateMouseDown(MouseEventArgs e)
        {
            if (!Enabled || Disposing || IsDisposed) return;
            // Repeated down calls while already down are ignored, so the down bubble fires once
            // per press.
            if (State == MouseDownState) return;
            State = MouseDownState;
            if (mouseDownEventBubble != null)
            {
                mouseDownEventBubble(this, e);
            }
        }

        public virtual void FireMouseClick(MouseEventArgs e)
        {
            // Clicks are raised even when Enabled is false; only disposal suppresses them.
            if (Disposing || IsDisposed) return;
            if (MouseClickEvent != null)
            {
                MouseClickEvent(this, e);
            }
        }

        public void RegisterToMouseDownEvent(MouseEventHandler handler)
        {
            mouseDownEventBubble += handler;
        }
        /// <summary>
        /// Subscribes the client's BubbleMouseDown, so a parent re-raises this control's down event
        /// to its own subscribers with the original sender.
        /// </summary>
        public void RegisterToMouseDownEvent(IHandleMouseDownEvent client)
        {
            mouseDownEventBubble += client.BubbleMouseDown;
        }

        public void RemoveFromMouseDownEvent(MouseEventHandler handler)
        {
            mouseDownEventBubble -= handler;
        }
        /// <summary>
        /// Removal matches because delegates built from the same client and method compare equal.
        /// </summary>
        public void RemoveFromMouseDownEvent(IHandleMouseDownEvent client)
        {
            mouseDownEventBubble -= client.BubbleMouseDown;
        }


        public void RegisterToMouseHoverEvent(EventHandler handler)
        {
            mouseHoverEventBubble += handler;
        }
        public void RegisterToMouseHoverEvent(IHandleMouseHoverEvent client)
        {
            mouseHoverEventBubble += client.BubbleMouseHover;
        }

        public void RemoveFromMouseHoverEvent(EventHandler handler)
        {
            mouseHoverEventBubble -= handler;
        }
        public void RemoveFromMouseHoverEvent(IHandleMouseHoverEvent client)
        {
            mouseHoverEventBubble -= client.BubbleMouseHover;
        }

        public void RegisterToMouseNormalEvent(MouseEventHandler handler)
        {
            mouseNormalEventBubble += handler;
        }
        public void RegisterToMouseNormalEvent(IHandleMouseNormalEvent client)
        {
            mouseNormalEventBubble += client.BubbleMouseNormal;
        }

        public void RemoveFromMouseNormalEvent(IHandleMouseNormalEvent client)
        {
            mouseNormalEventBubble -= client.BubbleMouseNormal;
        }

        #region IHaveMouseRegion Members

        protected Region myRegion;
        public virtual Region MyRegion
        {
            get 
            {
                // The cached object is returned as is and is disposed by InvalidateRegion, so
                // callers should neither dispose nor alter it.
                if (myRegion != null) return myRegion;
                
                // Hidden, disabled or disposed controls get an empty region, so hit tests against
                // it never match.
                if (!Visible || !Enabled || Disposing || IsDisposed)
                {
                    myRegion = new Region();
                    myRegion.MakeEmpty();
                    return myRegion;
                }
                // A default Region is infinite, so a control with no state covers the whole
                // surface.
                if (State == null)
                    return myRegion = new Region();

                // Cloning keeps the state's region in local coordinates and moves only the copy.
                // For example, a 20x10 state at (100, 50) yields a region spanning x 100–120 and y
                // 50–60.
                myRegion = State.LinkRegion.Clone();
                myRegion.Translate(Location.X, Location.Y);
                return myRegion;
            }
        }

        #endregion
 
        
        #region IHaveRegion Members

        private Point location;
        public virtual Point Location
        {
            get 
            { 
                return location; 
            }
            set 
            {
                location = value;
                InvalidateRegion(); 
            }
        }

        /// <summary>
        /// The next MyRegion read rebuilds the region from the current State and Location.
        /// </summary>
        protected virtual void InvalidateRegion()
        {
            if (myRegion != null)
            {
                myRegion.Dispose();
                myRegion = null;
            }
        }
        #endregion


        /// <summary>
        /// Each read creates a new instance with its own EmptyState and region, so two reads never
        /// compare equal by reference.
        /// </summary>
        public static LinkControl Empty
        {
            get { return new EmptyLinkControl(); }
        }

        /// <summary>
        /// Null-object control: zero size, an always-empty region, no drawing, and ignored state
        /// changes. FireMouseClick and the Bubble methods are inherited and still raise events.
        /// </summary>
        internal class EmptyLinkControl : LinkControl
        {
            public override int Width
            {
                get { return 0; }
            }

            public override int Height
            {
                get { return 0; }
            }

            private Region region;
            /// <summary>
            /// Replaces the base logic, so the hit area stays empty even while Visible and Enabled
            /// are true.
            /// </summary>
            public override Region MyRegion
            {
                get
                {
                    if (region != null) return region;
                    region = new Region();
                    region.MakeEmpty();
                    return region;
                }
            }

            /// <summary>
            /// Replaces the base Dispose entirely: only the region and State are released, and
            /// Disposing and IsDisposed keep their values.
            /// </summary>
            public override void Dispose()
            {
                if (region != null) region.Dispose();
                if (State != null) State.Dispose();
            }

            /// <summary>
            /// The base constructor sets Visible and Enabled and leaves the four mouse states null;
            /// only State receives an EmptyState.
            /// </summary>
            public EmptyLinkControl() : base(Point.Empty)
            {
                State = new EmptyState();
            }

            #region IHaveDescription Members

            public override string Description
            {
                get { return null; }
                set { }
            }

            #endregion

            #region IDrawable Members

            public override void Draw(Graphics graphics)
            {
            }

            #endregion

            public override void SetStateDisabled(MouseEventArgs e)
            {
            }

            public override void SetStateMouseDown(MouseEventArgs e)
            {
            }

            public override void SetStateNormal(MouseEventArgs e)
            {
            }

            public override void SetStateMouseHover(MouseEventArgs e)
            {
            }

            /// <summary>
            /// Width and Height are never assigned here, so they stay 0.
            /// </summary>
            internal class EmptyState : LinkControlStates.LinkControlState
            {
                public override int Width { get; protected set; }

                public override int Height { get; protected set; }

                public override void Dispose()
                {
                    if (LinkRegion != null) LinkRegion.Dispose();
                }
            }
        }


        #region IDisposable Members
        /// <summary>
        /// Set at the start of Dispose, so the SetState methods and MyRegion treat the control as
        /// gone while teardown runs; IsDisposed is set only at the end.
        /// </summary>
        public bool Disposing { get; protected set; }
        public bool IsDisposed { get; protected set; }

        public virtual void Dispose()
        {
            Disposing = true;

            if (MouseHoverState != null) MouseHoverState.Dispose();
            if (MouseNormalState != null) MouseNormalState.Dispose();
            if (MouseDisabledState != null) MouseDisabledState.Dispose();
            if (MouseDownState != null) MouseDownState.Dispose();
            // Clearing the bubble delegates stops parents from receiving further events from this
            // control.
            State = null;
            mouseDownEventBubble = null;
            mouseNormalEventBubble = null;
            mouseHoverEventBubble = null;
            MouseDisabledState = null;
            if (myRegion != null) { myRegion.Dispose(); myRegion = null; }

            IsDisposed = true;
        }

        #endregion

        #region IHandleMouseEvents Members
        /// <summary>
        /// The Bubble methods pass the incoming sender through unchanged, so along a chain of
        /// controls subscribers see the control where the event began.
        /// </summary>
        public virtual void BubbleMouseClick(object sender, MouseEventArgs e)
        {
            if (MouseClickEvent != null)
            {
                MouseClickEvent(sender, e);
            }
        }

        public virtual void BubbleMouseDown(object sender, MouseEventArgs e)
        {
            if (mouseDownEventBubble != null)
            {
                mouseDownEventBubble(sender, e);
            }
        }

        public virtual void BubbleMouseHover(object sender, EventArgs e)
        {
            if (mouseHoverEventBubble != null)
            {
                mouseHoverEventBubble(sender, e);
            }
        }

        /// <summary>
        /// Empty hook that subclasses can override to react to pointer movement.
        /// </summary>
        public virtual void BubbleMouseMove(object sender, MouseEventArgs e)
        {
        }

        public virtual void BubbleMouseNormal(object sender, MouseEventArgs e)
        {
            if (mouseNormalEventBubble != null)
            {
                mouseNormalEventBubble(sender, e);
            }
        }
        #endregion



        #region ISupportInitialize Members

        /// <summary>
        /// BeginInit and EndInit do not nest: a single EndInit clears the flag after any number of
        /// BeginInit calls.
        /// </summary>
        public void BeginInit()
        {
            suspandUI = true;
        }

        public void EndInit()
        {
            suspandUI = false;
        }

        #endregion
    }
}
