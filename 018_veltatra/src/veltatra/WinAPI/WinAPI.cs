/*
 * Declares managed copies of native Windows structures and flag values, with fixed field widths,
 * so they can be marshalled to unmanaged calls.
 */
using System;
using System.Runtime.InteropServices;

namespace veltatra.WinAPI
{
    [ComVisible(false)]
    public enum STFLAGS : uint
    {
        /// <summary>
        /// Each nonzero value is a distinct power of two, so the flags combine with bitwise OR.
        /// </summary>
        ST_DEFAULT = 0U,
        ST_KEEPUNDO = 1U,
        ST_SELECTION = 2U,
        ST_NEWCHARS = 4U,
        ST_UNICODE = 8U
    }

    [ComVisible(false)]
    public struct SETTEXTEX
    {
        [MarshalAs(UnmanagedType.U4)]
        public STFLAGS flags;
        [MarshalAs(UnmanagedType.U4)]
        public uint codepage;
    }

    [ComVisible(false)]
    public struct TCITEM
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint mask;
        [MarshalAs(UnmanagedType.U4)]
        public uint ulReserved1;
        [MarshalAs(UnmanagedType.U4)]
        public uint ulReserved2;
        /// <summary>
        /// A raw pointer, so the text buffer must be allocated and freed outside the marshaller.
        /// </summary>
        public IntPtr lpszText;//LPSTR
        [MarshalAs(UnmanagedType.I4)]
        public int cchTextMax;
        [MarshalAs(UnmanagedType.I4)]
        public int iImage;
        public IntPtr lParam;
    }
}
