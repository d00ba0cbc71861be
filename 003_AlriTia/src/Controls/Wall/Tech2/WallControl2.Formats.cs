using AlriTia.Controls.Complex;

namespace AlriTia.Controls.Wall.Tech2
{
    public partial class WallControl2
    {
        /// <summary>
        /// The format of the items the wall builds with its hot-spot manager.
        /// </summary>
        public interface INiceTreeItemWithManagerFormat<T> : NiceTree4.INiceTreeItemFormat<T>
        {
        }
    }
}
