using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics.CodeAnalysis;

namespace veltatra.WinAPI
{
    /// <summary>
    /// Window Frame의 기능을 제어 하기 위해 새롭게 바인한다.
    /// </summary>
    [ComVisible(false)]
    [SuppressUnmanagedCodeSecurity]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class Csbcls : IDisposable
    {
        private _UNLOAD EventUnLoad;       
        private _PEEK EventPeek;
        private _PEEK EventPostPeek;
        
        // 이벤트 재정의
        private readonly USER32.LPWNDPROC WindowProc;
        // 핸들
        private IntPtr handle;
        // 클래스 명
        private string name;
        // dispose 유무
        private bool disposed;
        // not available.
        private bool notAvailable;
        // windows mode.
        private bool ansiMode;
        // wndproc
        private IntPtr wndProc;                

        /// <summary>
        /// 일반 생성자
        /// </summary>
        public Csbcls()
        {
            // 핸들 생성
            handle = IntPtr.Zero;
            // 신규 생성자 재정의
            WindowProc = new USER32.LPWNDPROC(NewProcEvent);
            // 이름 정보 초기화
            name = string.Empty;
            // 아답터 초기화
            ansiMode = true;
        }
        /// <summary>
        /// Window Frame 해제시 이벤트를 구성하여 준다.
        /// </summary>        
        public event _UNLOAD EUnload
        {
            // Synchronized add and remove stop two threads from losing a subscription while
            // combining the delegate chain at the same time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventUnLoad = (_UNLOAD)Delegate.Combine(EventUnLoad, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventUnLoad = (_UNLOAD)Delegate.Remove(EventUnLoad, value); }
        }

        /// <summary>
        /// 새로운 메세지가 수신할 경우 메세지가 처리 전 상태값을 알려줍니다.
        /// </summary>
        /// <remarks>클래스 생성후 SubClassHwnd 속성으로 지정후 사용가능 합니다.</remarks>
        public event _PEEK EPeek
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventPeek = (_PEEK)Delegate.Combine(EventPeek, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventPeek = (_PEEK)Delegate.Remove(EventPeek, value); }
        }

        /// <summary>
        /// 새로운 메세지가 수신할 경우 메세지가 처리 후 상태값을 알려줍니다.
        /// </summary>
        /// <remarks>클래스 생성후 SubClassHwnd 속성으로 지정후 사용가능 합니다.</remarks>
        public event _PEEK EPostpeek
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { EventPostPeek = (_PEEK)Delegate.Combine(EventPostPeek, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { EventPostPeek = (_PEEK)Delegate.Remove(EventPostPeek, value); }
        }

        /// <summary>
        /// 현재의 상태 값이 해제 되어있는 상태인지 알려줍니다.
        /// </summary>
        public Boolean NotAvailable
        {
            get { return IsNotAvailable(); }
        }

        /// <summary>
        /// 핸들 생성자
        /// </summary>
        public IntPtr Hwnd
        {
            get { return handle; }
            set 
            {
                // 윈도우프레임 핸들이 생성할 상태 일경우.
                if (disposed || bp.ur)
                {
                    return;
                }
                // 현재의 핸들과 설정할 핸들의 값이 같으면 패스한다.
                if (handle == value)
                {
                    return;
                }
                // release
                Release();
                // 설정 핸들이 Window 이면
                if (USER32.IsWindow(value))
                {
                    // 프로시져 핸들 설정
                    WndProc = IsWideMode() ? USER32.SetWindowLongW(value, GWL_EXSTYLE.GWL_WNDPROC, WindowProc) : USER32.SetWindowLongA(value, GWL_EXSTYLE.GWL_WNDPROC, WindowProc);
                }
                // 핸들 지정
                handle = value;
                // 클래스 이름 알아오기.
                name = CCOM.GetClassName(value);
                // 해제된 상태 변경
                SetNotAvailable(false);                
            }
        }

        /// <summary>
        /// 메세지가 해제 되었는지 여부를 알려줍니다.
        /// </summary>
        private Boolean IsNotAvailable()
        {
            return notAvailable;
        }

        /// <summary>
        /// 현재의 상태를 설정 하여 줍니다.
        /// </summary>
        private void SetNotAvailable(bool e)
        {
            notAvailable = e;
        }        

        /// <summary>
        /// 유니코드 방식인지 여부를 알려줍니다.
        /// </summary>
        /// <returns>
        /// True : unicode,
        /// False : ansi
        /// </returns>
        private Boolean IsWideMode()
        {
            return ansiMode;
        }

        /// <summary>
        /// 유니코드 여부를 설정 하여준다.
        /// </summary>
        private void SetWideMode(bool e)
        {
            ansiMode = e;
        }

        /// <summary>
        /// 원래의 WndPrc 값을 가져 오기 합니다.
        /// </summary>
        private IntPtr WndProc
        {
            get { return wndProc; }
            set { wndProc = value; }
        }

        /// <summary>
        /// 정확하게는 메세지 배출구 입니다만 절대로 직접 손을 대어서는 안되는 함수 입니다.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "postHandled")]
        private IntPtr NewProcEvent(IntPtr hWnd, WM msg, UIntPtr wParam, IntPtr lParam)
        {
            // After disposal every message returns zero without reaching the original procedure.
            IntPtr lResult = new IntPtr();
            // 풀어진 상태면 그냥 뱉어 버린다.
            if (disposed)
            {
                return IntPtr.Zero;
            }            
            // 전처리 핸드러에 처리 하도록 한다.
            var preHandled = false;
            // 처리 결과
            var postHandled = 0;
            // kill
            if (msg == WM.WM_NCDESTROY || msg == WM.WM_DESTROY)
            {
                // 원래의 프로시져와 연결 관계를 해제.
                Release();
            }
            // 연결 해제전 처리
            else
            {
                // 전처리 핸드러 호출
                if (EventPeek != null)
                {
                    EventPeek(hWnd, msg, wParam, lParam, ref preHandled, ref postHandled);
                    // 전처리 핸들러에서 처리한 경우 종료된다.
                    if (preHandled)
                    {
                        // A pre-handler that sets preHandled stops the message here, and its
                        // postHandled value becomes the result.
                        return new IntPtr(postHandled);
                    }
                }
            }

            try
            {
                // The disposed check is repeated because the pre-handler may have disposed this
                // object.
                if (!disposed)
                {
                    if (!IsWideMode())
                    {
                        lResult = USER32.CallWindowProcA(WndProc, hWnd, msg, wParam, lParam);
                        // ToInt32 throws on a 64-bit process when the result does not fit; the
                        // catch below logs that and the post-handler still runs.
                        postHandled = lResult.ToInt32();
                    }
                    else
                    {
                        postHandled = USER32.CallWindowProcW(WndProc, hWnd, msg, wParam, lParam).ToInt32();
                    }
                }
            }
            catch (Exception ex)
            {
                CCOM.TraceDebugInfo("WndProc", ex);
            }
            // 후처리 핸드러 호출
            finally
            {
                // The post-handler is skipped after release, which means it never sees the destroy
                // messages.
                if (EventPostPeek != null && !NotAvailable)
                {
                    EventPostPeek(hWnd, msg, wParam, lParam, ref preHandled, ref postHandled);
                }
            }
            return new IntPtr(postHandled);
        }

        /// <summary>
        /// Window Proc와의 연결 관계를 완전히 해제 합니다.
        /// </summary>
        /// <remarks>
        /// 필요하다면 수동으로 호출 할수 있으며 연결자는 WndProc 속성으로 사용 가능합니다.
        /// </remarks>
        public void Release()
        {
            // 디스포스 처리 되었거나 상태가 사용 불가능 할 경우 벗어난다.
            if (disposed || IsNotAvailable())
            {
                return;
            }
            
            // 창 핸들값이 존재하면..
            if (System.IntPtr.Zero != WndProc && !IsNotAvailable() && USER32.IsWindow(this.Hwnd))
            {
                // 에러 처리
                Exception error = null;
                try
                {
                    // 이벤트 처리를 해제 준다.
                    if (!IsWideMode())
                    {
                        USER32.SetWindowLongA(this.Hwnd, GWL_EXSTYLE.GWL_WNDPROC, WndProc);                        
                    }
                    else
                    {
                        USER32.SetWindowLongW(this.Hwnd, GWL_EXSTYLE.GWL_WNDPROC, WndProc);
                    }                    
                }
                catch (Exception ex)
                {
                    error = ex;
                    CCOM.TraceDebugInfo("UnSubClass", error);
                }
                finally
                {
                    // The flag is set before Unload is raised, so a handler that calls Release
                    // again returns at once.
                    SetNotAvailable(true);                       
                    // 이벤트가 할당 되었으면 Unload 이벤트를 트리거 시킨다.
                    if (EventUnLoad != null)
                    {
                        EventUnLoad(this);
                    }
                }                
            }            
            // The flag is also set when the window no longer exists, which marks the hook as
            // released without restoring anything.
            SetNotAvailable(true);           
        }

        /// <summary>
        /// 수도 언메니지드 리소스 해제자
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 언메니지드 리소스 해제자 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        protected virtual void Dispose(bool disposing)
        {
            // 이미 해제한 경우 다시 처리 하지 않도록 한다.
            if (disposed)
            {
                return;
            }
            // 핸들 해제
            Release();
            // The flag is set after Release, because Release returns early once disposed is true.
            disposed = true;
        }

        /// <summary>
        /// 문자 표현 방식        
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
