using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SideBar
{
    /// <summary>
    /// The side-bar footer: links that open or close the notifications feed and the recent
    /// workspaces feed.
    /// </summary>
    public class FooterSyncControl : UserControl, IUseUIFacade
    {
        private readonly LinkLabel notificationsLink;
        private readonly LinkLabel workspacesLink;

        public FooterSyncControl()
        {
            notificationsLink = new LinkLabel { Text = "Notifications", AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
            workspacesLink = new LinkLabel { Text = "Recent Workspaces", AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleRight };
            notificationsLink.LinkClicked += (sender, e) => Raise(OpenCloseNotificationsFeedClick, e);
            workspacesLink.LinkClicked += (sender, e) => Raise(OpenCloseMostUsedWorkspacesFeedClick, e);
            Controls.Add(notificationsLink);
            Controls.Add(workspacesLink);
        }

        public event EventHandler OpenCloseNotificationsFeedClick;

        public event EventHandler OpenCloseMostUsedWorkspacesFeedClick;

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        private void Raise(EventHandler handler, EventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }
    }

    /// <summary>
    /// The "Getting Started" box at the top of the side bar: a close button and a link to the
    /// help panel.
    /// </summary>
    public class GettingStartedActionsPanel : UserControl
    {
        public GettingStartedActionsPanel()
        {
            var title = new Label { Text = "Getting Started", Dock = DockStyle.Top, Font = new Font(Font, FontStyle.Bold), Height = 20 };
            var close = new LinkLabel { Text = "Close", AutoSize = true, Dock = DockStyle.Right };
            var more = new LinkLabel { Text = "Show more", AutoSize = true, Dock = DockStyle.Bottom };
            close.LinkClicked += (sender, e) =>
            {
                if (Close != null)
                    Close(this, EventArgs.Empty);
            };
            more.LinkClicked += (sender, e) =>
            {
                if (ShowMoreLinkClicked != null)
                    ShowMoreLinkClicked(this, e);
            };
            Controls.Add(more);
            Controls.Add(close);
            Controls.Add(title);
        }

        public event EventHandler Close;

        public event LinkLabelLinkClickedEventHandler ShowMoreLinkClicked;
    }
}
