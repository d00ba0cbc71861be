/*
 * A feed strategy that supplies conversation items to a wall. A lazily created
 * ConversationDataSources holds the items, and GetItem and GetVirtualItem index into it. A nested
 * builder marks an item as highlighted when its ID is in a list, then runs the normal build.
 * Setting DataProvider fills that list from the current element's conversation IDs, and setting
 * Host hands its HotSpotsManager to the builder. After each build, a handler compares the item
 * with the sidebar's last header element to decide whether the subject shows.
 */
using System;
using System.Collections.Generic;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Data.Abstracts;
using static AlriTia.SideBar.ContentSidebar.ConversationFeed;
using QuariVia.Assistants;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Controls.Wall.Tech;
using QuariVia.Data;
using AlriTia.Proxies;
using AlriTia.Controls.Tagging;
using static AlriTia.Extra.More.Generics;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    class ConversationFeedStrategy: FeedStrategy<ConversationItem, ConversationFeedItem>
    {
        /// <summary>
        /// Read it through ConversationDataSource, which creates it on first use, so the field may
        /// be null while the property never is.
        /// </summary>
        private ConversationDataSources _conversationDataSource;
        private ConversationFeedItemBuilder _builder;
        public UIFacade UIFacade { get; set; }
        /// <summary>
        /// Caches the mode. The setter also passes it to the data source, creating that source if
        /// needed.
        /// </summary>
        private bool _withRelatedMode;
        
        private ConversationDataSources ConversationDataSource
        {
            get {
                if (_conversationDataSource == null) _conversationDataSource = new ConversationDataSources();
                return _conversationDataSource;
            }
        }

        /// <summary>
        /// Returns the nested builder as its base type; it returns null after Dispose.
        /// </summary>
        public override WallControl2.HotSpotsManagerGroupBuilder<ConversationItem, ConversationFeedItem> Builder
        {
            get
            {
                return _builder;
            }       
        }

        public override IQuameLiaCoreDataProvider DataProvider
        {
            get
            {
                return base.DataProvider;
            }

            set
            {
                base.DataProvider = value;
                // Highlights are refreshed only when a provider with a current element arrives; a
                // null provider or element leaves the previous list in place.
                if (value != null && value.CurrentElement != null)
                    _builder.HighlightedIDs = Explore.Instance.GetDocumentConversationsIDs(value.CurrentElement.ID);                
            }
        }

        public override NiceVirtualItem GetVirtualItem(int i)
        {
            // Each call wraps the item at index i in a new virtual item bound to this strategy; i
            // must fall within the range of the data source's Items.
            return new ConversationFeed.ConversationItemVirtualItem<ConversationItem, ConversationFeedItem>(ConversationDataSource.Items[i], this);
        }

        public override CustomDataSources ListDataSource
        {
            get { return ConversationDataSource; }
        }

        public ConversationFeedStrategy(UIFacade uiFacade, HotSpotsManager hotSpotsManager = null)
        {
            // The builder starts with no highlight list, so nothing is highlighted until
            // DataProvider is set; a null hot spots manager is replaced when Host is assigned.
            UIFacade = uiFacade;
            var format = new ConversationFeed.ConversationFeedItemJITFormat<ConversationItem>();
            _builder = new ConversationFeedItemBuilder(format, hotSpotsManager, null);            
            // The handler runs after every item build, so subject visibility is worked out for
            // each item as it is built.
            _builder.AfterBuild += ConversationBuilder_AfterBuild;
        }

        void ConversationBuilder_AfterBuild(ConversationItem item, ConversationFeedItemBase<ConversationItem> toBuild)
        {
            // Skips missing items and the case where the sidebar does not exist yet, because the
            // header comes from UIFacade.SideBar.
            if (item == null || toBuild == null || !UIFacade.SideBarCreated) return;
            // A LastHeaderElement that is not a BaseContentClass becomes null here, and
            // CanShowSubject then returns false.
            toBuild.SubjectVisible = CanShowSubject(UIFacade.SideBar.LastHeaderElement as BaseContentClass, item);
        }        

        public override IDataContentItem<ConversationItem> GetItem(int i)
        {
            return ConversationDataSource.Items[i];
        }        

        private class ConversationFeedItemBuilder : WallControl2.HotSpotsManagerGroupBuilder<ConversationItem, ConversationFeedItem>
        {
            public List<long> HighlightedIDs { get; set; }            

            public ConversationFeedItemBuilder(NiceTree4.INiceTreeItemFormat<ConversationItem> format, HotSpotsManager hotSpotsManager, List<long> highlightedIDs):base(format, hotSpotsManager)
            {
                HighlightedIDs = highlightedIDs;
            }            

            public override void BuildItem(ConversationItem item, ConversationFeedItem toBuild)
            {                
                // Assigned on every build, so a reused ConversationFeedItem loses an old highlight
                // when its ID is not in the list.
                toBuild.Highlighted = (HighlightedIDs != null && HighlightedIDs.Contains(item.ID));
                base.BuildItem(item, toBuild);
            }
        }

        public override Controls.Wall.Tech2.IWallControl Host
        {
            get
            {
                return base.Host;
            }
            set
            {
                base.Host = value;
                // Needs a non-null value. Builder is the same object as _builder, so the manager
                // reaches the builder that actually builds items.
                Builder.HotSpotsManager = value.HotSpotsManager;
            }
        }        

        public override string Title
        {
            get { return "Conversation"; }
        }

        public bool WithRelatedMode
        {
            get
            {
                return _withRelatedMode;
            }
            set
            {
                _withRelatedMode = value;
                ConversationDataSource.WithRelatedMode = value;
            }
        }

        /// <summary>
        /// Decides whether an item's subject shows under the given header. An exception is reported
        /// through Diagnostic.Errors and leads to true.
        /// </summary>
        private bool CanShowSubject(QuariVia.Data.BaseContentClass Header, ConversationItem item)
        {
            
            //If one of them is a thread and the other isn't (to the thread) - display subject
            //If one of them is a thread and the other is (to the thread) - don't display

            try
            {
                if (Header == null) return false;

                if (!General.Instance.IsBaseDocument(Header.ObjectID))
                {
                    // When neither the header nor the item has a thread ID, the subject stays
                    // hidden.
                    if (Header.ThreadID == 0 && item.ThreadID == 0) return false;
                    
                    bool related;

                    if(item.ThreadID == 0)
                    {
                        //If the item isn't a thread, and the item's id is the header's thread id, there's no need to display a subject
                        related = (item.ID == Header.ThreadID);
                    }
                    else
                    {
                        //If the item is a thread and it's ours, there's no need to display a subject
                        related = (item.ThreadID == Header.ID || item.ThreadID == Header.ThreadID);
                    }

                    // Example: header ID 10 with thread 0 and item thread 10 are related, so the
                    // result is false; header thread 10 and item thread 11 are not related, so the
                    // subject shows.
                    return !related;
                }
                //THIS IS A DOCUMENT                
                else if (Header as BaseDocumentClass != null)
                {
                    //DATA ITEM SENT //EMAIL
                    if (item.IsEmail)
                    {                       
                            return true;                        
                    }
                    
                    //IF THE ITEM HAS NO PLAIN TEXT
                    if(string.IsNullOrEmpty(item.BodyPlainText))
                        return true;                   
                    
                    //IN THIS CASE - WE WON'T DISPLAY IT
                    return false;
                }               
            }
            catch (Exception e) { Diagnostic.Errors.OnError(this, e); }
            
            // Reached after an exception, and for document-type headers that are not
            // BaseDocumentClass.
            return true;
        }        

        public override void Dispose()
        {
            //Remove Facade
            UIFacade = null;            

            //Dispose controls            
            if (_conversationDataSource != null) { _conversationDataSource.Dispose(); _conversationDataSource = null; }            
            // Disposes through the Builder property, which returns _builder, before clearing the
            // field.
            if (_builder != null) { Builder.Dispose(); _builder = null; }            
        }
    }
}
