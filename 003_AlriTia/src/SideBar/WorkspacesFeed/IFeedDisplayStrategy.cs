/*
 * Supplies an image for a workspace feed item and loads that item into its control.
 */
using QuariVia.Data;
using System.Drawing;

namespace AlriTia.SideBar.WorkspacesFeed
{
    public interface IFeedDisplayStrategy
    {
        Image GetItemImage(WorkspaceFeedItemClass workspaceFeedItem);
        void LoadWorkspaceFeed(WorkspaceFeedItemControl control, WorkspaceFeedItemClass workspaceFeedItem);
    }
}
