/*
 * Hosts a conversation item creator that is shown in a pop-up window over this control instead of
 * inside it. The designer code adds the inner creator as a child, and LoadControl then takes it
 * out again at run time. A mouse click calls OpenFloat, which gets a FlatWindow for the creator
 * from DialogsAssistant, sized and placed over this control, and focuses the clicked part. When
 * that window closes, the creator is taken back out of it and this control is invalidated. The
 * interface members mostly forward to the inner creator, whose Close event is raised again with
 * this control as sender.
 */
using System;
using System.Windows.Forms;
using AlriTia.Controls.Tagging;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;
using AlriTia.Proxies;
using System.ComponentModel;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows;

namespace AlriTia.Controls.Complex.FloatControls
{
    [ToolboxItem(true)]
    public partial class ConversationItemCreatorFloat : Control, IDialogPaneProxy, IContentItemCreator
    {

        private bool doRepaint = true;
        private bool canPaint = false;
        private System.Drawing.Bitmap Buffer = new System.Drawing.Bitmap(1, 1);
        private System.Drawing.Size size = System.Drawing.Size.Empty;
        private bool holdCloseOnDeactivate;
        private IQuameLiaCoreDataProvider dataProvider;

        public ConversationItemCreatorFloat()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it removes the child that
            // InitializeComponent adds.
            LoadControl();
            conversationItemCreator1.Close += InvokeClose;
        }

        private void LoadControl()
        {
            // In design mode the creator stays a child, so the designer still draws it in place.
            if (DesignMode) { return; }
            // Outside design mode the creator is not drawn inside this control; OpenFloat hands it
            // to a pop-up window instead.
            Controls.Remove(conversationItemCreator1);
            if (conversationItemCreator1.IsDisposed) { return; }
            canPaint = true;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (!canPaint) { return; }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            OpenFloat(e.Location);
        }

        private void OpenFloat(System.Drawing.Point location)
        {
            // The window is 4 pixels smaller than this control in each direction, for example
            // 224×98 gives 220×94.
            System.Drawing.Size size = new System.Drawing.Size(Width - 4, Height - 4);
            // Converting Point.Empty gives this control's top-left corner in screen coordinates,
            // which is where the window opens.
            System.Drawing.Point point = PointToScreen(System.Drawing.Point.Empty);
            FlatWindow floatWindow = DialogsAssistant.GetWindow<FlatWindow>(conversationItemCreator1, point, size);
            floatWindow.AutoSize = false;
            floatWindow.Size = size;
            floatWindow.Proxy = this;
            floatWindow.ShadowVisible = false;
            // A Closing handler is attached to each new window, so the creator is detached
            // whenever that window closes.
            floatWindow.Closing += new System.ComponentModel.CancelEventHandler(floatWindow_Closing);
            floatWindow.Show();
            // The click location is in this control's coordinates and is used unchanged, because
            // the window opens at this control's corner; if no child is hit there, the creator's
            // text box gets focus.
            Control clickedChild = conversationItemCreator1.GetChildAtPoint(location);
            if (clickedChild != null) clickedChild.Focus(); else conversationItemCreator1.FocusTextBox();
        }

        private void floatWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.Form window = (System.Windows.Forms.Form)sender;
            // Takes the shared creator out of the closing window so the next OpenFloat can place
            // it in a new one.
            window.Controls.Remove(conversationItemCreator1);
            doRepaint = true;
            this.Invalidate();
        }

        #region Implementation of IDialogPaneProxy

        public bool CanParentCloseOnDeactivate
        {
            get { return true; }
        }

        public bool HoldCloseOnDeactivate
        {
            get { return holdCloseOnDeactivate; }
            set { holdCloseOnDeactivate = value; }
        }

        public void LoadInnerControls()
        {
            conversationItemCreator1.ForceLoad();
        }

        public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider)
        {
            DataProvider = dataProvider;
            // The provider is stored here and then passed on, so both this control and the inner
            // creator hold the same instance.
            conversationItemCreator1.LoadDataProvider(DataProvider);
        }

        protected IQuameLiaCoreDataProvider DataProvider
        {
            get
            {
                return dataProvider;
            }

            set
            {
                dataProvider = value;
            }
        }

        public void LoadUI()
        {
            conversationItemCreator1.LoadUI();
            doRepaint = true;
            this.Invalidate();
        }

        public bool ControlVisible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        public event EventHandler Close;

        #endregion

        #region IContentItemCreator Member

        public string PlaceHolderText
        {
            get { return conversationItemCreator1.PlaceHolderText; }
        }

        public int PreferedHeight
        {
            get { return conversationItemCreator1.PreferedHeight; }
        }

        public void DoClose()
        {
            conversationItemCreator1.DoClose();
            doRepaint = true;
            Invalidate();
        }

        public bool TopDown
        {
            get { return conversationItemCreator1.TopDown; }
        }

        #endregion

        public void InvokeClose(object sender, EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null call; the sender becomes this control rather than
            // the inner creator.
            var raiseEvent = Close;
            if (raiseEvent != null)
                raiseEvent(this, e);
        }
    }
}
