/*
 * Supplies the sidebar feed of recent and followed workspaces and tells the feed control how to
 * draw each item. Items are pulled from Explore whenever GetFeedItems is called. The title link
 * opens the portal URL through ProcessAssistant. Item icons are embedded resources, chosen by the
 * folder flag first and then by ObjectID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NerveCenter = QuariVia.Data.NerveCenter;
using UIInfrastructure.Strategies;
using QuariVia.Data;
using QuariVia.Assistants;
using QuariVia.Drivers;
using Proxies = AlriTia.Proxies;

namespace AlriTia.SideBar.WorkspacesFeed
{
	public class MostUsedWorkspacesFeedProvider : IFeedProvider, IFeedDisplayStrategy
	{
		/// <summary>
		/// Loaded once per instance and released in Dispose.
		/// </summary>
		private Image feedTitleImage = AlriTia.Extra.More.GetImage("People.png");

		#region IFeedProvider Members
		public string FeedTitle => "Recent Workspaces";
		public Image FeedTitleImage => feedTitleImage;

		public bool TitleLinkVisible => true;

		public string TitleLinkCaption => "Online workspaces     .";

		/// <summary>
		/// Nothing is subscribed, so the list changes only when GetFeedItems is called again.
		/// </summary>
		public void StartSync(NerveCenter.NewWorkspaceFeedAddedDelegate newWorkspaceFeedAdded) {}

		public void StopSync(NerveCenter.NewWorkspaceFeedAddedDelegate newWorkspaceFeedAdded) {}

		public List<WorkspaceFeedItemClass> GetFeedItems() => Explore.Instance.GetRecentAndFollowedWorkspaces();

		public void TitleLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) => ProcessAssistant.Instance.Start(Configuration.Instance.PortalURL());
		#endregion

		#region IFeedDisplayStrategy Members
		/// <summary>
		/// The folder check comes first, so a folder whose ObjectID matches a content type still
		/// gets the folder icon. Any other ObjectID falls back to Collaborator.
		/// </summary>
		public Image GetItemImage(WorkspaceFeedItemClass workspaceFeedItem)
		{
			return
			workspaceFeedItem.IsFolder ? AlriTia.Properties.Resources.FolderBig :
				workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Task ? AlriTia.Properties.Resources.FeedIcon_Task :
					workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Document ? AlriTia.Properties.Resources.FeedIcon_Document :
						workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Meeting ? AlriTia.Properties.Resources.FeedIcon_Meeting :
							workspaceFeedItem.ObjectID == (long)BaseContentClass.BaseContentClassType.Email ? AlriTia.Properties.Resources.FeedIcon_Email :
								AlriTia.Properties.Resources.Collaborator;
		}

		public void LoadWorkspaceFeed(WorkspaceFeedItemControl control, WorkspaceFeedItemClass workspaceFeedItem)
		{
			control.SetWorkspaceID(workspaceFeedItem.WorkspaceID);
			control.SetPicture(GetItemImage(workspaceFeedItem));
			control.SetLinkCaption(workspaceFeedItem.WorkspaceName);
			// The date label is cleared, and the time appears only in the tooltip as "short time
			// short date" in the current culture.
			control.SetLabelDate(null);
			control.SetToolTipForDate(string.Format("{0} {1}", workspaceFeedItem.Time.ToShortTimeString(), workspaceFeedItem.Time.ToShortDateString()));
			control.SetLabelInfo(workspaceFeedItem.News);
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Only the title image is disposed here, not the resource images returned by GetItemImage.
		/// </summary>
		public void Dispose()
		{
			if (feedTitleImage != null)
				feedTitleImage.Dispose();
		}
		#endregion
	}
}
