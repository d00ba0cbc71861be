using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace veltatra.Windows.Remote
{
    public delegate void e_localctrl(IntPtr Frame, int ID, ref Control theObject);
    public delegate void e_uiactivate(IntPtr Frame, int T, bool IsData, Control ContentsView, object[] AA);
    public delegate void e_uirelease(IntPtr Frame, int ID);
    public delegate void e_ptr1(IntPtr p);


    /// <summary>
    /// Requests a hosted control sends to the server ("TODO" opcodes, in the argument counts the
    /// server checks): frame, user type and the placeholder window the server's control stands in.
    /// </summary>
    internal static class Methods
    {
        static void Send(params object[] arg) => CCHRNClient.ESource32.Notify(new object[] { "TODO", arg });
        static int F(TCHRNCtrl c) => c.HFRAME.ToInt32();
        static int T(TCHRNCtrl c) => Convert.ToInt32(c.UserType);
        static int H(TCHRNCtrl c) => c.Handle.ToInt32();
        internal static void UIActivate(TCHRNCtrl c, bool active) => Send(0x7FFFFFFE, F(c), T(c), H(c), active);
        internal static void Redraw(TCHRNCtrl c) => Send(0x7FFFFFFD, F(c), T(c), H(c), c.Width, c.Height);
        internal static void DataChanged(TCHRNCtrl c, object[] va) => Send(0x7FFFFFFC, F(c), T(c), H(c), va);
        internal static void UIDeactivate(TCHRNCtrl c) => Send(0x7FFFFFFB, F(c), T(c), H(c));
        internal static void DataChangedAsync(TCHRNCtrl c, object[] va) => Send(0x7FFFFFF8, F(c), T(c), H(c), va);
    }

    /// <summary>The server's controls, one per frame and user type, created on request and released with their frame.</summary>
    internal sealed class TEventStack
    {
        readonly Dictionary<KeyValuePair<int, int>, Control> controls = new Dictionary<KeyValuePair<int, int>, Control>();
        public int Count => controls.Count;
        Control Get(int f, int t)
        {
            var k = new KeyValuePair<int, int>(f, t);
            if (!controls.TryGetValue(k, out var c)) { CCHRNServer.GetUserCtrl((IntPtr)f, t, ref c); controls[k] = c; }
            return c;
        }
        /// <summary>The control is placed in the client's placeholder window and shown (or hidden).</summary>
        public void OnActivate(int f, int t, int h, bool active)
        {
            Control c = Get(f, t);
            WinAPI.USER32.SetParent(c.Handle, (IntPtr)h);
            WinAPI.USER32.ShowWindow(c.Handle, active ? WinAPI.SW.SW_SHOW : WinAPI.SW.SW_HIDE);
            CCHRNServer.OnUIActivate((IntPtr)f, t, false, c, null);
        }
        public void OnLayout(int f, int t, int h, int w, int hh)
            => WinAPI.USER32.SetWindowPos(Get(f, t).Handle, IntPtr.Zero, 0, 0, w, hh, WinAPI.SWP.SWP_NOZORDER | WinAPI.SWP.SWP_NOACTIVATE);
        public void OnDataChanged(int f, int t, int h, object[] va) => CCHRNServer.OnUIActivate((IntPtr)f, t, true, Get(f, t), va);
        public void OnDataChangedAsync(int f, int t, int h, object[] va)
            => CCHRNServer.BeginInvoke(new Action(() => OnDataChanged(f, t, h, va)), null);
        public void OnDeactivate(int f, int t, int h) => Get(f, t).Visible = false;
        public void ReleaseControl(int f, int t)
        {
            var k = new KeyValuePair<int, int>(f, t);
            if (!controls.TryGetValue(k, out var c)) return;
            CCHRNServer.OnControlRelease((IntPtr)f, t);
            controls.Remove(k);
            c.Dispose();
        }
        public void ReleaseFrame(int f)
        {
            foreach (var k in new List<KeyValuePair<int, int>>(controls.Keys)) if (k.Key == f) ReleaseControl(k.Key, k.Value);
            CCHRNServer.OnFrameReleased((IntPtr)f);
        }
    }
}
