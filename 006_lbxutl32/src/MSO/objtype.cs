namespace lbxutl32.MSO
{
  /// <summary>
  /// Numeric values identify item kinds; error is the last value.
  /// </summary>
  public enum objtype: int
  {
    recipient = 0,
    attachment = 1,
    email = 2,
    task = 3,
    appointment = 4,
    dstlst = 5,
    folder = 6,
    link = 7,
    tagtype = 8,
    PrjTask=9,
    error=10,
    /// <summary>A note item; its rows are content items, as an e-mail's.</summary>
    chrnOTYPENOTE1 = email
  }
}
