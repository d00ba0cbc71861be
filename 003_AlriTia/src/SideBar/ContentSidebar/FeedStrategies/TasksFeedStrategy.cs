/*
 * Serves the sidebar's tasks feed. A lazily created TasksFeedDataSources supplies items by index,
 * and GetVirtualItem wraps each one in a virtual item that refers back to this strategy. Items are
 * built through a HotSpotsManagerGroupBuilder, whose AfterBuild handler decides whether each item
 * shows its subject by comparing it with the sidebar's last header element. Setting Host copies
 * the host's HotSpotsManager into the builder, and Dispose releases the data provider, the builder
 * and the facade.
 */
using System;
using System.Linq;
using static AlriTia.SideBar.ContentSidebar.ConversationFeed;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Controls.Wall.Tech;
using static AlriTia.Controls.Wall.Tech2.WallControl2;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    internal class TasksFeedStrategy : FeedStrategy<TaskConversationItem, TaskFeedItem>
    {
        private TasksFeedDataSources _tasksFeedDataSource = null;
        private HotSpotsManagerGroupBuilder<TaskConversationItem, TaskFeedItem> _builder = null;

        private TasksFeedDataSources TasksFeedDataSource
        {
            get
            {
                // Created on first access, so ListDataSource, GetItem and GetVirtualItem all share
                // one instance.
                if (_tasksFeedDataSource == null)
                {
                    _tasksFeedDataSource = new TasksFeedDataSources();
                }
                return _tasksFeedDataSource;
            }
        }

        public UIFacade UIFacade { get; set; }

        public override HotSpotsManagerGroupBuilder<TaskConversationItem, TaskFeedItem> Builder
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
                return TasksFeedDataSource;
            }
        }

        /// <summary>
        /// Starts the builder without a hot spots manager; the Host setter supplies one later.
        /// </summary>
        public TasksFeedStrategy(UIFacade uiFacade)
            : this(uiFacade, null)
        {
        }

        public TasksFeedStrategy(UIFacade uiFacade, HotSpotsManager hotSpotsManager)
        {
            UIFacade = uiFacade;

            _builder = new HotSpotsManagerGroupBuilder<TaskConversationItem, TaskFeedItem>(
                new ConversationFeedItemJITFormat<TaskConversationItem>(), hotSpotsManager);
            // After the builder produces a TaskFeedItem, the handler sets its SubjectVisible flag.
            _builder.AfterBuild += ConversationBuilder_AfterBuild;
        }

        private void ConversationBuilder_AfterBuild(TaskConversationItem item, TaskFeedItem toBuild)
        {
            // If LastHeaderElement is not a BaseContentClass, the cast gives null and
            // CanShowSubject returns true.
            toBuild.SubjectVisible = CanShowSubject(UIFacade.SideBar.LastHeaderElement as BaseContentClass, item);
        }

        public override IDataContentItem<TaskConversationItem> GetItem(int i)
        {
            return TasksFeedDataSource.Items[i];
        }

        public override NiceVirtualItem GetVirtualItem(int i)
        {
            var item = TasksFeedDataSource.Items[i];
            return new ConversationItemVirtualItem<TaskConversationItem, TaskFeedItem>(item, this);
        }

        public override AlriTia.Controls.Wall.Tech2.IWallControl Host
        {
            get
            {
                return base.Host;
            }
            set
            {
                base.Host = value;
                // Replaces whatever manager the constructor gave the builder, keeping it in step
                // with the host.
                Builder.HotSpotsManager = value.HotSpotsManager;
            }
        }

        public override string Title
        {
            get
            {
                return "Tasks";
            }
        }

        /// <summary>
        /// Returns false only on a definite mismatch. With no header, no usable document name, or
        /// an exception, it falls back to true.
        /// </summary>
        private bool CanShowSubject(BaseContentClass header, TaskConversationItem item)
        {
            try
            {
                if (header != null)
                {
                    if (!General.Instance.IsBaseDocument(header.ObjectID))
                    {
                        // When ThreadID is 0, the item's own ID is matched against the header's
                        // thread. For example, ID 42 against header ThreadID 42 gives true, and ID
                        // 43 gives false.
                        if (item.ThreadID == 0)
                            return item.ID == header.ThreadID;
                        else
                            return item.ThreadID == header.ID ||
                                   item.ThreadID == header.ThreadID;
                    }
                    else
                    {
                        var documentHeader = header as BaseDocumentClass;
                        if (documentHeader != null)
                        {
                            // Uses an ordinal, case-sensitive substring test. If either string is
                            // empty, control falls through to true.
                            if (!string.IsNullOrEmpty(item.Caption) && !string.IsNullOrEmpty(documentHeader.DocumentName))
                                return item.Caption.Contains(documentHeader.DocumentName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the error, then shows the subject by default.
                Errors.OnError(this, ex);
            }
            return true;
        }

        public override void Dispose()
        {
            this.DataProvider = null;
            if (this.Builder != null)
            {
                this.Builder.Dispose();
                // Nulling the field makes Builder return null, so a second Dispose skips this
                // block.
                this._builder = null;
            }
            this.UIFacade = null;
        }
    }

}
