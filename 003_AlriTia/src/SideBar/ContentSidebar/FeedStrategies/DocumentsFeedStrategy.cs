/*
 * Supplies the document feed. Items come from a DocumentFeedDataSources that is created on first
 * use, and a nested builder formats each DocumentFeedItem: it highlights items whose ID is among
 * the current element's same versions and forces the subject visible. The view mode (Shared,
 * Related, or the default titled My Versions) is forwarded to the data source and also drives the
 * title, the version-compare flag on each item and the switch links placed on a LinkLabel.
 * Assigning DataProvider refreshes the same-version ID list, and assigning Host hands the host's
 * HotSpotsManager to the builder.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using QuariVia.Assistants;
using AlriTia.Controls.Complex.ActionsItems;
using static AlriTia.Controls.Complex.NiceTree4;
using AlriTia.Controls.Wall.Tech;
using static AlriTia.Extra.More.Generics;
using AlriTia.Proxies;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
	/// <summary>
	/// Store information to build and feed Feed.
	/// </summary>
	internal class DocumentsFeedStrategy : FeedStrategy<DocumentConversationItem, DocumentFeedItem>
	{
		private const string Title_SharedVersions = "Shared Versions";
		private const string Title_RelatedDocuments = "Related Documents";
		private const string Title_MyVersions = "My Versions";
		private const string DocumentsViewLinksText = "Shared / Related Documents";

		#region Private Fields

		private DocumentFeedDataSources _documentsFeedDataSource;
		private DocumentFeedItemBuilder _builder;
		private DocumentFeedDataSources.DocumentsViewModes _documentsViewMode;

		#endregion


		#region UIFacade

		public UIFacade UIFacade { get; set; }

		#endregion

		#region Constructor - Destructor


		/// <summary>
		/// Constructor.
		/// </summary>
		public DocumentsFeedStrategy(UIFacade uiFacade, HotSpotsManager hotSpotsManager)
		{
			UIFacade = uiFacade;
			// The same-version list starts as null, so nothing is highlighted until DataProvider
			// is set with a current element.
			_builder = new DocumentFeedItemBuilder(new ConversationFeed.DocumentFeedItemJITFormat(), hotSpotsManager, null);
			_builder.AfterBuild += ConversationBuilder_AfterBuild;
		}

		#endregion

		#region FeedStrategy<DocumentConversationItem, DocumentFeedItem> methods
		/// <summary>
		/// We want Subject will be always visible in Document Feed Strategy.
		/// </summary>
		private void ConversationBuilder_AfterBuild(DocumentConversationItem item, DocumentFeedItem toBuild)
		{
			toBuild.SubjectVisible = true;
		}

		private DocumentFeedDataSources DocumentsFeedDataSource
		{
			get
			{
				// Created on first access, and created again if accessed after Dispose has cleared
				// it.
				if (_documentsFeedDataSource == null)
				{
					_documentsFeedDataSource = new DocumentFeedDataSources();
				}
				return _documentsFeedDataSource;
			}
		}

		public override CustomDataSources ListDataSource
		{
			get
			{
				return DocumentsFeedDataSource;
			}
		}

		public override IDataContentItem<DocumentConversationItem> GetItem(int i)
		{
			IDataContentItem<DocumentConversationItem> item = DocumentsFeedDataSource.Items[i];
			// Recomputed on every fetch: comparing versions is offered only outside Related mode
			// and only while the data provider reports a Word document.
			item.DataItem.CanCompareVersions = (_documentsViewMode != DocumentFeedDataSources.DocumentsViewModes.Related &&
												DataProvider.IsInWordDocument);
			return item;    
		}

		public override Controls.Complex.NiceVirtualItem GetVirtualItem(int i)
		{
			// A new wrapper is built on every call, and IsDocument is read at that moment.
			return new ConversationFeed.ConversationItemVirtualItem<DocumentConversationItem, DocumentFeedItem>(DocumentsFeedDataSource.Items[i], this) { IsDocument = IsDocument};
		}

		public override Controls.Wall.Tech2.WallControl2.HotSpotsManagerGroupBuilder<DocumentConversationItem, DocumentFeedItem> Builder
		{
			get { return _builder; }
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
				// Keeps the builder on the same hot spots manager as the host it feeds.
				Builder.HotSpotsManager = value.HotSpotsManager;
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
				// When the new provider or its current element is null, the previous same-version
				// list stays in place.
				if(value != null && value.CurrentElement != null) _builder.SameVersionsIDs = Explore.Instance.GetSameVersions(value.CurrentElement.ID);
			}
		}

		public override string Title
		{
			get
			{
				switch (DocumentsViewMode)
				{
					case DocumentFeedDataSources.DocumentsViewModes.Shared:
						return Title_SharedVersions;
					case DocumentFeedDataSources.DocumentsViewModes.Related:
						return Title_RelatedDocuments;
					default:
						return Title_MyVersions;
				}
			}
		}

		#endregion

		private bool IsDocument
		{
			get
			{
				var data = UIFacade.SideBar.LastElementData;
				// If the sidebar has no last element data, the item counts as not being in a
				// document.
				if (data == null) return false;
				return data.IsInDocument;
			}
		}

		/// <summary>
		/// Indicates, that version tree was merged and feed should display real versions or related documents.
		/// </summary>
		public DocumentFeedDataSources.DocumentsViewModes DocumentsViewMode
		{
			get
			{
				return _documentsViewMode;
			}
			set
			{
				_documentsViewMode = value;
				// The mode is kept here for GetItem, Title and SetDocumentsViewLink, and is also
				// handed to the data source.
				DocumentsFeedDataSource.DocumentsViewMode = value;
			}
		}

		public void SetDocumentsViewLink(LinkLabel linkLabel)
		{
			linkLabel.Links.Clear();
			linkLabel.Text = DocumentsViewLinksText;
			switch(DocumentsViewMode)
			{
				case DocumentFeedDataSources.DocumentsViewModes.Shared:
					// Links are character ranges of DocumentsViewLinksText: (0,6) covers "Shared"
					// and (9,7) covers "Related". Each link carries the mode to switch to. The
					// mode already shown gets no link, and the default mode offers both.
					linkLabel.Links.Add(9, 7, DocumentFeedDataSources.DocumentsViewModes.Related);
					break;

				case DocumentFeedDataSources.DocumentsViewModes.Related:
					linkLabel.Links.Add(0, 6, DocumentFeedDataSources.DocumentsViewModes.Shared);
					break;

				default:
					linkLabel.Links.Add(0,6, DocumentFeedDataSources.DocumentsViewModes.Shared);
					linkLabel.Links.Add(9,7, DocumentFeedDataSources.DocumentsViewModes.Related);
					break;
			}
		}

		private class DocumentFeedItemBuilder : Controls.Wall.Tech2.WallControl2.HotSpotsManagerGroupBuilder<DocumentConversationItem, DocumentFeedItem>
		{
			#region Private fields

			private List<long> _sameVersionsIDs;

			#endregion

			#region Public properties

			public List<long> SameVersionsIDs
			{
				get { return _sameVersionsIDs; }
				set { _sameVersionsIDs = value; }
			}

			#endregion

			#region Constructor(s)

			public DocumentFeedItemBuilder(INiceTreeItemFormat<DocumentConversationItem> format, HotSpotsManager hotSpotsManager, List<long> sameVersionsIDs)
				: base(format, hotSpotsManager)
			{
				_sameVersionsIDs = sameVersionsIDs;
			}

			#endregion

			public override void BuildItem(DocumentConversationItem item, DocumentFeedItem toBuild)
			{
				// Highlighting is set before the base build runs, and a null list highlights
				// nothing.
				toBuild.Highlighted = _sameVersionsIDs != null && _sameVersionsIDs.Contains(item.ID);
				base.BuildItem(item, toBuild);
			}
		}

		#region IDisposable implementation

		public override void Dispose()
		{
			UIFacade = null;
			if (_documentsFeedDataSource != null)
			{
				_documentsFeedDataSource.Dispose();
				_documentsFeedDataSource = null;
			}
			// Builder returns _builder, so a second Dispose finds it null and skips this step.
			if (Builder != null)
			{
				Builder.Dispose();
				_builder = null;
			}
		}
		#endregion
	}
}
