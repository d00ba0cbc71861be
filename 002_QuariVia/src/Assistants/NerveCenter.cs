using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using QuariVia.Data;
using Errors = Diagnostic.Errors;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Change notifications inside the process: who changed what, and the notifications table.
    /// </summary>
    public sealed class NerveCenter
    {
        public static readonly NerveCenter Instance = new NerveCenter();

        private NerveCenter() { }

        public event EventHandler<DataUpdateEventsArgs> ElementUpdated;

        public void FireElementUpdated(long objectID, long itemID, DataUpdateType type)
        {
            FireElementUpdated(new DataUpdateEventsArgs(objectID, itemID, type));
        }

        public void FireElementUpdated(IData element, DataUpdateType type)
        {
            FireElementUpdated(new DataUpdateEventsArgs(element, type));
        }

        public void FireElementUpdated(DataUpdateEventsArgs e)
        {
            var h = ElementUpdated;
            if (h == null) return;
            try { h(this, e); }
            catch (Exception ex) { Errors.OnError(this, ex); }
        }

        /// <summary>
        /// True when the changed item (objectID, itemID) is the shown item or belongs to its
        /// conversation, so the view must be refreshed.
        /// </summary>
        public bool RefreshItem(long objectID, long itemID, long shownObjectID, long shownItemID)
        {
            if (itemID == shownItemID) return true;
            long thread = DataEngine.Instance.ExecuteScalar<long>("SELECT threadid FROM contentitems WHERE id = " + itemID + " LIMIT 1");
            if (thread == shownItemID) return true;
            return DataEngine.Instance.TableCount("links", "from_item_id = " + itemID + " AND to_item_id = " + shownItemID + " AND (deleted IS NULL OR deleted = 0)") > 0;
        }

        /// <summary>
        /// Worker step: asks the server for real-time notifications (localPackage = uid, null for
        /// all) and tells the UI how many rows changed. True when the step ran.
        /// </summary>
        public bool GetNotifications(string uid)
        {
            try
            {
                var service = RegistrationAssistant.Instance.IsRegistered && !Configuration.Instance.DisableServer ? Talnenor.Server.Client.Services.Instance.Notifications : null;
                if (service == null || !service.Enabled) return false;
                var received = service.GetRealTimeNotifications(uid);
                if (received != null && received.Rows != null && received.Rows.Count > 0)
                {
                    Application.CrossAppCommunication.DoCallRefreshNotification(received.Rows.Count);
                    FireElementUpdated(0, 0, DataUpdateType.DataChanged);
                }
                // The next request asks only for what came after these.
                if (received != null) service.SetCheckPoint(received.CheckPoint);
                return true;
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
                return false;
            }
        }
    }
}
