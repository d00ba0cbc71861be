/*
 * Turns raw notification payloads, arrays of boxed values, into typed event arguments and raises
 * one of two static events. The array length picks the kind: eight elements make an object
 * notification and seven make a table notification. In both cases the first element must be a COM
 * object, and a branch runs only when its event has a subscriber. The argument object is disposed
 * as soon as the handler returns.
 */
using System.Runtime.InteropServices;

namespace veltatra.MAPI
{
    [ComVisible(false)]
    public static class globalMdbEvent
    {
        public static event LPObjectNotification E_ObjectNotification;
        public static event LPTableNotification E_NewSentmailNotification;

        internal static void ConvertAndSendObjectMessage(object[] j)
        {
            if (j.Length == 8 && Marshal.IsComObject(j[0]) && E_ObjectNotification != null)
            {
                IMAPIOBJECT iio = (IMAPIOBJECT) j[0];
                object[] ro;
                // Fetches the source object's own entry id; the result is read as ro[0] being an
                // object array whose first element holds the id bytes.
                if (CCOM.SUCCEEDED(iio.GetProps(new uint[] { PSETID.PR_ENTRYID }, out ro)))
                {
                    using (OBJECT_NOTIFICATIONEX nex = new OBJECT_NOTIFICATIONEX())
                    {
                        nex.SEntryId = MAPIDataUtils.EntryIdToString(((object[])ro[0])[0] as byte[]);
                        // Enum fields are unboxed from int elements; an element boxed as any other
                        // numeric type throws InvalidCastException here.
                        nex.ulEventType = (MAPI_fnev)(int)j[1];
                        nex.ulObjectType = (MAPI_OBJTYPE)(int)j[3];
                        nex.EntryId = MAPIDataUtils.EntryIdToString(j[2] as byte[]);
                        nex.PEntryId = MAPIDataUtils.EntryIdToString(j[4] as byte[]);
                        nex.OldEntryId = MAPIDataUtils.EntryIdToString(j[5] as byte[]);
                        nex.OldParentId = MAPIDataUtils.EntryIdToString(j[6] as byte[]);
                        nex.ulTags = j[7] as uint[];
                        E_ObjectNotification((IMAPIOBJECT) j[0], nex);
                    }
                }
            }
            if (j.Length == 7 && Marshal.IsComObject(j[0]) && E_NewSentmailNotification != null)
            {
                using (TABLE_NOTIFICATION nex = new TABLE_NOTIFICATION())
                {
                    uint[] ulProps;
                    // The table's columns are fetched so CSRow can pair the row values in element
                    // 6 with their property tags; if the query fails, no event is raised.
                    if (CCOM.SUCCEEDED(((IMAPITABLE) j[0]).QueryColumns(0, out ulProps)))
                    {
                        nex.fnev = (MAPI_fnev)(int)j[1];
                        nex.ulEventType = (MAPI_fTableEventType)(int)j[2];
                        nex.hResult = (MAPI_E)(int)j[3];
                        nex.propIndex = j[4] as byte[];
                        nex.propPrior = j[5] as byte[];
                        nex.row = new CSRow(j[6] as object[], ulProps);
                        E_NewSentmailNotification((IMAPITABLE) j[0], nex);
                    }
                }
            }
        }
    }
}
