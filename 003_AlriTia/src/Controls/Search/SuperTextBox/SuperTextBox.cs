using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;

namespace SuperTextBox
{
    /// <summary>
    /// A text box that turns entries into items ("chips") shown before the text: AddControl
    /// makes an item of a text. A click selects an item; Delete removes the selected item and
    /// Backspace in an empty text removes the last one. While empty and not focused it can show a
    /// stand-by text (TryStandBy).
    /// </summary>
    public class SuperTextBox<TItem> : UserControl where TItem : TextItem, new()
    {
        private readonly FlowLayoutPanel flow;
        private readonly TextBox textBox;
        private readonly List<TItem> items = new List<TItem>();
        private TItem selected;
        private bool standBy;
        private bool doAutoComplete;

        public event EventHandler<More.Generics.EventArgs<TItem>> ItemAdded;
        public event EventHandler<More.Generics.EventArgs<TItem>> ItemRemoved;
        public event EventHandler TextChangedEvent;
        public event KeyEventHandler KeyDownEvent;

        public SuperTextBox()
        {
            textBox = new TextBox { BorderStyle = BorderStyle.None, Width = 60, Margin = new Padding(1, 2, 1, 0) };
            flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true, Padding = new Padding(0), BackColor = Color.Transparent };
            flow.Controls.Add(textBox);
            flow.Click += (sender, e) => FocusTextBox();
            Controls.Add(flow);
            textBox.TextChanged += (sender, e) =>
            {
                if (standBy)
                    return;
                OnTextChanged(e);
                if (TextChangedEvent != null)
                    TextChangedEvent(this, e);
            };
            textBox.KeyDown += TextBox_KeyDown;
            textBox.GotFocus += (sender, e) => LeaveStandBy();
        }

        /// <summary>
        /// The entered items, in order (a copy).
        /// </summary>
        public List<TItem> Items
        {
            get { return new List<TItem>(items); }
        }

        /// <summary>
        /// The text being typed (empty while the stand-by text shows).
        /// </summary>
        public override string Text
        {
            get { return standBy ? string.Empty : textBox.Text; }
            set
            {
                LeaveStandBy();
                textBox.Text = value;
            }
        }

        public string TextBoxStandByText { get; set; }

        public string LastEntry { get; set; }

        public bool TextBoxEnabled
        {
            get { return textBox.Enabled; }
            set { textBox.Enabled = value; }
        }

        public Font TextBoxFont
        {
            get { return textBox.Font; }
        }

        public int TextBoxWidth
        {
            get { return textBox.Width; }
        }

        /// <summary>
        /// When set, the text box completes from the texts entered before.
        /// </summary>
        public bool DoAutoComplete
        {
            get { return doAutoComplete; }
            set
            {
                doAutoComplete = value;
                textBox.AutoCompleteSource = value ? AutoCompleteSource.CustomSource : AutoCompleteSource.None;
                textBox.AutoCompleteMode = value ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
            }
        }

        public void FocusTextBox()
        {
            textBox.Focus();
        }

        public void ClearText()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// Makes an item of the text and puts it after the other items; empty texts are ignored.
        /// </summary>
        public void AddControl(string text)
        {
            AddControl(text, true);
        }

        /// <summary>
        /// As AddControl(text), returning the new item (null for an empty text); ItemAdded is
        /// raised only when raiseItemAdded is set.
        /// </summary>
        public TItem AddControl(string text, bool raiseItemAdded)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            var item = new TItem { Text = text };
            item.Margin = new Padding(1);
            item.Click += (sender, e) => SelectItem(item);
            items.Add(item);
            flow.Controls.Add(item);
            flow.Controls.SetChildIndex(textBox, flow.Controls.Count - 1);
            LastEntry = text;
            if (doAutoComplete && !textBox.AutoCompleteCustomSource.Contains(text))
                textBox.AutoCompleteCustomSource.Add(text);
            if (raiseItemAdded && ItemAdded != null)
                ItemAdded(this, new More.Generics.EventArgs<TItem>(item));
            return item;
        }

        /// <summary>
        /// Removes every item and the text, without reporting the removals.
        /// </summary>
        public void ClearAllItemsAndText()
        {
            foreach (TItem item in items)
            {
                flow.Controls.Remove(item);
                item.Dispose();
            }
            items.Clear();
            selected = null;
            ClearText();
        }

        /// <summary>
        /// Shows the stand-by text when nothing is entered and the text box has not the focus.
        /// </summary>
        public void TryStandBy()
        {
            if (standBy || textBox.Focused || items.Count > 0 || textBox.Text.Length > 0 || string.IsNullOrEmpty(TextBoxStandByText))
                return;
            standBy = true;
            textBox.ForeColor = SystemColors.GrayText;
            textBox.Text = TextBoxStandByText;
        }

        private void LeaveStandBy()
        {
            if (!standBy)
                return;
            textBox.Text = string.Empty;
            textBox.ForeColor = SystemColors.WindowText;
            standBy = false;
        }

        private void SelectItem(TItem item)
        {
            if (selected != null)
                selected.MarkDeselected();
            selected = item;
            item.MarkSelected();
            FocusTextBox();
        }

        private void Remove(TItem item)
        {
            items.Remove(item);
            flow.Controls.Remove(item);
            if (ReferenceEquals(selected, item))
                selected = null;
            if (ItemRemoved != null)
                ItemRemoved(this, new More.Generics.EventArgs<TItem>(item));
            item.Dispose();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDownEvent != null)
                KeyDownEvent(this, e);
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.Delete && selected != null)
            {
                Remove(selected);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Back && textBox.SelectionStart == 0 && textBox.SelectionLength == 0 && items.Count > 0)
            {
                Remove(selected ?? items[items.Count - 1]);
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// An item of a SuperTextBox: a label (label1) that shows its text, with a normal and a
    /// selected look.
    /// </summary>
    public class TextItem : UserControl
    {
        protected Label label1;

        public TextItem()
        {
            label1 = new Label { AutoSize = true, Location = new Point(0, 0), Name = "label1" };
            label1.Click += (sender, e) => OnClick(e);
            Controls.Add(label1);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ApplyNormalStyle();
        }

        public override string Text
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        internal void MarkSelected()
        {
            ApplySelectStyle();
        }

        internal void MarkDeselected()
        {
            ApplyNormalStyle();
        }

        protected virtual void ApplyNormalStyle()
        {
            label1.BackColor = Color.Transparent;
            label1.ForeColor = SystemColors.ControlText;
        }

        protected virtual void ApplySelectStyle()
        {
            label1.BackColor = SystemColors.Highlight;
            label1.ForeColor = SystemColors.HighlightText;
        }
    }

    /// <summary>
    /// An entry of a DropDownListCustom. An icon marked IconIsCached is shared and not disposed
    /// with the entry.
    /// </summary>
    public class DropDownItem : IDisposable
    {
        public string Text { get; set; }
        public Image Icon { get; set; }
        public bool IconIsCached { get; set; }

        public DropDownItem(string text)
        {
            Text = text;
        }

        public DropDownItem(string text, Image icon) : this(text)
        {
            Icon = icon;
        }

        public override string ToString()
        {
            return Text;
        }

        public void Dispose()
        {
            if (Icon != null && !IconIsCached)
                Icon.Dispose();
            Icon = null;
        }
    }

    /// <summary>
    /// A borderless pop-up list of DropDownItems (with their icons) that does not take the focus
    /// from the text being typed; Up and Down move the selection.
    /// </summary>
    public class DropDownListCustom : Form
    {
        private const int ItemHeight = 18;
        private const int MaxVisibleItems = 10;
        private readonly ListBox list;
        private readonly List<DropDownItem> items = new List<DropDownItem>();

        public DropDownListCustom()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            list = new ListBox
            {
                Dock = DockStyle.Fill,
                DrawMode = DrawMode.OwnerDrawFixed,
                ItemHeight = ItemHeight,
                IntegralHeight = false,
                BorderStyle = BorderStyle.FixedSingle
            };
            list.DrawItem += List_DrawItem;
            list.MouseClick += (sender, e) => OnMouseClick(e);
            Controls.Add(list);
            Size = new Size(200, ItemHeight + 2);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public List<DropDownItem> Items
        {
            get { return items; }
        }

        public int SelectedIndex
        {
            get { return list.SelectedIndex; }
            set { list.SelectedIndex = value; }
        }

        public DropDownItem SelectedItem
        {
            get { return list.SelectedIndex < 0 ? null : items[list.SelectedIndex]; }
        }

        public void AddItems(List<DropDownItem> newItems)
        {
            items.AddRange(newItems);
            list.Items.AddRange(newItems.ToArray());
            Height = Math.Min(items.Count, MaxVisibleItems) * ItemHeight + 2;
        }

        public void Clear()
        {
            foreach (DropDownItem item in items)
                item.Dispose();
            items.Clear();
            list.Items.Clear();
        }

        public void Up()
        {
            if (list.SelectedIndex > 0)
                list.SelectedIndex--;
        }

        public void Down()
        {
            if (list.SelectedIndex < list.Items.Count - 1)
                list.SelectedIndex++;
        }

        private void List_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= items.Count)
                return;
            DropDownItem item = items[e.Index];
            int x = e.Bounds.Left + 2;
            if (item.Icon != null)
            {
                e.Graphics.DrawImage(item.Icon, x, e.Bounds.Top + 1, 16, 16);
                x += 18;
            }
            TextRenderer.DrawText(e.Graphics, item.Text, e.Font, new Rectangle(x, e.Bounds.Top, e.Bounds.Right - x, e.Bounds.Height),
                (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }
    }
}
