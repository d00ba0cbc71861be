/*
 * Shows a row of themed link labels and runs each item's own handlers when a label is left- or
 * right-clicked. LoadItems reuses the labels already in the panel, overwrites their text and
 * handlers, then drops surplus labels or appends new ones, and finally sums label widths into
 * LineWidth. Click handlers are looked up per label in two dictionaries. A right click runs the
 * right-click handler and sets a flag, so the next LinkClicked on any label returns without
 * running its action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.Controls.Wall.Controls {
    [ToolboxItem(false)]
    public class WallLinksStrip : UserControl {
        /// <summary>
        /// Keyed by label; reusing a label replaces its entry instead of adding one.
        /// </summary>
        private readonly Dictionary<Control, EventHandler> actions;
        private readonly Dictionary<Control, MouseEventHandler> rightClickActions;
        /// <summary>
        /// Set by a right click and cleared by the next LinkClicked, which then skips the action.
        /// </summary>
        private bool canceled;
        private FlowLayoutPanel flowLayoutPanel1;
        private int lineWidth;
        private bool separateItem;
        public WallLinksStrip() {
            this.InitializeComponent();
            this.actions = new Dictionary<Control, EventHandler>();
            this.rightClickActions = new Dictionary<Control, MouseEventHandler>();
        }
        public int LineWidth { get { return this.lineWidth; } set { this.lineWidth = value; } }

        /// <summary>
        /// Read only when a label is created or overwritten, so changing it affects the next
        /// LoadItems call only.
        /// </summary>
        public bool SeperateItems { get { return this.separateItem; } set { this.separateItem = value; } }

        /// <summary>
        /// A null array returns at once and leaves LineWidth as it was. The reuse loop pairs items
        /// with panel controls by position and skips any control that is not a LinkLabel.
        /// </summary>
        public void LoadItems(params IWallLinkItem[] items) {
            int lineWidth = 0;
            lineWidth += this.flowLayoutPanel1.Padding.Horizontal;
            if (items == null) return;
            this.flowLayoutPanel1.SuspendLayout();
            int existingCount = this.flowLayoutPanel1.Controls.Count;
            int newCount = items.Length;
            int i = 0;
            while (i < existingCount && i < newCount) {
                var link = this.flowLayoutPanel1.Controls[i] as LinkLabel;
                if (link != null) {
                    this.OverrideLink(link, items[i]);
                }

                i++;
            }

            // RemoveAt(i) shifts the next control down into slot i, so the loop clears everything
            // from i on; with 5 controls and 3 items, the controls at 3 and 4 go.
            if (newCount < existingCount) {
                while (i < this.flowLayoutPanel1.Controls.Count) {
                    this.actions.Remove(this.flowLayoutPanel1.Controls[i]);
                    this.flowLayoutPanel1.Controls.RemoveAt(i);
                }
            }
            else {
                // AddLink skips null or empty captions, so the panel can hold fewer labels than
                // items, and later loads pair positions against that shorter list.
                for (; i < newCount; i++) {
                    this.AddLink(items[i]);
                }
            }
            // Layout resumes before measuring so the auto-sized label widths are current.
            this.flowLayoutPanel1.ResumeLayout(true);
            foreach (Control link in this.flowLayoutPanel1.Controls) {
                lineWidth += link.Width + link.Margin.Horizontal;
            }
            // With zero panel padding and two labels 40 and 50 wide with 6-pixel margins: 46 + 56
            // + 5 = 107.
            this.LineWidth = lineWidth + 5;
        }

        private void OverrideLink(LinkLabel link, IWallLinkItem item) {
            if (link == null || item == null) return;
            // Unsubscribing first keeps a reused label from getting the painter twice.
            link.Paint -= link_Paint;
            if (this.SeperateItems) link.Paint += link_Paint;
            link.Text = item.Caption + "  ";
            this.actions[link] = item.Action;
            this.rightClickActions[link] = item.RightClickAction;
        }

        private void AddLink(IWallLinkItem item) {
            if (item == null || String.IsNullOrEmpty(item.Caption)) return;
            var link = new LinkLabel {
                AutoSize = true,
                Text = item.Caption + "  ",
                LinkBehavior = LinkBehavior.HoverUnderline,
                TextAlign = ContentAlignment.TopLeft,
                LinkColor = Colors.LinkFontColor,
                Font = new Font("Tahoma", 7)
            };

            if (this.SeperateItems) link.Paint += link_Paint;
            this.actions[link] = item.Action;
            link.LinkClicked += this.link_LinkClicked;
            this.rightClickActions[link] = item.RightClickAction;
            link.MouseClick += this.link_MouseClick;
            this.flowLayoutPanel1.Controls.Add(link);
        }

        /// <summary>
        /// Draws a one-pixel line at the right edge of the repainted region, which is the label's
        /// right edge on a full repaint.
        /// </summary>
        private static void link_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawLine(AlriTia.Extra.MoreQuameLia.Theme.Pens.LinkColor,
                                e.ClipRectangle.Right - 1,
                                e.ClipRectangle.Top,
                                e.ClipRectangle.Right - 1,
                                e.ClipRectangle.Bottom);
        }

        /// <summary>
        /// Hides Control.DrawToBitmap rather than overriding it. Each label is drawn at its
        /// panel-relative bounds, which line up with the strip because the panel is docked to fill
        /// it from (0,0).
        /// </summary>
        public void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) {
            base.DrawToBitmap(bitmap, targetBounds);

            foreach (Control link in this.flowLayoutPanel1.Controls) {
                link.DrawToBitmap(bitmap, link.Bounds);
            }
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (this.canceled) {
                this.canceled = false;
                return;
            }
            this.actions[(Control) sender](sender, e);
        }

        private void link_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                // The flag is set after the handler runs, so it also blocks the next LinkClicked.
                this.rightClickActions[(Control) sender](sender, e);
                this.canceled = true;
            }
        }

        #region Designer Code

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(219, 15);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // WallLinksStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "WallLinksStrip";
            this.Size = new System.Drawing.Size(219, 15);
            this.ResumeLayout(false);

        }
        private IContainer components = null;

        #endregion

        #region Interfaces

        public interface IWallLinkItem {
            string Caption { get; }
            void Action(object sender, EventArgs e);
            void RightClickAction(object sender, MouseEventArgs e);
        }

        #endregion
    }
}
