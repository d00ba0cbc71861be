/*
 * Calls IAccessible methods on a raw interface pointer by vtable slot rather than through a
 * managed interface. Each wrapper gets the slot's function from CCOM.CGetComSlotDlg as one of the
 * private delegates below and calls it with pUnk as the COM this pointer. Only an HRESULT of 0
 * counts as success; any other code, S_FALSE included, yields an all-zero Rectangle, String.Empty,
 * null or false. Slot numbers follow the IAccessible layout: slots 0–2 are IUnknown and 3–6 are
 * IDispatch, so get_accParent is 7 and put_accValue is 27.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace veltatra.Interop.Office
{
    [ComVisible(false)]
    public static class IACCESSIBLE
    {
        /// <summary>
        /// accChildCount, accParent, accFocus and accSelection (slots 8, 7, 18 and 19) take no
        /// child argument, so they go through CCOM's generic getters and do not test pUnk here.
        /// </summary>
        public static int accChildCount(IntPtr pUnk)
        {
            return CCOM.GetInt(pUnk, 8);
        }
        public static IntPtr accChild(IntPtr pUnk,  object varChild)
        {
            IntPtr ret = IntPtr.Zero;
            if (IntPtr.Zero != pUnk)
            {
                Function_accChild func = (Function_accChild)CCOM.CGetComSlotDlg(pUnk, 9, typeof(Function_accChild));
                // The HRESULT is not checked. ret stays IntPtr.Zero only when pUnk is zero;
                // otherwise whatever the callee writes out is returned as is.
                func(pUnk, varChild, out ret);
            }
            return ret;
        }
        public static IntPtr accParent(IntPtr pUnk)
        {
            return CCOM.getPTR(pUnk, 7);
        }
        public static object accFocus(IntPtr pUnk)
        {
            return CCOM.getVAR(pUnk, 18);
        }
        public static object accSelection(IntPtr pUnk)
        {
            return CCOM.getVAR(pUnk, 19);
        }

        /// <summary>
        /// accLocation writes left, top, width and height before taking the child VARIANT. For
        /// example, 10, 20, 100 and 30 give a Rectangle whose Right is 110 and Bottom is 50.
        /// </summary>
        public static Rectangle _accLocation(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accLocation func = (Function_accLocation)CCOM.CGetComSlotDlg(pUnk, 22, typeof(Function_accLocation));
                int x, y, w, h;
                if (0 == func(pUnk, out x, out y, out w, out h, varChild))
                    return new Rectangle(new Point(x, y), new Size(w, h));

            }
            return new Rectangle();
        }

        /// <summary>
        /// The string getters at slots 10, 11, 12, 20, 15 and 17 share Function_accStrObj because
        /// each takes one child VARIANT and returns one BSTR. A varChild of 0 (CHILDID_SELF) means
        /// the object itself, and an int is marshalled as VT_I4. String.Empty on failure cannot be
        /// told apart from a server that returns an empty string.
        /// </summary>
        public static String _accName(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accStrObj func = (Function_accStrObj)CCOM.CGetComSlotDlg(pUnk, 10, typeof(Function_accStrObj));
                string pszName;
                if (0 == func(pUnk, varChild, out pszName))
                    return pszName;
            }
            return String.Empty;
        }
        public static String _accValue(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {

                Function_accStrObj func = (Function_accStrObj)CCOM.CGetComSlotDlg(pUnk, 11, typeof(Function_accStrObj));
                string pszValue;
                if (0 == func(pUnk, varChild, out pszValue))
                    return pszValue;
            }
            return String.Empty;
        }
        public static String _accDescription(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {

                Function_accStrObj func = (Function_accStrObj)CCOM.CGetComSlotDlg(pUnk, 12, typeof(Function_accStrObj));
                string pszDescription;
                if (0 == func(pUnk, varChild, out pszDescription))
                    return pszDescription;
            }
            return String.Empty;
        }
        public static String _accDefaultAction(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accStrObj func = (Function_accStrObj)CCOM.CGetComSlotDlg(pUnk, 20, typeof(Function_accStrObj));
                string pszDefaultAction;
                if (0 == func(pUnk, varChild, out pszDefaultAction))
                    return pszDefaultAction;
            }
            return String.Empty;
        }
        public static String _accHelp(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accStrObj func = (Function_accStrObj)CCOM.CGetComSlotDlg(pUnk, 15, typeof(Function_accStrObj));
                string pszHelp;
                if (0 == func(pUnk, varChild, out pszHelp))
                    return pszHelp;
            }
            return String.Empty;
        }
        public static String _accKeyboardShortcut(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accStrObj func = (Function_accStrObj)CCOM.CGetComSlotDlg(pUnk, 17, typeof(Function_accStrObj));
                string pszKeyboardShortcut;
                if (0 == func(pUnk, varChild, out pszKeyboardShortcut))
                    return pszKeyboardShortcut;
            }
            return String.Empty;
        }
        /// <summary>
        /// Role and state come back as VARIANTs, and an integer one arrives as a boxed int. A null
        /// result covers both a failed call and a zero pUnk.
        /// </summary>
        public static object _accRole(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accVarObj func = (Function_accVarObj)CCOM.CGetComSlotDlg(pUnk, 13, typeof(Function_accVarObj));
                object pvRole;
                if (0 == func(pUnk, varChild, out pvRole))
                    return pvRole;
            }
            return null;
        }
         public static object _accState(IntPtr pUnk, object varChild)
        {
            if (IntPtr.Zero != pUnk)
            {

                Function_accVarObj func = (Function_accVarObj)CCOM.CGetComSlotDlg(pUnk, 14, typeof(Function_accVarObj));
                object pvState;
                if (0 == func(pUnk, varChild, out pvState))
                    return pvState;
            }
            return null;
        }
        /// <summary>
        /// x and y are screen coordinates. The VARIANT comes back as null when nothing is hit
        /// (VT_EMPTY), as a boxed int child id, or as an object for a child with its own
        /// IAccessible, so null also stands for failure.
        /// </summary>
        public static object _accHitTest(IntPtr pUnk, int x, int y)
        {
            if (IntPtr.Zero != pUnk)
            {
                 
                Function_accHitTest func = (Function_accHitTest)CCOM.CGetComSlotDlg(pUnk, 24, typeof(Function_accHitTest));
                object pvChild;
                if (0 == func(pUnk, x, y, out pvChild))
                    return pvChild;
            }
            return null;
        }
        /// <summary>
        /// navDir is a NAVDIR_ constant and navStart is the child VARIANT to start from. The end
        /// point returns in the same forms as _accHitTest's result.
        /// </summary>
        public static object _accNavigate(IntPtr pUnk, int navDir ,object navStart)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accNavigate func = (Function_accNavigate)CCOM.CGetComSlotDlg(pUnk, 23, typeof(Function_accNavigate));
                object pvEndupAt;
                if (0 == func(pUnk,navDir, navStart, out pvEndupAt))
                    return pvEndupAt;
            }
            return null;
        }
        /// <summary>
        /// put_accName and put_accValue (slots 26 and 27) send the new text as a BSTR and report
        /// true only when the HRESULT is 0.
        /// </summary>
        public static Boolean _acc_put_Name(IntPtr pUnk, object varChild, string pszValue)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_acc_putStrObj func = (Function_acc_putStrObj)CCOM.CGetComSlotDlg(pUnk, 26,typeof(Function_acc_putStrObj));
              
                if (0 == func(pUnk, varChild, pszValue))
                    return true;
            }
            return false;
        }
        public static Boolean _acc_put_Value(IntPtr pUnk, object varChild, string pszValue)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_acc_putStrObj func = (Function_acc_putStrObj)CCOM.CGetComSlotDlg(pUnk, 27,typeof(Function_acc_putStrObj));
               
                if (0 == func(pUnk, varChild, pszValue))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// accDoDefaultAction (slot 25) takes only a child VARIANT, so it goes through CCOM.setVAR
        /// instead of a private delegate, and its bool comes from that helper.
        /// </summary>
        public static bool _accDoDefaultAction(IntPtr pUnk,  object vaChild)
        {
            return CCOM.setVAR(pUnk, 25, vaChild);
        }

        /// <summary>
        /// The SELFLAG bits go before the child VARIANT, matching Function_accSelect's parameter
        /// order.
        /// </summary>
        public static Boolean _accSelect(IntPtr pUnk,  int flags, object vaChild)
        {
            if (IntPtr.Zero != pUnk)
            {
                Function_accSelect func = (Function_accSelect)CCOM.CGetComSlotDlg(pUnk, 21,typeof(Function_accSelect));
                
                if (0 == func(pUnk,flags, vaChild))
                    return true;
            }
            return false;
        }

        public static Boolean accSelect(IntPtr pUnk)
        {
            // Type.Missing is marshalled as an optional, not-supplied VARIANT for the child
            // argument.
            // Flags are SELFLAG_TAKEFOCUS (0x1) and SELFLAG_TAKESELECTION (0x2).
            return _accSelect(pUnk, 0x1 | 0x2, Type.Missing);
        }
         

        public static Boolean accDoDefaultAction(IntPtr pUnk)
        {
            return _accDoDefaultAction(pUnk, Type.Missing);
        }

        #region Delegate

        /// <summary>
        /// In each delegate the first parameter is the interface pointer itself, and MarshalAs
        /// Struct marshals object as a VARIANT. The uint return holds the HRESULT, so failure codes
        /// with the high bit set are never negative, and callers only compare it with 0.
        /// </summary>
        private delegate uint Function_accSelect(IntPtr p0, 
            [In, MarshalAs(UnmanagedType.I4)] int p1,
            [In, MarshalAs(UnmanagedType.Struct)] object p2);
        private delegate uint Function_accNavigate(IntPtr p0, 
            [In, MarshalAs(UnmanagedType.I4)] int p1,
            [In, MarshalAs(UnmanagedType.Struct)] object p2,
            [MarshalAs(UnmanagedType.Struct)] out object p3);
        private delegate uint Function_accHitTest(IntPtr p0,
            [In, MarshalAs(UnmanagedType.I4)] int p1,
            [In, MarshalAs(UnmanagedType.I4)] int p2,
             [MarshalAs(UnmanagedType.Struct)] out object p3);
        
        private delegate uint Function_accChild(IntPtr p0,
             [In, MarshalAs(UnmanagedType.Struct)] object p1,
            out IntPtr p2);
        /// <summary>
        /// For an out BStr the marshaller builds a managed string from the returned BSTR and frees
        /// it, so callers get no native memory to release.
        /// </summary>
        private delegate uint Function_accStrObj(IntPtr p0,
            [In, MarshalAs(UnmanagedType.Struct)] object p1,
            [MarshalAs(UnmanagedType.BStr)] out String p2);
        /// <summary>
        /// Parameter order must match the native accLocation signature; swapping any of p1 to p4
        /// would silently transpose the rectangle's coordinates.
        /// </summary>
        private delegate uint Function_accLocation(IntPtr p0, 
            [MarshalAs(UnmanagedType.I4)]  out int p1,
            [MarshalAs(UnmanagedType.I4)]  out int p2,
            [MarshalAs(UnmanagedType.I4)]  out int p3,
            [MarshalAs(UnmanagedType.I4)]  out int p4,
            [In, MarshalAs(UnmanagedType.Struct)] object p5);

         
        private delegate uint Function_accVarObj(IntPtr p0,
            [In, MarshalAs(UnmanagedType.Struct)] object p1,
            [MarshalAs(UnmanagedType.Struct)] out object p2);
                         
        
        private delegate uint Function_acc_putStrObj(IntPtr p0,
            [In, MarshalAs(UnmanagedType.Struct)] object p1,
            [In, MarshalAs(UnmanagedType.BStr)] String p2);

        #endregion
          
    }
}
