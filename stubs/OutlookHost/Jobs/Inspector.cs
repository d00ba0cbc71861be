// Stands in for Outlook's item windows as the add-in 015 meets them: an item opened in its own window (Inspectors'
// NewInspector; the window holds the message body, Word's "_WwF" window), the item's own events (ItemEvents_10: Send,
// raised before Outlook's Application.ItemSend), a click on a control of the window's ribbon (its onAction callback
// with the window as context) and a click on a category in the add-in's pane on the window. The job Tagged plays the
// app server (lbxex), which indexes received items into the local database and links them to the workspace chosen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using lbxutl32.Db;
using lbxutl32.MSO;
using veltatra.MAPI;
using veltatra.UI.MAPI;

namespace OutlookHost
{
    /// <summary>An item is also an event source: its ItemEvents_10 sinks.</summary>
    public sealed partial class MailItem : IConnectionPointContainer
    {
        internal readonly Source Source = new Source();
        public void EnumConnectionPoints(out IEnumConnectionPoints e) { e = null; }
        public void FindConnectionPoint(ref Guid g, out IConnectionPoint p) { Source.FindConnectionPoint(ref g, out p); }
        internal Point ItemEvents => Source.Events(typeof(veltatra.Office.Outlook.ItemEvents_10));
    }

    public sealed partial class Application
    {
        /// <summary>The topmost explorer (the only one here), also while an inspector is the active window.</summary>
        public object ActiveExplorer() => Explorers.List.FirstOrDefault();
    }

    static partial class Program
    {
        /// <summary>Opens the item in its own window: Outlook adds the inspector and raises NewInspector.</summary>
        static Inspector OpenInspector(MailItem item)
        {
            var inspector = new Inspector(item);
            inspector.Controls.Add(new Control { Name = "_WwF", Bounds = inspector.ClientRectangle });
            App.Inspectors.List.Add(inspector);
            inspector.Show();
            App.Inspectors.Events(typeof(veltatra.Office.Outlook.InspectorsEvents)).Raise("NewInspector", inspector);
            Pump(() => false, 500);
            return inspector;
        }

        /// <summary>The add-in's category pane on the window, with the categories it shows.</summary>
        static TCtgCtrl CategoryPane(Control window)
            => window.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).OfType<TCtgCtrl>().FirstOrDefault();

        /// <summary>The user clicks a category in the pane (it is laid out when painted).</summary>
        static void ClickCategory(TCtgCtrl pane, TCategory category)
        {
            pane.Refresh();
            var r = category.GetRect();
            var click = typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            click.Invoke(pane, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.Left + 2, r.Top + r.Height / 2, 0) });
            Pump(() => false, 300);
        }

        /// <summary>A click on a control of the inspector's ribbon (Microsoft.Outlook.Mail.Read): its onAction with the window.</summary>
        static void ClickOnInspector(Inspector inspector, string id)
        {
            ((veltatra.Interop.Office.IRibbonExtensibility)AddIn).GetCustomUI("Microsoft.Outlook.Mail.Read", out string xml);
            OnAction(xml ?? "", id, inspector);
            Pump(() => false, 300);
        }

        /// <summary>The user sends the item from its window: the item's Send, then the application's ItemSend; sent, it is submitted.</summary>
        static bool SendItem(MailItem item)
        {
            var send = new object[] { false };
            item.ItemEvents.Raise("Send", send);
            var itemSend = new object[] { item, send[0] };
            if (!(bool)itemSend[1]) App.AppEvents.Raise("ItemSend", itemSend);
            item.Submitted = !(bool)itemSend[1];
            Pump(() => false, 300);
            return (bool)itemSend[1];
        }

        static CMessage Message(MailItem item) => new CMessage(new MAPIOBJECT((IMAPIOBJECT)item.MAPIOBJECT, false), false);

        /// <summary>The item's row id in the local database (msoHub), as the product finds it; 0 when it has none.</summary>
        static long LocalId(MailItem item)
        {
            using (var msg = Message(item)) using (var info = new CMessageInfo(msg)) return info.ID;
        }

        /// <summary>The item's categories in the local database, as the product reads them.</summary>
        static string LocalCategories(MailItem item)
        {
            using (var msg = Message(item)) using (var info = new CMessageInfo(msg))
                return string.Join("|", SyncUtil.getSysCategories(info.AppID).Select(c => c.Text));
        }

        /// <summary>The user adds a workspace in the app server's Manage dialog (its commit: 002's Tagging); its id.</summary>
        static long Workspace(string caption) => QuariVia.Assistants.Tagging.Instance.CreateWorkspace(caption, (long)QuariVia.Assistants.SystemObjects.MyTags).ID;

        /// <summary>Job: the app server has indexed the offer and the user has put it in the workspace "Finance".</summary>
        internal static void Tagged()
        {
            long id;
            using (var msg = Message(Offer)) id = Synchronizer.Synchronize(msg);
            long tag = Workspace("Finance");
            Console.WriteLine("tagged: " + Offer.Subject + " " + (id > 0 && tag > 0 && LinkDb.Link(id, new List<long> { tag }, 1L, false) ? LocalCategories(Offer) : "failed"));
        }
    }
}
