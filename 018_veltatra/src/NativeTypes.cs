using System.Runtime.InteropServices;

internal delegate void IntHandler(int value);

internal delegate void ArgsHandler(object[] args);

/// <summary>
/// Parameters passed with a non-client size calculation.
/// </summary>
[ComVisible(false)]
internal struct NCCALCSIZE_PARAMS
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public veltatra.WinAPI.RECT[] rgrc;
    /// <summary>
    /// Pointer field requires compiling with unsafe code enabled; the three rectangles precede it
    /// to match the native layout.
    /// </summary>
    public unsafe veltatra.WinAPI.WINDOWPOS* lppos;
}
