/*
 * Supplies the attachments feed of the conversation sidebar. A data source, created on first use
 * and set to cover all threads, gives items by index. A builder formats each item and, after
 * building, makes its subject visible. Setting Host hands the host's hot-spots manager to the
 * builder, and Dispose releases the builder and the data source.
 */
using static AlriTia.SideBar.ContentSidebar.ConversationFeed;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;
using static AlriTia.Controls.Wall.Tech2.WallControl2;
using static AlriTia.Extra.More.Generics;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Controls.Wall.Tech;
using QuariVia.Data;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    internal class AttachmentsFeedStrategy : FeedStrategy<AttachmentConversationItem, AttachmentFeedItem>
    {
        private AttachmentsFeedDataSources _documentsFeedDataSource;

        private HotSpotsManagerGroupBuilder<AttachmentConversationItem, AttachmentFeedItem> _builder;

        public UIFacade UIFacade
        {
            get;
            set;
        }

        /// <summary>
        /// Created on first access with AllThread set, so GetItem, GetVirtualItem and
        /// ListDataSource all share one instance.
        /// </summary>
        private AttachmentsFeedDataSources DocumentsFeedDataSource
        {
            get
            {
                if (_documentsFeedDataSource == null)
                {
                    _documentsFeedDataSource = new AttachmentsFeedDataSources {AllThread = true};
                }
                return _documentsFeedDataSource;
            }
        }

        public override HotSpotsManagerGroupBuilder<AttachmentConversationItem, AttachmentFeedItem> Builder
        {
            get
            {
                return _builder;
            }
        }

        public override CustomDataSources ListDataSource
        {
            get
            {
                return DocumentsFeedDataSource;
            }
        }

		public AttachmentsFeedStrategy(UIFacade uiFacade)
			: this(uiFacade, null)
		{
		}
		public AttachmentsFeedStrategy(UIFacade uiFacade, HotSpotsManager hotSpotsManager)
		{
			UIFacade = uiFacade;
			_builder = new HotSpotsManagerGroupBuilder<AttachmentConversationItem, AttachmentFeedItem>(new ConversationFeedItemJITFormat<AttachmentConversationItem>(), hotSpotsManager);
			// Runs after each item is built, so every attachment item shows its subject.
			_builder.AfterBuild += ConversationBuilder_AfterBuild;
		}

        private void ConversationBuilder_AfterBuild(AttachmentConversationItem item, AttachmentFeedItem toBuild)
        {
            toBuild.SubjectVisible = true;
        }

        /// <summary>
        /// i indexes DocumentsFeedDataSource.Items directly, with no range check here.
        /// </summary>
        public override IDataContentItem<AttachmentConversationItem> GetItem(int i)
        {
            return DocumentsFeedDataSource.Items[i];
        }

        public override NiceVirtualItem GetVirtualItem(int i)
        {
            // The new virtual item receives this strategy along with the data item.
            return new ConversationItemVirtualItem<AttachmentConversationItem, AttachmentFeedItem>(DocumentsFeedDataSource.Items[i], this);
        }

        public override IWallControl Host
        {
            get
            {
                return base.Host;
            }
            set
            {
                // The base host is set first. The builder then takes value.HotSpotsManager,
                // replacing the manager passed to the constructor. A null value throws here.
                base.Host = value;
                Builder.HotSpotsManager = value.HotSpotsManager;
            }
        }

        public override string Title
        {
            get
            {
                return "Attachments";
            }
        }

        public override void Dispose()
        {
            DataProvider = null;

            if (Builder != null)
            {
                Builder.Dispose();
                // Nulling the field makes a second Dispose skip the builder.
                _builder = null;
            }

            // Checks the field rather than the property, so Dispose never creates a data source
            // only to dispose it.
            if (_documentsFeedDataSource != null)
            {
                _documentsFeedDataSource.Dispose();
            }

            UIFacade = null;
        }
    }
}
