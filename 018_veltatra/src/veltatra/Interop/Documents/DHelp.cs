using System;
using veltatra.Interop.Office.Documents.PPT;
using veltatra.Interop.Office.Documents.Word;
using veltatra.Interop.Office.Documents.XLS;
using veltatra.Office.Outlook;
using veltatra.OLE32;

namespace veltatra.Interop.Documents
{
    /// <summary>
    /// Office ドキュメントを操作するためのメソッドを提供します。 このクラスは継承できません。
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public static class DHelp
    {
        /// <summary>
        /// 指定した OLE オブジェクトのホスト種別を取得します。
        /// </summary>
        /// <param name="app">OLE オブジェクト。</param>
        /// <returns>ホスト種別が返されます。</returns>
        public static MsoHostType GetHostType(object app)
        {
            MsoHostType rst = MsoHostType.Unknown;
            IntPtr i = IntPtr.Zero, h = IntPtr.Zero;
            // A null or non-COM argument returns Unknown without touching any interface.
            if (app != null)
            {
                if (global::System.Runtime.InteropServices.Marshal.IsComObject(app))
                {
                    if (IntPtr.Zero != (i = global::System.Runtime.InteropServices.Marshal.GetIDispatchForObject(app)))
                    {
                        // The order of the checks fixes the result: Word, then presentation, then
                        // spreadsheet. An object answering more than one interface is reported as
                        // the first match.
                        if (CCOM.QueryInterface(i, ref IIDLIB.IID_IWdApplication, out h))
                        {
                            rst = MsoHostType.Word;
                        }
                        else if (CCOM.QueryInterface(i, ref IIDLIB.IID_IPPTApplication, out h))
                        {
                            rst = MsoHostType.PPT;
                        }
                        else if (CCOM.QueryInterface(i, ref IIDLIB.IID_IXLSApplication, out h))
                        {
                            rst = MsoHostType.Excel;
                        }
                        else
                        {
                            rst = MsoHostType.Unknown;
                        }
                    }
                }
            }
            // Both pointers are released unconditionally at the end, so early matches and failed
            // queries share one cleanup path. The host type is decided only by which interface the
            // object answers first.
            CCOM.Release(h);
            CCOM.Release(i);
            return (rst);
        }

        /// <summary>
        /// 指定したドキュメントのドキュメント オブジェクトを取得します。
        /// </summary>
        /// <param name="doc">ドキュメント。</param>
        /// <param name="fRelease">doc を解放する場合、true を指定します。</param>
        /// <returns>ドキュメント オブジェクトが返されます。</returns>
        public static ITDoc GetObject(object doc, bool fRelease)
        {
            ITDoc rst = null;
            if (doc != null)
            {
                if (global::System.Runtime.InteropServices.Marshal.IsComObject(doc))
                {
                    IntPtr i = global::System.Runtime.InteropServices.Marshal.GetIDispatchForObject(doc);
                    IntPtr h = IntPtr.Zero;
                    if (CCOM.QueryInterface(i, ref IIDLIB.IID_IWdDocument, out h))
                    {
                        // When a query succeeds, the interface pointer h passes to the new wrapper
                        // and is not released here. Only the no-match branch releases it.
                        rst = new WdDocument(h);
                    }
                    else if (CCOM.QueryInterface(i, ref IIDLIB.IID_IPPTPresentation, out h))
                    {
                        rst = new PPTPresentation(h);
                    }
                    else if (CCOM.QueryInterface(i, ref IIDLIB.IID_Workbook, out h))
                    {
                        rst = new Workbook(h);
                    }
                    else
                    {
                        CCOM.Release(h);
                    }
                    // GetIDispatchForObject returns an added reference, so it is released on every
                    // path, including when no document interface matched.
                    CCOM.Release(i);
                    if (fRelease)
                    {
                        // The caller's runtime callable wrapper is released only after the
                        // IDispatch pointer has been queried and released, because both still
                        // depend on the object being alive.
                        CCOM.ReleaseComObj(doc);
                    }
                }
            }
            return rst;
        }

        /// <summary>
        /// 指定したドキュメントのドキュメント オブジェクトを取得します。
        /// </summary>
        /// <param name="pUnk">ドキュメントの IUnknown ポインター。</param>
        /// <param name="fRelease">pUnk を解放する場合、true を指定します。</param>
        /// <returns>ドキュメント オブジェクトが返されます。</returns>
        public static ITDoc GetObject(IntPtr pUnk, bool fRelease)
        {
            ITDoc rst = null;
            if (IntPtr.Zero != pUnk)
            {
                IntPtr h;
                if (CCOM.QueryInterface(pUnk, ref IIDLIB.IID_IWdDocument, out h))
                {
                    rst = new WdDocument(h);
                }
                else if (CCOM.QueryInterface(pUnk, ref IIDLIB.IID_IPPTPresentation, out h))
                {
                    rst = new PPTPresentation(h);
                }
                else if (CCOM.QueryInterface(pUnk, ref IIDLIB.IID_Workbook, out h))
                {
                    rst = new Workbook(h);
                }
                else
                {
                    CCOM.Release(h);
                }
                // With fRelease set, the caller's reference is dropped even when no wrapper was
                // created, so the pointer must not be used afterwards.
                if (fRelease)
                {
                    CCOM.Release(pUnk);
                }
            }
            return rst;
        }
        /// <summary>
        /// 指定したホスト種別の文字列表現を取得します。
        /// </summary>
        /// <param name="hostType">ホスト種別。</param>
        /// <returns>文字列表現が返されます。</returns>
        internal static String GetHostName(MsoHostType hostType)
        {
            // Unknown host types fall back to the same string as the presentation host.
            switch (hostType)
            {
                default: return ("Npopowpowpowp");
                case MsoHostType.Excel: return ("Npo_\"powpow|_");
                case MsoHostType.Word: return ("Npo_[powpow|_");
                case MsoHostType.PPT: return ("Npopowpowpowp");
            }
        }

        /// <summary>
        /// 指定したホスト種別の短い文字列表現を取得します。
        /// </summary>
        /// <param name="hostType">ホスト種別。</param>
        /// <returns>短い文字列表現が返されます。</returns>
        internal static String GetShortHostName(MsoHostType hostType)
        {
            // Unknown host types map to the presentation entry here as well.
            switch (hostType)
            {
                default: return ("Nrowpowp");
                case MsoHostType.Excel: return ("N|_*~");
                case MsoHostType.Word: return ("N|_$~");
                case MsoHostType.PPT: return ("Nrowpowp");
            }
        }

        /// <summary>
        /// 指定したホストとバージョンの文字列表現を取得します。
        /// </summary>
        /// <param name="hostType">ホスト種別。</param>
        /// <param name="version">バージョン。</param>
        /// <returns>文字列表現が返されます。</returns>
        internal static String GetHostVersionName(MsoHostType hostType, OLVersion version)
        {
            // The version argument does not affect the result; only the host type selects the
            // string.
            switch (hostType)
            {
                default: return ("Psowo");
                case MsoHostType.Word: return ("Twpowo");
                case MsoHostType.Excel: return ("Tvowo");
                case MsoHostType.PPT: return ("Psowo");
            }
        }

        /// <summary>
        /// 指定したホスト種別の列挙型定数の文字列表現を取得します。
        /// </summary>
        /// <param name="hostType">ホスト種別。</param>
        /// <returns>文字列表現が返されます。</returns>
        internal static String GetHostEnumName(MsoHostType hostType)
        {
            // The strings returned here match those from GetHostName for every host type.
            switch (hostType)
            {
                default: return ("Npopowpowpowp");
                case MsoHostType.Word: return ("Npo_[powpow|_");
                case MsoHostType.Excel: return ("Npo_\"powpow|_");
                case MsoHostType.PPT: return ("Npopowpowpowp");
            }
        }

        /// <summary>
        /// 指定したドキュメントを保存します。  注) このメソッドは、ドキュメントを保存するべきかをチェックしません。
        /// </summary>
        /// <param name="p">ドキュメント。  このパラメーターが null の場合、何も保存されません。</param>
        /// <returns>保存に成功した場合、true が返ります。  それ以外の場合は false が返ります。</returns>
        public static bool Save(ITDoc p)
        {
            // A null document returns false before any COM call is made.
            if (p == null)
            {
                return false;
            }
            // The full name is read before saving, so SaveCompleted receives the same path that
            // the document had when the save started.
            String f = p.FullName;
            Boolean r = false;
            IntPtr h;
            if (CCOM.QueryInterface(p.LPCDocument, IIDLIB.IID_IPersistFile, out h))
            {
                // A null file name together with false asks IPersistFile to save to the document's
                // current file and to keep that file as current. SaveCompleted is called only
                // after a successful save, following the IPersistFile protocol.
                if (IPERSISFILE.Save(h, IntPtr.Zero, false))
                {
                    r = IPERSISFILE.SaveCompleted(h, f);
                }
            }
            // h is released on both paths, whether or not the IPersistFile query succeeded.
            CCOM.Release(h);
            return r;
        }

        /// <summary>
        /// 指定したドキュメントのハンドルを取得します。
        /// </summary>
        /// <param name="doc">ドキュメント。</param>
        /// <returns>ドキュメントのハンドルが返されます。</returns>
        public static IntPtr GetDocHandle(object doc)
        {
            // Zero is returned for null input, for a non-COM object, and for any object that is
            // not a Word, presentation or spreadsheet document.
            IntPtr fw = IntPtr.Zero;
            if (doc != null)
            {
                if (global::System.Runtime.InteropServices.Marshal.IsComObject(doc))
                {
                    IntPtr i = global::System.Runtime.InteropServices.Marshal.GetIDispatchForObject(doc);
                    IntPtr h = IntPtr.Zero;
                    if (CCOM.QueryInterface(i, ref IIDLIB.IID_IWdDocument, out h))
                    {
                        // Each helper is passed true so that it takes ownership of h and releases
                        // it. Only the no-match branch releases h here.
                        fw = Word2Handle(h, true);
                    }
                    else if (CCOM.QueryInterface(i, ref IIDLIB.IID_IPPTPresentation, out h))
                    {
                        fw = PPT2Handle(h, true);
                    }
                    else if (CCOM.QueryInterface(i, ref IIDLIB.IID_Workbook, out h))
                    {
                        fw = Excel2Handle(h, true);
                    }
                    else
                    {
                        CCOM.Release(h);
                    }
                    CCOM.Release(i);
                }
            }
            return fw;
        }

        /// <summary>
        /// Word ドキュメントのウィンドウ ハンドルを取得します。
        /// </summary>
        /// <param name="h">IWdDocument インターフェイス。</param>
        /// <param name="fRelease">h を解放する場合、true を指定します。</param>
        /// <returns>h のウィンドウ ハンドルが返されます。</returns>
        private static IntPtr Word2Handle(IntPtr h, bool fRelease)
        {
            IntPtr r = IntPtr.Zero, v;
            if (CCOM.QueryInterface(h, ref IIDLIB.IID_IOleDocumentView, out v))
            {
                // Reads the fourth pointer-sized slot reachable from the view pointer and treats
                // it as an IOleWindow-style interface; a zero result skips the window lookup and
                // leaves the returned handle at zero.
                IntPtr i = CCOM.getPTR(v, 4);
                if (IntPtr.Zero != i)
                {
                    IOLEWINDOW.GetWindow(i, out r);
                }
                // The pointer read above is released whether or not GetWindow ran, so this method
                // never hands it back to the caller.
                CCOM.Release(i);
                CCOM.Release(v);
            }
            // h is released after the view query, whether or not the query succeeded.
            if (fRelease)
            {
                CCOM.Release(h);
            }
            return r;
        }

        /// <summary>
        /// PPT ドキュメントのウィンドウ ハンドルを取得します。
        /// </summary>
        /// <param name="h">IPPTPresentation インターフェイス。</param>
        /// <param name="fRelease">h を解放する場合、true を指定します。</param>
        /// <returns>h のウィンドウ ハンドルが返されます。</returns>
        private static IntPtr PPT2Handle(IntPtr h, bool fRelease)
        {
            IntPtr r = IntPtr.Zero, v;
            CCOM.QueryInterface(h, ref IIDLIB.IID_IOleDocumentView, out v);
            CCOM.Release(v);
            if (fRelease)
            {
                CCOM.Release(h);
            }
            return r;
        }

        /// <summary>
        /// Excel ブックのウィンドウ ハンドルを取得します。
        /// </summary>
        /// <param name="h">Workbook インターフェイス。</param>
        /// <param name="fRelease">h を解放する場合、true を指定します。</param>
        /// <returns>h のウィンドウ ハンドルが返されます。</returns>
        private static IntPtr Excel2Handle(IntPtr h, bool fRelease)
        {
            IntPtr r = IntPtr.Zero, v;
            // For a workbook, the window comes from IOleWindow directly, and Ptr2Window is passed
            // true for the pointer it receives.
            if (CCOM.QueryInterface(h, ref IIDLIB.IID_IOleWindow, out v))
            {
                r = IOLEWINDOW.Ptr2Window(v, true);
            }
            if (fRelease)
            {
                CCOM.Release(h);
            }
            return r;
        }
    }
}
