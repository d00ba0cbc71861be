/*
 * Fixes ExListBox to TaskClass elements, adds no members of its own, and is kept out of the
 * designer toolbox.
 */
using System.ComponentModel;
using QuariVia.Data;
using AlriTia.Controls;
using AlriTia.Controls.Search;
using static AlriTia.Extra.MoreQuameLia.Lists;
using static AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.Windows.Parts
{
    [ToolboxItem(false)]
    public class TasksListBox : ExListBox<TaskClass>
    {
        public TasksListBox() : base ()
        {

        }
    }
}
