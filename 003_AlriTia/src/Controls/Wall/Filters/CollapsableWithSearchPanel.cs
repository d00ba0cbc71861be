/*
 * Extends the collapsible panel with a search row that the header's search button shows or hides;
 * text typed in the box goes to a SearchHandler, whose search event and trigger option are exposed
 * here. The clear button empties the box and fires a search, and collapsing hides the search
 * button, which expanding restores only if it was visible before.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;
using AlriTia.Controls.Search;

namespace AlriTia.Controls.Wall.Filters
{
    [ToolboxItem(false)]
    public partial class CollapsableWithSearchPanel : CollapsablePanel
    {
        readonly SearchHandler searchHandler;

        /// <summary>
        /// Search button visibility saved at collapse time and used to restore it on expand.
        /// </summary>
        bool lastSearchButtonVisibleState;

        protected bool ShowOpenFilterButton{
            get{
                return exWidgetSearchButton1.Visible;
            }
            set{
                exWidgetSearchButton1.Visible = value;
            }
        }

        public CollapsableWithSearchPanel()
        {
            InitializeComponent();
            backgroundPanel1.Background = FactoryBackgrounds.BoundedBox(Color.FromArgb(100,145,206));
            searchHandler = new SearchHandler(textBox1);
        }

        public event EventHandler<SearchHandler.SearchEventArgs> SearchExecuteEvent
        {
            add
            {
                searchHandler.SearchExecuteEvent += value;
            }
            remove
            {
                searchHandler.SearchExecuteEvent -= value;
            }
        }

        public bool ExecuteOnTextChanged
        {
            get { return searchHandler.ExecuteOnTextChanged; }
            set { searchHandler.ExecuteOnTextChanged = value; }
        }

        private void exWidgetSearchButton1_Click(object sender, EventArgs e)
        {
            // Toggles the filter row; focusing the box when it appears lets the user type at once.
            contentFilterPane.Visible = !contentFilterPane.Visible;
            if (contentFilterPane.Visible)
            {
                textBox1.Focus();
            }
        }

        private void exClear1_Click(object sender, EventArgs e)
        {
            // The text is cleared before the search is fired, so the search runs on the empty
            // text.
            searchHandler.TextBox.Clear();
            searchHandler.FireExecuteSearch(false);
        }

        /// <summary>
        /// The base click handler was subscribed first in the base constructor, so the heights are
        /// already swapped here and Collapsed gives the new state.
        /// </summary>
        private void CollapsableWithSearchPanel_CollapseExpand(object sender, EventArgs e)
        {
            if (Collapsed)
            {
                lastSearchButtonVisibleState = ShowOpenFilterButton;
                ShowOpenFilterButton = false;
            }
            else
            {
                if (lastSearchButtonVisibleState)
                {
                    ShowOpenFilterButton = true;
                }
            }
        }
    }
}
