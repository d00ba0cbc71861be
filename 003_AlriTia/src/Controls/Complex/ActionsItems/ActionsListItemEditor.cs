using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using Diagnostic;

namespace AlriTia.Controls.Complex.ActionsItems
{
    /// <summary>
    /// Inline editor of one action item: its subject and stage. Save writes them to the item and
    /// commits it, Cancel drops the edit; both raise Close, and Saved tells which one it was.
    /// </summary>
    [ToolboxItem(false)]
    public class ActionsListItemEditor : UserControl
    {
        private readonly TextBox textBoxSubject;
        private readonly ComboBox comboBoxStage;
        private readonly Button buttonSave;
        private readonly Button buttonCancel;
        private ActionItemClass item;
        private bool textBoxRegistered;

        public ActionsListItemEditor()
        {
            SuspendLayout();
            textBoxSubject = new TextBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(6, 6), Size = new Size(634, 20), TabIndex = 0 };
            comboBoxStage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(6, 34), Size = new Size(150, 21), TabIndex = 1 };
            buttonSave = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(484, 33), Size = new Size(75, 23), Text = "Save", TabIndex = 2 };
            buttonCancel = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(565, 33), Size = new Size(75, 23), Text = "Cancel", TabIndex = 3 };
            buttonSave.Click += (sender, e) => Save();
            buttonCancel.Click += (sender, e) => Cancel();
            Controls.AddRange(new Control[] { textBoxSubject, comboBoxStage, buttonSave, buttonCancel });
            Name = "ActionsListItemEditor";
            Size = new Size(646, 65);
            ResumeLayout(false);
        }

        public string Subject
        {
            get { return textBoxSubject.Text; }
            set { textBoxSubject.Text = value; }
        }

        public bool Saved { get; private set; }

        public event EventHandler Close;

        public void LoadActionItem(ActionItemClass actionItem)
        {
            item = actionItem;
            Saved = false;
            Subject = actionItem == null ? string.Empty : actionItem.Caption;
            comboBoxStage.Items.Clear();
            if (actionItem == null) return;
            foreach (string stage in actionItem.AvailableStages) comboBoxStage.Items.Add(stage);
            comboBoxStage.SelectedItem = actionItem.Stage;
            if (comboBoxStage.SelectedIndex < 0 && comboBoxStage.Items.Count > 0) comboBoxStage.SelectedIndex = 0;
        }

        public void FocusOnSubject()
        {
            textBoxSubject.Focus();
            textBoxSubject.SelectAll();
        }

        /// <summary>
        /// Hooks the subject box's keys once: Enter saves, Escape cancels.
        /// </summary>
        public void _internal_RegisterTextBox()
        {
            if (textBoxRegistered) return;
            textBoxRegistered = true;
            textBoxSubject.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; Save(); }
                else if (e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; Cancel(); }
            };
        }

        /// <summary>
        /// Forgets the item and the typed text, as before a first load.
        /// </summary>
        public void Reset()
        {
            item = null;
            Saved = false;
            Subject = string.Empty;
            comboBoxStage.Items.Clear();
        }

        private void Save()
        {
            // An empty subject cannot be saved; the editor stays open.
            if (item == null || string.IsNullOrEmpty(Subject.Trim())) return;
            try
            {
                item.Caption = Subject.Trim();
                if (comboBoxStage.SelectedItem != null) item.Stage = (string)comboBoxStage.SelectedItem;
                item.CommitChanges();
                Saved = true;
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
                return;
            }
            OnClose();
        }

        private void Cancel()
        {
            Saved = false;
            OnClose();
        }

        private void OnClose()
        {
            EventHandler h = Close;
            if (h != null) h(this, EventArgs.Empty);
        }
    }
}
