/*
 * Inherits all behaviour from PictureBoxOver, adding nothing; its constructor is empty.
 */
using AlriTia.Controls.Wall.Tech;


namespace AlriTia.Controls.Complex.ActionsItems
{
    public class ExtandCollapseButton : PictureBoxOver
    {
        public ExtandCollapseButton()
        {
        }
    }
}
