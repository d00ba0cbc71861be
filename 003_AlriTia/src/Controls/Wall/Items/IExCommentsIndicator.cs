/*
 * Internal picture box contract carrying settable totals for all comments and for new comments.
 */
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Wall.Items
{
    interface IExCommentsIndicator : IPictureBox
    {
        int CommentsNumber { get; set; }
        int NewCommentsNumber { get; set; }
    }
}
