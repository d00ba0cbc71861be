using System.Runtime.InteropServices;

namespace veltatra.Panes
{
  /// <summary>
  /// This enumaration is used as a signature for the UI dock status of panes.
  /// </summary>
  [ComVisible(false)]
  public enum DockType
  {
    /// <summary>
    /// Fill is 0, so a default DockType fills the host.
    /// </summary>
    Fill,
    Top,
    Left,
    Right,
    Bottom
  }
}
