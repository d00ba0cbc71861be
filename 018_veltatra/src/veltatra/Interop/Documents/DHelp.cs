/*
 * Identifies which Office host or document type a COM object belongs to, and wraps, saves or finds
 * the window of such documents. Each entry point gets a raw interface pointer and probes it with
 * QueryInterface for the Word, then PowerPoint, then Excel interface. The first match decides the
 * result, so an object that exposes several is treated as the earliest one. Reference counts are
 * managed by hand through CCOM.Release, and fRelease flags mark when a method takes over a pointer
 * passed to it. The internal name helpers map a host type to fixed strings.
 */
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
            // Unknown is the result for null input, non-COM input, a zero IDispatch pointer or an
            // object that answers none of the three queries.
            MsoHostType rst = MsoHostType.Unknown;
            IntPtr dispatch = IntPtr.Zero, hostApp = IntPtr.Zero;
            if (app != null)
            {
                if (global::System.Runtime.InteropServices.Marshal.IsComObject(app))
                {
                    // GetIDispatchForObject returns a pointer that carries its own reference,
                    // which is why dispatch is released explicitly at the end.
                    if (IntPtr.Zero != (dispatch = global::System.Runtime.InteropServices.Marshal.GetIDispatchForObject(app)))
                    {
                        // hostApp is used only to learn whether each query succeeded; the else-if
                        // order means Word wins over PowerPoint and PowerPoint over Excel.
                        if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IWdApplication, out hostApp))
                        {
                            rst = MsoHostType.Word;
                        }
                        else if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IPPTApplication, out hostApp))
                        {
                            rst = MsoHostType.PPT;
                        }
                        else if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IXLSApplication, out hostApp))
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
            // Both pointers start at IntPtr.Zero and are released on every path, so no reference
            // taken by this call is handed to the caller; only the enum value leaves the method.
            CCOM.Release(hostApp);
            CCOM.Release(dispatch);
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
            // Returns null for null or non-COM input and for objects that are not a Word document,
            // a presentation or a workbook; in that last case the pointer from the failed queries
            // is released in the else branch.
            ITDoc rst = null;
            if (doc != null)
            {
                if (global::System.Runtime.InteropServices.Marshal.IsComObject(doc))
                {
                    // This IDispatch pointer carries its own reference and is released at the end
                    // of this branch, after all probing is done.
                    IntPtr dispatch = global::System.Runtime.InteropServices.Marshal.GetIDispatchForObject(doc);
                    IntPtr docInterface = IntPtr.Zero;
                    if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IWdDocument, out docInterface))
                    {
                        // When a query succeeds, the interface pointer docInterface passes to the new
                        // wrapper and is not released here. Only the no-match branch releases it.
                        rst = new WdDocument(docInterface);
                    }
                    else if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IPPTPresentation, out docInterface))
                    {
                        rst = new PPTPresentation(docInterface);
                    }
                    else if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_Workbook, out docInterface))
                    {
                        rst = new Workbook(docInterface);
                    }
                    else
                    {
                        CCOM.Release(docInterface);
                    }
                    CCOM.Release(dispatch);
                    // fRelease lets a caller hand over an object it no longer needs, and it is
                    // released even when no wrapper is created; any returned wrapper works from
                    // docInterface, not from doc.
                    if (fRelease)
                    {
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
            // Works like the object overload but queries the given pointer directly instead of
            // going through IDispatch; a zero pointer yields null and nothing is released.
            ITDoc rst = null;
            if (IntPtr.Zero != pUnk)
            {
                IntPtr docInterface;
                if (CCOM.QueryInterface(pUnk, ref IIDLIB.IID_IWdDocument, out docInterface))
                {
                    // As in the other overload, a matching interface pointer is handed to the
                    // wrapper and is not released here.
                    rst = new WdDocument(docInterface);
                }
                else if (CCOM.QueryInterface(pUnk, ref IIDLIB.IID_IPPTPresentation, out docInterface))
                {
                    rst = new PPTPresentation(docInterface);
                }
                else if (CCOM.QueryInterface(pUnk, ref IIDLIB.IID_Workbook, out docInterface))
                {
                    rst = new Workbook(docInterface);
                }
                else
                {
                    CCOM.Release(docInterface);
                }
                // With fRelease false the caller keeps its own reference to pUnk; with true this
                // method releases it after probing, whatever the outcome.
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
            // Each host maps to a fixed literal; default and PPT return the same value, so any
            // unlisted host type gets the PowerPoint name.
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
            // As in GetHostName, the default case shares the PPT literal.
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
            // The default case falls through to the same literal as PPT.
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
            // Returns the same literal as GetHostName for every host type, including the default.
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
            if (p == null)
            {
                return false;
            }
            // FullName is read before saving because SaveCompleted is given the path the document
            // had at that moment.
            String fullName = p.FullName;
            Boolean saved = false;
            IntPtr persistFile;
            // If LPCDocument does not expose IPersistFile, saved stays false and nothing is
            // written.
            if (CCOM.QueryInterface(p.LPCDocument, IIDLIB.IID_IPersistFile, out persistFile))
            {
                // A zero file name pointer asks IPersistFile to write to the document's current
                // file; true is returned only if both Save and SaveCompleted succeed.
                if (IPERSISFILE.Save(persistFile, IntPtr.Zero, false))
                {
                    saved = IPERSISFILE.SaveCompleted(persistFile, fullName);
                }
            }
            // persistFile is released on both paths, whether or not the IPersistFile query
            // succeeded.
            CCOM.Release(persistFile);
            return saved;
        }

        /// <summary>
        /// 指定したドキュメントのハンドルを取得します。
        /// </summary>
        /// <param name="doc">ドキュメント。</param>
        /// <returns>ドキュメントのハンドルが返されます。</returns>
        public static IntPtr GetDocHandle(object doc)
        {
            // IntPtr.Zero is returned for null, non-COM or unrecognised objects, and whenever the
            // matching helper cannot find a window.
            IntPtr docWindow = IntPtr.Zero;
            if (doc != null)
            {
                if (global::System.Runtime.InteropServices.Marshal.IsComObject(doc))
                {
                    // As in GetObject, this IDispatch pointer holds a reference of its own and is
                    // released once the helper has run.
                    IntPtr dispatch = global::System.Runtime.InteropServices.Marshal.GetIDispatchForObject(doc);
                    IntPtr docInterface = IntPtr.Zero;
                    if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IWdDocument, out docInterface))
                    {
                        // Each helper is passed true so that it takes ownership of docInterface and
                        // releases it. Only the no-match branch releases docInterface here.
                        docWindow = Word2Handle(docInterface, true);
                    }
                    else if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_IPPTPresentation, out docInterface))
                    {
                        docWindow = PPT2Handle(docInterface, true);
                    }
                    else if (CCOM.QueryInterface(dispatch, ref IIDLIB.IID_Workbook, out docInterface))
                    {
                        docWindow = Excel2Handle(docInterface, true);
                    }
                    else
                    {
                        CCOM.Release(docInterface);
                    }
                    CCOM.Release(dispatch);
                }
            }
            return docWindow;
        }

        /// <summary>
        /// Word ドキュメントのウィンドウ ハンドルを取得します。
        /// </summary>
        /// <param name="h">IWdDocument インターフェイス。</param>
        /// <param name="fRelease">h を解放する場合、true を指定します。</param>
        /// <returns>h のウィンドウ ハンドルが返されます。</returns>
        private static IntPtr Word2Handle(IntPtr h, bool fRelease)
        {
            // hwnd stays IntPtr.Zero when the view query fails or the pointer read from the view
            // is zero.
            IntPtr hwnd = IntPtr.Zero, view;
            if (CCOM.QueryInterface(h, ref IIDLIB.IID_IOleDocumentView, out view))
            {
                // The window pointer taken from the view is checked before GetWindow is called on
                // it; it and view are then released, which leaves only h to the fRelease rule.
                IntPtr oleWindow = CCOM.getPTR(view, 4);
                if (IntPtr.Zero != oleWindow)
                {
                    IOLEWINDOW.GetWindow(oleWindow, out hwnd);
                }
                CCOM.Release(oleWindow);
                CCOM.Release(view);
            }
            if (fRelease)
            {
                CCOM.Release(h);
            }
            return hwnd;
        }

        /// <summary>
        /// PPT ドキュメントのウィンドウ ハンドルを取得します。
        /// </summary>
        /// <param name="h">IPPTPresentation インターフェイス。</param>
        /// <param name="fRelease">h を解放する場合、true を指定します。</param>
        /// <returns>h のウィンドウ ハンドルが返されます。</returns>
        private static IntPtr PPT2Handle(IntPtr h, bool fRelease)
        {
            IntPtr hwnd = IntPtr.Zero, view;
            CCOM.QueryInterface(h, ref IIDLIB.IID_IOleDocumentView, out view);
            CCOM.Release(view);
            // h is released only when the caller hands it over with fRelease, as GetDocHandle
            // does.
            if (fRelease)
            {
                CCOM.Release(h);
            }
            return hwnd;
        }

        /// <summary>
        /// Excel ブックのウィンドウ ハンドルを取得します。
        /// </summary>
        /// <param name="h">Workbook インターフェイス。</param>
        /// <param name="fRelease">h を解放する場合、true を指定します。</param>
        /// <returns>h のウィンドウ ハンドルが返されます。</returns>
        private static IntPtr Excel2Handle(IntPtr h, bool fRelease)
        {
            IntPtr hwnd = IntPtr.Zero, oleWindow;
            // Unlike Word2Handle, which goes through a document view, this method queries the
            // workbook for IOleWindow directly.
            if (CCOM.QueryInterface(h, ref IIDLIB.IID_IOleWindow, out oleWindow))
            {
                // No separate Release of oleWindow follows; true is passed to Ptr2Window, matching
                // the fRelease convention used for h.
                hwnd = IOLEWINDOW.Ptr2Window(oleWindow, true);
            }
            if (fRelease)
            {
                CCOM.Release(h);
            }
            return hwnd;
        }
    }
}
