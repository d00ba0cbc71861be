/*
 * Shows the current task type as a label over a drop-down button inside a tool strip, so the
 * control reads like a combo box. Each menu item is a ToolStripTaskItemType; clicking one writes
 * its caption into the button and raises SelectedTypeEvent, and taskTypeItem_SelectedTypeEvent
 * turns that into SelectedValue plus a SelectionChanged event. The button's text is copied into
 * the label, and clicking the label opens or closes the menu. Styling and sizing run once, on the
 * first Load. SnapShot stores the selection and later replays it by clicking the matching item.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using static AlriTia.Extra.MoreQuameLia.Theme.Renderers;
using static AlriTia.Extra.MoreQuameLia.Types;
using static AlriTia.Windows.ManageFacade;

#endregion

namespace AlriTia.Controls.Wall.Controls
{
    public partial class TaskTypeSelectionCombo : UserControl
    {
        #region Events

        public event EventHandler AfterTaskTypesLoaded;

        #endregion

        #region Data

        /// <summary>
        /// Stays false until the first Load. UpdateSize returns early while it is false, so size
        /// events raised during InitializeComponent do nothing before the strip has been styled.
        /// </summary>
        private bool loaded;

        #endregion

        #region Constructors

        public TaskTypeSelectionCombo()
        {
            InitializeComponent();
        }

        #endregion

        #region Members

        /// <summary>
        /// The drop-down is cast to ToolStripDropDownMenu so that ShowImageMargin can be turned
        /// off. This drops the image column, so item text starts at the menu's left edge.
        /// </summary>
        private void InitTaskTypeCombo()
        {
            taskTypeField.Renderer = new TransparentRenderer();
            taskTypeField.ForeColor = Color.Black;
            taskTypeField.BackColor = Color.White;

            ((ToolStripDropDownMenu)viewDropDown.DropDown).ShowImageMargin = false;
            viewDropDown.DropDown.BackColor = Color.FromArgb(255, 240, 240, 240);
        }

        [DefaultValue("")]
        public string EmptyValue
        {
            get { return emptyValue; }
            set { emptyValue = value; }
        }

        /// <summary>
        /// Clears only SelectedValue. The button text, the label and the highlighted item keep
        /// their current values, and SelectionChanged is not raised.
        /// </summary>
        public void Reset()
        {
            SelectedValue = null;
        }

        /// <summary>
        /// SelectedValue becomes a new placeholder with ID 0 and the caption "none", not the first
        /// item's TaskType. The first item is only highlighted, and the displayed text becomes
        /// "none". SelectionChanged is not raised.
        /// </summary>
        public void SelectFirst()
        {
            SelectedValue = new TagClassFake { ID = 0, Caption = "none" };

            if (viewDropDown.DropDownItems.Count > 0)
                viewDropDown.DropDownItems[0].Select();
            viewDropDown.Text = SelectedValue.Caption;
        }

        /// <summary>
        /// Uses FindIndex on a parallel list to locate the item whose TaskType.ID equals tagID. If
        /// there is no match, nothing changes. Unlike a click, this sets SelectedValue and the text
        /// directly, so SelectionChanged is not raised. The label still updates through
        /// viewDropDown_TextChanged.
        /// </summary>
        public void SelectByTagID(long tagID)
        {
            ToolStripItem[] dropDownItems = new ToolStripItem[viewDropDown.DropDownItems.Count];
            viewDropDown.DropDownItems.CopyTo(dropDownItems, 0);
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>(dropDownItems);
            // Every drop-down item is expected to be a ToolStripTaskItemType with a TaskType. The
            // taskItems list keeps the same indexes as DropDownItems.
            List<ToolStripTaskItemType> taskItems = toolStripItems.ConvertAll(delegate(ToolStripItem item) { return item as ToolStripTaskItemType; });
            int index = taskItems.FindIndex(delegate(ToolStripTaskItemType taskItem)
            {
                return taskItem.TaskType.ID == tagID;
            });

            if (index < 0)
                return;
            if (viewDropDown.DropDownItems.Count > index)
                viewDropDown.DropDownItems[index].Select();
            SelectedValue = taskItems[index].TaskType;
            viewDropDown.Text = SelectedValue.Caption;
        }

        public bool IsEmpty
        {
            get { return isEmpty; }
            private set { isEmpty = value; }
        }

        public ITag SelectedValue
        {
            get { return selectedValue; }
            private set { selectedValue = value; }
        }

        #endregion

        #region Design

        #region ToolStripTaskItemType

        /// <summary>
        /// A menu item that carries its ITag and a reference to the owning drop-down button. Its
        /// width is copied from the button when it is constructed.
        /// </summary>
        private class ToolStripTaskItemType : ToolStripMenuItem
        {
            #region Events

            public event EventHandler<TaskTypeEventArgs> SelectedTypeEvent;

            #endregion

            #region Data

            private readonly ToolStripDropDownButton dropDownButton;

            #endregion

            #region Constructors

            public ToolStripTaskItemType(string caption, ITag taskType, ToolStripDropDownButton dropDownButton)
                : base(caption)
            {
                TaskType = taskType;
                this.dropDownButton = dropDownButton;
                AutoSize = true;
                Width = dropDownButton.Width;

                BackColor = Color.DarkKhaki;
            }

            #endregion

            #region Members

            /// <summary>
            /// Runs base.OnClick first, then copies its caption into the button, which also updates
            /// the label. Finally it raises SelectedTypeEvent with its TaskType, so a subscriber
            /// can record the selection.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                dropDownButton.Text = Text;

                if (SelectedTypeEvent != null)
                    SelectedTypeEvent(this, new TaskTypeEventArgs { TaskType = TaskType });
            }

            private ITag taskType;
            public ITag TaskType
            {
                get { return taskType; }
                set { taskType = value; }
            }

            #endregion

            #region Design

            #region Events

            internal class TaskTypeEventArgs : EventArgs
            {
                #region Data

                private ITag taskType;

                #endregion

                #region Members

                public ITag TaskType
                {
                    get { return taskType; }
                    set { taskType = value; }
                }

                #endregion
            }

            #endregion

            #endregion
        }

        #endregion

        #region SnapShot

        /// <summary>
        /// Restore finds the item in the target whose TaskType.ID equals the stored one and calls
        /// PerformClick on it. This takes the same path as a user click, so SelectionChanged fires.
        /// If TaskType is null, the list is empty, or nothing matches, Restore does nothing. Every
        /// item must be a ToolStripTaskItemType, because each one is cast while searching.
        /// </summary>
        public class SnapShot
        {
            #region Members

            public void Restore(TaskTypeSelectionCombo target)
            {
                if (TaskType != null)
                    if (target.viewDropDown.DropDownItems.Count > 0)
                    {
                        ToolStripItem[] dropDownItems = new ToolStripItem[target.viewDropDown.DropDownItems.Count];
                        target.viewDropDown.DropDownItems.CopyTo(dropDownItems, 0);
                        List<ToolStripItem> toolStripItems = new List<ToolStripItem>(dropDownItems);
                        ToolStripItem match = toolStripItems.Find(delegate(ToolStripItem item) { return ((ToolStripTaskItemType)item).TaskType.ID == TaskType.ID; });
                        if (match != null)
                            match.PerformClick();
                    }
            }

            public static SnapShot CreateSnapShot(TaskTypeSelectionCombo host)
            {
                return new SnapShot { TaskType = host.SelectedValue };
            }

            private ITag taskType;
            public ITag TaskType
            {
                get { return taskType; }
                set { taskType = value; }
            }

            #endregion
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Change event.
        /// </summary>
        public event EventHandler<TagEventArgs> SelectionChanged;

        #endregion

        #region Data

        private String emptyValue;
        private bool isEmpty;
        private ITag selectedValue;

        #endregion

        #region Members

        /// <summary>
        /// Records the chosen tag before raising SelectionChanged, so a handler that reads
        /// SelectedValue already sees the new value.
        /// </summary>
        private void taskTypeItem_SelectedTypeEvent(object sender, ToolStripTaskItemType.TaskTypeEventArgs e)
        {
            SelectedValue = e.TaskType;

            if (SelectionChanged != null)
            {
                SelectionChanged(this, new TagEventArgs(e.TaskType));
            }
        }

        /// <summary>
        /// The loaded flag makes the styling and first sizing run only once, even if Load is raised
        /// again.
        /// </summary>
        private void TaskTypeSelectionCombo_Load(object sender, EventArgs e)
        {
            if (loaded) return;
            loaded = true;

            InitTaskTypeCombo();
            UpdateSize();
        }

        /// <summary>
        /// Selects through PerformClick, unlike SelectByTagID, so SelectionChanged fires. Each item
        /// is cast to ToolStripTaskItemType. A match for taskTypeID is expected, because the result
        /// of Find is clicked without a check.
        /// </summary>
        public void LoadSelectedValue(long taskTypeID)
        {
            if (viewDropDown.DropDownItems.Count > 0)
            {
                ToolStripItem[] dropDownItems = new ToolStripItem[viewDropDown.DropDownItems.Count];
                viewDropDown.DropDownItems.CopyTo(dropDownItems, 0);
                List<ToolStripItem> toolStripItems = new List<ToolStripItem>(dropDownItems);
                toolStripItems.Find(delegate(ToolStripItem item) { return ((ToolStripTaskItemType)item).TaskType.ID == taskTypeID; }).PerformClick();
            }
        }

        /// <summary>
        /// Fits the button to the strip with 4 pixels to spare and keeps the open menu at least
        /// that wide. For example, a strip 73 pixels wide gives a 69-pixel button and a menu of at
        /// least 69×21. The strip is anchored on all four sides, so resizing the control triggers
        /// both size handlers; repeating the call gives the same result.
        /// </summary>
        private void UpdateSize()
        {
            if (!loaded) return;

            var width = taskTypeField.Width - 4;
            viewDropDown.Width = width;
            viewDropDown.DropDown.MinimumSize = new Size(width, 21);
        }

        private void taskTypeField_SizeChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        private void TaskTypeSelectionCombo_SizeChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        /// <summary>
        /// The label sits over the strip, so clicks on it are passed on to toggle the drop-down.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            if (!viewDropDown.DropDown.Visible)
                viewDropDown.ShowDropDown();
            else
            {
                viewDropDown.HideDropDown();
            }
        }

        /// <summary>
        /// Keeps the label showing the button's current text, whether that text was set by a click,
        /// SelectFirst or SelectByTagID.
        /// </summary>
        private void viewDropDown_TextChanged(object sender, EventArgs e)
        {
            label1.Text = viewDropDown.Text;
        }

        #endregion
    }
}
