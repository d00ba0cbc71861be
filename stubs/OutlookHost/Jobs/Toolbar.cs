// Stands in for the window system's part in a click on an Outlook 2007 window (the window clicked becomes the active
// window: with no window manager under Xvfb, the host gives it the X input focus, which Mono reports as the active
// form), for the app server's (lbxex) drop-downs on the "olkchrnbar" toolbar answering the user's pick, and for Outlook
// closing an item's window (InspectorEvents_10 Close). Jobs: Bar (command-bar clicks), TagPick, FilterPick, CloseWindow.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using lbxutl32;
using lbxutl32.Db;
using lbxutl32.MSO;
using veltatra.MAPI;

namespace OutlookHost
{
    public sealed partial class NameSpace
    {
        /// <summary>GetItemFromID with its store id left out, as a late-bound call with one argument makes it.</summary>
        public object GetItemFromID(string entryId) => GetItemFromID(entryId, null);
    }

    static partial class Program
    {
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>The user clicks into the window: it becomes the active window.</summary>
        static void Activate(Form window)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, window.Handle, 2 /* RevertToParent */, IntPtr.Zero);
            XCloseDisplay(display);
            Pump(() => Form.ActiveForm == window, 1000);
        }

        /// <summary>
        /// The user clicks into the explorer, selects Offer and clicks the command-bar controls named by "--bar <id>"
        /// (toolbar buttons, "&amp;Allavel" menu items), one line "bar: id" each.
        /// </summary>
        static void Bar()
        {
            Activate(Explorer);
            Explorer.Select(Offer);
            Pump(() => false, 300);
            for (int i = Array.IndexOf(Args, "--bar"); i >= 0 && i + 1 < Args.Length; i = Array.IndexOf(Args, "--bar", i + 1))
            {
                Press(Args[i + 1]);
                Console.WriteLine("bar: " + Args[i + 1]);
            }
        }

        static (long objectId, long appId) Ids(MailItem item)
        {
            using (var msg = Message(item)) using (var info = new CMessageInfo(msg)) return (sysinfo.GetObjectId(info.TType), info.AppID);
        }

        /// <summary>
        /// The user picks the workspace "Legal" for the selected Offer in the toolbar's tag drop-down (the app server's
        /// tagging control, lbxex), which asks Outlook's module to tag the item as that control does (LBoxReq.ClientRequest_DoTag).
        /// Run after Tagged (Offer indexed, in "Finance").
        /// </summary>
        static void TagPick()
        {
            long tag = Workspace("Legal");
            var (objectId, appId) = Ids(Offer);
            LBoxReq.ClientRequest_DoTag(objectId, appId, new List<long> { tag }, 1, true);
            Pump(() => false, 1000);
            var works = Offer.Mapi.Props.TryGetValue(PSETID.CHANGE_PROP_TYPE(Server.NamedId(PRPSPCMSG.PidNameIdWorks), PT.PT_MV_UNICODE), out var w) ? (string[])w : new string[0];
            Console.WriteLine("tag-pick: " + Offer.Subject + ", local DB categories " + LocalCategories(Offer) + ", item's workspaces " + works.Length);
        }

        /// <summary>
        /// The user picks workspace 101 in the toolbar's filter drop-down (the app server's filtering control), which asks
        /// for the filter as that control's callback does; as in Filter, Offer (101, 205), Minutes (102) and Plan (101) are tagged.
        /// </summary>
        static void FilterPick()
        {
            TagItem(Offer, 101, 205); TagItem((MailItem)Inbox.Items.Item(2), 102); TagItem((MailItem)Projects.Items.Item(1), 101);
            Server.OpenStore((byte[])Inbox.Mapi.Props[PSETID.PR_STORE_ENTRYID]);
            LBoxReq.ClientRequest_ExternalFilter(new Dictionary<long, List<long>> { { 1, new List<long> { 101 } } }, false);
            Pump(() => false, 500);
            Console.WriteLine("filter-pick: " + Shown());
        }

        /// <summary>
        /// Offer, indexed (run after Tagged), is opened in its window, renamed there and the window closed: Outlook raises
        /// the window's Close (InspectorEvents_10). One line with the local database's caption of the item before and after.
        /// </summary>
        static void CloseWindow()
        {
            var inspector = OpenInspector(Offer);
            Offer.Mapi.Props[PSETID.PROP_TAG(PT.PT_UNICODE, PIDTAG.PidTagSubject)] = "Offer (signed)";
            var (_, appId) = Ids(Offer);
            string before = Convert.ToString(Synchronizer.ReadField(objtype.email, appId, "caption"));
            inspector.Source.Events(veltatra.IIDLIB.IID_InspectorEvents_10).Raise("Close");
            inspector.Close();
            App.Inspectors.List.Remove(inspector);
            Pump(() => false, 300);
            Console.WriteLine("close-window: local DB caption " + before + " -> " + Synchronizer.ReadField(objtype.email, appId, "caption"));
        }
    }
}
