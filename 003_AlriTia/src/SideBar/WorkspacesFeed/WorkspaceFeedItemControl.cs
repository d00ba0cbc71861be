/*
 * A WinForms row that shows one workspace feed entry: an icon, a workspace name link, a friendly
 * date with an exact-time tooltip, and news text. LoadWorkspaceFeed fills every part from a feed
 * item, while the Set methods let callers fill or override single parts. The stored workspace ID
 * is shared by the link-click and double-click handlers. Each handler asks the local drivers
 * engine to open that workspace's page, so the ID should be set before the row is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Proxies;
using AlriTia.Auxilliary;
using AlriTia.Extra;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Drivers;


namespace AlriTia.SideBar.WorkspacesFeed
{
    [NoNeedForUIFacade]
    [ToolboxItem(false)]
    public partial class WorkspaceFeedItemControl : UserControl
    {
        /// <summary>
        /// Set by LoadWorkspaceFeed or SetWorkspaceID and is 0 until then; the handlers open the
        /// page for whatever value it holds.
        /// </summary>
        private long WorkspaceID;
        public WorkspaceFeedItemControl()
        {
            InitializeComponent();
        }

        public void LoadWorkspaceFeed(WorkspaceFeedItemClass workspaceFeed)
        {
            WorkspaceID = workspaceFeed.WorkspaceID;

            // A cached picture for the sender takes priority; otherwise folders get the folder
            // icon.
            Image _image = PicturesCache.Instance.GetPicture(workspaceFeed.SenderID);
            
            if (_image != null)
                pictureBox.Image = _image;
            else if (workspaceFeed.IsFolder)
                pictureBox.Image = More.GetImage("FeedIcon_FolderWorkspace.png");
            else switch (workspaceFeed.ObjectID)
                {
                    case (long)SystemObjects.TasksWorkspaces:
                        pictureBox.Image = More.GetImage("FeedIcon_Task.png");
                        break;
                    case (long)SystemObjects.DocumentsWorkspaces:
                        pictureBox.Image = More.GetImage("FeedIcon_Document.png");
                        break;
                    case (long)SystemObjects.MeetingsWorkspaces:
                        pictureBox.Image = More.GetImage("FeedIcon_Meeting.png");
                        break;
                    case (long)SystemObjects.Topics:
                        pictureBox.Image = More.GetImage("FeedIcon_Email.png");
                        break;
                    default:
                        pictureBox.Image = More.GetImage("FeedIcon_SharedWorkspace.png");
                        break;
                }

            linkCaption.Text = workspaceFeed.WorkspaceName;
            labelDate.Text = TextTransformer.DateToFriendlyDateStringDays(workspaceFeed.Time, false);
            // The label shows a friendly form of the date, so the tooltip carries the short time
            // followed by the short date.
            toolTip1.SetToolTip(labelDate, String.Format("{0} {1}", workspaceFeed.Time.ToShortTimeString(), workspaceFeed.Time.ToShortDateString()));
            labelInfo.Text = workspaceFeed.News;
        }

        private void linkCaption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(WorkspaceID);
        }

        public void SetLabelInfo(string text)
        {
            labelInfo.Text = text;
        }

        public void SetToolTipForDate(String text)
        {
            toolTip1.SetToolTip (labelDate, text);

        }

        public void SetLabelDate(String text)
        {
            // A null text hides the label instead of showing it blank; an empty string keeps it
            // visible.
            labelDate.Visible = (text != null);
            labelDate.Text = text;
        }

        public void SetLinkCaption(string text)
        {
            linkCaption.Text = text;
        }

        public void SetPicture (Image pic)
        {
            pictureBox.Image = pic;
        }

        public void SetWorkspaceID(long workspaceID)
        {
            WorkspaceID = workspaceID;
        }

        private void WorkspaceFeedItemControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(WorkspaceID);
        }

        /// <summary>
        /// Wired to both the info label and the picture box, so double-clicking them opens the
        /// workspace just as the row background does.
        /// </summary>
        private void control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(WorkspaceID);        
        }

    }
}
