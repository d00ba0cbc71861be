/*
 * Draws a title strip with an icon and text, and lets the user drag a window by pressing the left
 * mouse button on the strip. WndProc watches raw mouse messages. A left press inside the strip's
 * inner area captures the mouse and sets Moving, and it also records the press point in client
 * coordinates. Each mouse move while Moving calls UpdatePosition, which moves Who (or Parent when
 * Who is null) so the cursor stays at that press offset. Releasing the button clears Moving and
 * releases capture. The icon and title brush are owned here and disposed when replaced or when the
 * control is disposed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static AlriTia.Extra.More;
using UIInfrastructure.Containers;
using UIInfrastructure.Strategies;
using Message = System.Windows.Forms.Message;

namespace AlriTia.Windows.Abstracts {
	[ToolboxItem(false)]
	public abstract class CustomDialogLineControlBase : UIInfrastructure.Containers.ActionsStrip {
		private const int WM_MOUSEMOVE = 0x200;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_LBUTTONUP = 0x202;
		private Brush titleBrush;
		public Form Who { get; set; }
		public string Title { get; set; }
		public virtual int TitleWidth {
			get {
				return Width;
			}
		}
		
		/// <summary>
		/// Starts as a 1x1 placeholder so the Icon setter always has something to dispose.
		/// </summary>
		private Image icon = new Bitmap(1, 1);
		public Brush TitleBrush {
			get { return titleBrush; }
			set {
				// The previous brush is disposed before it is replaced, so a brush assigned here
				// becomes owned by this control.
				if(titleBrush != null)
					titleBrush.Dispose();
				titleBrush = value;
			}
		}
		public Image Icon {
			get { return icon; }
			set {
				icon.Dispose();
				// A null value is replaced by a 1x1 bitmap, so the getter never returns null after
				// a set.
				icon = value ?? new Bitmap(1, 1);
			}
		}
		public const int WM_SYSCOMMAND = 0x0112;
		//Field/variable to determine whether the app has begun dragging.
		bool Moving;
		Point StartPos = new Point(0, 0);
		StringFormat StringFormat = new StringFormat { Trimming = StringTrimming.EllipsisCharacter };

		protected CustomDialogLineControlBase() {
			// The light blue background, the wrapping right-to-left layout and the black title
			// brush are the defaults that subclasses start from.
			Background = FactoryBackgrounds.SimpleColor(Color.LightBlue);

			var tsLayout = UIInfrastructure.Containers.ActionsStripControl.FactoryStripLayout.WrapRTL;

			AreaLayout = tsLayout;

			titleBrush = new SolidBrush(Color.Black);

			InitializeComponent();


		}



		[System.Diagnostics.DebuggerStepThrough]
		public override void Draw(Graphics graphics) {
			base.Draw(graphics);
			if(Icon == null)
				return;
			graphics.DrawImage(Icon, 6, 2, Icon.Width, Icon.Height);
			// The title starts 10 pixels after the icon's right edge, for example at x 26 for a
			// 16-pixel icon. It is clipped to a box TitleWidth wide and 16 high, and overflow is
			// trimmed with an ellipsis.
			graphics.DrawString(Title, this.Font, TitleBrush, new RectangleF(Icon.Width + 10, 4, TitleWidth, 16), StringFormat);
		}

		protected override void Dispose(bool disposing) {
			if(Icon != null)
				Icon.Dispose();
			if(titleBrush != null)
				titleBrush.Dispose();
			Who = null;
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "CustomDialogLineControlBase";
			this.Size = new System.Drawing.Size(230, 27);
			this.ResumeLayout(false);
		}
		[System.Diagnostics.DebuggerStepThrough]
		protected override void WndProc(ref Message m) {
			switch(m.Msg) {
				case WM_LBUTTONDOWN:
					Win32API.POINTAPI cursorPoint = new Win32API.POINTAPI();
					Win32API.GetCursorPos(ref cursorPoint);
					Win32API.ScreenToClient(Handle.ToInt32(), ref cursorPoint);

                    // The drag only starts inside the border: more than 2 pixels in from the left,
                    // right and top edges. StartPos is still updated for a press outside that
                    // area.
                    if (cursorPoint.y > 2 && cursorPoint.y < Height && cursorPoint.x > 2 && cursorPoint.x < Width - 2) {
						Win32API.SetCapture(Handle.ToInt32());
						Moving = true;
					}
					StartPos = PointToClient(MousePosition);
					break;

				case WM_LBUTTONUP:
					Moving = false;
					Win32API.ReleaseCapture(Handle.ToInt32());
					break;

				case WM_MOUSEMOVE:
					if(!Moving)
						break;
					//Gets cursor position relative to the entire screen.
					UpdatePosition();
					break;
			}
			// Every message, handled or not, still goes to the base handler.
			base.WndProc(ref m);
		}
		private void UpdatePosition() {
			var cur = new Win32API.POINTAPI();
			Win32API.GetCursorPos(ref cur);

			Control window = Who ?? Parent;
			
			int width = window.Width;
			// The window's top-left is placed at the cursor minus the press offset. For example, a
			// press at client (50,10) and the cursor at screen (400,300) put the window at
			// (350,290). Width and height are unchanged.
			Win32API.MoveWindow(window.Handle.ToInt32(), cur.x - StartPos.X, cur.y - StartPos.Y,
									width, window.Height);
		}
	}
}
