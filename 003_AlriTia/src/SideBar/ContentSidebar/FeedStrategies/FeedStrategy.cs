/*
 * Serves as the abstract base for conversation feed strategies over a data type T and a drawable
 * group type TK, which must have a parameterless constructor. Subclasses supply the data source,
 * the group builder, per-index item and virtual-item lookup, the title and disposal. The base
 * class only stores the data provider and the host wall control, behind virtual properties that
 * subclasses may override.
 */
using System.Drawing.Drawing2D;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Wall.Tech2;
using static AlriTia.Controls.Wall.Tech2.WallControl2;
using static AlriTia.Extra.More;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Properties;
using AlriTia.Proxies;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using System.Windows.Forms;
using ExtraMore=AlriTia.Extra.More;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;


namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{	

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

		public virtual IQuameLiaCoreDataProvider DataProvider { get { return dataProvider; } set { dataProvider = value; } }
		public virtual IWallControl Host      { get { return host;} set { host = value; } }
	}
}
