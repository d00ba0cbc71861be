using System.Drawing.Drawing2D;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Commands;
using AlriTia.Controls.Complex.ActionsItems.Wall;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Controls.Wall.Tech2.DrawableGroup;
using AlriTia.Controls.Wall.Tech2.WallControl2;
using AlriTia.Controls.Wall.Tech2.WallDrawables.Toolpanel.Item;
using AlriTia.Controls.Wall.Tech2.WallDrawables.Toolpanel.Item.Button.Actionsmenubutton.WallActionButton;
using AlriTia.Controls.Wall.Tech2.WallDrawables.Toolpanel.Manager;
using AlriTia.Controls.Wall.Tech2.WallDrawables.Toolpanel.Manager.ObjMgr;
using AlriTia.Controls.Wall.Tech2.Wallmanager;
using AlriTia.Extra.More;
using AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Feeds.Mails;
using AlriTia.Impera;
using AlriTia.Parameters;
using AlriTia.Parameters.Management;
using AlriTia.Parameters.WallParameters.Wall.Tech2.Wallmanager.GridStrategy;
using AlriTia.Properties;
using AlriTia.Proxies;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using AlriTia.Types;
using System.Windows.Forms;
using ExtraMore=AlriTia.Extra.More;
using AlriTia.Extra.MoreQuameLia.TreeView.ThumbnailView;
using AlriTia.Controls.Complex;
using AlriTia.Forms.WorkspaceWindows;
using AlriTia.Workspace;
using AlriTia.Controls.Complex.ExplorerTreeView;
using AlriTia.Controls.Complex.ActionsItems;

using AlriTia.Controls.Wall.Tech2.WallControl2.HotspotGroup.Layouts;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{	
	using Extra.More;

	/// <summary>
	/// Base for feed strategies. Subclasses supply the data source, group builder, item accessors,
	/// title and disposal. TK must be a WallDrawableGroup2&lt;T&gt; with a public parameterless
	/// constructor.
	/// </summary>
	abstract class FeedStrategy<T,TK> : IConversationFeedStrategy where T : IBaseData where TK : WallDrawableGroup2<T>, new()
	{
		public abstract CustomDataSources ListDataSource { get; }
		public abstract HotSpotsManagerGroupBuilder<T, TK> Builder { get; }
		public abstract IDataContentItem<T> GetItem(int i);
		public abstract NiceVirtualItem GetVirtualItem(int i);
		public abstract string Title { get; }

		public abstract void Dispose ( );

		private IQuameLiaCoreDataProvider dataProvider;
		private IWallControl host;

		/// <summary>
		/// DataProvider and Host are plain settable slots with no checks, and they stay null until
		/// assigned. Being virtual, a subclass can override them to react to assignment.
		/// </summary>
		public virtual IQuameLiaCoreDataProvider DataProvider { get { return dataProvider; } set { dataProvider = value; } }
		public virtual IWallControl Host      { get { return host;} set { host = value; } }
	}
}
