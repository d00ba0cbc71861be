/*
 * A hover picture box for wall items that holds a count of comments and of new comments, and
 * builds its tooltip from the total count through the shared text resources. ResetEvents zeroes
 * both counts, so a reused instance shows no stale numbers.
 */
using QuariVia.Presentations;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.Items
{
    internal class ExCommentsIndicator : PictureBoxOver, IExCommentsIndicator, IHaveCustomTooltip
    {
        private int commentsNumber;
        private int newCommentsNumber;

        #region IExCommentsIndicator Members

        public int CommentsNumber
        {
            get { return commentsNumber; }
            set { commentsNumber = value; }
        }

        public int NewCommentsNumber
        {
            get { return newCommentsNumber; }
            set { newCommentsNumber = value; }
        }

        #endregion

        #region IHaveCustomTooltip Members

        public string CustomToolTip
        {
            get { return Description; }
            // Assignments are discarded; the tooltip is always derived from CommentsNumber.
            set { }
        }

        public string Description
        {
            get { return TextsResources.Instance.GetCommentTooltip(CommentsNumber); }
        }

        #endregion

        public override void ResetEvents()
        {
            CommentsNumber = 0;
            NewCommentsNumber = 0;
        }
    }
}
