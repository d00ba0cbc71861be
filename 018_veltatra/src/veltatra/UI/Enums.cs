using System.Runtime.InteropServices;

namespace veltatra.UI
{
  /// <summary>
  /// This enumerator is used to drive the drawing mechanism of the UI.
  /// </summary>
  [ComVisible(false)]
  public enum RenderMode
  {
    /// <summary>
    /// System is 0 and is the default when no mode has been set.
    /// </summary>
    System,
    Skin
  }

  /// <summary>
  /// This enumerator is used to drive the drawing mechanism of the UI.
  /// </summary>
  [ComVisible(false)]
  public enum SkinType
  {
    /// <summary>
    /// Blue is 0 and is the default skin.
    /// </summary>
    Blue,
    Black,
    Silver,
    Chronos,
  }
}
