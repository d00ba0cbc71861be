using System;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants.Suggestion;
using AlriTia.Auxilliary;
using Diagnostic;

namespace AlriTia.Windows
{
    /// <summary>
    /// First step of the tag suggestions: one line per suggestion source with its most relevant
    /// suggestions. OK accepts those of the checked sources; Review (DialogResult.Retry) goes on
    /// to the detailed suggestions dialog; Cancel accepts nothing.
    /// </summary>
    [NoNeedForUIFacade]
    public class ManageTagSuggestionsSimple : Form
    {
        private readonly CheckedListBox listStrategies;
        private ITagSuggestionsStrategy[] strategies = new ITagSuggestionsStrategy[0];

        public ManageTagSuggestionsSimple()
        {
            SuspendLayout();
            var label = new Label { AutoSize = true, Location = new Point(8, 8), Text = "Tags suggested from your items:" };
            listStrategies = new CheckedListBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                CheckOnClick = true,
                IntegralHeight = false,
                Location = new Point(8, 28),
                Size = new Size(364, 150)
            };
            var ok = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(135, 186), Size = new Size(75, 23), Text = "Accept" };
            var review = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Retry, Location = new Point(216, 186), Size = new Size(75, 23), Text = "Review..." };
            var cancel = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel, Location = new Point(297, 186), Size = new Size(75, 23), Text = "Cancel" };
            ok.Click += ok_Click;
            Controls.AddRange(new Control[] { label, listStrategies, ok, review, cancel });
            CancelButton = cancel;
            ClientSize = new Size(380, 217);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Suggested Tags";
            ResumeLayout(false);
        }

        /// <summary>
        /// Loads each source's suggestions; sources with relevant suggestions start checked.
        /// </summary>
        public void LoadTagSuggestions(ITagSuggestionsStrategy[] suggestionStrategies)
        {
            strategies = suggestionStrategies ?? new ITagSuggestionsStrategy[0];
            listStrategies.Items.Clear();
            foreach (ITagSuggestionsStrategy strategy in strategies)
            {
                try
                {
                    strategy.LoadData();
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }
                listStrategies.Items.Add(strategy.MostRelevantSuggestionsCountDescription, strategy.MostRelevantSuggestionsCount > 0);
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            foreach (int index in listStrategies.CheckedIndices)
            {
                try
                {
                    strategies[index].AcceptAllRelevant();
                }
                catch (Exception ex)
                {
                    Errors.OnError(this, ex);
                }
            }
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
