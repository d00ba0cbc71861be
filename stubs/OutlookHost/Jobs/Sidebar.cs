// Stands in for Outlook's active window where Office's task-pane factory makes a pane without a window (the topmost
// explorer, which the add-in activates first); and the job for the explorer's side bar in Outlook 2010/2013, as Outlook
// shows it: the custom task pane on the explorer window (Office.cs: a docked panel) and what the pane holds.
using System;
using System.Linq;
using System.Windows.Forms;

namespace OutlookHost
{
    public sealed partial class CTPFactory
    {
        partial void ActiveWindow(ref Form window) { window = Program.App.ActiveExplorer() as Form; }
    }

    static partial class Program
    {
        /// <summary>One line "sidebar: task pane shown|hidden Dock, width W, holding Control (Dock) with ..." or "sidebar: no task pane".</summary>
        static void Sidebar()
        {
            var pane = Explorer.Controls.OfType<Panel>().FirstOrDefault();
            var held = pane?.Controls.Cast<Control>().FirstOrDefault();
            Console.WriteLine("sidebar: " + (pane == null ? "no task pane" : "task pane " + (pane.Visible ? "shown " : "hidden ") + pane.Dock + ", width " + pane.Width
                + (held == null ? ", empty" : ", holding " + held.GetType().Name + " (" + held.Dock + ") with " + string.Join(",", held.Controls.Cast<Control>().Select(c => c.GetType().Name)))));
        }
    }
}
