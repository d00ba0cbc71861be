using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Data.Menus.Abstracts;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Properties;
using AlriTia.Proxies;
using static AlriTia.Windows.ManageFacade;

namespace AlriTia.Controls.Complex.ActionsItems
{
    public class ActionItemsListPanel : UserControl
    {
        private StagesControl stagesControl1;
        /// <summary>
        /// Starts true to match the stage strip, which is visible after InitializeComponent, and
        /// the DefaultValue(true) on StagesVisible.
        /// </summary>
        private bool stagesVisible = true;
        private RadioButton radioTodo;
        private RadioButton radioRequest;
        private LinkLabel linkLabelExport;
        private LinkLabel linkLabelImport;
        private RadioButton radioBoth;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exTextButtonAdd;
        private AlriTia.SimpleControls.Buttons.ExDownArrowButton exDownArrowButton1;
        private Label label1;
        private Label labelTodoRequested;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label labelActionType;
        private AlriTia.SimpleControls.Buttons.ExDownArrowButton exDownArrowButton2;
        private CheckBox checkBoxDoneFilter;
        private MenuActions todoRequestMenu;
        private MenuActions actionTypeMenu;
        private IContainer components = null;

        public ActionItemsListPanel()
        {
            // The menus get this panel so their actions can set its flags, raise its private
            // Invoke methods and change its labels.
            todoRequestMenu = new TodoRequestMenu(this);
            InitializeComponent();
            actionTypeMenu = new ActionTypeMenu(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            radioTodo = new RadioButton();
            radioRequest = new RadioButton();
            linkLabelExport = new LinkLabel();
            linkLabelImport = new LinkLabel();
            radioBoth = new RadioButton();
            label1 = new Label();
            labelTodoRequested = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            exDownArrowButton1 = new AlriTia.SimpleControls.Buttons.ExDownArrowButton();
            labelActionType = new Label();
            exDownArrowButton2 = new AlriTia.SimpleControls.Buttons.ExDownArrowButton();
            checkBoxDoneFilter = new CheckBox();
            exTextButtonAdd = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            stagesControl1 = new StagesControl();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // radioTodo
            // 
            radioTodo.AutoSize = true;
            radioTodo.ForeColor = Color.FromArgb(30, 54, 88);
            radioTodo.Location = new Point(266, 17);
            radioTodo.Name = "radioTodo";
            radioTodo.Size = new Size(82, 17);
            radioTodo.TabIndex = 1;
            radioTodo.Text = "To Do items";
            radioTodo.UseVisualStyleBackColor = true;
            radioTodo.Visible = false;
            // 
            // radioRequest
            // 
            radioRequest.AutoSize = true;
            radioRequest.ForeColor = Color.FromArgb(30, 54, 88);
            radioRequest.Location = new Point(352, 17);
            radioRequest.Name = "radioRequest";
            radioRequest.Size = new Size(105, 17);
            radioRequest.TabIndex = 2;
            radioRequest.Text = "Requested Items";
            radioRequest.UseVisualStyleBackColor = true;
            radioRequest.Visible = false;
            // 
            // linkLabelExport
            // 
            linkLabelExport.AutoSize = true;
            linkLabelExport.Dock = DockStyle.Right;
            linkLabelExport.LinkBehavior = LinkBehavior.HoverUnderline;
            linkLabelExport.LinkColor = Color.FromArgb(25, 93, 186);
            linkLabelExport.Location = new Point(547, 0);
            linkLabelExport.Name = "linkLabelExport";
            linkLabelExport.Padding = new Padding(3, 3, 0, 0);
            linkLabelExport.Size = new Size(40, 16);
            linkLabelExport.TabIndex = 3;
            linkLabelExport.TabStop = true;
            linkLabelExport.Text = "Export";
            // 
            // linkLabelImport
            // 
            linkLabelImport.AutoSize = true;
            linkLabelImport.Dock = DockStyle.Right;
            linkLabelImport.LinkBehavior = LinkBehavior.HoverUnderline;
            linkLabelImport.LinkColor = Color.FromArgb(25, 93, 186);
            linkLabelImport.Location = new Point(508, 0);
            linkLabelImport.Name = "linkLabelImport";
            linkLabelImport.Padding = new Padding(3, 3, 0, 0);
            linkLabelImport.Size = new Size(39, 16);
            linkLabelImport.TabIndex = 4;
            linkLabelImport.TabStop = true;
            linkLabelImport.Text = "Import";
            // 
            // radioBoth
            // 
            radioBoth.AutoSize = true;
            radioBoth.Checked = true;
            radioBoth.ForeColor = Color.FromArgb(30, 54, 88);
            radioBoth.Location = new Point(463, 17);
            radioBoth.Name = "radioBoth";
            radioBoth.Size = new Size(47, 17);
            radioBoth.TabIndex = 5;
            radioBoth.TabStop = true;
            radioBoth.Text = "Both";
            radioBoth.UseVisualStyleBackColor = true;
            radioBoth.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            label1.ForeColor = Color.FromArgb(30, 54, 88);
            label1.Location = new Point(3, 3);
            label1.Name = "label1";
            label1.Size = new Size(35, 13);
            label1.TabIndex = 8;
            label1.Text = "Filter:";
            // 
            // labelTodoRequested
            // 
            labelTodoRequested.AutoSize = true;
            labelTodoRequested.Font = new Font("Tahoma", 8F);
            labelTodoRequested.ForeColor = Color.FromArgb(30, 54, 88);
            labelTodoRequested.Location = new Point(3, 0);
            labelTodoRequested.Name = "labelTodoRequested";
            labelTodoRequested.Padding = new Padding(0, 4, 0, 0);
            labelTodoRequested.Size = new Size(29, 17);
            labelTodoRequested.TabIndex = 9;
            labelTodoRequested.Text = "Both";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(labelTodoRequested);
            flowLayoutPanel1.Controls.Add(exDownArrowButton1);
            flowLayoutPanel1.Controls.Add(labelActionType);
            flowLayoutPanel1.Controls.Add(exDownArrowButton2);
            flowLayoutPanel1.Controls.Add(checkBoxDoneFilter);
            flowLayoutPanel1.Location = new Point(41, 0);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(275, 20);
            flowLayoutPanel1.TabIndex = 12;
            // 
            // exDownArrowButton1
            // 
            exDownArrowButton1.BackColor = Color.Transparent;
            exDownArrowButton1.Location = new Point(38, 0);
            exDownArrowButton1.Margin = new Padding(3, 0, 3, 3);
            exDownArrowButton1.Name = "exDownArrowButton1";
            exDownArrowButton1.ShowFocus = false;
            exDownArrowButton1.Size = new Size(19, 19);
            exDownArrowButton1.TabIndex = 7;
            exDownArrowButton1.MouseDown += exDownArrowButton1_MouseDown;
            // 
            // labelActionType
            // 
            labelActionType.AutoSize = true;
            labelActionType.Font = new Font("Tahoma", 8F);
            labelActionType.ForeColor = Color.FromArgb(30, 54, 88);
            labelActionType.Location = new Point(63, 0);
            labelActionType.Name = "labelActionType";
            labelActionType.Padding = new Padding(0, 4, 0, 0);
            labelActionType.Size = new Size(18, 17);
            labelActionType.TabIndex = 11;
            labelActionType.Text = "All";
            // 
            // exDownArrowButton2
            // 
            exDownArrowButton2.BackColor = Color.Transparent;
            exDownArrowButton2.Location = new Point(87, 0);
            exDownArrowButton2.Margin = new Padding(3, 0, 3, 3);
            exDownArrowButton2.Name = "exDownArrowButton2";
            exDownArrowButton2.ShowFocus = false;
            exDownArrowButton2.Size = new Size(19, 19);
            exDownArrowButton2.TabIndex = 10;
            exDownArrowButton2.MouseDown += exDownArrowButton2_MouseDown;
            // 
            // checkBoxDoneFilter
            // 
            checkBoxDoneFilter.AutoSize = true;
            checkBoxDoneFilter.Checked = true;
            checkBoxDoneFilter.CheckState = CheckState.Checked;
            checkBoxDoneFilter.Font = new Font("Tahoma", 8.25F);
            checkBoxDoneFilter.ForeColor = Color.FromArgb(30, 54, 88);
            checkBoxDoneFilter.Location = new Point(112, 3);
            checkBoxDoneFilter.Name = "checkBoxDoneFilter";
            checkBoxDoneFilter.Padding = new Padding(6, 0, 0, 0);
            checkBoxDoneFilter.Size = new Size(142, 17);
            checkBoxDoneFilter.TabIndex = 12;
            checkBoxDoneFilter.Text = "Show Completed Items";
            checkBoxDoneFilter.UseVisualStyleBackColor = true;
            // 
            // exTextButtonAdd
            // 
            exTextButtonAdd.BackColor = Color.Transparent;
            exTextButtonAdd.Caption = "Create new Action Item";
            exTextButtonAdd.DialogResult = DialogResult.None;
            exTextButtonAdd.Dock = DockStyle.Right;
            exTextButtonAdd.Location = new Point(378, 0);
            exTextButtonAdd.Name = "exTextButtonAdd";
            exTextButtonAdd.ShowFocus = false;
            exTextButtonAdd.Size = new Size(130, 19);
            exTextButtonAdd.TabIndex = 6;
            exTextButtonAdd.TextColorDown = Color.FromArgb(56, 56, 56);
            exTextButtonAdd.TextColorNormal = Color.FromArgb(21, 66, 139);
            exTextButtonAdd.TextColorOver = Color.FromArgb(56, 56, 56);
            exTextButtonAdd.Visible = false;
            // 
            // stagesControl1
            // 
            stagesControl1.BackColor = Color.FromArgb(234, 243, 244);
            stagesControl1.Dock = DockStyle.Bottom;
            stagesControl1.InnerPadding = 5;
            stagesControl1.Location = new Point(0, 19);
            stagesControl1.Name = "stagesControl1";
            stagesControl1.SelectedIndex = 0;
            stagesControl1.Size = new Size(587, 18);
            stagesControl1.TabIndex = 0;
            // 
            // ActionItemsListPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(flowLayoutPanel1);
            Controls.Add(label1);
            Controls.Add(exTextButtonAdd);
            Controls.Add(radioBoth);
            Controls.Add(linkLabelImport);
            Controls.Add(linkLabelExport);
            Controls.Add(radioRequest);
            Controls.Add(radioTodo);
            Controls.Add(stagesControl1);
            Name = "ActionItemsListPanel";
            Size = new Size(587, 37);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Replaces every stage label with one label per string, in list order; an empty list
        /// leaves the strip empty.
        /// </summary>
        public void LoadList(List<string> list)
        {
            stagesControl1.SuspendLayout();
            stagesControl1.ClearControls();
            foreach (var stage in list)
            {
                const int position = 2;
                // Tag keeps the stage text, which stageButton_Click and FocusOn later read to
                // identify the stage; the width is the measured text width plus 5 pixels.
                var label = new Label
                            {
                                Tag = stage,
                                Text = stage,
                                AutoSize = false,
                                Font = Fonts.DefaultFont,
                                Width = TextRenderer.MeasureText(stage, Fonts.DefaultFont).Width + 5,
                                Location = new Point(position, 0),
                                Cursor = Cursors.Hand
                            };
                // stageButton_Click is handed to the strip as the label's handler, so every stage
                // reports clicks through the same path.
                var control = stagesControl1.AddControl(label, stageButton_Click);
                // The chained assignment sets the hand cursor on both the control returned by
                // AddControl and the panel itself.
                control.Cursor =
                    this.Cursor = Cursors.Hand;
            }
            stagesControl1.ResumeLayout();
        }

        public void FocusOn(string stage)
        {
            // A null or empty stage keeps the current selection; otherwise a negative index from
            // FindControlIndex becomes 0, so the first label is selected.
            if (!string.IsNullOrEmpty(stage))
                stagesControl1.SelectedIndex = Math.Max(0, stagesControl1.FindControlIndex(c => stage.Equals(c.Tag)));

            // StageClicked is raised even when the selection did not change, using
            // Control.MouseButtons, the buttons held down at the moment of the call, not a real
            // click.
            InvokeStageClicked(new EventArgs<string, MouseButtons>(stagesControl1.Selected.Tag.ToString(), Control.MouseButtons));
        }

        [DefaultValue(true)]
        public bool StagesVisible
        {
            get { return stagesVisible; }

            set
            {
                // Returning early on an unchanged value keeps Height from being adjusted twice.
                if (stagesVisible == value) return;

                stagesVisible = value;
                stagesControl1.Visible = value;

                if (value)
                {
                    // The panel grows or shrinks by the strip's height; with the designer sizes,
                    // hiding takes 37 down to 19 and showing brings it back to 37.
                    Height += stagesControl1.Height;
                }
                else
                {
                    Height -= stagesControl1.Height;
                }
            }
        }

        #region Private methods

        private void menuButton_click(object sender, EventArgs e)
        {
        }

        private void stageButton_Click(object sender, MouseEventArgs e)
        {
            // The label's Tag was set to the stage string in LoadList; the actual button is passed
            // on so subscribers can tell, for example, a right click from a left click.
            var stage = ((Control)sender).Tag.ToString();
            InvokeStageClicked(new EventArgs<string, MouseButtons>(stage, e.Button));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Subscribers attach directly to the stage strip's own BackgroundClick event.
        /// </summary>
        public event MouseEventHandler BackgroundClick
        {
            add { stagesControl1.BackgroundClick += value; }
            remove { stagesControl1.BackgroundClick -= value; }
        }

        public event EventHandler<EventArgs<string, MouseButtons>> StageClicked;
        private void InvokeStageClicked(EventArgs<string, MouseButtons> e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot cause a null invocation.
            var handler = StageClicked;
            if (handler != null) handler(this, e);
        }

        public void ClearStages()
        {
            stagesControl1.SuspendLayout();
            stagesControl1.ClearControls();
            stagesControl1.ResumeLayout();
        }

        #endregion

        private bool bothChecked;

        public bool BothChecked
        {
            get { return bothChecked; }
            set { bothChecked = value; }
        }

        private bool todoChecked;

        public bool TodoChecked
        {
            get { return todoChecked; }
            set { todoChecked = value; }
        }

        private bool requestsChecked;

        public bool RequestsChecked
        {
            get { return requestsChecked; }
            set { requestsChecked = value; }
        }

        public event EventHandler TodoCheckedChanged;
        private void InvokeTodoCheckedChanged()
        {
            var handler = TodoCheckedChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler RequestsCheckedChanged;
        private void InvokeRequestsCheckedChanged()
        {
            var handler = RequestsCheckedChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler BothCheckedChanged;
        private void InvokeBothCheckedChanged()
        {
            var handler = BothCheckedChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// A null tag in the event arguments means all action types, as sent by the "All" entry of
        /// ActionTypeMenu.
        /// </summary>
        public event EventHandler<TagEventArgs> TodoItemChanged;

        private void InvokeTodoItemChanged(ITag todoTag)
        {
            var handler = TodoItemChanged;
            if (handler != null) handler(this, new TagEventArgs(todoTag));
        }

        /// <summary>
        /// Visibility is read from and written to the link control itself, so there is no separate
        /// field to keep in step.
        /// </summary>
        public bool ShowExportLink
        {
            get { return linkLabelExport.Visible; }
            set { linkLabelExport.Visible = value; }
        }

        public bool ShowImportLink
        {
            get { return linkLabelImport.Visible; }
            set { linkLabelImport.Visible = value; }
        }

        public event LinkLabelLinkClickedEventHandler ImportLinkClicked
        {
            add { linkLabelImport.LinkClicked += value; }
            remove { linkLabelImport.LinkClicked -= value; }
        }

        public event LinkLabelLinkClickedEventHandler ExportLinkClicked
        {
            add { linkLabelExport.LinkClicked += value; }
            remove { linkLabelExport.LinkClicked -= value; }
        }

        private void exDownArrowButton1_MouseDown(object sender, MouseEventArgs e)
        {
            // The arrow button is a child of flowLayoutPanel1, so its bottom-right corner is
            // converted from that panel's coordinates to screen coordinates to anchor the menu
            // there.
            ContextMenusManager.OpenMenu(flowLayoutPanel1.PointToScreen(new Point(exDownArrowButton1.Right, exDownArrowButton1.Bottom)),
                                         todoRequestMenu, "ActionsExplorer", false);
        }

        private void exDownArrowButton2_MouseDown(object sender, MouseEventArgs e)
        {
            ContextMenusManager.OpenMenu(flowLayoutPanel1.PointToScreen(new Point(exDownArrowButton2.Right, exDownArrowButton2.Bottom)),
                                         actionTypeMenu, "ActionsExplorer", false);
        }

        /// <summary>
        /// Forwards subscriptions to the "Show Completed Items" check box, which starts checked.
        /// </summary>
        public event EventHandler CheckedChanged
        {
            add { checkBoxDoneFilter.CheckedChanged += value; }
            remove { checkBoxDoneFilter.CheckedChanged -= value; }
        }

        public bool DoneFilterChecked
        {
            get { return checkBoxDoneFilter.Checked; }
            set { checkBoxDoneFilter.Checked = value; }
        }

        private class TodoRequestMenu : MenuActions
        {
            private readonly ActionItemsListPanel panel;

            public TodoRequestMenu(ActionItemsListPanel panel)
            {
                this.panel = panel;
                AddMenuAction(TodoAction);
                AddMenuAction(RequestAction);
                AddMenuAction(BothAction);
            }

            /// <summary>
            /// Builds a new MenuAction on every read; the constructor reads it once.
            /// </summary>
            private MenuAction TodoAction
            {
                get
                {
                    var image = Resources.ToDo_true;
                    return new MenuAction("Show Todo Items", image, Todo);
                }
            }

            private void Todo()
            {
                panel.TodoChecked = true;
                panel.RequestsChecked = false;
                panel.BothChecked = false;
                panel.InvokeTodoCheckedChanged();
                panel.labelTodoRequested.Text = "Todo";
            }

            private MenuAction RequestAction
            {
                get
                {
                    var image = Resources.ToDo_true;
                    return new MenuAction("Show Requested Items", image, Request);
                }
            }

            private void Request()
            {
                panel.TodoChecked = false;
                panel.RequestsChecked = true;
                panel.BothChecked = false;
                panel.InvokeRequestsCheckedChanged();
                panel.labelTodoRequested.Text = "Requested";
            }

            private MenuAction BothAction
            {
                get
                {
                    return new MenuAction("Show Both", null, Both);
                }
            }

            private void Both()
            {
                // Same order again; subscribers listen to BothCheckedChanged for this choice, not
                // to the other two events.
                panel.TodoChecked = false;
                panel.RequestsChecked = false;
                panel.BothChecked = true;
                panel.InvokeBothCheckedChanged();
                panel.labelTodoRequested.Text = "Both";
            }
        }

        private class ActionTypeMenu : MenuActions
        {
            private readonly ActionItemsListPanel panel;

            public ActionTypeMenu(ActionItemsListPanel panel)
            {
                this.panel = panel;
                AddMenuAction(TodoAction);
            }

            private MenuAction TodoItemAction(ITag todoTag)
            {
                var image = Resources.ToDo_true;
                // The menu text is the tag's caption with the "To Do: " prefix removed, e.g. "To
                // Do: Review" becomes "Review"; the lambda captures the tag so the event later
                // carries this exact tag.
                return new MenuAction(todoTag.Caption.Replace("To Do: ", string.Empty), image, () => panel.InvokeTodoItemChanged(todoTag));
            }

            private MenuAction TodoAction
            {
                get
                {
                    var image = Resources.ToDo_true;
                    return new MenuAction("All", image, Todo);
                }
            }

            private void Todo()
            {
                panel.InvokeTodoItemChanged(null);
                panel.labelActionType.Text = "All";
            }
        }
    }
}
