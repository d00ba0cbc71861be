/*
 * A thin horizontal bar that resizes the control in SlaveControl when dragged vertically. A press
 * captures the mouse and records the grab point, and each move while captured passes the pointer's
 * Y to MoveControlY. MoveControlY shrinks the slave by the offset unless that reaches its minimum
 * height or an AfterResize handler cancels. The bar's look is drawn into a bitmap on each size
 * change and only copied in OnPaint.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using static AlriTia.Extra.More.Generics;
using AlriTia.Properties;
using Diagnostic;

namespace AlriTia.Controls.Indi.SizingContainer {
    [ToolboxItem(false)]
    public sealed class BoardItemSplitter : UserControl {
        public const int HEIGHT = 3;
        /// <summary>
        /// A 1x1 starting image gives CreateBackground something to dispose and OnPaint something
        /// to draw before the first real size.
        /// </summary>
        private Image background = new Bitmap(1, 1);
        private bool isMoveEnabled;
        int y0;
        private int delta;
        public BoardItemContainer SlaveControl;
        private IContainer components = null;
        public BoardItemSplitter() {
            InitializeComponent();
            Cursor = Cursors.HSplit;
            MouseDown += Splitter_MouseDown;
            MouseUp += Splitter_MouseUp;
            MouseMove += Splitter_MouseMove;
        }
        [DefaultValue(true)]
        public bool IsMoveEnabled {
            get { return isMoveEnabled; }
            set { isMoveEnabled = value; }
        }
        private void Splitter_MouseMove(object sender, MouseEventArgs e) {
            if (!IsMoveEnabled) return;
            if (Capture) {
                MoveControlY(e.Y);
            }
        }
        public void MoveControlY(int y1) {
            delta = y1 - y0;
            if (delta == 0) return;
            // Dragging down gives a positive delta and shrinks the slave. With height 100, minimum
            // 40 and delta 60, 100 - 60 = 40 <= 40, so the move is rejected. SlaveControl must be
            // set before any move.
            if (SlaveControl.Height - delta <= SlaveControl.MinimumSize.Height) return;
            CancelEventArgs<int> resizeArgs;
            if (AfterResize != null) {
                // Handlers see the delta before the height changes and can veto it.
                AfterResize(this, resizeArgs = new CancelEventArgs<int>(delta));
                if (resizeArgs.Cancel) return;
            }
            SlaveControl.Height -= delta;
        }
        private void Splitter_MouseUp(object sender, MouseEventArgs e) {
            Capture = false;
            // The splitter moves with the pointer, so during a drag moves are measured from the
            // press point; after it, MoveControlY's callers pass steps measured from the top edge.
            y0 = 0;
        }
        private void Splitter_MouseDown(object sender, MouseEventArgs e) {
            if (!IsMoveEnabled) return;
            Capture = true;
            y0 = e.Y;
            delta = 0;
        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Skips sizes with zero area, since a Bitmap cannot have a zero width or height.
            if (this.Width * this.Height > 0) CreateBackground();
        }
        private void CreateBackground() {
            background.Dispose();
            background = new Bitmap(this.Width, this.Height);
            var g = Graphics.FromImage(background);
            Bitmap tile = Resources.splitter_bkg;
            int columns = this.Width;
            // The tile is drawn once per pixel column, each copy one pixel further right.
            for (var x = 0; x < columns; x++) {
                g.DrawImage(tile, x, 0, tile.Width, tile.Height);
            }
            // Centers the dots: with width 200 and dots 20 wide, x = 100 - 10 = 90.
            g.DrawImage(Resources.splitter_dots, this.Width / 2 - Resources.splitter_dots.Width / 2, 0);
            g.Dispose();
        }
        [DebuggerStepThrough]
        protected override void OnPaint(PaintEventArgs e) {
            try {
                Graphics g = e.Graphics;
                g.DrawImage(background, 0, 0, background.Width, background.Height);
            } catch (Exception ex) {
                Errors.OnError(this, ex);
            }
        }
        public event EventHandler<CancelEventArgs<int>> AfterResize;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            if (disposing) background.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
