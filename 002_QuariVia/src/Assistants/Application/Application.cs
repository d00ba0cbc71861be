using System;
using System.Collections.Generic;

namespace QuariVia.Assistants.Application
{
    /// <summary>
    /// The process's end of the message bus: while open, Notify hands each message to the
    /// NextCall subscribers (the host bridges it to the other processes).
    /// </summary>
    public sealed class GlobalEventHandler
    {
        public static readonly GlobalEventHandler Source = new GlobalEventHandler();

        public delegate void NextCallDelegate(object[] message);

        public event NextCallDelegate NextCall;

        private GlobalEventHandler() { }

        public bool IsOpen { get; private set; }

        public void Open() { IsOpen = true; }

        public void Close() { IsOpen = false; }

        /// <summary>Passes the message on; false when the source is closed or nobody listens.</summary>
        public bool Notify(object[] message)
        {
            var h = NextCall;
            if (!IsOpen || h == null) return false;
            h(message);
            return true;
        }
    }

    /// <summary>Calls between the product's UI components in this process.</summary>
    public static class CrossAppCommunication
    {
        public delegate void AfterDocumentOpenedDelegate(long documentId);
        public delegate void RefreshDelegate(long id);

        public static event AfterDocumentOpenedDelegate AfterDocumentOpened;
        public static event RefreshDelegate RefreshSidebar;
        public static event RefreshDelegate RefreshNotification;

        public static void DoCallAfterDocumentOpenedEx(long documentId)
        {
            var h = AfterDocumentOpened;
            if (h != null) h(documentId);
        }

        public static void DoCallRefreshSidebar(long id)
        {
            var h = RefreshSidebar;
            if (h != null) h(id);
        }

        public static void DoCallRefreshNotification(int count)
        {
            var h = RefreshNotification;
            if (h != null) h(count);
        }
    }
}
