/*
 * Wraps one control in a slot of a vertical stack whose top edge is a 3-pixel splitter for
 * dragging the boundary with the control above. A container with no control above is the top one:
 * it fills its parent, hides and disables the splitter, and snaps back to y=0 when resized. Lower
 * containers dock to the bottom. When the splitter reports a drag delta, AfterResize applies it to
 * the control above unless that control would end at or below its minimum height. Expand,
 * ChangeHeight and Collapse derive offsets from these limits and hand them to the splitter.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Indi.SizingContainer
{
    public partial class BoardItemContainer : UserControl
    {

        public BoardItemContainer()
        {
            InitializeComponent();
            splitter.SlaveControl = this;
            splitter.AfterResize += AfterResize;
            SizeChanged += UserControl1_SizeChanged;
        }
        public static BoardItemContainer CreateBoardItem(Control control, Control controlAbove)
        {
            BoardItemContainer container = new BoardItemContainer
            {
                ControlAbove = controlAbove,
                BorderStyle = BorderStyle.None,
                Location = new Point(0, 3),
                MinimumSize = control.MinimumSize,
                Name = control.Name,
                Size = control.MinimumSize
            };

            container.Controls.Add(control);
            // Moving the control to the front of the z-order makes WinForms dock it after the
            // top-docked splitter, so Fill takes only the space below the splitter.
            control.BringToFront();
            control.Dock = DockStyle.Fill;
            return container;
        }
        public static BoardItemContainer CreateBoardItem(Control control)
        {
            return CreateBoardItem(control, null);
        }

        public bool IsTop
        {
            get { return _isTop; }
            set
            {
                _isTop = value;
                splitter.IsMoveEnabled = !value;
                Dock = value ? DockStyle.Fill : DockStyle.Bottom;
            }
        }

        /// <summary>
        /// _isTop is cleared while Height and Location change, because those changes can raise
        /// SizeChanged again and re-enter this handler. Height grows by the absolute value of Top:
        /// with Top -5 and Height 100 the result is 105, and y is reset to 0.
        /// </summary>
        private void UserControl1_SizeChanged(object sender, System.EventArgs e)
        {
            if (_isTop)
            {
                _isTop = false;
                if (Top < 0) Height -= Top;
                else Height += Top;
                Location = new Point(Left, 0);
                _isTop = true;
            }
        }
        /// <summary>
        /// e.Item is the drag delta for the control above. With height 50 and minimum 40, a delta
        /// of -9 gives 41 and is applied, while -10 gives 40 and is cancelled.
        /// </summary>
        public void AfterResize(object sender, AlriTia.Extra.More.Generics.CancelEventArgs<int> e)
        {
            if (ControlAbove.Height + e.Item > ControlAbove.MinimumSize.Height)
                ControlAbove.Height += e.Item;
            else e.Cancel = true;
        }
        public void MoveControlY(int i)
        {
            splitter.MoveControlY(i);
        }
        public void Expand()
        {
            MoveControlY(-1 * GetMaximumExpansionHeight());
        }
        /// <summary>
        /// This is one less than the room above the minimum, which matches the strict comparison in
        /// AfterResize: 50 - 40 - 1 = 9.
        /// </summary>
        public int GetMaximumExpansionHeight()
        {
            return ControlAbove.Height - ControlAbove.MinimumSize.Height - 1;
        }
        public void ChangeHeight(int height)
        {
            MoveControlY(-1 * System.Math.Min(height - 1, GetMaximumExpansionHeight()));
        }
        public void Collapse()
        {
            MoveControlY(Height - MinimumSize.Height - 1);
        }
    }
}
