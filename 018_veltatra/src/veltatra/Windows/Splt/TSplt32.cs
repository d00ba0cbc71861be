/*
 * Lets a pane or sidebar be resized interactively: TSplt32 works out a thin strip along its
 * owner's edge, and the static TSpltHelper turns it into a mouse-capturing child window and later
 * moves or resizes the owner. TSplt32.SpltDoSplt maps the strip into the frame and passes it to
 * TSpltHelper.SpltDoSplt. That method records the caller in RunSptt, creates a window of the class
 * registered when the helper's statics initialize, and turns splitter mode on. The helpers then
 * share static state: RunSptt, PX/PY, tRect and the preserved image. Moves go forward, sliding
 * only the splitter window, or backward, recomputing the owner's placement; painting copies the
 * preserved image.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using veltatra.Panes;
using veltatra.Windows.Panes;
using veltatra.Windows.Sidbar;
using veltatra.Interop.Documents;
using veltatra.WinAPI;

namespace veltatra.Windows.Splt
{
    /// <summary>
    /// Simple Class To Encapsulate "Splitter-Operations" Within A Component
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class TSplt32 : Component
    {
        /// <summary>
        /// Private container created in InitializeComponent; Properties is added to it, so
        /// disposing this component disposes its settings too.
        /// </summary>
        private IContainer _Container_
            = (IContainer)null;

        /// <summary>Splt32 Behaviour And Appearance Settings</summary>
        public TSpltSpcs Properties;

        /// <summary>
        /// Typed as object because the owner can be a TPane or an OLSidebar; the Pane and Sidebar
        /// properties recover the concrete type with as, returning null when the cast fails.
        /// </summary>
        private Object _Parent_ = null;

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // Only the container created by this component is disposed here; the outer container
            // passed to the constructor is left to its owner.
            if (disposing && ( _Container_ != null ))
                _Container_.Dispose();

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Initialization Code

        /// <summary>
        /// The container must not be null, since it is used first; registering in it means
        /// disposing that container disposes this splitter.
        /// </summary>
        public TSplt32(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Default is set to false, so SpltWndMoveOnAxis sends this splitter down the backward path
        /// that resizes the owner instead of only sliding the splitter window.
        /// </summary>
        private void InitializeComponent()
        {
            _Container_    = new System.ComponentModel.Container(    );
            Properties     = new TSpltSpcs( _Container_ );
            Properties.Default = false;
        }

        #endregion Inits

        #region Properties

        /// <summary>
        /// Parent of the splitter component.
        /// </summary>
        [Browsable( false )]
        public Object Parent
        {
            get { return this._Parent_; }
            set { this._Parent_ = value; }
        }

        /// <summary>
        /// Returns the sidebar being parent of the splitter, in case there's one, otherwise it's NULL.
        /// </summary>
        [Browsable( false )]
        public OLSidebar Sidebar
        {
            get { return this.Parent as OLSidebar; }
        }

        /// <summary>
        /// Returns the view-pane being parent of the splitter, in case there's one, otherwise it's NULL.
        /// </summary>
        [Browsable( false )]
        public TPane Pane
        {
            get { return this.Parent as TPane; }
        }

        /// <summary>
        /// Returns the OpusView-Handle the splitter is attached to, if any. Otherwise it's NULL. It could be used to create a splitter from outside.
        /// </summary>
        [Browsable( false )]
        public TOpusView View
        {
            // Walks from the pane to its container and on to that container's parent; a null
            // anywhere in the chain yields null instead of throwing.
            get
            {
                if ( (       Pane != null       ) &&
                     ( this.Pane.Parent != null   ) &&
                     ( this.Pane.Parent.Parent != null ) )
                {
                    return this.Pane.Parent.Parent.OpusView;
                }
                return null;
            }
        }

        #endregion Properties

        #region Methds
        /// <summary>
        /// Builds the strip inside the pane where the splitter sits, from the pane's Location, its
        /// Size along the dock axis and SizeL across it. Pane must not be null, which SpltDoSplt
        /// checks before calling; a dock type outside the four cases returns an empty rectangle.
        /// </summary>
        internal Rectangle GetSplitterRect()
        {
            Rectangle RetVal = new Rectangle();
            TPaneSpecs tP = Pane.Properties;
            switch ( tP.ViewDockType )
            {
                case DockType.Bottom:
                    RetVal.X = tP.Location.X;
                    // Bottom and Right offset the strip from the pane's origin by the splitter's
                    // own size: for Location.Y 100 and splitter Size 8 the strip starts at 108.
                    RetVal.Y = tP.Location.Y + Properties.Size;
                    RetVal.Height = Properties.Size;
                    RetVal.Width = tP.SizeL.Width;
                    break;
                case DockType.Top:
                    RetVal.X = tP.Location.X;
                    // Example: Location.Y 100, pane Size 200 and splitter Size 8 give Y = 100 +
                    // 200 - 8 = 292, an 8-high strip along the pane's lower edge.
                    RetVal.Y = tP.Location.Y + tP.Size - Properties.Size;
                    RetVal.Height = Properties.Size;
                    RetVal.Width = tP.SizeL.Width;
                    break;
                case DockType.Left:
                    // Left mirrors Top on the x axis, placing the strip at Location.X + pane Size
                    // - splitter Size.
                    RetVal.X = tP.Location.X + tP.Size - Properties.Size;
                    RetVal.Y = tP.Location.Y;
                    RetVal.Width = Properties.Size;
                    RetVal.Height = tP.SizeL.Height;
                    break;
                case DockType.Right:
                    RetVal.X = tP.Location.X + Properties.Size;
                    RetVal.Y = tP.Location.Y;
                    RetVal.Width = Properties.Size;
                    RetVal.Height = tP.SizeL.Height;
                    break;
            }
            return RetVal;
        }

        /// <summary>
        /// Invokes the Splitter Routine to split a pane/sidebar with all its side effects.
        /// </summary>
        /// <param name="hWnd">Handle whose parent is used to map the splitter rect into the frame.</param>
        /// <param name="hWndFrame">Handle of the frame the splitter window is created in.</param>
        public void SpltDoSplt( IntPtr hWnd, IntPtr hWndFrame )
        {
            // Nothing happens unless the owner is a pane and hWndFrame is a live window, so a
            // sidebar owner never reaches the helper through this method.
            if ( ( this.Pane != null ) && ( USER32.IsWindow( hWndFrame ) ) )
            {
                IntPtr hParent = USER32.GetParent( hWnd );
                Rectangle rc = GetSplitterRect();
                // The rectangle is converted into frame coordinates only when hWnd's parent is not
                // the frame and no view is attached; with a view the helper instead parents the
                // splitter window to the frame's parent.
                if ( hParent != hWndFrame )
                {
                    if ( View == null )
                    {
                        USER32.MapWindowPoints( hParent, hWndFrame, ref rc, 1 );
                    }
                }
                TSpltHelper.SpltDoSplt( this, hWndFrame, rc );
            }
        }

        #endregion Methds
    }

    /// <summary>
    /// Internally used helper-class. It abstracts the routines to split a pane/sidebar.
    /// </summary>
    [ComVisible(false)]
    public static partial class TSpltHelper
    {
        #region Various Vars

        /// <summary>
        /// Raster operation copying the source rectangle directly to the destination.
        /// </summary>
        private const uint              SRCCOPY           = 0x00CC0020;
        /// <summary>
        /// Windows-Procedure Pointer (WndProc)
        /// </summary>
        private static USER32.LPWNDPROC WNDPROC           = null;
        /// <summary>
        /// Handle to the DIB-Section to store the canvas-image while splitting.
        /// </summary>
        private static IntPtr           Canvas            = IntPtr.Zero;
        /// <summary>
        /// Width of the rect were splitting.
        /// </summary>
        private static int              DX                = 0;
        /// <summary>
        /// Height of the rect were splitting.
        /// </summary>
        private static int              DY                = 0;
        /// <summary>
        /// Point found; x-component.
        /// </summary>
        private static int              PX                = 0;
        /// <summary>
        /// Point found; y-component.
        /// </summary>
        private static int              PY                = 0;
        /// <summary>
        /// Indicates Whether We Are In Splittermode
        /// </summary>
        private static bool             MODE_SPLITTER     = false;
        /// <summary>
        /// HWND Of The Splitter Window Created While Splitting
        /// </summary>
        private static IntPtr           SpltHandle        = IntPtr.Zero;
        /// <summary>
        /// ATOM Flag to indicate class as existing, avoid multiple create class trys.
        /// </summary>
        private static readonly short   CLASS_REGISTERED  = cf_RegisterClass();
        /// <summary>
        /// The component calling SpltDoSplit, means the handle to the bordering splitter.
        /// </summary>
        private static TSplt32          RunSptt           = null;
        /// <summary>
        /// Supplies the off-axis coordinate for the move and resize helpers, so a split keeps its
        /// position on the axis it does not follow; it starts as an empty rectangle.
        /// </summary>
        private static Rectangle        tRect             = new Rectangle();

        #endregion Various Vars

        #region Properties

        /// <summary>
        /// Shared by every splitter: SpltDoSplt refuses to start a new split while this is true.
        /// </summary>
        public static bool FLAG_SPLTMODE_ON
        {
            get { return MODE_SPLITTER; }
            set { MODE_SPLITTER = value; }
        }

        /// <summary>
        /// Returns whether the current opus-window is in splitter-mode, on a OpusView-Level only.
        /// </summary>
        public static bool IsOpusWindowFrameSplitMode
        {
            get
            {
                // RunSptt is read only after the flag test passes; SpltDoSplt assigns RunSptt
                // before turning the flag on, so the short-circuit keeps this from reaching a null
                // there.
                return
                    ( ( OpusFrame.IsOpusWindow() ) &&
                      ( TSpltHelper.FLAG_SPLTMODE_ON ) &&
                      ( RunSptt.Sidebar == null ) );
            }
        }

        // GetModuleHandle
        private static IntPtr hInstance()
        {
            // The same instance handle serves both class registration and window creation, so
            // CreateWindowEx finds the class registered under it.
            return Marshal.GetHINSTANCE( System.Reflection.Assembly.GetExecutingAssembly().GetModules(false)[0] );
        }

        /// <summary>
        /// Handle of the splitter window receiving the WndProc-Messages
        /// </summary>
        private static IntPtr Handle
        {
            get { return SpltHandle; }
            set { SpltHandle = value; }
        }

        /// <summary>
        /// DIB-Section-Handle Storing Current Image
        /// </summary>
        private static IntPtr PreservedImage
        {
            get
            {
                return Canvas;
            }
            set
            {
                // Deletes any bitmap already held before storing the new handle, so at most one
                // GDI object is owned here; assigning IntPtr.Zero simply frees the current one.
                if ( IntPtr.Zero != Canvas )
                {
                    GDI32.DeleteObject( Canvas );
                    Canvas = IntPtr.Zero;
                }
                Canvas = value;
            }
        }

        /// <summary>
        /// Returns correct parent for window-placement-manipulations.
        /// </summary>
        private static IntPtr ModifiableControlHandle()
        {
            // A pane takes precedence: for a pane the repositioned window is the pane's parent
            // container, for a sidebar it is the sidebar itself, and with no caller the result is
            // IntPtr.Zero.
            if ( ( RunSptt != null ) &&
                    ( RunSptt.Pane != null ) )
            {
                return RunSptt.Pane.Parent.Handle;
            }
            else if ( ( RunSptt != null ) && ( RunSptt.Sidebar != null ) )
            {
                return RunSptt.Sidebar.Handle;
            }
            return IntPtr.Zero;
        }

        #endregion Properties

        #region Core-Methods

		/// <summary>Registers The Splitter Window-Class</summary>
        static short cf_RegisterClass()
        {
            // Runs from the CLASS_REGISTERED initializer; WNDPROC is declared earlier, so its null
            // initializer has already run and does not overwrite this delegate. Keeping the
            // delegate in a static field stops the garbage collector from freeing it while Windows
            // still calls through the class's procedure pointer.
            if ( WNDPROC == null ) WNDPROC = new WinAPI.USER32.LPWNDPROC( _WndProc_ );

            WinAPI.WNDCLASS wndcls = default(WinAPI.WNDCLASS);
            wndcls.hInstance     = hInstance();                // ( GetModuleHandle(NULL) ),
            wndcls.lpszClassName = "Splitter::HandlerClass";   // Qualify Our Window-Classname
            wndcls.style         = CS.HREDRAW | CS.VREDRAW;    // Window Class Styles.
            wndcls.lpfnWndProc   = WNDPROC;                    // A Long-Pointer to my own Window-cb-Procedure
            wndcls.hbrBackground = GDI32.GetStockObject( 4 );  // BLACK_BRUSH
            // RegisterClass returns a zero atom on failure, in which case SpltDoSplt never creates
            // a splitter window.
            return USER32.RegisterClass( ref wndcls );
        }

        /// <summary>
        /// The caller and the strip's origin are recorded before any check, so RunSptt, PX and PY
        /// change even when no window is created.
        /// </summary>
        public static void SpltDoSplt( TSplt32 sptt, IntPtr hWnd, Rectangle rc )
        {
            RunSptt    = sptt;
            PX         = rc.X;
            PY         = rc.Y;
            if ( CLASS_REGISTERED != 0 )
            {
                // Only one split at a time: a disabled splitter, or one requested while a split is
                // active, leaves everything else untouched.
                if ( ( sptt.Properties.Enabled ) && ( !FLAG_SPLTMODE_ON ) )
                {
                    try
                    {
                        IntPtr tWnd = IntPtr.Zero;
                        WinAPI.WS_EX dwExStyle     = WinAPI.WS_EX.NOACTIVATE | WinAPI.WS_EX.NOPARENTNOTIFY;
                        WinAPI.WNDSTYLE dwStyle    = WinAPI.WNDSTYLE.CHILDWINDOW | WinAPI.WNDSTYLE.VISIBLE;
                        // With a view attached the window goes into hWnd's parent, matching
                        // TSplt32.SpltDoSplt, which skips converting the rectangle in that case.
                        IntPtr hParent = ( RunSptt.View != null ) ? WinAPI.USER32.GetParent( hWnd ) : hWnd;
                        tWnd = WinAPI.USER32.CreateWindowEx(
                                                            dwExStyle,
                                                            "Splitter::HandlerClass",
                                                            IntPtr.Zero,
                                                            dwStyle,
                                                            PX,
                                                            PY,
                                                            rc.Width,
                                                            rc.Height,
                                                            hParent,
                                                            IntPtr.Zero,
                                                            hInstance(),
                                                            IntPtr.Zero );
                        Handle = tWnd;
                        // Only a created window switches the mode on; because the flag was false
                        // to get here, the toggle always sets it to true.
                        if ( tWnd != IntPtr.Zero )
                        {
                            FLAG_SPLTMODE_ON = !FLAG_SPLTMODE_ON;
                            // Capturing the mouse sends later mouse input to the splitter window
                            // even while the pointer is outside it.
                            WinAPI.USER32.SetCapture( Handle );
                            WinAPI.USER32.UpdateWindow( Handle );
                        }
                    }
                    catch ( Exception )
                    {
                    }
                }
            }
        }

        /// <summary>Moves Window Around</summary>
        // Moves Sidebar, Or View
        static void SpltWndMoveTo( IntPtr hWnd, Int16 x, Int16 y )
        {
            // Top and Bottom splitters follow y, Left and Right follow x; Dock reports Right when
            // there is no pane, so a sidebar tracks x. With no caller the request is ignored.
            if ( RunSptt != null )
            switch ( RunSptt.Properties.Dock )
            {
                case DockType.Top: { SpltWndMoveOnAxis( hWnd, y, false ); break; }
                case DockType.Bottom: { SpltWndMoveOnAxis( hWnd, y, false ); break; }
                case DockType.Right: { SpltWndMoveOnAxis( hWnd, x, true ); break; }
                case DockType.Left: { SpltWndMoveOnAxis( hWnd, x, true ); break; }
            }
        }

        static void SpltWndMoveOnAxis( IntPtr hWnd, int coordinate, bool usingX )
        {
            // Default true slides only the splitter window; false resizes the owner, which is what
            // TSplt32 sets at creation.
            if ( RunSptt.Properties.Default )
            {
                SpltWndMoveToFwd( hWnd, (Int16)coordinate, usingX );
            }
            else
            {
                SpltWndMoveToBkw( hWnd, (Int16)coordinate, usingX );
            }
        }

        static void SpltWndMoveToFwd( IntPtr hWnd, Int16 coordinate, bool usingX )
        {

            // The followed coordinate comes from the caller; the other one is taken from tRect,
            // keeping the window on its axis.
            WinAPI.POINT pt = new WinAPI.POINT()
                                {
                                    x = usingX ? coordinate : tRect.X,
                                    y = !usingX ? coordinate : tRect.Y
                                };

            // Converts the point from the splitter window's client space to its parent's; the
            // result becomes PX/PY, which SpltWndPaint also uses as its source offset.
            WinAPI.USER32.MapWindowPoints( hWnd, WinAPI.USER32.GetParent(hWnd), ref pt, 1 );
            PX = pt.x;
            PY = pt.y;
            // Only the position changes: NOSIZE keeps the size, NOZORDER and NOACTIVATE leave
            // stacking and activation alone, and ASYNCWINDOWPOS lets a window owned by another
            // thread be moved without waiting on it.
            WinAPI.USER32.SetWindowPos( hWnd, IntPtr.Zero, PX, PY, 0, 0, WinAPI.SWP.NOSIZE | WinAPI.SWP.NOZORDER | WinAPI.SWP.NOACTIVATE | WinAPI.SWP.ASYNCWINDOWPOS );
            // Repainting the splitter window and then its parent shows the strip at its new place
            // straight away.
            WinAPI.USER32.InvalidateRect( hWnd, IntPtr.Zero, false );
            WinAPI.USER32.UpdateWindow( hWnd );
            WinAPI.USER32.UpdateWindow( WinAPI.USER32.GetParent(hWnd) );
        }

        /// <summary>Resizes The Pane, Or Sidebar</summary>
        static void SpltWndSizeTo( IntPtr hWnd, Int16 x, Int16 y )
        {
            // Unlike SpltWndMoveTo, this always takes the backward path, whatever Default says.
            if ( RunSptt != null )
            switch ( RunSptt.Properties.Dock )
            {
                case DockType.Top: { SpltWndMoveToBkw( hWnd, y, false ); break; }
                case DockType.Bottom: { SpltWndMoveToBkw( hWnd, y, false ); break; }
                case DockType.Right: { SpltWndMoveToBkw( hWnd, x, true ); break; }
                case DockType.Left: { SpltWndMoveToBkw( hWnd, x, true ); break; }
            }
        }

        static void SpltWndMoveToBkw( IntPtr hWnd, Int16 coordinate, bool usingX )
        {
            // dwLength must hold the structure size before GetWindowPlacement fills the structure.
            uint len = (uint)Marshal.SizeOf( typeof( WinAPI.WINDOWPLACEMENT ) );
            WinAPI.WINDOWPLACEMENT wp =
                new WinAPI.WINDOWPLACEMENT()
                {
                    dwLength = len
                };
            WinAPI.POINT pt = new WinAPI.POINT()
                                {
                                    x = usingX ? coordinate : tRect.X,
                                    y = !usingX ? coordinate : tRect.Y
                                };

            // The point is converted into the space of the repositioned window's parent, so it can
            // be compared with that window's placement rectangle.
            WinAPI.USER32.MapWindowPoints( hWnd, WinAPI.USER32.GetParent(ModifiableControlHandle()), ref pt, 1 );
            WinAPI.USER32.GetWindowPlacement( ModifiableControlHandle(), ref wp );

            // Order matters: Calc moves the docked edge from the new size, Check then widens the
            // rectangle for the other visible panes, and the sidebar step works from the point
            // alone.
            SpltWndMoveToBkw_Calc( ref wp, ref pt );
            SpltWndMoveToBkw_Check( ref wp, ref pt );
            SpltWndMoveToBkw_Sidebar( ref wp, ref pt );

            // Only a pane owner is moved here; a sidebar was already resized through SetWidth in
            // the sidebar step.
            if ( RunSptt.Pane != null )
            {
                // MoveWindow takes a width and height, so both are derived from the rectangle's
                // edges; true asks for a repaint.
                WinAPI.USER32.MoveWindow(
                    ModifiableControlHandle(),
                    wp.rcNormalPosition.left,
                    wp.rcNormalPosition.top,
                    wp.rcNormalPosition.right - wp.rcNormalPosition.left,
                    wp.rcNormalPosition.bottom - wp.rcNormalPosition.top,
                    true );
                WinAPI.USER32.UpdateWindow( WinAPI.USER32.GetParent(ModifiableControlHandle()) );
            }
        }

        /// <summary>
        /// Turns the distance from the point to the docked edge into a new pane Size, then places
        /// that edge Size away from the point. Top example: pt.y 150 and top 100 give dif 50, so
        /// Size 200 becomes 250 and top becomes 150 - 250 = -100. Bottom and Right subtract dif: a
        /// point 20 above a bottom edge at 320 gives dif -20 and grows Size by 20.
        /// </summary>
        static void SpltWndMoveToBkw_Calc( ref WinAPI.WINDOWPLACEMENT wp, ref WinAPI.POINT pt )
        {
            if ( RunSptt.Pane == null ) return;

            int dif;
            switch ( RunSptt.Pane.Properties.ViewDockType )
            {
                case DockType.Bottom:
                    {
                        dif = pt.y - wp.rcNormalPosition.bottom;
                        RunSptt.Pane.Properties.Size -= dif;
                        wp.rcNormalPosition.bottom = pt.y + RunSptt.Pane.Properties.Size;
                        break;
                    }
                case DockType.Top:
                    {
                        dif = pt.y - wp.rcNormalPosition.top;
                        RunSptt.Pane.Properties.Size += dif;
                        wp.rcNormalPosition.top = pt.y - RunSptt.Pane.Properties.Size;
                        break;
                    }
                case DockType.Left:
                    {
                        dif = pt.x - wp.rcNormalPosition.left;
                        RunSptt.Pane.Properties.Size += dif;
                        wp.rcNormalPosition.left = pt.x - RunSptt.Pane.Properties.Size;
                        break;
                    }
                case DockType.Right:
                    {
                        dif = pt.x - wp.rcNormalPosition.right;
                        RunSptt.Pane.Properties.Size -= dif;
                        wp.rcNormalPosition.right = pt.x + RunSptt.Pane.Properties.Size;
                        break;
                    }
            }
        }

        /// <summary>
        /// Each visible pane docked on another side than the caller pushes the rectangle outward on
        /// its own side by its Size, so a visible Left pane of 50 moves the left edge 50 further
        /// out. Hidden panes and panes on the caller's side are skipped.
        /// </summary>
        static void SpltWndMoveToBkw_Check( ref WinAPI.WINDOWPLACEMENT wp, ref WinAPI.POINT pt )
        {
            if ( RunSptt.Pane == null ) return;

            foreach ( TPane tP in RunSptt.Pane.Parent.TList )
            {
                if ( tP.Properties.Visible )
                {
                    if ( tP.Properties.ViewDockType != RunSptt.Pane.Properties.ViewDockType )
                    {
                        switch ( tP.Properties.ViewDockType )
                        {
                            case DockType.Bottom: { wp.rcNormalPosition.bottom += tP.Properties.Size; break; }
                            case DockType.Top: { wp.rcNormalPosition.top -= tP.Properties.Size; break; }
                            case DockType.Left: { wp.rcNormalPosition.left -= tP.Properties.Size; break; }
                            case DockType.Right: { wp.rcNormalPosition.right += tP.Properties.Size; break; }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a sidebar, the distance from the point's x to the sidebar's Location.X is added to
        /// its width: Location.X 200 and pt.x 180 give dif 20, so the width grows by 20. Neither wp
        /// nor pt.y is used.
        /// </summary>
        static void SpltWndMoveToBkw_Sidebar( ref WinAPI.WINDOWPLACEMENT wp, ref WinAPI.POINT pt )
        {
            if ( RunSptt.Sidebar != null )
            {
                int dif = ( RunSptt.Sidebar.Properties.Location.X ) - ( pt.x );
                RunSptt.Sidebar.SetWidth( RunSptt.Sidebar.Properties.Width + dif );
            }
        }

        /// <summary> command : "paint" </summary>
        static IntPtr SpltWndPaint( IntPtr hWnd )
        {
            // Draw Captured Image
            WinAPI.PAINTSTRUCT ps  = default(WinAPI.PAINTSTRUCT);
            // BeginPaint and EndPaint must be paired; the memory DC holds the preserved image so
            // BitBlt can copy a DX by DY block starting at PX, PY within it.
            IntPtr hDC = WinAPI.USER32.BeginPaint( hWnd, ref ps );

            // Paint To Memory-Device-Context (Memory)
            IntPtr memDC = WinAPI.GDI32.CreateCompatibleDC( hDC );

            IntPtr hOldObj = WinAPI.GDI32.SelectObject( memDC, PreservedImage );

            // GDI-Function The BitBlt() Function Will Paint To Target DC.
            WinAPI.GDI32.BitBlt( hDC, 0, 0, DX, DY, memDC, PX, PY, SRCCOPY );

            // Free Resources
            WinAPI.GDI32.SelectObject( memDC, hOldObj );
            // The original object is selected back before DeleteDC, so the preserved bitmap is not
            // left inside a deleted DC and can be drawn again on the next paint.
            WinAPI.GDI32.DeleteDC( memDC );

            WinAPI.USER32.EndPaint( hWnd, ref ps );
            return IntPtr.Zero;
        }

        #endregion Core-Methods
    }
}
