using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using veltatra;
using veltatra.MAPI;
using lbxutl32.Properties;

namespace lbxutl32.MSO.Exchange
{
    /// <summary>
    /// Static helpers that write message class, subject, body and internet header properties onto a
    /// MAPI object; each returns the MAPI result and leaves saving to the caller.
    /// </summary>
    public static class OXBODY
    {
        /// <summary>
        /// Names are resolved first and then both header values are set as Unicode; if name
        /// resolution fails, nothing is written and CALL_FAILED is returned.
        /// </summary>
        public static MAPI_E WriteHEADER(IMAPIOBJECT pUnk, bool fUTF8, string ContentType, int EncoderCP, int Format)
        {
            MAPI_E hr = MAPI_E.CALL_FAILED;
            if (null == pUnk)
                return MAPI_E.INVALID_OBJECT;
            uint[] MappingCID = null;
            // Both names are in the internet-headers set, so MappingCID[0] maps to the content
            // type and MappingCID[1] maps to the transfer encoding, in that order.
            if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames(2, new object[]{new object[]{OXTAG.PS_INTERNET_HEADERS, OXTAG.PS_INTERNET_HEADERS},
				new object[]{OXTAG.PidNameContentType, OXTAG.PidNameContentTransfer}}, false, out MappingCID)))
            {
                // The tag array and the value array are matched by position, so any reordering has
                // to be done in both arrays together.
                hr = (MAPI_E)pUnk.SetProps(
                    new uint[]{
					PSETID.CHANGE_PROP_TYPE(MappingCID[0], PT.UNICODE),
					PSETID.CHANGE_PROP_TYPE(MappingCID[1], PT.UNICODE),
					OXTAG.PR_INTERNET_CPID, OXTAG.PR_MESSAGE_CODEPAGE, OXTAG.PR_MESSAGE_LOCALE_ID, OXTAG.PR_MESSAGE_EDITOR_FORMAT},
                    new object[]{
					ContentType,
					fUTF8 ? @"8bit" : @"16bit",
					EncoderCP,
					Encoding.Default.CodePage,
					System.Globalization.CultureInfo.CurrentCulture.LCID,
					Format});
            }
            return hr;
        }

        public static MAPI_E WriteBODY(IMAPIOBJECT pUnk, string Body, bool fHTML)
        {
            MAPI_E hr = MAPI_E.CALL_FAILED;
            object m_lpStream;
            IntPtr zero = default(IntPtr);
            byte[] buffer = null;
            bool fRtf = false;
            var cp_Encoder = fHTML ? Encoding.UTF8 : Encoding.Unicode;
            if (null == pUnk) return MAPI_E.INVALID_OBJECT;
            // An empty or null body returns before any property is touched, so the RTF-in-sync
            // flag is left as it was.
            if (string.IsNullOrEmpty(Body)) return MAPI_E.BAD_CHARWIDTH;
            // The in-sync flag is removed before the body is replaced, so the stored RTF is not
            // treated as matching the new text.
            pUnk.DeleteProps(new[] { OXTAG.PR_RTF_IN_SYNC });
            // HTML goes into PR_HTML as UTF-8 bytes and plain text goes into PR_BODY_W as UTF-16.
            // The two encodings have to stay paired with their properties.
            if (CCOM.SUCCEEDED(pUnk.OpenProperty((fHTML) ? OXTAG.PR_HTML : OXTAG.PR_BODY_W, OXTAG.IID_ISTREAM, OXTAG.STGM_ACCESS_READWRITE, 11, out m_lpStream)))
            {
                var pStream = (IStream)m_lpStream;
                // A two-character plain body becomes 4 bytes because it is UTF-16; as UTF-8 HTML
                // the same two ASCII characters take 2 bytes.
                var bytes = cp_Encoder.GetBytes(Body);
                buffer = bytes;
                pStream.Write(bytes, buffer.Length, zero);
                ((IStream)m_lpStream).Commit(0);
                Marshal.ReleaseComObject(m_lpStream);
                // Only HTML bodies are synced to RTF; plain-text bodies leave RTF alone.
                if (fHTML) OXTAG.pSup.RTFSync(pUnk, FLAG_RTF.SYNC_TRUSTED, out fRtf);
                // Headers are written only after a successful stream write. The result of this
                // call becomes the method's return value.
                hr = OXBODY.WriteHEADER(pUnk, fHTML, string.Format(Resources.CHARSET, fHTML ? @"html" : @"plain", (fHTML) ? cp_Encoder.BodyName : Encoding.Default.BodyName), cp_Encoder.CodePage, fHTML ? OXTAG.EDITOR_FORMAT_HTML : OXTAG.EDITOR_FORMAT_PLAINTEXT);
            }
            return hr;
        }

        /// <summary>
        /// Sets the content class, message class and subject in a single call; the body is written
        /// only if that call returns zero.
        /// </summary>
        public static MAPI_E WriteIPM(IMAPIOBJECT pUnk, string IPMID, string CONTENTID, string Subject, string Body, bool fHTML)
        {
            MAPI_E hr = MAPI_E.CALL_FAILED;
            if (null == pUnk) return MAPI_E.INVALID_OBJECT;
            if (string.IsNullOrEmpty(IPMID)) return MAPI_E.BAD_VALUE;
            uint[] MappingCID = null;
            if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames(1, new object[]{
			new object[]{OXTAG.PS_INTERNET_HEADERS}, 
			new object[]{OXTAG.PidNameContentClass}}, false, out MappingCID)))
            {
                int c = 0;
                uint v = pUnk.SetProps(
                   new[]{PSETID.CHANGE_PROP_TYPE(MappingCID[0], PT.UNICODE), OXTAG.PR_MESSAGE_CLASS_A, OXTAG.PR_SUBJECT_W},
                   new object[] { CONTENTID, IPMID, Subject });
                hr = (MAPI_E)v;
                if (c == v)
                    hr = WriteBODY(pUnk, Body, fHTML);
            }
            return hr;
        }

        /// <summary>
        /// A true value sets the boolean named property, and a false value deletes it rather than
        /// writing false.
        /// </summary>
        public static MAPI_E UseTNEF(IMAPIOBJECT pUnk, bool fUse)
        {
            var hr = MAPI_E.CALL_FAILED;
            if (null == pUnk)
                return MAPI_E.INVALID_OBJECT;
            uint[] ids;
            if (CCOM.SUCCEEDED(pUnk.GetIDsFromNames(1, new object[]{new object[]{OXTAG.PS_IPMCOMON_HEADERS},
				new object[]{34178}}, true, out ids)))
            {
                // The resolved ID has no type, so the boolean type is applied before the ID is
                // used as a tag.
                ids[0] = PSETID.CHANGE_PROP_TYPE(ids[0], PT.BOOLEAN);
                if (fUse)
                {
                    hr = (MAPI_E)pUnk.SetProps(new[] { ids[0] },
                        new object[] { true });
                }
                else
                {
                    hr = (MAPI_E)pUnk.DeleteProps(new[] { ids[0] });
                }
            }
            return hr;
        }
    }
}
