using System;
using System.Collections.Generic;
using System.Windows.Forms;
using lbxutl32.MSO;
using lbxutl32.Remote;
using veltatra.Windows.Remote;

namespace lbxutl32.UI
{
    /// <summary>
    /// The hosted controls of one host window (explorer, inspector or document window), made on
    /// first use: the side-bar (CBar), and the strips and bars hosted from the app server.
    /// </summary>
    public sealed class CFrame
    {
        readonly Dictionary<SysCtrlType, Control> m_Controls = new Dictionary<SysCtrlType, Control>();
        public CFrame(IntPtr H) { Handle = H; }
        public IntPtr Handle { get; private set; }

        /// <summary>
        /// The host asks by place (the explorer's left pane, the tag bar, the toolbar); the app
        /// server makes strips: the left pane holds the folder strip (shown for user folders), the
        /// tag bar the tag strip and the toolbar the filter strip.
        /// </summary>
        public Control this[SysCtrlType T]
        {
            get
            {
                T = SysCtrlType.Pane == T ? SysCtrlType.FolderStrip : SysCtrlType.Tagbar == T ? SysCtrlType.TagStrip : SysCtrlType.Toolbar == T ? SysCtrlType.FilterStrip : T;
                if (!m_Controls.TryGetValue(T, out Control c) || c.IsDisposed)
                    m_Controls[T] = c = (SysCtrlType.Sidebar == T) ? new CBar(this) : (Control)new CViewEx(this, T).Host;
                return c;
            }
        }

        /// <summary>The folder shown changed: the folder strip shows its workspace.</summary>
        public void OnUIActivate(CFolder Context)
        {
            if (null == Context || !m_Controls.TryGetValue(SysCtrlType.FolderStrip, out Control c) || !(c.Tag is CViewEx v)) return;
            using (var info = new CFolderInfo(Context)) v.OnUIActivate(info.ID);
        }
        /// <summary>The document shown changed: the side-bar shows it.</summary>
        public void OnUIActivate(ITDocInfo e) => ((CBar)this[SysCtrlType.Sidebar]).OnUIActivate(e);
        public void OnUIDeactivate()
        {
            foreach (Control c in m_Controls.Values)
                if (c is CBar b) b.OnUIDeactivate();
                else if (c.Tag is CViewEx v) v.OnUIDeactivate();
        }

        // Commands of the host's menus, sent to the app server with this frame's handle.
        public void OnAction_MELDEVO_FILTER() => LocalClient32.E_REQUEST_MELDEVO_FILTER(Handle);
        public void OnAction_MELDEVO_MANAGE() => LocalClient32.E_REQUEST_MELDEVO_MANAGE(Handle);
        public void OnAction_MELDEVO_TAG(IntPtr H, Dictionary<long, List<long>> ids) { if (First(ids, out long o, out long i)) LocalClient32.E_REQUEST_MELDEVO_TAG(Handle, H, o, i); }
        public void OnAction_MELDEVO_MAKETAG(IntPtr H, Dictionary<long, List<long>> ids) { if (First(ids, out long o, out long i)) LocalClient32.E_REQUEST_MELDEVO_MAKETAG(Handle, H, o, i); }
        public void OnAction_MELDEVO_TOPIC(IntPtr H, Dictionary<long, List<long>> ids) { if (First(ids, out long o, out long i)) LocalClient32.E_REQUEST_MELDEVO_TOPIC(Handle, H, o, i); }
        public void OnAction_MELDEVO_ATTACH(IntPtr H, Dictionary<long, List<long>> ids) { if (First(ids, out long o, out long i)) LocalClient32.E_REQUEST_MELDEVO_ATTACH(Handle, H, o, i); }

        /// <summary>The first selected item (object id and item id); a request carries one item.</summary>
        static bool First(Dictionary<long, List<long>> ids, out long ObjectId, out long Id)
        {
            ObjectId = Id = 0;
            if (null != ids)
                foreach (var p in ids)
                    if (null != p.Value && p.Value.Count > 0) { ObjectId = p.Key; Id = p.Value[0]; return true; }
            return false;
        }

        internal void Release()
        {
            foreach (Control c in m_Controls.Values)
            {
                (c as CBar)?.Release();
                c.Dispose();
            }
            m_Controls.Clear();
        }
    }

    /// <summary>The frames by host window handle; a frame is made when first asked for.</summary>
    public sealed class CFrames
    {
        readonly Dictionary<IntPtr, CFrame> m_Frames = new Dictionary<IntPtr, CFrame>();
        public CFrame this[IntPtr H]
        {
            get
            {
                lock (m_Frames)
                {
                    if (!m_Frames.TryGetValue(H, out CFrame f)) m_Frames.Add(H, f = new CFrame(H));
                    return f;
                }
            }
        }
        /// <summary>The host window closed: its frame and controls go.</summary>
        public void Remove(IntPtr H)
        {
            CFrame f;
            lock (m_Frames) { if (!m_Frames.TryGetValue(H, out f)) return; m_Frames.Remove(H); }
            f.Release();
        }
    }
}
