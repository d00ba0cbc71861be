/*
 * Supplies the sidebar notifications feed, taking items from LocalDriversEngine each time
 * GetFeedItems is called. The title link is hidden and its click does nothing. Each item shows the
 * sender's cached picture when one exists. Otherwise it shows a type icon loaded by file name
 * through GetImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NerveCenter = QuariVia.Data.NerveCenter;
using UIInfrastructure.Strategies;
using QuariVia.Data;
using QuariVia.Assistants;
using QuariVia.Drivers;
using AlriTia.Proxies;
using AlriTia.Auxilliary;

namespace AlriTia.SideBar.WorkspacesFeed
{
	public class WorkspacesRecentChangesFeedProvider : IFeedProvider, IFeedDisplayStrategy
	{
		private Image feedTitleImage = AlriTia.Extra.More.GetImage("FeedChanges.gif");

		#region IFeedProvider Members
		public string FeedTitle => "Notifications";
		public Image FeedTitleImage => feedTitleImage;

		public bool TitleLinkVisible => false;

		public string TitleLinkCaption => null;

		/// <summary>
		/// Neither sync method registers anything, so new notifications appear only on a later
		/// GetFeedItems call.
		/// </summary>
		[UsingExternalEvent]
		public void StartSync(NerveCenter.NewWorkspaceFeedAddedDelegate newWorkspaceFeedAdded) {}

		public void StopSync(NerveCenter.NewWorkspaceFeedAddedDelegate newWorkspaceFeedAdded) {
		}

		public List<WorkspaceFeedItemClass> GetFeedItems() =>
			LocalDriversEngine.Instance.GetRecentNotifications();

		public void TitleLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {}
		#endregion

		#region IFeedDisplayStrategy Members
		public Image GetItemImage(WorkspaceFeedItemClass workspaceFeedItem)
		{
			// A cached sender picture wins over every type icon, folders included.
			Image image = PicturesCache.Instance.GetPicture(workspaceFeedItem.SenderID);
			// The fallback uses the same order as the other feed: folder, then ObjectID against
			// Task, Document, Meeting and Email, else Collaborator.
			if (image == null)
				return
					workspaceFeedItem.IsFolder ? AlriTia.Extra.More.GetImage("FolderBig.png") :
						workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Task ? AlriTia.Extra.More.GetImage("FeedIcon_Task.png") :
							workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Document ? AlriTia.Extra.More.GetImage("FeedIcon_Document.png") :
								workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Meeting ? AlriTia.Extra.More.GetImage("FeedIcon_Meeting.png") :
									workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Email ? AlriTia.Extra.More.GetImage("FeedIcon_Email.png") :
										AlriTia.Extra.More.GetImage("Collaborator.png");
			return image;
		}

		public void LoadWorkspaceFeed(WorkspaceFeedItemControl control, WorkspaceFeedItemClass workspaceFeed)
		{
			control.SetWorkspaceID(workspaceFeed.WorkspaceID);
			control.SetPicture(GetItemImage(workspaceFeed));
			control.SetLinkCaption(workspaceFeed.WorkspaceName);
			// The visible date is cleared, and the time goes only into the tooltip.
			control.SetLabelDate(null);
			control.SetToolTipForDate(string.Format("{0} {1}", workspaceFeed.Time.ToShortTimeString(), workspaceFeed.Time.ToShortDateString()));
			control.SetLabelInfo(workspaceFeed.News);
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Releases the title image loaded at construction; item images are not tracked.
		/// </summary>
		public void Dispose()
		{
			if (feedTitleImage != null)
				feedTitleImage.Dispose();
		}
		#endregion
	}
}
