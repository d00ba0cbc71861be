/*
 * Hosts a single ActionsStripControl and passes the background, layout, added link controls,
 * invalidation handlers and size changes on to it. The constructor creates the inner control
 * before InitializeComponent, so a size change made there already finds ActionsControl set. The
 * inner control is then added to controlsContainer. From then on, every resize of this control is
 * forwarded through OnSizeChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;
using static UIInfrastructure.Controls.LinksContainer;
using UIInfrastructure.StandAloneControls;

namespace UIInfrastructure.Containers {
	[ToolboxItem(true)]
	public class ActionsStrip : LinkControlsContainerControl {
		public Strategies.Background Background {
			get { return ActionsControl.Background; }
			set { ActionsControl.Background = value; }
		}

		public ActionsStripControl.StripLayout AreaLayout {
			get { return ActionsControl.Layout; }
			set { ActionsControl.Layout = value; }
		}

		public ActionsStripControl ActionsControl { get; private set; }

		public ActionsStrip()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// The 100x100 bounds are only a starting size; the next size change replaces them
			// through SetNewSize.
			ActionsControl = new ActionsStripControl(new Rectangle(0,0, 100,100));

			InitializeComponent();

			controlsContainer.Add(ActionsControl);
		}

		public void RegisterToInvalidate(InvalidateControl handler)
		{
			ActionsControl.RegisterToInvalidate(handler);
		}

		public void Add(LinkControl control)
		{
			ActionsControl.Add(control);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Skips the resize while disposing, before the inner control exists, or when the size
			// is 0x0.
			if (ActionsControl == null || IsDisposed || Disposing || Size.IsEmpty) return;

			ActionsControl.SetNewSize(Width, Height);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BackColor = System.Drawing.Color.Transparent;
			AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			Name = "ActionsStrip";
			Size = new System.Drawing.Size(166, 30);
			ResumeLayout(false);
		}
	}
}
