/*
 * Adapts a WallLinksStrip to IComeToLife: the explicit interface members forward to the control's
 * own Location, Bounds, Size, Visible and focus and mouse events, and ResetEvents raises
 * OnResetEvent for its subscribers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Wall.Tech;


namespace AlriTia.Controls.Wall.Controls
{
	[ToolboxItem(false)]
	public class WallLinksStripOver : WallLinksStrip, IWallLinksStripOver, IComeToLife
	{
		#region Члены IComeToLife

		public bool IsTemp { get; set; }

		public HotSpot2 CurrentOwner { get; set; }

		public event EventHandler OnResetEvent;

		/// <summary>
		/// Detaches no handler itself; it only notifies OnResetEvent subscribers.
		/// </summary>
		public void ResetEvents()
		{
			InvokeOnResetEvent();
		}

		public Control control { get { return this; } }

		private void InvokeOnResetEvent()
		{
			// With no subscribers the event is null, so nothing is raised.
			if (OnResetEvent != null)
			{
				OnResetEvent(this, EventArgs.Empty);
			}
		}

		Point IComeToLife.Location { get { return this.Location; } set { this.Location = value; } }

		Rectangle IComeToLife.Bounds { get { return Bounds; } set { this.Bounds = value; } }

		Size IComeToLife.Size { get { return this.Size; } set { this.Size = value; } }

		bool IComeToLife.Visible { get { return this.Visible; } set { this.Visible = value; } }

		/// <summary>
		/// Handlers added through the interface are attached to the inherited Control event, so
		/// they fire on the strip's own LostFocus.
		/// </summary>
		event EventHandler IComeToLife.LostFocus { add { LostFocus += value; } remove { LostFocus -= value; } }

		event EventHandler IComeToLife.MouseLeave { add { MouseLeave += value; } remove { MouseLeave -= value; } }

		event MouseEventHandler IComeToLife.MouseWheel { add { MouseWheel += value; } remove { MouseWheel -= value; } }

		#endregion
	}
}
