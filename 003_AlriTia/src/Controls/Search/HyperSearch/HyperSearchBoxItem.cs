/*
 * A search-box text item hidden from the toolbox that adds an icon picture box and an IData tag.
 * Its normal style is italic on a transparent background, forest green, or gray when the item is
 * marked suggested. Its selected style is regular white text on dark blue. The public style
 * methods set the suggested flag first and then reapply the normal style.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;

namespace AlriTia.Controls.Search.HyperSearch
{
    [ToolboxItem(false)]
    public partial class HyperSearchBoxItem : SuperTextBox.TextItem
    {
        public HyperSearchBoxItem()
        {
            InitializeComponent(); 
        }

        public IData TagData { get; set; }

        /// <summary>
        /// Picks gray over forest green in ApplyNormalStyle. Only ApplySuggestedStyle sets it, and
        /// ResetStyle clears it.
        /// </summary>
        bool isSuggested = false;
       

        internal void ResetStyle()
        {   
            // The item ends in the normal style with the flag cleared, so the black regular
            // settings below give way to italic forest green.
            isSuggested = false;
            label1.ForeColor = Color.Black;
            label1.Font = new Font(label1.Font, FontStyle.Regular);

            ApplyNormalStyle();
        }
                
        
        public void ApplySuggestedStyle()
        {
            isSuggested = true;
            ApplyNormalStyle();
        }

        
        /// <summary>
        /// Leaves isSuggested unchanged, so an item that was marked suggested stays gray.
        /// </summary>
        public void ApplyNewSpaceStyle()
        {
            ApplyNormalStyle();
        }

       
        protected override void ApplyNormalStyle()
        {
            // Each style builds a new Font from the label's current font, changing only the style.
            label1.Font = new Font(label1.Font, FontStyle.Italic);
            label1.BackColor = Color.Transparent;
            label1.ForeColor = (isSuggested) ? Color.Gray : Color.ForestGreen;
        }

        protected override void ApplySelectStyle()
        {
            label1.Font = new Font(label1.Font, FontStyle.Regular);
            label1.ForeColor = Color.White;
            label1.BackColor = Color.DarkBlue;
        }

        public Image Icon
        {
            get { return pictureBox1.Image; }
            set { pictureBox1.Image = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the TagData reference only when managed resources are being disposed.
            if (disposing && TagData != null) 
               TagData = null;
            base.Dispose(disposing);
        }

    }
}
