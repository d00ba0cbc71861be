/*
 * Hosts one sidebar pane: a TPaneCtrl child control, a TSplt32 splitter and a TPaneSpecs settings
 * object, all created in InitializeComponent and tied together in the constructor. Callers attach
 * it to a TPanes parent with SetParent, and may bind one content control with BindToControl.
 * ShowAttach reparents the pane's native window onto a given window and places it over a command
 * bar control's rectangle. Each time the pane's visibility changes, PaneVisibleAfterSetting
 * applies resize, scroll and padding settings and raises a request for a user control if none is
 * bound yet. Dispose marks the pane disposed before tearing down the container, the native control
 * and the splitter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using veltatra.Interop.Office;
using veltatra.Panes;
using veltatra.WinAPI;
using veltatra.Windows.Splt;
using veltatra.Windows.Remote;

namespace veltatra.Windows.Panes
{
    /// <summary> Sidebar Pane 관리</summary>
    [ComVisible(false)]
    [ToolboxItem(false)]                    
    public partial class TPane 
        : Component, IWin32Window, IBindControl, IUIFrameHandle
    {
        #region "Variables"
        
        /// <summary> CommandBar Controls Object</summary>
        private readonly ICommandBarControlEx combar_control;
        /// <summary> 컴포넌트 아답터</summary>
        private IContainer components;
        /// <summary> 속성 레퍼런스</summary>
        public TPaneSpecs Specs;
        /// <summary> 소멸 유무 </summary>
        private bool disposed;
        /// <summary> Sidebar Pane</summary>
        private TPaneCtrl pane;
        /// <summary> Sidebar Pane 스프리트</summary>
        public TSplt32 Splitter;
        /// <summary> 부모 개체</summary>
        private TPanes parents;
        
        #endregion

        #region "Starts"

        /// <summary>
        /// Builds the pane control, its splitter and specs; the pane's settings are applied each
        /// time it is shown.
        /// </summary>
        public TPane()
        {
            // Must run first, because every following line uses the pane, Splitter and Specs
            // fields it creates.
            InitializeComponent();
            pane.Pane = this;
            Splitter.Parent = this;
            // The pane starts hidden, so this handler first runs when the pane is shown, and again
            // on every later show or hide.
            pane.VisibleChanged += PaneVisibleAfterSetting;
            pane.ShowDropFrame();
            pane.MonitorMouseMove();
        }

        /// <summary>
        /// Registers the pane with the given container so that it is disposed with it; a null
        /// container throws.
        /// </summary>
        public TPane(IContainer container)
            : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// Automatic Create Optional M
        /// </summary>
        /// <param name="obj"></param>
        public TPane(ICommandBarControlEx obj)
            : this()
        {            
            // Kept read-only; a non-null value makes FrameId resolve through the command bar's
            // parents instead of through the TPanes chain.
            combar_control = obj;
        }
        
        #endregion
        #region "Properties"

        /// <summary>
        /// 속성 부분.
        /// </summary>
        [Category("Misc"),Browsable(true)]
        public TPaneSpecs Properties
        {
            get { return Specs; }
        }

        /// <summary>
        /// 관리 핸들
        /// </summary>
        [Category("Misc"), Browsable(true)]
        public TPaneCtrl Component
        {
            get { return pane; }
        }

        #endregion
        #region "Inheritance"

        /// <summary>
        /// 상위 개체
        /// </summary>        
        [Browsable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TPanes Parent
        {
            get { return parents; }            
        }

        /// <summary>
        /// The parent is only stored here; nothing is added to or removed from the parent's own
        /// collections.
        /// </summary>
        private void SetParentCore(TPanes c)
        {
            parents = c;
        }

        /// <summary>
        /// 상위 개체 지정
        /// </summary>
        /// <param name="obj">상위 개체</param>
        public void SetParent(TPanes obj)
        {
            SetParentCore(obj);
        }
        #endregion

        #region "Command Manager"

        /// <summary>
        /// CommandBar Controls Object
        /// </summary>
        [Browsable(false)]
        public ICommandBarControlEx CombarControl
        {
            get { return combar_control; }
        }

        #endregion

        #region "Handle Pointer"

        /// <summary>
        /// 핸들
        /// </summary>
        [Browsable(false)]        
        public IntPtr Handle
        {
            // Forces creation of the native window so that callers, including the MouseDown
            // splitter handler and ShowAttach, never receive IntPtr.Zero.
            get 
            {
                // 컨트롤이 핸들 발급을 하지 않았다면..
                if (!pane.IsHandleCreated)
                {
                    pane.CreateControl();
                }
                return pane.Handle; 
            }
        }

        /// <summary>
        /// Dispose 유무
        /// </summary>
        [Browsable(false)]
        public bool Invalid
        {
            // True once Dispose has run or when the hosted control is being disposed or already
            // is, so callers can stop using the pane.
            get
            {
                // disposed Flags
                if (disposed || pane.Disposing || pane.IsDisposed)
                {
                    return true;
                }                
                return false;
            }
        }
        #endregion

        #region "Parent Service"

        public IntPtr FrameId
        {
            get 
            {
                // Three sources, in order: a command bar ancestor that is an IWin32Window, else
                // the currently active window, else the frame of the grandparent; the last path
                // needs SetParent to have been called.
                if (CombarControl != null)
                {
                    IWin32Window window = CombarControl.Parent.CommandBar.Parent.Parent as IWin32Window;
                    if (window != null)
                    {
                        return window.Handle;
                    }
                    return USER32.GetActiveWindow();
                }
                return Parent.Parent.FrameId;
            }
        }

        #endregion       

        #region "Nested Control"

        /// <summary>
        /// 컨트롤 바인딩
        /// </summary>
        /// <param name="c">바인딩 할 컨트롤</param>
        /// <returns>바인딩 된 CONTROL</returns>
        public Control BindToControl(Control c)
        {
            // Exception: Control code is null..
            if (c == null)
            {
                // Only the first control is ever bound; once one exists, later calls return it and
                // leave the argument unbound.
                return null;
            }
            // 바인딩된 곳이 하나도 없으면...
            if (Component.Controls.Count == 0)
            {
                // 입력 컨트롤의 경계 스타일 변경
                c.Dock = DockStyle.Fill;
                // 컨트롤과 바인딩 한다.
                Component.Controls.Add(c);            
            }            
            return Component.Controls[0];
        }
        #endregion       

        #region "Sidebar Pane Service"

        /// <summary> 외부 핸들 붙이기 </summary>
        /// <param name="Window_Handle"></param>
        /// <param name="Control_Bar"></param>
        internal void ShowAttach(IntPtr Window_Handle, MSOCommandBarControl Control_Bar)
        {
            // Skips the whole update when the target window does not exist or is hidden.
            if (!USER32.IsWindow(Window_Handle) || !USER32.IsWindowVisible(Window_Handle))
            {
                return;
            }
            // 비활성화, 숨어있는 경우 변경사항 사용 안함.
            if (!this.Properties.Visible && !this.Properties.NoUpdate())
            {
                return;
            }
            if (IntPtr.Zero == Window_Handle || !USER32.IsWindow(Window_Handle))
            {
                return;
            }
            // The command bar control is disabled once it is covered by the pane.
            if (Control_Bar.Enabled)
            {
                Control_Bar.Enabled = false;            
            }
            // 부모 창이 지정 창과 다르면 지정 창으로 붙인다.
            IntPtr ppWnd = USER32.GetParent(this.Handle);
            IntPtr v2 = Window_Handle;
            // Reparents only on change, so repeated calls with the same target window make no
            // SetParent call.
            if (ppWnd != Window_Handle)
            {
                USER32.SetParent(this.Handle, v2);
            }
            Size ctlsize = new Size(Control_Bar.Width, Control_Bar.Height);
            Point ctlpoint = new Point(Control_Bar.Left, Control_Bar.Top);
            // IntPtr.Zero as the source means the command bar's Left and Top are taken as screen
            // coordinates and converted to the target window's client coordinates; for example, a
            // bar at screen (300, 200) over a client area whose origin is at screen (100, 50)
            // becomes (200, 150).
            USER32.MapWindowPoints(IntPtr.Zero, v2, ref ctlpoint, 1);

            if (Component.Controls.Count > 0)
            {
                v2 = Component.Controls[0].Handle;
            }
            // When size, location and visibility already match, no native call is made, which avoids repaint
            // and layout churn on every update.
            if (Component.Size.Equals(ctlsize))
            {
                if (Component.Location.Equals(ctlpoint) && USER32.IsWindowVisible(this.Handle) == Control_Bar.Visible)
                {
                    return;
                }
                else
                {
                    // Only moves and shows or hides; SWP_NOSIZE makes the zero width and height be
                    // ignored, since the size already matches.
                    USER32.SetWindowPos(
                        this.Handle,
                        IntPtr.Zero,
                        ctlpoint.X,
                        ctlpoint.Y,
                        0,
                        0,
                        (Control_Bar.Visible ? SWP.SWP_SHOWWINDOW : SWP.SWP_HIDEWINDOW) | SWP.SWP_NOSIZE
                        );
                }
            }
            else
            {
                // Size differs, so position, size and visibility are all applied in one call.
                USER32.SetWindowPos(
                    this.Handle,
                    IntPtr.Zero,
                    ctlpoint.X,
                    ctlpoint.Y,
                    ctlsize.Width,
                    ctlsize.Height,
                    (Control_Bar.Visible ? SWP.SWP_SHOWWINDOW : SWP.SWP_HIDEWINDOW)
                    );
            }
        }
        #endregion        
        #region "Event Service"

        /// <summary>
        ///  고정화 완료시 설정된 속성 반영
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PaneVisibleAfterSetting(object sender, EventArgs e)
        {
            // Resize and scroll handling are applied before padding, and SetBorderSpace reads the
            // same AutoScroll and AutoResize settings when docked as Fill.
            if (this.Properties.AutoResize())
            {
                Component.MakesResize();
            }
            if (this.Properties.AutoScroll())
            {
                Component.MakesAutoScroll();
            }
            this.SetBorderSpace();
            // An empty pane asks for its content through E_ModuleControl on each visibility change
            // until a control is bound.
            if (Component.Controls.Count==0)
            {
                E_ModuleControl.RaiseGetUserCtrl(this);
            }                        
        }
       
        #endregion        
        
        #region "Class Ctl"
        /// <summary>
        /// Padding
        /// </summary>
        public void SetBorderSpace()
        {
            // The splitter width goes on the side that faces the rest of the window; for example,
            // Left docking with an enabled splitter of Size 4 and a border of 1 gives Padding(1,
            // 0, 4, 1). A dock type not listed here leaves Padding unchanged.
            switch (Properties.ViewDockType)
            {
                // Top
                case DockType.Top:
                {
                    Component.Padding = bz.yb()  ? 
                        new Padding(0, 0, 0, GetSplitterPixel()) : 
                        new Padding(GetBorderPixel(), 0, GetBorderPixel(), GetSplitterPixel());
                    break;
                }
                // Bottom
                case DockType.Bottom:
                {
                    Component.Padding = new Padding(GetBorderPixel(), GetSplitterPixel(), GetBorderPixel(), GetBorderPixel());
                    break;
                }
                // Right
                case DockType.Right:
                {
                    Component.Padding = new Padding(GetSplitterPixel(), 0, GetBorderPixel(), GetBorderPixel());
                    break;
                }
                // Left
                case DockType.Left:
                {
                    Component.Padding = new Padding(GetBorderPixel(), 0, GetSplitterPixel(), GetBorderPixel());
                    break;
                }
                // Fill...
                case DockType.Fill:
                {                    
                    // scrollable
                    if (this.Properties.AutoScroll())
                    {
                        // The extra 13 pixels on the right are kept clear for the scroll bar that
                        // AutoScroll can show.
                        Component.Padding = new Padding(1, 1, 13, 1);
                    }
                    // sizeable
                    else if (this.Properties.AutoResize())
                    {
                        Component.Padding = new Padding(1);
                    }
                    else
                    {
                        Component.Padding = new Padding(0);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Spliiter 속성 크기
        /// </summary>
        private int GetSplitterPixel()
        {
            // 꺼져 있으면 0리턴
            if (!this.Splitter.Properties.Enabled)
            {
                // A disabled splitter takes no room, so the padding on that side drops to zero.
                return 0;
            }
            // 설정값 알림
            return Splitter.Properties.Size;
        }

        /// <summary>
        /// Border 크기
        /// </summary>
        private int GetBorderPixel()
        {
            // Any inspector on the grandparent means no border; each level is checked for null
            // because SetParent may not have been called.
            if (Parent != null)
            {
                if (Parent.Parent != null)
                {
                    if (Parent.Parent.Inspector != null)
                    {
                        return 0;
                    }
                }
            }
            if (!bz.xx())
            {
                return 1;
            }
            return 0;
        }
        #endregion        
        
        #region "IBindControl Nested Option"
       
        /// <summary>
        /// 관리 컨트롤러
        /// </summary>
        public Control ContainedControl
        {
            // Returns the first child only after the disposed flag and CCOM.VerifyControl checks
            // pass, so callers get null instead of a control they cannot use.
            get
            {
                // dispose
                if (disposed)
                {
                    return null;
                }
                // control valid
                if (!CCOM.VerifyControl(Component, false))
                {
                    return null;
                }
                // Controls count
                if (Component.Controls.Count > 0)
                {
                    return Component.Controls[0];
                }
                return null;
            }
        }

        /// <summary>
        /// 입력 요청 유무
        /// </summary>
        public bool BindControlRequired
        {
            // A disposed pane never asks for a control; otherwise one is needed whenever
            // ContainedControl is null.
            get 
            {
                if (disposed)
                {
                    return false;
                }
                return null == this.ContainedControl;
            }
        }

        /// <summary>
        /// 액세스 유무
        /// </summary>
        public bool CanAccessControl
        {
            // Access needs a bound control and a second CCOM.VerifyControl check, this time with
            // true.
            get 
            {
                if (this.BindControlRequired)
                {
                    return false;
                }
                return CCOM.VerifyControl(Component, true);
            }
        }

        /// <summary>
        /// 전역 정보
        /// </summary>
        public object Context
        {
            get 
            {
                if (disposed)
                {
                    return null;
                }
                if (Component == null)
                {
                    return null;
                }
                return Component.Context;
            }
        }
        #endregion
        #region "IDisposable Support"

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Teardown only happens when InitializeComponent has created the container, and
                // disposed is set first so that ContainedControl, BindControlRequired and Context
                // return their empty answers during and after teardown.
                if (components != null)
                {
                    // 소멸 발동
                    disposed = true;
                    // 컨테이너 에서 발동
                    components.Dispose();
                    // 핸들 해제
                    CCOM.ReleaseControl(pane);
                    // 스프리터 해제
                    Splitter.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion                
        #region "Module Basis"

        /// <summary>
        /// 관리 변수를 초기화 합니다.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Specs = new veltatra.Windows.Panes.TPaneSpecs(this.components);
            this.pane = new veltatra.Windows.Panes.TPaneCtrl();
            this.Splitter = new veltatra.Windows.Splt.TSplt32(this.components);            
            this.pane.BackColor = System.Drawing.Color.White;
            this.pane.Location = new System.Drawing.Point(0, 0);
            this.pane.Name = "pane";
            this.pane.Size = new System.Drawing.Size(0, 0);
            this.pane.TabIndex = 0;
            this.pane.Visible = false;
            this.pane.MouseDown += new MouseEventHandler((sender, e) =>
                {
                    if (this.Parent == null)
                    {
                        return;
                    }
                    this.Splitter.SpltDoSplt(this.Handle, this.Parent.Parent.Handle);
                });
        }
        #endregion
    }    
}
