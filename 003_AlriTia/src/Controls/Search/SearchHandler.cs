/*
 * Wraps a TextBox so that key presses raise SearchExecuteEvent, and shows a gray placeholder while
 * the box is empty. The constructor subscribes to one box's events. Enter clears the placeholder
 * and LostFocus restores it. standbyTextDisplayed records whether the visible text is the
 * placeholder, so searches receive an empty string instead of it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace AlriTia.Controls.Search
{
    [ToolboxItem(false)]
    public class SearchHandler
    {
        public delegate void ExecuteSearchDelegate(object source, SearchEventArgs text);
        public event EventHandler<SearchEventArgs> SearchExecuteEvent;

        private bool standbyTextDisplayed;

        public TextBox TextBox { get; set; }
        [DefaultValue(false)]
        public bool ExecuteOnTextChanged
        {
            get;
            set;
        }

       public class SearchEventArgs : HandledEventArgs
        {
           public string Text { get; set; }
           public bool UserPressedEnter { get; set; }
            
           public SearchEventArgs(string text, bool userPressedEnter)
           {
               this.Text = text;
               this.UserPressedEnter = userPressedEnter;
           }
            
        }

        public SearchHandler(TextBox textBox)
        {
            this.TextBox = textBox;

            textBox.KeyUp += textBox_KeyUp;
            textBox.KeyDown += textBox_KeyDown;
            textBox.LostFocus += textBox1_LostFocus;
            textBox.Enter += GetRidOfStandByText;
        }

        /// <summary>
        /// Set only by a Return key-down in this box, so an Enter pressed elsewhere does not
        /// trigger a search when it is released here.
        /// </summary>
        private bool enterKeyIsDown = false;

        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            enterKeyIsDown = e.KeyCode == Keys.Return;
        }

        void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Fires on every released non-Return key when ExecuteOnTextChanged is on, or on a
            // Return release that is paired with a Return press.
            if ((ExecuteOnTextChanged && e.KeyCode != Keys.Return)
                                            || (e.KeyCode == Keys.Return && enterKeyIsDown)) 
            {
                // Arrow keys move the caret without changing the text, so they return before the
                // search and leave e.Handled unset.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                    return;

                FireExecuteSearch(e.KeyCode == Keys.Return);

                enterKeyIsDown = false;
                e.Handled = true;
            }
        }


        /// <summary>
        /// The placeholder is never passed on: while it shows, subscribers get an empty string.
        /// </summary>
        public void FireExecuteSearch(bool enterClicked)
        {
            if (SearchExecuteEvent != null)
                SearchExecuteEvent(this, new SearchEventArgs(!standbyTextDisplayed ? TextBox.Text: string.Empty, enterClicked));
        }



        /// <summary>
        /// An unfocused box shows the placeholder. A focused one is emptied instead and left
        /// ready for typing.
        /// </summary>
        public void Clear()
        {
            if (!TextBox.Focused)
                TextBox.Text = TextBoxStandByText;
            else 
            {
                TextBox.Clear();
                TextBox.ForeColor = Color.Black;
                standbyTextDisplayed = false;
                return;
            }
            


            this.TextBox.ForeColor = Color.Gray;
            standbyTextDisplayed = true;
        }

        public void TryStandBy()
        {
            // In a focused box the empty text is left as it is, only turned gray and flagged, so
            // typing is not disturbed by placeholder text.
            if (!string.IsNullOrEmpty(TextBoxStandByText) && TextBox.TextLength == 0)
            {
                if (!TextBox.Focused)
                    TextBox.Text = TextBoxStandByText;

                TextBox.ForeColor = Color.Gray;
                standbyTextDisplayed = true;
            }
        }

        public bool IsStandBy
        {
            get
            {
                return standbyTextDisplayed;
            }
        }


        public String TextBoxStandByText { get; set; }

        /// <summary>
        /// Runs on Enter so the user starts typing in black into an empty box, rather than after
        /// the placeholder.
        /// </summary>
        private void GetRidOfStandByText(object sender, EventArgs  e)
        {
            if (standbyTextDisplayed)
            {
                TextBox.Clear();
                TextBox.ForeColor = Color.Black;
                standbyTextDisplayed = false;
            }
        }

        void textBox1_LostFocus(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(TextBoxStandByText) && TextBox.TextLength == 0)
            {
                TextBox.Text = TextBoxStandByText;
                TextBox.ForeColor = Color.Gray;
                standbyTextDisplayed = true;
            }
        }
    }
}
