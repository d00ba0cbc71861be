namespace AlriTia.SideBar
{
    /// <summary>
    /// The side-bar's history of shown elements. The empty side-bar only creates it; nothing
    /// reads or adds to it in this tree.
    /// </summary>
    public class History<T>
    {
    }
}
