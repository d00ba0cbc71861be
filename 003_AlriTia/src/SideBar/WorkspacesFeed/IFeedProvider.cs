/*
 * A disposable workspace feed source that extends the display strategy with title text, an image
 * and a link, start and stop of sync through a new-item delegate, a handler for link clicks, and
 * the current feed items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QuariVia.Data;
using System.Windows.Forms;
using AlriTia.Data.Abstracts;
using NerveCenter = QuariVia.Data.NerveCenter;

namespace AlriTia.SideBar.WorkspacesFeed
{
    public interface IFeedProvider : IFeedDisplayStrategy, IDisposable
    {
        string FeedTitle { get; }
        Image FeedTitleImage { get; }
        bool TitleLinkVisible { get; }
        string TitleLinkCaption { get; }
        void StartSync(NerveCenter.NewWorkspaceFeedAddedDelegate newWorkspaceFeedAdded);
        /// <summary>
        /// Takes the same delegate type as StartSync.
        /// </summary>
        void StopSync(NerveCenter.NewWorkspaceFeedAddedDelegate newWorkspaceFeedAdded);
        List<WorkspaceFeedItemClass> GetFeedItems();
        void TitleLinkClicked(object sender, LinkLabelLinkClickedEventArgs e);
    }
}
