/*
 * Static hub through which modules exchange notifications. Each Notify method raises its matching
 * static event only when a handler is attached, so with no subscriber the call does nothing.
 * Lookups work the same way and return IntPtr.Zero or null when no handler answers, while the
 * longer getItemFromId overload can fall back to opening the item through the MAPI session.
 * ESource32 picks the client or server event source by the process environment, and
 * CloseOnModuleShutdown hooks a form onto that source so a shutdown notice closes it.
 */
using System;
using System.Collections.Generic;
using veltatra.MAPI;
using veltatra.Windows.Remote;

using lbxutl32.MSO;
using lbxutl32.Remote;
namespace lbxutl32
{
    public static class LModuleEvents
    {
        public static event pnotify1 e_Onserverload;
        public static event pnotify1 e_putOnClientLogonComplete;
        public static event pnotify2 e_putOnUIActivate;
        public static event pgetptr1 e_getActiveModuleFrameId;
        public static event pinvoke e_putMethodAsync;
        public static event pgetmsg e_getItemFromId;
        public static event pnotify3 e_Filter;
        public static event phlink e_AddHyperlink;
        public static event pstring1 e_AddAttach;
        public static event pnotify5 e_putDocState;
        public static event pstring1 e_Addbookmark;
        public static event pstring1 e_Gotobookmark;
        public static event pnotify1 e_Writebkinfo;
        public static event pstring1 e_Compare;
        public static event pstring1 e_Connectuid;
        public static event pnotify6 e_NotifyInspector;
        public static event pnotify7 e_NotifySysitemchange;
        public static event pnotify8 e_Notifyfinal;

        /// <summary>
        /// Every environment other than the application server uses the client source, and the
        /// application server alone uses the server source, so handlers attached through this
        /// property land on the source for the current role.
        /// </summary>
        public static veltatra.OLE32.wnchrnESource32 ESource32 { get { return ((LocalServer32.SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.APPLICATION_SERVER) ? CCHRNClient.ESource32 : CCHRNServer.ESource32); } }
        /// <summary>
        /// The handler fills H through its out parameter; with no handler, H stays IntPtr.Zero and
        /// that is returned as the frame id.
        /// </summary>
        public static IntPtr ActiveModuleFrameId { get { IntPtr H = IntPtr.Zero; if (null != e_getActiveModuleFrameId) e_getActiveModuleFrameId(out H); return H; } }
        public static CMessage getItemFromId(string EId, string Key, Int64 MsoId)
        {
            // The result is whatever the handler writes to its out parameter; with no handler the
            // method returns null.
            if (null != e_getItemFromId) { CMessage msg; e_getItemFromId(EId, Key, MsoId, out msg); return msg; } return null;
        }
        public static CMessage getItemFromId(string s, string p, string e, string key, Int64 MsoId)
        {
            // Asks the event handler first with e, key and MsoId. Only when that yields null is
            // the item opened directly from the MAPI session by s, p and e and wrapped in a new
            // CMessage.
            return (getItemFromId(e, key, MsoId) ?? new CMessage(MAPISUPPORT.Session.GetObject(s, p, e), true));
        }

        public static void NotifyAsync(System.Delegate p, object[] vaargs)
        {
            // Always hands off to CCHRNClient.BeginInvoke, whatever the environment, unlike
            // ESource32, which switches on it.
            CCHRNClient.BeginInvoke(p, vaargs);
        }
        /// <summary>
        /// This method and each Notify method below check the event for null before raising it, so
        /// a call with no subscriber is skipped instead of throwing NullReferenceException.
        /// </summary>
        public static void NotifyFilter(List<Int64> H) { if (null != e_Filter) e_Filter(H); }
        public static void NotifyClientLogonComplete() { if (null != e_putOnClientLogonComplete) e_putOnClientLogonComplete(); }
        public static void NotifyClientUIActivate(IntPtr H) { if (null != e_putOnUIActivate) e_putOnUIActivate(H); }
        public static void NotifyClientHyperlink(string URL, string Text) { if (null != e_AddHyperlink) e_AddHyperlink(URL, Text); }
        public static void NotifyClientAttach(string URL) { if (null != e_AddAttach) e_AddAttach(URL); }
        public static void NotifyClientDocConnect(bool fConnect, int H1, int H2) { if (null != e_putDocState) e_putDocState(fConnect, H1, H2); }
        public static void NotifyAddbookmark(string z) { if (null != e_Addbookmark) e_Addbookmark(z); }
        public static void NotifyGotobookmark(string z) { if (null != e_Gotobookmark) e_Gotobookmark(z); }
        public static void NotifyGetbookmarks() { if (null != e_Writebkinfo) e_Writebkinfo(); }
        public static void NotifyConnectdocument(string z) { if (null != e_Connectuid) e_Connectuid(z); }
        public static void NotifyCompare(string z) { if (null != e_Compare) e_Compare(z); }
        public static void NotifyInspector(IntPtr H, Int64 Id) { if (null != e_NotifyInspector) e_NotifyInspector(H, Id); }
        public static void NotifySysitemchange(Int64 Id) { if (null != e_NotifySysitemchange) e_NotifySysitemchange(Id); }
        public static void NotifyServerload() { if (null != e_Onserverload) e_Onserverload(); }
        public static void NotifyFinal(bool final) { if (null != e_Notifyfinal) e_Notifyfinal(final); }
        /// <summary>
        /// A helper process (tray, worker) closes its main form, as on WM_CLOSE, on the shutdown notice "E_ModuleShutdown"
        /// that the app server sends as it ends and the add-in sends before it closes the helpers' windows.
        /// </summary>
        public static void CloseOnModuleShutdown(System.Windows.Forms.Form form)
        {
            // The handler ignores calls whose first argument is missing or is not the shutdown
            // notice. It also skips forms that have no window handle, because Control.BeginInvoke
            // needs one. Close is posted through the form's BeginInvoke so that it runs on the
            // thread that owns the form.
            ESource32.E_NextCall += va => { if (va != null && va.Length > 0 && Convert.ToString(va[0]) == "E_ModuleShutdown" && form.IsHandleCreated) form.BeginInvoke(new System.Windows.Forms.MethodInvoker(form.Close)); };
        }
    }
}
