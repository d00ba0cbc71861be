using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using veltatra;
using veltatra.MAPI;
using lbxutl32.Properties;
using System.Globalization;

namespace lbxutl32.MSO.Exchange
{
    /// <summary>
    /// Builds tasks and task requests. A request is a carrier message that holds the task as an
    /// embedded message attachment.
    /// </summary>
    public static class OXTASKREQUEST
    {
        private static readonly uint[] CPIIDS_PRPID_HEADER = {
									OXTAG.PR_MESSAGE_CODEPAGE, OXTAG.PR_MESSAGE_LOCALE_ID};
        private static readonly uint[] ATTACH_PRPID_HEADER = {
									OXTAG.PR_ATTACH_METHOD, OXTAG.PR_ATTACHMENT_HIDDEN,
									OXTAG.PR_RENDERING_POSITION};
        /// <summary>
        /// There is one GUID entry for each carrier property name, so this array has to stay the
        /// same length as TR_CR_IID.
        /// </summary>
        private static readonly object[] CARRIER_LPIID_ARRAY = OXTAG.lpguid(
                            OXTAG.PS_IPMTASK_HEADERS, OXTAG.TR_CR_IID.Length);
        /// <summary>
        /// Returns a submit-ready request or null. The same uuid bytes are stamped on both the
        /// carrier and the embedded task so the two can be matched.
        /// </summary>
        public static IMAPIOBJECT PrepareTaskRequest(string szCaption, string szText, DateTime DueDate, Guid uuid, string Owner, string To, string zSMTPAddress, bool fDeleteAfterSubmit)
        {
            IMAPIOBJECT pOutbox = null,
                pUnk = null,
                pMsg = null;
            object pAttach = null;
            uint hr = 0;
            var global = uuid.ToByteArray();
            if (CCOM.SUCCEEDED(hr = OXTAG.pSup.GetDefaultIPM(OXTAG.PR_IPM_OUTBOX_ENTRYID, out pOutbox)))
            {
                if (CCOM.SUCCEEDED(hr = OXTAG.pSup.CreateMessage(pOutbox, 0, out pUnk)))
                {
                    if (CCOM.SUCCEEDED(hr = OXTAG.pSup.ModifyRecipients(pUnk, new string[]{zSMTPAddress}, new[]{1}, (uint)OXTAG.MODRECIP_ADD, EncodingPreference.UNICODE)))
                    if (CCOM.SUCCEEDED(hr = OXTAG.pSup.CreateAttach(pUnk, OXTAG.IID_IATTACH, 0, out pMsg)))
                    {
                        if (CCOM.SUCCEEDED(hr = pMsg.OpenProperty(OXTAG.PR_ATTACH_DATA_OBJ, OXTAG.IID_IMSSAGE, 0, 3, out pAttach)))
                        {
                            pUnk.SetProps(CPIIDS_PRPID_HEADER, new object[]{
						    System.Text.Encoding.Default.CodePage,
						    System.Globalization.CultureInfo.CurrentCulture.LCID});
                            // These values are attach method, hidden and rendering position, in
                            // the same order as ATTACH_PRPID_HEADER.
                            pMsg.SetProps(ATTACH_PRPID_HEADER, new object[]{ 5, true, -1 });
                            UpdateCarrier((IMAPIOBJECT)pAttach, szCaption, OXTAG.IID_IPM_TASK, OXTAG.IID_CONTENTID_IPMTASK, 1280, global);
                            UpdateCarrier(pUnk, szCaption, OXTAG.IID_IPM_TREQ, OXTAG.IID_CONTENTID_IPMTREQ, -1, global);
                            UpdateEmbeddedCarrier((IMAPIOBJECT)pAttach, Owner, To, DueDate);
                            // The embedded task gets plain text, while the carrier gets the
                            // formatted template as HTML.
                            OXBODY.WriteBODY((IMAPIOBJECT)pAttach, szText, false);
                            OXBODY.WriteBODY(pUnk, GetRtfCarrierBody(szCaption, szText, DueDate, Owner), true);
                            ((IMAPIOBJECT)pAttach).SaveChanges(MAPI_SAVE_FLAGS.KEEP_OPEN_READWRITE | MAPI_SAVE_FLAGS.DEFERRED_ERRORS);
                            pMsg.SaveChanges(MAPI_SAVE_FLAGS.KEEP_OPEN_READWRITE | MAPI_SAVE_FLAGS.DEFERRED_ERRORS);
                        }
                    }
                }
            }
            // This runs even when an earlier step failed, in which case pUnk may be null and
            // UseTNEF simply returns INVALID_OBJECT.
            OXBODY.UseTNEF(pUnk, true);
            CCOM.ReleaseComObj(pAttach);
            CCOM.ReleaseComObj(pMsg);
            CCOM.ReleaseComObj(pOutbox);
            if (!CCOM.SUCCEEDED(hr))
            {
                CCOM.ReleaseComObj(pUnk);
                return null;
            }
            var h = OXMAIL.PrepareSubmit(pUnk, fDeleteAfterSubmit);
            hr = (uint)h;
            if (!CCOM.SUCCEEDED((uint)h))
                CCOM.ReleaseComObj(pUnk);
            // Failures in the earlier steps return null above; otherwise the PrepareSubmit
            // result decides what is returned.
            return (hr == 0) ? pUnk : null;
        }
        /// <summary>
        /// Creates and saves a task in the default Tasks folder. It returns null, and releases the
        /// object, if either lookup fails.
        /// </summary>
        public static IMAPIOBJECT PrepareTask(string szCaption, string szText, DateTime DueDate, string Owner)
        {
            IMAPIOBJECT pIpmRoot = null,
                m_Lpunk = null;
            uint hr = 0;
            if (CCOM.SUCCEEDED(hr = OXTAG.pSup.GetDefaultIPM(OXTAG.PR_IPM_TASK_ENTRYID, out pIpmRoot)))
                if (CCOM.SUCCEEDED(hr = OXTAG.pSup.CreateMessage(pIpmRoot, 0, out m_Lpunk)))
                {
                    m_Lpunk.SetProps(new[]{OXTAG.PR_MESSAGE_CLASS_A, OXTAG.PR_SUBJECT_W},
                        new object[]{ OXTAG.IID_IPM_TASK, szCaption});
                    m_Lpunk.SetPropsEx(2,
                        new object[] { 
                            new object[] { OXTAG.PS_IPMTASK_HEADERS, OXTAG.PS_IPMTASK_HEADERS}, 
                            new object[] { PSETID_Task.dtdue, PSETID_Task.owner},
                            new[]{ (int)PT.SYSTIME, (int)PT.STRING8} },
                        new object[] { DueDate, Owner });
                    OXBODY.WriteBODY(m_Lpunk, szText, false);
                    m_Lpunk.SaveChanges(MAPI_SAVE_FLAGS.KEEP_OPEN_READWRITE);
                }
            if (hr != 0) CCOM.ReleaseComObj(m_Lpunk);
            CCOM.ReleaseComObj(pIpmRoot);
            return (hr == 0) ? m_Lpunk : null;
        }

        /// <summary>
        /// The value list is matched to TR_CR_IID and TR_CR_PT by position; adding a name means
        /// adding a value at the same index.
        /// </summary>
        private static MAPI_E  UpdateEmbeddedCarrier(
            IMAPIOBJECT pUnk,
            string zSender,
            string zRecipient,
            DateTime Due)
        {
            MAPI_E hr = MAPI_E.CALL_FAILED;
            if (null == pUnk) return MAPI_E.INVALID_OBJECT;
            uint[] ids = null;
            int cPropCode = 0;
            if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames((cPropCode = OXTAG.TR_CR_IID.Length), new object[]{
					CARRIER_LPIID_ARRAY, OXTAG.TR_CR_IID },
					true, out ids)))
            {
                // Each resolved ID gets the type listed at the same index in TR_CR_PT.
                for (int index = 0; index < cPropCode; index++)
                    ids[index] = PSETID.CHANGE_PROP_TYPE(ids[index], OXTAG.TR_CR_PT[index]);
                hr =  (MAPI_E)pUnk.SetProps(ids, new object[]{
					0, 0f, 0, 
                    1, 1, 0, 1, 1, 3, -1000, 5, DateTime.Now.ToUniversalTime().ToOADate(),
                    zSender, zSender, 2, zRecipient, false, 
					Due.ToUniversalTime().ToOADate()});
            }
            return hr;
        }
        private static MAPI_E UpdateCarrier(IMAPIOBJECT pUnk, string zSubject, string IPMID, string CONTENTID, int Index, byte[] globalUUID)
        {
            var hr = MAPI_E.CALL_FAILED;
            uint[] ids = null;
            if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames(3, new object[]{
				new object[]{OXTAG.PS_IPMCOMON_HEADERS, OXTAG.PS_IPMCOMON_HEADERS, OXTAG.PS_INTERNET_HEADERS},
				new object[]{0x8518, 0x8519, OXTAG.PidNameContentClass}}, true, out ids)))
            {
                if (CCOM.SUCCEEDED(pUnk.SetProps(
                    new[]{
					    PSETID.CHANGE_PROP_TYPE(ids[0], PT.LONG), 
                        PSETID.CHANGE_PROP_TYPE(ids[1], PT.BINARY), 
                        PSETID.CHANGE_PROP_TYPE(ids[2], PT.UNICODE)},
                    new object[] { 
                        1, globalUUID, CONTENTID})))
                {
                    hr =  (MAPI_E)pUnk.SetProps(
                        new[] { OXTAG.PR_MESSAGE_CLASS_A, OXTAG.PR_SUBJECT_W, OXTAG.PR_ICON_INDEX },
                        new object[] { IPMID, zSubject, Index });
                }
            }
            return hr;
        }
        /// <summary>
        /// Fills the numbered placeholders in the template by plain text replacement. Caption and
        /// text are inserted unescaped, and the due date fills both {1} and {2}.
        /// </summary>
        private static string GetRtfCarrierBody(
            string szCaption,
            string szText,
            DateTime DueDate,
            string Owner)
        {
            string fCarrierTaskBody = Resources.IDS_RTF_TASK;
            fCarrierTaskBody = fCarrierTaskBody.Replace("{0}", szCaption);
            fCarrierTaskBody = fCarrierTaskBody.Replace("{1}", DueDate.ToString(CultureInfo.InvariantCulture));
            fCarrierTaskBody = fCarrierTaskBody.Replace("{2}", DueDate.ToString(CultureInfo.InvariantCulture));
            fCarrierTaskBody = fCarrierTaskBody.Replace("{3}", "Not Started");
            fCarrierTaskBody = fCarrierTaskBody.Replace("{4}", "Normal");
            fCarrierTaskBody = fCarrierTaskBody.Replace("{5}", "0.0");
            fCarrierTaskBody = fCarrierTaskBody.Replace("{6}", "0");
            fCarrierTaskBody = fCarrierTaskBody.Replace("{7}", "0");
            fCarrierTaskBody = fCarrierTaskBody.Replace("{8}", Owner);
            fCarrierTaskBody = fCarrierTaskBody.Replace("{9}", szText);
            return fCarrierTaskBody;
        }
    }
}
