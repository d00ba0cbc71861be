/*
 * A fixed 16x16 image button with separate images for its normal, hover and pressed states,
 * starting in the normal state. Callers attach click handlers through RegisterToClick.
 */
using System.ComponentModel;
using System.Drawing;
using AlriTia.Extra;
using static AlriTia.Extra.More;
using UIInfrastructure.Strategies;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// Graphical "Stop" (square!) Button (CamStudio theme)
    /// </summary>
    [ToolboxItem(true)]
    public class ExStop : ExBase
    {
		public ExStop()
        {
            // The designer setup pins Size, MinimumSize and MaximumSize to 16x16 before the visual
            // states are assigned.
            InitializeComponent();
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Stop.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Stop_Hover.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("Stop_Down.png")));

            Current = Normal;
        }

        public void RegisterToClick(System.EventHandler handler)
        {
            // Handlers accumulate, so registering the same handler twice makes it run twice per
            // click.
            Click += handler;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // ExStop
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExStop";

			var exStopSize = new Size(16, 16);
			this.Size = exStopSize;
			this.MaximumSize = exStopSize;
			this.MinimumSize = exStopSize;
            this.ResumeLayout(false);
        }

        #endregion
    }

}
