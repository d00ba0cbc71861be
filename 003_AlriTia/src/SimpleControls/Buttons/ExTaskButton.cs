/*
 * A preset 32x32 dual-mode button with a transparent background that marks an action item done or
 * not done. The constructor picks task images for each of its two modes, and the tooltip text
 * follows the current IsSet state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(false)]
    public class ExTaskButton : ExDualModeOver, IHaveCustomTooltip
    {
        public ExTaskButton()
        {
            // Mode 1 images use the done picture and mode 2 the not-done one, while both hover
            // names are the same.
            this.BackColor = Color.Transparent;

            ImageDown2ResName = "Task_notDone.png";
            ImageDown1ResName = "Task_Done.png";
            ImageNormal2ResName = "Task_notDone.png";
            ImageNormal1ResName = "Task_Done.png";
            ImageOver2ResName = "Task_hover.png";
            ImageOver1ResName = "Task_hover.png";
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "exTaskButton";
            this.ShowFocus = false;
            this.Size = new System.Drawing.Size(32, 32);
        }

        /// <summary>
        /// Built on every read from IsSet; the setter discards its value, so the text cannot be
        /// overridden.
        /// </summary>
        public string CustomToolTip
        {
            get
            {
                return string.Format("Click here to mark the Action Item as {0}",
                    IsSet ? "completed." : "not completed.");
            }
            set
            {
                
            }
        }
    }
}
