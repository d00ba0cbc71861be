/*
 * A comment editor for a document with two states. In the idle state the text box is disabled and
 * the button reads "Edit"; in the editing state the box is enabled and the button reads "Save".
 * The first button click only switches to editing. The second click sends the text through
 * ModifyDocumentComment for the provider's document, then resets the state and raises Close.
 * LoadDataProvider must be called before LoadUI, which fills the box with the document's last
 * comment. Load shows the user's picture and subscribes to VisibleChanged, so that showing the
 * control switches it to editing.
 */
using AlriTia.Auxilliary;
using AlriTia.Proxies;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Diagnostic;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// The editor that appear when we add new document comment
    /// </summary>
    [UIFacadeAssigned(true)]
    [UsingUIFacade(true)]
    [ToolboxItem(false)]
    public class DocumentUpdatePostEditor : System.Windows.Forms.UserControl, IContentItemCreator, IUseUIFacade
    {
        private Button buttonSave;
        private PictureBox pictureBox1;
        private SimpleControls.ExTextBox textBox1;
        /// <summary>
        /// Makes the Load setup run once, and lets the visibility handler ignore events raised
        /// before that setup.
        /// </summary>
        private bool _loaded = false;
        private AlriTia.Controls.Complex.FloatControls.ExTextBoxFloat textBoxFloat;

        /// <summary>
        /// Clean 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the initial idle layout: textBox1 starts disabled and the button reads "Edit".
        /// </summary>
        private void InitializeComponent()
        {
            buttonSave = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            textBox1 = new SimpleControls.ExTextBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            this.SuspendLayout();
            // buttonSave
            // 
            buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonSave.Enabled = true;
            buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonSave.Location = new System.Drawing.Point(182, 72);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new System.Drawing.Size(45, 21);
            buttonSave.TabIndex = 0;
            buttonSave.Text = "Edit";
            buttonSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += buttonShare_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new System.Drawing.Point(2, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(32, 32);
            pictureBox1.TabIndex = 1;
            pictureBox1.TabStop = false;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // textBox1
            // 
            textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            textBox1.AutoStandBy = true;
            textBox1.BackColor = System.Drawing.Color.Transparent;
            textBox1.Location = new System.Drawing.Point(40, 4);
            textBox1.MinimumSize = new System.Drawing.Size(20, 20);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = false;
            textBox1.Enabled = false;
            textBox1.SelectedText = "";
            textBox1.SelectionLength = 0;
            textBox1.SelectionStart = 0;
            textBox1.Size = new System.Drawing.Size(187, 65);
            textBox1.StandByText = "Click to post a comment.";
            textBox1.TabIndex = 2;
            // 
            // DocumentUpdatePostEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(textBox1);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(buttonSave);
            this.Name = "DocumentUpdatePostEditor";
            this.Size = new System.Drawing.Size(230, 94);                     
            this.Load += DocumentUpdatePostEditor_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            this.ResumeLayout(false);
        }

        #region IUseUIFacade
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        public Control Control
        {
            get { return this; }
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Keeps Done from starting again while a previous call is still running.
        /// </summary>
        private bool sending = false;

        /// <summary>
        /// Ctor
        /// </summary>
        public DocumentUpdatePostEditor()
        {
            InitializeComponent();
            // Runs after InitializeComponent because textBox1 must exist before its background can
            // be set.
            textBox1.SetBackground(UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.Silver, Color.White), Color.White);
        }

        private void DocumentUpdatePostEditor_Load(object sender, EventArgs e)
        {
            if (_loaded) return;
            _loaded = true;
            if (DesignMode) return; // Replacement in Visual Studio for avoiding UIFacade to be Null

            // Uses the cached picture for the current user's ID, and falls back to NoFace.png when
            // the cache returns null.
            pictureBox1.Image = PicturesCache.Instance.GetPicture(UIConfigurationProxy.MyID) ?? AlriTia.Extra.More.GetImage("NoFace.png");

            // Subscribed only here, after _loaded is set, so visibility changes made before
            // loading do not switch the editor into editing.
            VisibleChanged += DocumentUpdatePostEditor_VisibleChanged;     
        }

        private void DocumentUpdatePostEditor_VisibleChanged(object sender, EventArgs e)
        {
            if (!_loaded) return;

            // Only becoming visible changes the state; hiding leaves the text and button as they
            // are.
            if (Visible)
            {
                buttonSave.Text = "Save";
                if (textBoxFloat != null)
                {
                    textBoxFloat.Enabled = true;
                    textBoxFloat.Activate();
                }
                else
                {
                    textBox1.Enabled = true;
                    textBox1.Focus();
                }
            }
        }

        private void buttonShare_Click(object sender, EventArgs e)
        {
            Done();
        }

        /// <summary>
        /// The button runs this in two phases. If the box is disabled, it only enables editing and
        /// returns without closing. Otherwise it saves the text and closes. A failed save is
        /// reported through Errors.OnError and still falls through to close.
        /// </summary>
        private void Done()
        {
            if (sending) return;
            sending = true;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!textBox1.Enabled)
                {
                    buttonSave.Text = "Save";
                    textBox1.Enabled = true;
                    if (textBoxFloat != null) textBoxFloat.Enabled = true;
                    // Cleared here because this early return skips the reset further down.
                    sending = false;
                    return; // Preparing for saving   
                }

                // Saving
                QuariVia.Assistants.Discussions.Instance.ModifyDocumentComment(DataProvider.ElementAsBaseDocumentClass, textBox1.Text);

            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }

            // Reached both after a successful save and after a caught exception.
            sending = false;

            Cursor.Current = Cursors.Default;

            DoClose();
        }

        private EventHandler onClose;
        /// <summary>
        /// Adds and removes handlers without a lock. The code reads onClose, builds the combined
        /// delegate and swaps it in only if onClose still holds the value read. If another thread
        /// changed it in between, the loop retries.
        /// </summary>
        public event EventHandler Close
        {
            add
            {
                EventHandler priorHandler;
                EventHandler currentHandler = onClose;
                do
                {
                    priorHandler = currentHandler;
                    EventHandler newHandler = priorHandler + value;
                    // CompareExchange returns the value it found, so a result equal to
                    // priorHandler means the swap took effect.
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref onClose, newHandler, priorHandler);
                } while (currentHandler != priorHandler);
            }
            remove
            {
                EventHandler priorHandler;
                EventHandler currentHandler = onClose;
                do
                {
                    priorHandler = currentHandler;
                    EventHandler newHandler = priorHandler - value;
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref onClose, newHandler, priorHandler);
                } while (currentHandler != priorHandler);
            }
        }

        public string PlaceHolderText { get { return "Describe your changes..."; } }

        /// <summary>
        /// Matches the 94-pixel height that InitializeComponent gives the control.
        /// </summary>
        public int PreferedHeight { get { return 94; } }

        /// <summary>
        /// Resets the editing state before notifying subscribers that the editor is closing.
        /// </summary>
        public void DoClose()
        {
            Reset();

            InvokeClose(EventArgs.Empty);
        }

        public bool TopDown { get { return false; } }

        public void InvokeClose(EventArgs e)
        {
            // Copies the delegate to a local first, so a concurrent removal cannot null it between
            // the check and the call.
            var handler = onClose;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Returns to the idle state only when the active editor holds text. For example, with
        /// empty text the method returns early, the box stays enabled and the button keeps reading
        /// "Save". With "Fixed typo" the box is disabled and the button reads "Edit".
        /// </summary>
        private void Reset()
        {
            if (textBoxFloat == null)
            {
                if (string.IsNullOrEmpty(textBox1.Text))
                {
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(textBoxFloat.Text))
                {
                    return;
                }
            }

            textBox1.Enabled = false;
            if (textBoxFloat != null) textBoxFloat.Enabled = false;
            buttonSave.Text = "Edit";
        }

        public void LoadHeader(QuariVia.Data.BaseContentClass element)
        {
        }

        #region DataProvider



        private IQuameLiaCoreDataProvider DataProvider { get; set; }

        public void LoadDataProvider(IQuameLiaCoreDataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }

        /// <summary>
        /// Needs DataProvider to be set first. When the element is null, the text box keeps its
        /// current text.
        /// </summary>
        public void LoadUI()
        {
            if (DataProvider.ElementAsBaseDocumentClass != null) textBox1.Text = DataProvider.ElementAsBaseDocumentClass.LastComment;
        }

        #endregion

        #region IContentItemCreator


        /// <summary>
        /// Maps directly to Visible, so setting it to true runs the VisibleChanged handler that
        /// switches the editor into editing.
        /// </summary>
        public bool ControlVisible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }


        #endregion
    }
}
