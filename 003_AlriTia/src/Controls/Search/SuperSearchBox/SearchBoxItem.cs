/*
 * An entry in the search box list shows an icon beside a caption and carries an arbitrary object
 * in TagData. The static BoxItem factories fill in the caption, icon and tag, either from an
 * IData's Caption and IconID or from given values. The styles restyle the inherited label: normal
 * is italic, gray for suggested items and forest green otherwise, and selected is regular white on
 * dark blue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SuperTextBox;
using QuariVia.Data;
using AlriTia.Proxies;

namespace AlriTia.Controls.Search.SuperSearchBox
{
    [ToolboxItem(false)]
    public class SearchBoxItem : TextItem
    {
        private PictureBox pictureBox1;
        private Object tag;


        /// <summary>
        /// Gets or Sets the tag object.
        /// </summary>
        public object TagData
        {

            get { return tag; }
            set { tag = value; }
        }


        /// <summary>
        /// Gets or Sets the item icon from icon libs.
        /// </summary>
        public Image Icon
        {
            set
            {
                pictureBox1.Image = value;
            }
            get
            {
                return pictureBox1.Image;
            }
        }


        /// <summary>
        /// Chooses the normal-style colour; ApplySuggestedStyle sets it and ResetStyle clears it.
        /// </summary>
        private bool isSuggested = false;

        #region Constructor

        public SearchBoxItem()
        {
            InitializeComponent();
        }

        #endregion



        #region Statics
        static public SearchBoxItem BoxItem(IData space)
        {
            var item = new SearchBoxItem();
            item.TagData = space;

            item.Text = space.Caption;
            item.Icon = UIProxyIconsLibrary.Instance.GetIcon(space.IconID);
            return item;
        }

        static public SearchBoxItem BoxItem(Object space, string caption, int iconID)
        {
            var item = new SearchBoxItem();
            
            item.TagData = space;

            item.Text = caption;
            item.Icon = UIProxyIconsLibrary.Instance.GetIcon(iconID);
            return item;

        }
        #endregion






        internal void ResetStyle()
        {
            isSuggested = false;
            label1.ForeColor = Color.Black;
            // ApplyNormalStyle runs after these lines and sets italic and the colour again, so the
            // net result is italic forest green on a transparent background.
            label1.Font = new Font(label1.Font, FontStyle.Regular);
            ApplyNormalStyle(); 
        }

        public void ApplySuggestedStyle()
        {
            isSuggested = true;
            ApplyNormalStyle();
        }

        public void ApplyNewSpaceStyle()
        {
            // Keeps the current suggested flag, so this gives green only when the item was not
            // marked suggested.
            ApplyNormalStyle();
        }



        protected override void ApplyNormalStyle()
        {
            // Each call builds a new Font from the label's current one with the given style.
            label1.Font = new Font(label1.Font, FontStyle.Italic);
            label1.BackColor = Color.Transparent;
            label1.ForeColor = isSuggested ? Color.Gray : Color.ForestGreen;
        }


        protected override void ApplySelectStyle()
        {
            label1.Font = new Font(label1.Font, FontStyle.Regular);
            label1.ForeColor = Color.White;
            label1.BackColor = Color.DarkBlue;
        }

        


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
              // After disposal the item no longer holds a reference to its tag object.
              TagData = null;
            }

            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
           ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, -1);
            this.label1.UseMnemonic = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // TaggingItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.pictureBox1);
            this.Name = "TaggingItem";
            this.Size = new System.Drawing.Size(29, 19);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion



    }

 }
