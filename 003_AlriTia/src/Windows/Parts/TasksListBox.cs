using System.ComponentModel;
using QuariVia.Data;
using AlriTia.Controls;
using AlriTia.Controls.Search;
using AlriTia.Extra.MoreQuameLia.Lists;
using AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.Windows.Parts
{
    /// <summary>
    /// This is the task list form of ExListBox, and it stays out of the toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class TasksListBox : ExListBox<TaskClass>
    {
        public TasksListBox() : base ()
        {

        }
    }
}
