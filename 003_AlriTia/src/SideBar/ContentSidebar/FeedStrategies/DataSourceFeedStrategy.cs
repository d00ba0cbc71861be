using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Controls.Wall.Tech2;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Feed of a data source given from outside (ConversationFeed.SetDataSource): its items are shown as they are,
    /// built with the feed's own item format.
    /// </summary>
    class DataSourceFeedStrategy : FeedStrategy<ConversationItemBase, ConversationFeedItemBase<ConversationItemBase>>
    {
        private readonly CustomDataSources<ConversationItemBase> source;
        private readonly WallControl2.HotSpotsManagerGroupBuilder<ConversationItemBase, ConversationFeedItemBase<ConversationItemBase>> builder;

        public DataSourceFeedStrategy(CustomDataSources<ConversationItemBase> source, HotSpotsManager hotSpotsManager)
        {
            this.source = source;
            builder = new WallControl2.HotSpotsManagerGroupBuilder<ConversationItemBase, ConversationFeedItemBase<ConversationItemBase>>(new ConversationFeed.ConversationFeedItemJITFormat<ConversationItemBase>(), hotSpotsManager);
        }

        public override CustomDataSources ListDataSource { get { return source; } }
        public override WallControl2.HotSpotsManagerGroupBuilder<ConversationItemBase, ConversationFeedItemBase<ConversationItemBase>> Builder { get { return builder; } }
        public override IDataContentItem<ConversationItemBase> GetItem(int i) { return source.Items[i]; }
        public override NiceVirtualItem GetVirtualItem(int i) { return new ConversationFeed.ConversationItemVirtualItem<ConversationItemBase, ConversationFeedItemBase<ConversationItemBase>>(GetItem(i), this); }
        public override string Title { get { return ""; } }
        public override void Dispose() { builder.Dispose(); }
    }
}
