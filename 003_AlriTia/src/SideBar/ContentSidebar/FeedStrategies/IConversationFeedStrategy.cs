/*
 * A subset of the feed strategy members: the data provider, the host wall control, the title, the
 * list data source, and virtual items by index.
 */
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Proxies;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    public interface IConversationFeedStrategy
    {
        IQuameLiaCoreDataProvider DataProvider { get; set; }
        NiceVirtualItem GetVirtualItem(int i);
        CustomDataSources ListDataSource { get; }
        IWallControl Host { get; set; }
        string Title { get; }
    }
}
