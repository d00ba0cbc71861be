/*
 * Attaches a search-as-you-type drop-down list to an existing TextBox, wiring the box's Enter,
 * Leave, TextChanged and KeyDown events and the list's click and visibility events in the
 * constructor. Each typed change clears the list, runs SearchProxy.Search with the current
 * constraints, and shows up to DropDownItemsLimit results below the box or at CustomLocation.
 * Choosing an item by click, Return or comma goes through FireItemSelected, which records the item
 * and writes its text back into the box. The userInput flag is cleared around every text write
 * made by the code, so those writes do not start a new search. An optional placeholder
 * (StandByText) can fill an empty box and is removed when the box gains focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Proxies;
using AlriTia.Controls.Search.SuperSearchBox;
using SuperTextBox;
using DialogParent = AlriTia.Windows.DialogsAssistant.DialogParent;
using AlriTia.Auxilliary;

namespace AlriTia.Controls.General
{
    /// <summary>
    /// ??? ???????? ??? ????????
    /// </summary>
    public class ImperaDropDownWrapper
    {
        /// <summary>
        /// ??????? ?????? ?????????
        /// </summary>
        public Func<Point> CustomLocation;
        /// <summary>
        /// Set by FireItemSelected from the list's highlighted item and read back through
        /// SelectItemData; typing new text does not clear it.
        /// </summary>
        private DropDownItem lastSelectItem;
        private string standByText;
        /// <summary>
        /// ??? ??????? ???????? ???????? ?? <seealso cref="StandByText"/>
        /// </summary>
        public bool AutoStandBy {
            get { return autoStandBy; }
            set { autoStandBy = value; }
        }

        private bool isStandBy;
        /// <summary>
        /// ?????, ???? ?? ?????? ????????? ? ????????
        /// </summary>
        public bool IsStandBy {
            get { return isStandBy; }
            private set { isStandBy = value; }
        }

        /// <summary>
        /// ????????? ?????? ????? ?? ????????
        /// </summary>
        public DropDownObjectItem<IData> SelectItemData
        {
            // Null before any selection, and also when the recorded item is some other
            // DropDownItem type, because of the as-cast.
            get { return ((lastSelectItem == null) ? null : (lastSelectItem as DropDownObjectItem<IData>)); }
        }

        /// <summary>
        /// ???????? ??? ???????? ????????
        /// </summary>
        public string StandByText {
            get { return standByText; }
            set { standByText = value; }
        }

        /// <summary>
        /// ????????? ???????? ????? ? ???????
        /// </summary>
        public void TryStandBy()
        {
            // Does nothing unless the placeholder feature is on, the placeholder is not already
            // shown and a placeholder text exists; the text is then written only into an empty
            // box.
            if (!AutoStandBy || IsStandBy || string.IsNullOrEmpty(StandByText)) return;
            if (string.IsNullOrEmpty(textBox.Text))
            {
                // userInput is cleared for the write so the TextChanged handler does not search
                // for the placeholder text itself.
                userInput = false;
                textBox.Text = StandByText;
                userInput = true;
                IsStandBy = true;
            }
        }

        /// <summary>
        /// Clearing the box here raises TextChanged with userInput true; the empty text makes that
        /// handler hide the list without searching.
        /// </summary>
        void textBox_Enter(object sender, EventArgs e)
        {
            if (IsStandBy)
            {
                textBox.Clear();
                IsStandBy = false;
            }
        }

        /// <summary>
        /// ?????????? ????? ? ????????
        /// </summary>
        public int DropDownItemsLimit
        {
            get { return dropDownItemsLimit; }
            // Values below 1 are raised to 1, so 0 or -5 both give a limit of one item.
            set { dropDownItemsLimit = Math.Max(1, value); }
        }

        #region Constructor/Destructor

        protected readonly TextBox textBox;
        private bool dropDownVisible = false;
        private int dropDownItemsLimit = 10;
        /// <summary>
        /// The list belongs to this wrapper and is shown as an owned window of the text box's
        /// handle in ShowDropDown.
        /// </summary>
        protected readonly DropDownListCustom dropDown = new DropDownListCustom();
        #endregion

        /// <summary>
        /// True while text changes come from the user; code-side writes set it to false just around
        /// the assignment and back to true afterwards.
        /// </summary>
        private bool userInput = true;

        private void dropDown_VisibleChanged(object sender, EventArgs e)
        {
            dropDownVisible = dropDown.Visible;
        }

        #region Private methods

        private void DropDownInit()
        {
            dropDown.MouseClick += dropDown_MouseClick;
            dropDown.VisibleChanged += dropDown_VisibleChanged;
        }
        private void HideDropDown()
        {
            dropDown.Hide();
            dropDownVisible = false;
        }

        /// <summary>
        /// The location is recomputed on every call, so a list that is already open moves with the
        /// box; the point (0, Height) in client coordinates puts the list's top-left corner at the
        /// box's bottom-left edge on screen. Show runs only while the list is hidden.
        /// </summary>
        private void ShowDropDown()
        {
            if (CustomLocation == null)
                dropDown.Location = textBox.PointToScreen(new Point(0, textBox.Height));
            else
            {
                dropDown.Location = CustomLocation();
            }

            if (!(dropDown.Visible))
            {
                dropDownVisible = true;
                dropDown.Show(new DialogParent(textBox.Handle));
            }
        }
        #endregion

        #region Private events
        private void textBox_Leave(object sender, EventArgs e)
        {
            dropDown.Hide();
            dropDownVisible = false;
        }
        private bool autoStandBy;

        private void dropDown_MouseClick(object sender, MouseEventArgs e)
        {
            // SelectedIndex -1 means no row is highlighted, so a click on empty list space selects
            // nothing.
            if (dropDown.SelectedIndex > -1)
            {
                FireItemSelected();
            }
        }

        /// <summary>
        /// Order matters: the item is recorded before the text is written, and userInput is off
        /// during the write so the new text does not trigger another search.
        /// </summary>
        public virtual void FireItemSelected()
        {
            lastSelectItem = dropDown.SelectedItem;
            userInput = false;
            textBox.Text = dropDown.SelectedItem.Text;
            userInput = true;
            HideDropDown();
        }

        private void textBox_TextChangedEvent(object sender, EventArgs e)
        {
            if (!userInput) return;
            dropDown.Clear();
            // Empty text skips the search; otherwise FireSearch runs here and also stores
            // SearchResults, which the next step reads, so this check must stay ahead of it.
            if (string.IsNullOrEmpty(textBox.Text) || FireSearch(textBox.Text).Count == 0)
            {
                HideDropDown();
                return;
            }

            dropDown.AddItems(AddDropDownItems(SearchResults, dropDownItemsLimit));
            ShowDropDown();
            // Focus goes back to the box and the caret is placed after the last character with no
            // selection, so typing continues at the end of the text.
            textBox.Focus();
            textBox.SuspendLayout();
            textBox.SelectionLength = 0;
            textBox.SelectionStart = textBox.TextLength;
            textBox.ResumeLayout();
        }

        /// <summary>
        /// Takes the first min(itemsLimit, count) results in order: 25 results with a limit of 10
        /// give 10 items, 3 results give 3, an empty list gives none. Each item shows the caption
        /// and the icon looked up by IconID, and carries the data object for SelectItemData.
        /// </summary>
        public List<DropDownItem> AddDropDownItems(List<IData> spaces, int itemsLimit)
        {
            return spaces.GetRange(0, Math.Min(itemsLimit, spaces.Count)).
                ConvertAll<DropDownItem>(dataObj => new DropDownObjectItem<IData>(dataObj.Caption, UIProxyIconsLibrary.Instance.GetIcon(dataObj.IconID), dataObj) { IconIsCached = true });
        }

        #endregion

        #region Public properties


        /// <summary>
        /// ????? ????? ????? ?????
        /// </summary>
        public string Text
        {
            get { return textBox.Text; }
            set
            {
                // Writes the text without running a search and marks the placeholder as not shown,
                // even when the new value equals StandByText.
                userInput = false;
                textBox.Text = value;
                userInput = true;
                IsStandBy = false;
            }
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key is marked handled by default; only the final branch releases keys without
            // a special meaning so they reach the box.
            e.Handled = true;
            e.SuppressKeyPress = true;
            

            if (e.KeyCode == Keys.Down)
            {
                dropDown.Down();
            }
            else if (e.KeyCode == Keys.Up)
            {
                dropDown.Up();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (dropDown.Visible)
                {
                    dropDown.Hide();
                    dropDownVisible = false;
                }
            }
            else if (e.KeyCode == Keys.Space && e.Alt)
            {
                //to make unable alt in norton
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Oemcomma)
            {
                // Selects only when a row is highlighted and its index still lies inside the item
                // list.
                if (dropDown.SelectedIndex > -1 &&
                    dropDown.Items.Count > dropDown.SelectedIndex)
                {
                    FireItemSelected();
                }
            }
            else
            {
                e.Handled = false;
                e.SuppressKeyPress = false;
            }
        }
        /// <summary>
        /// Starts as the single All constraint; this list instance is kept for the object's
        /// lifetime and only its contents change.
        /// </summary>
        private readonly List<SearchProxy.SearchConstraints> searchConstraints = new List<SearchProxy.SearchConstraints>{SearchProxy.SearchConstraints.All};
        /// <summary>
        /// ?????????? ?????. ?? ????? ??????? ?? ??????: ???? <seealso cref="SearchConstraints"/> ?????? <seealso cref="SearchConstraint"/>
        /// </summary>
        public List<SearchProxy.SearchConstraints> SearchConstraints {get{return searchConstraints;}}

        public void SetSearchConstraints(List<SearchProxy.SearchConstraints> value)
        {
            searchConstraints.Clear();
            // Null, an empty list or any list containing All collapses to just All; for example
            // {X, All} becomes {All}, while {X, Y} is copied as given.
            List<SearchProxy.SearchConstraints> constraints = (value == null || value.Count==0 || value.Contains(SearchProxy.SearchConstraints.All)) ? new List<SearchProxy.SearchConstraints>{SearchProxy.SearchConstraints.All} : value;
            searchConstraints.AddRange(constraints);
        }
        /// <summary>
        /// ?????????? ?????. ?? ????? ??????? ?? ??????: ???? <seealso cref="SearchConstraints"/> ?????? <seealso cref="SearchConstraint"/>
        /// </summary>
        public SearchProxy.SearchConstraints SearchConstraint
        {
            // Reads only the first entry, so with several constraints set the others are not
            // reported here.
            get { return searchConstraints[0]; }
            set
            {
                searchConstraints.Clear();
                searchConstraints.Add(value);
            }
        }

        public List<IData> SearchResults { get; private set; }

        #endregion

        public List<IData> FireSearch(string text)
        {
            // Restores All if the list was emptied through the SearchConstraints getter, so a
            // search always has at least one constraint.
            if (searchConstraints.Count == 0) searchConstraints.Add(SearchProxy.SearchConstraints.All);
            return SearchResults = SearchProxy.Search(text, searchConstraints);
        }

        public ImperaDropDownWrapper(TextBox textBox)
        {
            this.textBox = textBox;
            textBox.Leave += textBox_Leave;
            textBox.TextChanged += textBox_TextChangedEvent;
            textBox.KeyDown += textBox_KeyDown;
            textBox.Enter += textBox_Enter;
            DropDownInit();
            // The setter leaves exactly one entry, All, in the list.
            SearchConstraint = SearchProxy.SearchConstraints.All;
        }
    }
    
}
