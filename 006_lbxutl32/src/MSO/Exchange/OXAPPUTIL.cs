using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Timers;

using veltatra;
using veltatra.MAPI;
using lbxutl32.Properties;


namespace lbxutl32.MSO.Exchange
{
    /// <summary>
    /// Application-level helpers for placing a template message in each store and listing the IMAP
    /// accounts.
    /// </summary>
    public static class OXAPPUTIL
    {
        /// <summary>
        /// For every store, finds the template in the receive folder by subject and creates it if
        /// it is missing. Online mode is always switched off at the end.
        /// </summary>
        public static void RegisterPSTTemplate(bool fOnlineMode)
        {
            if (!MAPISUPPORT.Session.Connected || null == MAPISUPPORT.Session.Support)
                { Debug.WriteLine(@"E_FAIL Undefined session"); return; }
            MAPISUPPORT.Session.Support.WorkOnline(fOnlineMode);
            var enum_sn = MAPISUPPORT.Session.GetMsgStores().GetEnumerator();
            IMAPIOBJECT pMaily = null,
                m_Lpunk = null;
            IMAPITABLE pContainer = null;
            IResEx resx = null;
            while (enum_sn.MoveNext())
            {
                if (CCOM.SUCCEEDED(OXTAG.pSup.GetReceiveFolder(enum_sn.Current, string.Empty, out m_Lpunk)))
                {
                    if (CCOM.SUCCEEDED(OXTAG.pSup.GetContentsTable(m_Lpunk, 64u, out pContainer)))
                    {
                        OXTAG.pSup.CreateResexObject(out resx);
                        object resEx;
                        resx.Create(RTEX.RTEX_ISPROPERTYRESTRICTION, out resEx);
                        ((ISPropResEx)resEx).ultag(PSETID.PR_SUBJECT_A);
                        ((ISPropResEx)resEx).value(Resources.IDS_PSTTEMPLATE);
                        ((ISPropResEx)resEx).relop(RELOP.RELOP_EQ);
                        // The row is opened only if SetColumns, FindRow and QueryRows all succeed,
                        // in that order.
                        if(CCOM.SUCCEEDED(pContainer.SetColumns(new[]{PSETID.PR_ENTRYID, PSETID.PR_SUBJECT_A}, 0)))
                        if(CCOM.SUCCEEDED(pContainer.FindRow(resEx)))
                        if (CCOM.SUCCEEDED(pContainer.QueryRows(1, 0, out var rows)))
                            OXTAG.pSup.OpenEntry(m_Lpunk, ((object[])((object[])((object[])rows[0])[0])[0])[0], out pMaily);
                        if(null == pMaily)
                        {
                            OXTAG.pSup.CreateMessage(m_Lpunk, 64u, out pMaily);
                            if(null != pMaily)
                        {
                            using var mapi = new MAPIOBJECT(pMaily);
                            if (mapi.SetProps(new[]{ PSETID.PR_SUBJECT_A },
                                new object[] {Resources.IDS_PSTTEMPLATE }))
                                if (mapi.SetProps(PRPSPCMSG.LIDCLSID, PRPSPCMSG.LIDS, PRPSPCMSG.LIDT, PRPSPCMSG.DEFVALUE))
                                    mapi.SaveChanges(MAPI_SAVE_FLAGS.KEEP_OPEN_READWRITE);
                        }
                        }
                        CCOM.ReleaseComObj(resEx);
                        CCOM.ReleaseComObj(resx);
                        CCOM.ReleaseComObj(pContainer);
                        // This is reset so the next store's lookup does not reuse this store's
                        // message.
                        pMaily = null;
                    }
                    CCOM.ReleaseComObj(m_Lpunk);
                }
                // Each store object from the enumeration is released once it has been processed.
                CCOM.ReleaseComObj(enum_sn.Current);
            }
            MAPISUPPORT.Session.Support.WorkOnline(false);
        }
        /// <summary>
        /// Converts the property types to plain ints for variadic-style calls.
        /// </summary>
        public static int[] LIDS2VaArg()
        {
            return PRPSPCMSG.LIDT.Select<PT, int>(T => (int)T).ToArray();
        }
        /// <summary>
        /// Returns the display names of IMAP accounts and sets RPC_E_FLAGOLACC only if at least one
        /// account is found. An empty array is returned when there is no session.
        /// </summary>
        public static string[] GetIMAPAccounts()
        {
            var accounts = new List<string>();
            IOlkAccountMgrEx pAccountManagerEx = null;
            IEnumVariant pnums = null;
            // The flag is cleared first so that an earlier call's result cannot carry over.
            LModule.RPC_E_FLAGOLACC = false;
            if (!MAPISUPPORT.Session.Connected) return accounts.ToArray();
            if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetAccMgrEx(out pAccountManagerEx)))
            {
                object account;
                object[] pmap;
                uint pcelt;
                string t;
                if (CCOM.SUCCEEDED(pAccountManagerEx.EnumerateAccounts(
                    OXTAG.CLSID_OlkMail.ToByteArray(),
                    OXTAG.CLSID_OlkIMAP4Account.ToByteArray(),
                    out pnums)))
                    while (0 == pnums.Next(1, out account, out pcelt))
                    {
                        t = string.Empty;
                        ((IOlkAccountEx)account).GetProps(new[] { 0x0002001FU }, out pmap);
                        accounts.Add(t = Convert.ToString(pmap[0]));
                        CCOM.ReleaseComObj(account);
                        LModule.RPC_E_FLAGOLACC = true;
                    }
            }
            CCOM.ReleaseComObj(pnums);
            CCOM.ReleaseComObj(pAccountManagerEx);
            return accounts.ToArray();
        }
        /// <summary>
        /// Stores the account names and reports whether any IMAP account exists.
        /// </summary>
        public static bool OnConnection()
        {
            LModule.RPC_E_VAOLKACC = GetIMAPAccounts();
            return LModule.RPC_E_FLAGOLACC;
        }
    }

}
