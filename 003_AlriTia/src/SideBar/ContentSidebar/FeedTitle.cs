using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.SideBar.ContentSidebar
{
    /// <summary>
    /// The title line of a side-bar feed: an icon, the caption and, at the right, an optional
    /// link (LinkCaption / LinkVisible / LinkClicked).
    /// </summary>
    public class FeedTitle : UserControl
    {
        private readonly PictureBox picture;
        private readonly Label caption;
        private readonly LinkLabel link;

        public FeedTitle()
        {
            picture = new PictureBox { Dock = DockStyle.Left, Width = 20, SizeMode = PictureBoxSizeMode.CenterImage };
            link = new LinkLabel { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Visible = false };
            caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            Controls.Add(caption);
            Controls.Add(link);
            Controls.Add(picture);
            Height = 22;
        }

        public string Caption
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        public Image Image
        {
            get { return picture.Image; }
            set { picture.Image = value; }
        }

        public string LinkCaption
        {
            get { return link.Text; }
            set { link.Text = value; }
        }

        public bool LinkVisible
        {
            get { return link.Visible; }
            set { link.Visible = value; }
        }

        public event LinkLabelLinkClickedEventHandler LinkClicked
        {
            add { link.LinkClicked += value; }
            remove { link.LinkClicked -= value; }
        }

        public LinkLabel GetLinkControl()
        {
            return link;
        }
    }
}
