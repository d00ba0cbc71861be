/*
 * Describes a wall item extender. It holds a data provider, mode and timeline flags, a left
 * margin, the tree, a window handle, a menu proxy and a UI facade. It also offers refreshing,
 * inserting items and finding an item by element ID.
 */
using System;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Wall;
using AlriTia.Proxies;

namespace AlriTia.Controls.Wall.Tech2
{
    public interface IWallItemExtender
    {
        IQuameLiaCoreDataProvider DataProvider { get; set; }
        bool UpcomingMode { get; set; }
        bool ShowTimeLine { get; set; }        
        WallLeftMargin WallLeftMargin { get; set; }                
        NiceTree4 Tree { get; }
        IntPtr ExtenderHandle { get; }
        bool OpenWriteCommentPaintBackgroundGray { get; } //Helps set the background option
        IMenuVisitorProxy WallMenuProxy { get; }

        UIFacade UIFacade { get; }

        void RefreshExtender();
        /// <summary>
        /// The index argument defaults to 0 when it is omitted.
        /// </summary>
        NiceVirtualItem InsertIntoWall(AlriTia.Controls.Complex.NiceItem item, IContent comment, int i = 0);
        NiceItem FindItemByElementID(long id);
    }
}
