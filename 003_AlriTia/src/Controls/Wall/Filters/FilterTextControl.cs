using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Search;
using AlriTia.SimpleControls;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Wall.Filters
{
    /// <summary>
    /// A framed text box that filters as the user types: every change raises SearchExecuteEvent
    /// with the text (empty while the grey UserInputText prompt shows).
    /// </summary>
    public class FilterTextControl : UserControl
    {
        private readonly TextBox textBox;
        private readonly SearchHandler searchHandler;

        public FilterTextControl()
        {
            textBox = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
            var frame = new BackgroundPanel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(6, 8, 6, 4),
                Background = FactoryBackgrounds.BoundedBox(Color.White)
            };
            frame.Controls.Add(textBox);
            Controls.Add(frame);
            searchHandler = new SearchHandler(textBox) { ExecuteOnTextChanged = true };
        }

        /// <summary>
        /// The prompt shown while the box is empty.
        /// </summary>
        public string UserInputText
        {
            get { return searchHandler.TextBoxStandByText; }
            set
            {
                searchHandler.TextBoxStandByText = value;
                searchHandler.TryStandBy();
            }
        }

        public event EventHandler<SearchHandler.SearchEventArgs> SearchExecuteEvent
        {
            add { searchHandler.SearchExecuteEvent += value; }
            remove { searchHandler.SearchExecuteEvent -= value; }
        }
    }
}
