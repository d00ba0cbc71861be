/*
 * Raises start, reset, step and finish events for a progress bar, and exposes a step count and a
 * handler-shaped start method.
 */
using AlriTia.Controls.Indi;
using System;
using System.Windows.Forms;

namespace AlriTia.SideBar.ContentSidebar
{
    public interface IConnectToProgressBar
    {
        event EventHandler Start;
        event EventHandler Reset;
        event EventHandler Step;
        event EventHandler Finish;

        /// <summary>
        /// Has the EventHandler signature, so it can be attached directly to another object's
        /// event.
        /// </summary>
        void StartService(object sender, EventArgs e);

        int NumberOfSteps { get; }
    }
}
