using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Windows.Forms;

using QuariVia.StgEx;
using veltatra;
using veltatra.MAPI;
using lbxutl32.Properties;


namespace lbxutl32.MSO.Exchange
{
    /// <summary>
    /// Static helpers that build outgoing messages in the default outbox and mark them for
    /// submission.
    /// </summary>
    public static class OXMAIL
    {
        /// <summary>
        /// Points the message's sent-mail entry ID at the default Sent Items folder. It returns
        /// CALL_FAILED when that folder or its entry ID cannot be read.
        /// </summary>
        public static MAPI_E PrepareSubmit(IMAPIOBJECT pUnk, bool fDeleteAfterSubmit)
        {
            MAPI_E hr = MAPI_E.CALL_FAILED;
            if (null == pUnk) return MAPI_E.INVALID_OBJECT;
            IMAPIOBJECT m_Lpunk = null;
            object[] m_lpArray = null;
            if (CCOM.SUCCEEDED(OXTAG.pSup.GetDefaultIPM(OXTAG.PR_IPM_SENTMAIL_ENTRYID, out m_Lpunk)))
            {
                if (CCOM.SUCCEEDED(m_Lpunk.GetProps(new[] { OXTAG.PR_ENTRYID }, out m_lpArray)))
                {
                    hr = (MAPI_E)pUnk.SetProps(
                         new[]{OXTAG.PR_SENTMAIL_ENTRYID, OXTAG.PR_DELETE_AFTER_SUBMIT},
                         new object[]{((object[])m_lpArray[0])[0], (fDeleteAfterSubmit ? 1 : 0) != 0});
                }
            }
            // The folder is released on every path; the message passed in stays with the caller.
            CCOM.ReleaseComObj(m_Lpunk);
            return hr;
        }

        /// <summary>
        /// Returns a new outbox message that is ready to submit, or null. On failure the partially
        /// built message is released so the caller never receives one.
        /// </summary>
        public static IMAPIOBJECT PrepareMessage(string Subject, string Body, bool fHTML, string[] pRecipients, int[] pRecipientTypes, bool fDeleteAfterSubmit)
        {
            var hr = MAPI_E.CALL_FAILED;
            IMAPIOBJECT m_Lpunk, m_pMessage = null;
            if (CCOM.SUCCEEDED(OXTAG.pSup.GetDefaultIPM(OXTAG.PR_IPM_OUTBOX_ENTRYID, out m_Lpunk)))
            {
                if (CCOM.SUCCEEDED(OXTAG.pSup.CreateMessage(m_Lpunk, 0, out m_pMessage)))
                {
                    // The result of writing the body is not checked, so a message with an empty
                    // body can still be returned.
                    OXBODY.WriteIPM(m_pMessage, OXTAG.IID_IPM_NOTE, OXTAG.IID_CONTENTID_IPMNOTE, Subject, Body, fHTML);
                    int ecNone = 0;
                    uint v = OXTAG.pSup.ModifyRecipients(m_pMessage, pRecipients, pRecipientTypes, (uint)OXTAG.MODRECIP_ADD, EncodingPreference.ANSI);
                    hr = (MAPI_E)v;
                    if (ecNone == v)
                        hr = OXMAIL.PrepareSubmit(m_pMessage, fDeleteAfterSubmit);
                    // This runs whether or not the recipient and submit steps succeeded, and it
                    // does not change hr.
                    OXBODY.UseTNEF(m_pMessage, false);
                    if (!CCOM.SUCCEEDED((uint)hr))
                    {
                        CCOM.ReleaseComObj(m_pMessage);
                        m_pMessage = null;
                    }
                }
            }
            CCOM.ReleaseComObj(m_Lpunk);
            return m_pMessage;
        }
        /// <summary>
        /// Sets the common-set boolean and PR_ 0x3A40 to the same flag value; the second property
        /// is written only if the first succeeds.
        /// </summary>
        public static uint PrepareTransport(IMAPIOBJECT pUnk, bool flag)
        {
            if (null == pUnk) return unchecked((uint)MAPI_E.INVALID_OBJECT);
            if (CCOM.SUCCEEDED(pUnk.SetPropsEx(1, new object[]{new object[]{OXTAG.PS_IPMCOMON_HEADERS}, new object[]{34178}, new[]{(int)PT.BOOLEAN}},
                    new object[] { flag })))
            {
                return pUnk.SetProps(new[] { 0x3A40000BU }, new object[] { flag });
            }
            else
                return unchecked((uint)MAPI_E.CALL_FAILED);
        }
        /// <summary>
        /// Hashes an attachment's binary data. It returns an empty string for a null object, for an
        /// object that is not an attachment, or when the stream cannot be opened.
        /// </summary>
        public static string CalcCRC(IMAPIOBJECT pUnk)
        {
            if (null != pUnk && pUnk.ObjectType == MAPI_OBJTYPE.MAPI_ATTACH)
            {
                int lParts;
                object lp_Data;
                if (CCOM.SUCCEEDED(pUnk.OpenProperty(
                    OXTAG.PR_ATTACH_DATA_BIN,
                    OXTAG.IID_ISTREAM, 0, 0,
                    out lp_Data)))
                {
                    if (null != lp_Data && Marshal.IsComObject(lp_Data))
                        return FileStgEx.ComputeHash((IStream)lp_Data, true, out lParts);
                }
            }
            return string.Empty;
        }
    }
}
