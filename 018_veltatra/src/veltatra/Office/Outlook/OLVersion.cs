using System.Runtime.InteropServices;

namespace veltatra.Office.Outlook
{
  /// <summary>
  /// This enumaration is used as a signature for the version of the outlook office.
  /// </summary>
  [ComVisible(false)]
  public enum OLVersion
  {
    /// <summary>
    /// Members are implicitly numbered from 0 in declaration order, so a new version has to be
    /// appended at the end so that comparisons by order keep working.
    /// </summary>
    v2000,

    v2002,

    v2003,

    v2007,

    v2010,

    v2015
  }
}
