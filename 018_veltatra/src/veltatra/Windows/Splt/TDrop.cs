/*
 * Shows a borderless drop-down below a `TPaneCtrl` that hosts one control above a 17-pixel footer
 * strip. The footer holds a 16×16 close button at the bottom left and a grip image at the bottom
 * right. `Show` wraps the control in a `ToolStripControlHost` and sizes the drop-down from the
 * pane. Opening the drop-down turns the pane's feed on; closing it turns the feed off and removes
 * the hosted item, so each `Show` starts empty. A single static `DropRenderer` and four
 * manifest-resource images are shared by all instances and loaded when the type is first used.
 */
using veltatra.Windows.Panes;
using veltatra.Windows.Remote;

namespace veltatra.Windows.Splt {
	[global::System.ComponentModel.ToolboxItem(false)][global::System.Runtime.InteropServices.ComVisible(false)]
	public class TDrop : global::System.Windows.Forms.ToolStripDropDown, IUIFrameHandle {
		private global::System.ComponentModel.IContainer components;
		private bool _buttonActive;
		private TPaneCtrl _pane;
		private static readonly DropRenderer _renderer;
		private static readonly global::System.Drawing.Image _gripImage = global::System.Drawing.Image.FromStream(global::System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(br.vn(-894319203)));
		private static readonly global::System.Drawing.Image _buttonImage = global::System.Drawing.Image.FromStream(global::System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(br.vn(-894319183)));
		private static readonly global::System.Drawing.Image _buttonHotImage = global::System.Drawing.Image.FromStream(global::System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(br.vn(-894319128)));
		private static readonly global::System.Drawing.Image _buttonPressedImage = global::System.Drawing.Image.FromStream(global::System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(br.vn(-894319585)));
		private int GetClientWidth() {
			return Width -
					Padding.Left -
					Padding.Right;
		}

		private int GetClientHeight() {
			return Height -
					Padding.Top -
					Padding.Bottom;
		}

		/// <summary>
		/// Assumes the first item is a `ToolStripControlHost`, which is what `Show` adds.
		/// </summary>
		public global::System.Windows.Forms.Control _Control {
			get {
				return Items.Count > 0 ? ((global::System.Windows.Forms.ToolStripControlHost)Items[0]).Control : null;
			}
		}
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			SuspendLayout();
			AutoSize = false;
			Padding = new global::System.Windows.Forms.Padding(1, 1, 1, 17);
			Closed += new global::System.Windows.Forms.ToolStripDropDownClosedEventHandler((sender, e) => {
				Pane.SetFeed(false);
				Items.Clear();
			});
			Opening += OnDropDownOpening;
			SizeChanged += new global::System.EventHandler((sender, e) => {
				if (_Control != null) {
					_Control.Size = new global::System.Drawing.Size(GetClientWidth(), GetClientHeight());
				}
			});
			MouseDown += new global::System.Windows.Forms.MouseEventHandler((sender, e) => {
				global::System.Drawing.Rectangle bounds = GetButtonBounds();
				SetButtonActive(bounds.Contains(e.X, e.Y));
				UpdateBounds();
			});
			MouseUp += new global::System.Windows.Forms.MouseEventHandler((sender, e) => {
				if (!GetButtonBounds().Contains(e.X, e.Y)) {
					return;
				}
				SetButtonActive(false);
				UpdateBounds();
				Close(global::System.Windows.Forms.ToolStripDropDownCloseReason.CloseCalled);
			});
			ResumeLayout(false);
		}

		public TDrop(TPaneCtrl pane) {
			InitializeComponent();
			SetPane(pane);
			Renderer = _renderer;
		}

		public TPaneCtrl Pane {
			get {
				return _pane;
			}
		}

		private void SetPane(TPaneCtrl pane) {
			_pane = pane;
		}

		private global::System.Drawing.Size GetContentSize() {
			global::System.Drawing.Size size = Size;
			global::System.Windows.Forms.Padding padding = Padding;
			return new global::System.Drawing.Size(size.Width - padding.Left - padding.Right, Size.Height - Padding.Top - Padding.Bottom);
		}

		/// <summary>
		/// The bounds sit 2 pixels from the left edge and occupy the bottom 16 pixels, matching
		/// where `OnPaint` draws the button.
		/// </summary>
		private global::System.Drawing.Rectangle GetButtonBounds() {
			return new global::System.Drawing.Rectangle(2, Height - 16, 16, 16);
		}

		private bool IsButtonActive() {
			return _buttonActive;
		}

		private void SetButtonActive(bool active) {
			if (active != _buttonActive) {
				_buttonActive = active;
			}
		}

		private void OnDropDownOpening(object sender, global::System.ComponentModel.CancelEventArgs e) {
			Pane.SetFeed(true);
		}

		/// <summary>
		/// Width is the pane width plus 16, and height is the control's height but at least 256.
		/// For example, a pane 200 wide and a control 100 high give 216×256, so the control ends up
		/// 214×238 after padding is subtracted.
		/// </summary>
		public void Show(global::System.Windows.Forms.Control control) {
			if (control == null) {
				return;
			}
			var host = new global::System.Windows.Forms.ToolStripControlHost(control) {
				AutoSize = false
			};
			control.Dock = global::System.Windows.Forms.DockStyle.None;
			Size = new global::System.Drawing.Size(Pane.Width + 16, control.Height > 256 ? control.Height : 256);
			Items.Add(host);
			// The drop-down opens directly under the pane, at its bottom-left corner.
			base.Show(Pane, new global::System.Drawing.Point(0, Pane.Height));
			control.Size = GetContentSize();
			control.Visible = true;
		}

		protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e) {
			base.OnPaint(e);
			var location = new global::System.Drawing.Point(2, Height - 16);
			// The button shows the pressed image only while it is active and the left mouse button
			// is down, the hot image while it is merely active, and the normal image otherwise.
			bool pressed = (global::System.Windows.Forms.Control.MouseButtons & global::System.Windows.Forms.MouseButtons.Left) != global::System.Windows.Forms.MouseButtons.None;
			if (IsButtonActive()) {
				e.Graphics.DrawImage(pressed ? _buttonPressedImage : _buttonHotImage, location);
			}
			else {
				e.Graphics.DrawImage(_buttonImage, location);
			}
		}

		private void InvalidateButton() {
			Invalidate(GetButtonBounds());
			Update();
		}

		public global::System.IntPtr FrameId {
			get {
				return Pane.Pane.FrameId;
			}
		}

		private sealed class DropRenderer : global::System.Windows.Forms.ToolStripRenderer {
			/// <summary>
			/// Insets the dashed separator 3 pixels from each side, 16 pixels above the bottom
			/// edge. The border rectangle is shrunk by 1 pixel so its right and bottom edges stay
			/// inside the drawn area.
			/// </summary>
			protected override void OnRenderToolStripBorder(global::System.Windows.Forms.ToolStripRenderEventArgs e) {
				global::System.Drawing.Rectangle bounds = e.AffectedBounds;
				var lineStart = new global::System.Drawing.Point(bounds.Left + 3, bounds.Bottom - 16);
				var lineEnd = new global::System.Drawing.Point(bounds.Right - 3, bounds.Bottom - 16);
				var border = new global::System.Drawing.Rectangle(bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
				e.Graphics.DrawImage(_gripImage, new global::System.Drawing.Point(bounds.Right - 17, bounds.Bottom - 17));
				base.OnRenderToolStripBorder(e);
				using (var pen = new global::System.Drawing.Pen(global::System.Drawing.Color.Black)) {
					e.Graphics.DrawRectangle(pen, border);
					pen.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dash;
					e.Graphics.DrawLine(pen, lineStart, lineEnd);
				}
			}
		}
		/// <summary>
		/// Static field initializers, including the image loads, run before this body assigns the
		/// shared renderer.
		/// </summary>
		static TDrop() {
			_renderer = new DropRenderer();
		}
	}
}
