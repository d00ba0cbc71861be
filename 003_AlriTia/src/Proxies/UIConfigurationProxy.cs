/*
 * Gives static, read-only access to the signed-in user's ID and contact record through
 * General.Instance, plus fixed configuration flags.
 */
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;

namespace AlriTia.Proxies
{
    public static class UIConfigurationProxy
    {
        #region Persistent and static data on configuration

        public static bool IsWidgetFoldingEnabled => true;

        #endregion

        #region Readonly configuration data     

        /// <summary>
        /// Read from General.Instance on each access; nothing is cached here.
        /// </summary>
        public static long MyID => General.Instance.MyUserID;

        public static ContactClass Me => General.Instance.Me;

        public static bool IsItMe(long id) => General.Instance.MyUserID == id;

        /// <summary>
        /// A null contact is neither me nor not me: IsItMe and IsItNotMe both return false for it.
        /// </summary>
        public static bool IsItMe(IShareWith contact) => contact == null ? false : General.Instance.MyUserID == contact.ID;

        public static bool IsItNotMe(IShareWith contact) => contact == null ? false : General.Instance.MyUserID != contact.ID;

        public static bool IsItNotMe(IThinContact contact) => contact == null ? false : General.Instance.MyUserID != contact.ID;       
        #endregion

        #region Managed data

        /// <summary>
        /// A null element counts as neither a link nor a video.
        /// </summary>
        public static bool IsLinkOrVideo(BaseContentClass element) => element == null ? false : element.ObjectID == (long)SystemObjects.Links || element.ObjectID == (long)SystemObjects.Videos;

        public static bool ShareBackgroundResources => false;

        #endregion
    }


}
