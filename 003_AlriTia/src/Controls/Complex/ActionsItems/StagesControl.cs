/*
 * Shows a horizontal strip of controls, each wrapped in a ControlContainer inside panel1, and
 * slides the whole strip so the selected item sits on a center point. Selection comes from
 * SelectedIndex, from a left click on an item, or from the next and previous buttons, which move
 * that center point by the selected item's width. BringControlToCenter computes one horizontal
 * offset, clears every item's selected look and hands the new Left values to a ControlTransition.
 * When the slide ends, its callback marks the item at selectedIndex as selected and sets the
 * buttons' enabled state from the overflow. The InnerControls list and panel1's child collection
 * are kept in the same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Indi.Extra;
using static AlriTia.Extra.More;
using static AlriTia.Extra.More.Generics;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;
using AlriTia.Properties;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Complex.ActionsItems
{
    [ToolboxItem(true)]
    public class StagesControl : UserControl
    {   
        /// <summary>
        /// Panel that hosts one item control and switches between a normal and a selected
        /// background. It also turns mouse presses on its child into its own click events, because
        /// the child receives those presses directly.
        /// </summary>
        private class ControlContainer : BackgroundPanel
        {
            #region Fields

            Background _selectedBackgroundCustom;
            Background selectedBackground;
            Background _normalBackgroundCustom;
            private bool selected;
            private Control _Control;
            #endregion

            #region Properties

            public Control Control
            {
                get { return _Control; }
                set { _Control = value; }
            }
            public Background SelectedBackgroundCustom
            {
                get
                {
                    return _selectedBackgroundCustom;
                }
                set
                {
                    _selectedBackgroundCustom = value;
                    // The value is applied at once only while selected; otherwise it takes effect
                    // on the next switch to selected.
                    if (Selected && value != null)
                    {
                        Background = _selectedBackgroundCustom;
                    }
                }
            }
            /// <summary>
            /// Falls back to a stretched image built from three button pieces at the current Width,
            /// and builds it anew each time it is read.
            /// </summary>
            private Background _SelectedBackground
            {
                get
                {
                    if (SelectedBackgroundCustom != null)
                        return SelectedBackgroundCustom;
                    else
                        return FactoryBackgrounds.StrechedImage(GraphicAssistant.AssembleImage(Resources.button_left_regular, Resources.button_fill_regular, Resources.button_right_regular, Width));
                }
            }
            public Background NormalBackgroundCustom
            {
                get
                {
                    return _normalBackgroundCustom;
                }
                set
                {
                    _normalBackgroundCustom = value;
                    if (!Selected && value != null)
                    {
                        Background = _normalBackgroundCustom;
                    }
                }
            }
            /// <summary>
            /// Falls back to the same arrow picture that the constructor sets.
            /// </summary>
            public Background _NormalBackground
            {
                get
                {
                    if (NormalBackgroundCustom != null)
                        return NormalBackgroundCustom;
                    else
                        return FactoryBackgrounds.BackgroundPicture(Resources.ExtendPanel_ArrowRight, FactoryBackgrounds.PictureAlignment.Auto);
                }
            }
            /// <summary>
            /// Only a real change swaps Background, so setting the same value twice does nothing.
            /// </summary>
            public bool Selected
            {
                get
                {
                    return selected;
                }
                set
                {
                    if (selected == value)
                        return;

                    selected = value;
                    if (value)
                        Background = _SelectedBackground;
                    else
                    {
                        Background = _NormalBackground;
                    }
                }
            }
            #endregion

            #region Events

            public event EventHandler<EventArgs<ControlContainer, MouseButtons>> MouseClicked;
            public event MouseEventHandler ControlClicked;
            #endregion

            #region Methods

            private void InvokeClicked(MouseEventArgs e)
            {
                MouseEventHandler handler = ControlClicked;
                if (handler != null) handler.Invoke(Control, e);
            }
            private void InvokeMouseClicked(EventArgs<ControlContainer, MouseButtons> e)
            {
                EventHandler<EventArgs<ControlContainer, MouseButtons>> handler = MouseClicked;
                if (handler != null) handler.Invoke(this, e);
            }
            /// <summary>
            /// WM_PARENTNOTIFY arrives here when a child window gets a mouse press, and the low
            /// word of WParam names which press it was.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case (int)Win32API.WindowMessages.WM_PARENTNOTIFY:
                        MouseButtons button;
                        switch (Win32API.Get_LowOrder(m.WParam))
                        {
                            case (int)Win32API.WindowMessages.WM_LBUTTONDOWN:
                                button = MouseButtons.Left;
                                break;
                            case (int)Win32API.WindowMessages.WM_RBUTTONDOWN:
                                button = MouseButtons.Right;
                                break;
                            // Other notifications raise neither event.
                            default:
                                base.WndProc(ref m);
                                return;
                        }
                        // MouseClicked carries this container, while ControlClicked carries the
                        // inner control as sender along with the screen-based MousePosition.
                        InvokeMouseClicked(new EventArgs<ControlContainer, MouseButtons>(this, button));
                        InvokeClicked(new MouseEventArgs(button, 0, MousePosition.X, MousePosition.Y, 0));
                        // Falls through to the single base call below, so the message is still
                        // processed normally.
                        break;
                }
                base.WndProc(ref m);
            }
            #endregion

            public ControlContainer()
            {
                Background = FactoryBackgrounds.BackgroundPicture(Resources.ExtendPanel_ArrowRight, FactoryBackgrounds.PictureAlignment.Auto);
                Background.HoldDispose = true;
            }

            protected override void Dispose(bool disposing)
            {
                if (selectedBackground != null)
                {
                    selectedBackground.HoldDispose = false;
                    selectedBackground.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        #region Fields

        private ExHistoryNext exHistoryNext1;
        private ExHistoryPrev exHistoryPrev1;
        private Panel panel1;
        private IContainer components = null;
        /// <summary>
        /// Index into InnerControls of the centered item, or -1 while the strip is empty.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// X position in panel1 on which the selected item is centered. It equals Center until the
        /// next or previous button shifts it.
        /// </summary>
        private int currentCenter = 0;
        /// <summary>
        /// Forces BringControlToCenter to animate again after the center point moved, even when the
        /// index has not changed.
        /// </summary>
        private bool currentCenterChanged;
        private ControlTransition _controlTransition;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the index of the control which is brought to center.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            // BringControlToCenterByIndex ignores an index outside the list, so no slide happens
            // for one.
            set
            {
                BringControlToCenterByIndex(value);
                selectedIndex = value;
            }
        }
        /// <summary>
        /// Gets the display control which is located at the SelectedIndex index of the inner list
        /// </summary>
        public Control Selected
        {
            // Returns the ControlContainer wrapper, not the control given to InsertControl; with
            // SelectedIndex at -1 the list indexer throws.
            get { return InnerControls[SelectedIndex]; }
        }
        List<ControlContainer> InnerControls { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Matches on each wrapped control but returns the container, or null when none matches.
        /// </summary>
        public Control FindControl(Predicate<Control> condition)
        {
            return InnerControls.Find(cc => condition(cc.Control));
        }
        /// <summary>
        /// Returns -1 when no container matches.
        /// </summary>
        public int FindControlIndex(Predicate<Control> condition)
        {
            return InnerControls.FindIndex(cc => condition(cc.Control));
        }
        public Control AddControl(Control control, MouseEventHandler onClick)
        {
            return InsertControl(control, InnerControls.Count, onClick);
        }

        /// <summary>
        /// These settings are read only when an item is inserted, so changing them later leaves
        /// existing items as they are.
        /// </summary>
        public Background ItemBackground { get; set; }
        public Background ItemSelectedBackground { get; set; }
        public Size CustomItemSize { get; set; }

        public int InnerPadding { get; set; }

        /// <summary>
        /// Inserts a control.
        /// </summary>
        /// <param name="control">Control to be displayed.</param>
        /// <param name="index">Index in the inner list.</param>
        public Control InsertControl(Control control, int index, MouseEventHandler onClick)
        {
            Control next = null;
            Control prev = null;

            ControlContainer ctrl = new ControlContainer(){Tag = control.Tag};
            ctrl.NormalBackgroundCustom = ItemBackground;
            ctrl.SelectedBackgroundCustom = ItemSelectedBackground;
            // With no custom size the container is 14 wider and 8 lower than the control, so 80x30
            // becomes 94x22.
            if (CustomItemSize.IsEmpty) ctrl.Size = Size.Add(control.Size, new Size(14, -8));
            else
            {
                ctrl.Size = CustomItemSize;
            }
            ctrl.Control = control;
            ctrl.Controls.Add(control);

            // The new item goes after the previous item, or to the left of the current first item,
            // or, for the very first item, centered on currentCenter and selected at once.
            if (index - 1 > -1)
            {
                prev = InnerControls[index - 1];
                ctrl.Left = prev.Right + InnerPadding;
            }
            else
            {
                if (InnerControls.Count > 0)
                    ctrl.Left = InnerControls[0].Left - InnerPadding - ctrl.Width;
                else
                {
                    ctrl.Left = currentCenter - (ctrl.Width / 2);
                    selectedIndex = 0;
                    ctrl.Selected = true;
                }
            }

            // Items from index onward are moved right so that they follow the new container.
            if (index < InnerControls.Count)
            {
                int count = InnerControls.Count;
                int left = ctrl.Right + InnerPadding;

                for (int i = index; i < count; i++)
                {
                    next = InnerControls[i];
                    next.Left = left + InnerPadding;
                    left = next.Right;
                }
            }

            InnerControls.Insert(index, ctrl);
            // Keeps selectedIndex on the same container: with 2 selected, inserting at 1 makes it
            // 3. The first insertion skips this step because it has already set 0.
            if (InnerControls.Count > 1 && index <= selectedIndex) selectedIndex++;
            panel1.Controls.Add(ctrl);
            // Keeps panel1's child order the same as the list order.
            panel1.Controls.SetChildIndex(ctrl, index);

            // Runs after the insert because ReCheckOverFlow reads the first and last list entries
            // and needs the list to be non-empty.
            ReCheckOverFlow();
            ctrl.ControlClicked += onClick;

            // Removing the handler before adding it keeps it from being attached twice.
            ctrl.MouseClicked -= c_MouseClicked;
            ctrl.MouseClicked += c_MouseClicked;

            return ctrl;
        }
        /// <summary>
        /// Forwards to panel1's MouseClick, which is raised for clicks on the panel area itself.
        /// </summary>
        public event MouseEventHandler BackgroundClick
        {
            add
            {
                panel1.MouseClick += value;
            }
            remove
            {
                panel1.MouseClick -= value;
            }
        }
        #endregion

        #region Events

        void c_MouseClicked(object sender, EventArgs<ControlContainer, MouseButtons> e)
        {
            // Right presses are ignored here, but they still reach ControlClicked subscribers.
            if (e.Value2 != MouseButtons.Left) return;
            // Resets a center point moved by the next or previous buttons back to the panel middle
            // before the clicked item is centered.
            ReCenter(false);
            BringControlToCenter(e.Value);
        }

        #endregion

        private int Center
        {
            get
            {
                // The designer width of 348 gives 174.
                return panel1.Width / 2;
            }
        }
        private void ReCenter(bool bringControlToCenter)
        {
            // Acts only when the panel middle has moved. It sets the flag so the next
            // BringControlToCenter runs even for the same index, and with bringControlToCenter
            // true it re-centers the selected item.
            if (currentCenter == Center) return;

            currentCenter = Center;
            currentCenterChanged = true;
            if (bringControlToCenter && SelectedIndex > -1 && InnerControls.Count > 0) BringControlToCenter(InnerControls[SelectedIndex]);
        }
        private void ReCheckOverFlow()
        {
            // Next is enabled when the last item reaches past the right padding, and Previous when
            // the first item starts left of InnerPadding.
            exHistoryNext1.Enabled = InnerControls[InnerControls.Count - 1].Right > panel1.Width - InnerPadding;
            exHistoryPrev1.Enabled = InnerControls[0].Left < InnerPadding;
        }
        private void BringControlToCenterByIndex(int index)
        {
            if (index < 0 || InnerControls.Count <= index || InnerControls.Count == 0) return;

            ControlContainer ctrl = InnerControls[index];

            BringControlToCenter(ctrl);
        }
        private void BringControlToCenter(ControlContainer control)
        {
            if (control == null) return;

            int index = InnerControls.IndexOf(control);

            // There is nothing to do when this item is already centered on an unchanged center
            // point.
            if (selectedIndex == index && !currentCenterChanged) return;

            currentCenterChanged = false;

            selectedIndex = index;

            // This offset puts the item's middle on currentCenter: Left 200, Width 60 and
            // currentCenter 174 give 200 - 144 = 56, so every item moves 56 to the left.
            int deltaX = control.Left - (currentCenter - (control.Width / 2));

            // Stops any running animation before starting the new one.
            _controlTransition.Reset();


            var instructions = new List<ControlTransition.TransitionedPropertyInfo>();
            foreach (ControlContainer cc in InnerControls)
            {
                // Items stay unselected during the slide, and transition_Callback selects the
                // target at the end.
                cc.Selected = false;
                instructions.Add(new ControlTransition.TransitionedPropertyInfoLeft(cc, cc.Left - deltaX));
            }

            _controlTransition.Run(instructions.ToArray());
        }

        void transition_Callback(object sender, EventArgs e)
        {
            // The callback may come from another thread, so it re-enters itself through Invoke on
            // the UI thread.
            if (InvokeRequired)
            {
                EventHandler deleg = transition_Callback;
                Invoke(deleg, new object[] {sender, e});
            }
            else
            {
                ControlContainer container = InnerControls[selectedIndex];
                container.Selected = true;
                container.Refresh();
                ReCheckOverFlow();
            }
        }

        private void exHistoryNext1_Click(object sender, EventArgs e)
        {
            // Moving the center left slides the strip left by one selected width, so center 174
            // with width 60 gives 114. The flag makes BringControlToCenter animate although the
            // index is unchanged.
            currentCenter -= Selected.Width;
            currentCenterChanged = true;

            BringControlToCenter(InnerControls[SelectedIndex]);
        }

        private void exHistoryPrev1_Click(object sender, EventArgs e)
        {
            // Mirror of the next button: the strip slides right by one selected width.
            currentCenter += Selected.Width;
            currentCenterChanged = true;

            BringControlToCenter(InnerControls[SelectedIndex]);
        }


        /// <summary>
        /// Removes the containers from both the list and panel1.
        /// </summary>
        public void ClearControls()
        {
            InnerControls.Clear();
            panel1.Controls.Clear();
        }

        public StagesControl()
        {
            _controlTransition = new ControlTransition {TransitionType = new Indi.Extra.Transitions.TransitionType_EaseInEaseOut(250)};
            _controlTransition.Callback += transition_Callback;
            InitializeComponent();
            InnerControls = new List<ControlContainer>();
            InnerPadding = 5;
            // Center reads panel1, so currentCenter can be taken only after InitializeComponent
            // has created it.
            currentCenter = Center;
            selectedIndex = -1;
        }

        private void StagesControl_SizeChanged(object sender, EventArgs e)
        {
            // panel1 is anchored on all sides, so resizing moves its middle and the selected item
            // is re-centered on it.
            ReCenter(true);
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
            this.panel1 = new Panel();
            this.exHistoryPrev1 = new ExHistoryPrev();
            this.exHistoryNext1 = new ExHistoryNext();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Location = new Point(23, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(348, 18);
            this.panel1.TabIndex = 2;
            // 
            // exHistoryPrev1
            // 
            this.exHistoryPrev1.BackColor = Color.Transparent;
            this.exHistoryPrev1.Enabled = false;
            this.exHistoryPrev1.Location = new Point(3, 1);
            this.exHistoryPrev1.Name = "exHistoryPrev1";
            this.exHistoryPrev1.ShowFocus = false;
            this.exHistoryPrev1.Size = new Size(14, 16);
            this.exHistoryPrev1.TabIndex = 1;
            this.exHistoryPrev1.Click += new EventHandler(this.exHistoryPrev1_Click);
            // 
            // exHistoryNext1
            // 
            this.exHistoryNext1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.exHistoryNext1.BackColor = Color.Transparent;
            this.exHistoryNext1.Enabled = false;
            this.exHistoryNext1.Location = new Point(377, 1);
            this.exHistoryNext1.Name = "exHistoryNext1";
            this.exHistoryNext1.ShowFocus = false;
            this.exHistoryNext1.Size = new Size(14, 16);
            this.exHistoryNext1.TabIndex = 0;
            this.exHistoryNext1.Click += new EventHandler(this.exHistoryNext1_Click);
            // 
            // StagesControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.exHistoryPrev1);
            this.Controls.Add(this.exHistoryNext1);
            this.Name = "StagesControl";
            this.Size = new Size(394, 18);
            this.SizeChanged += new EventHandler(this.StagesControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
