/*
 * A panel with a title and a collapse/expand button in its header; each click swaps the control's
 * height with a stored one, and subclasses resize through SetHeight so a collapsed panel keeps its
 * collapsed height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Wall.Filters {
    [ToolboxItem(false)]
    public partial class CollapsablePanel : UserControl {
        /// <summary>
        /// Height to switch to on the next toggle; it starts at the minimum height (16), so the
        /// first click shrinks the panel to its header.
        /// </summary>
        private int LastHeight = 0;

        public CollapsablePanel() {
            InitializeComponent();
            backgroundPanel2.Background = FactoryBackgrounds.Border(Color.Black);
            LastHeight = base.MinimumSize.Height;
        }


        /// <summary>
        /// While collapsed, the new height is saved for the next expand instead of being applied.
        /// </summary>
        protected void SetHeight(int height) {
            if (Collapsed)
                LastHeight = height;
            else
                this.Height = height;
        }

        public event EventHandler CollapseExpand {
            add { exCollapseExpand1.Click += value; }
            remove { exCollapseExpand1.Click -= value; }
        }

        public bool Collapsed{
            // Collapsed exactly when the stored height exceeds the current one, e.g. Height 16
            // with 150 stored.
            get { return LastHeight > this.Height; }
        }
        
        public void Collapse(){
            exCollapseExpand1.Collapse();
        }

        private void exCollapseExpand1_Click(object sender, EventArgs e) {
            // XOR swap: Height 150 with 16 stored becomes Height 16 with 150 stored; a second
            // click swaps them back.
            LastHeight ^= this.Height;
            this.Height ^= LastHeight;
            LastHeight ^= this.Height;
        }

        public Font TitleFont {
            get { return label1.Font; }
            set { label1.Font = value; }
        }

        public bool TitleVisible {
            get { return label1.Visible; }
            set { label1.Visible = value; }
        }

        public string TitleText {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        public Color TitleColor {
            get { return label1.ForeColor; }
            set { label1.ForeColor = value; }
        }


    }
}
