/*
 * Supplies a picture source and two WinForms controls. PicturesCache is a lazily created shared
 * instance whose picture members each hand back the image that More.GetImage loads for NoFace.png,
 * whatever contact is asked for. SplitBoard keeps an ordered list of BoardItemContainer wrappers.
 * It collapses the existing items before adding one, chains each new wrapper to the item before
 * it, and passes index-based height and collapse requests to them while logging out-of-range
 * indices. AttachmentControl shows a caption in a link label next to a clear button, and clicking
 * the button raises Remove with the control itself so the owning list can drop it.
 */
namespace AlriTia.Proxies {
	public class PicturesCache {
		/// <summary>
		/// Backing field for Instance; null until the first read of Instance creates it, then
		/// reused for every later read.
		/// </summary>
		private static PicturesCache instance;

		public static PicturesCache Instance {
			get {
				if (instance == null) instance = new PicturesCache();
				return instance;
			}
		}

		public System.Drawing.Image GetPicture(long contactId) {
			// The result does not depend on contactId; each call asks More.GetImage for
			// NoFace.png.
			return AlriTia.Extra.More.GetImage("NoFace.png");
		}

		public void ClearCache() {

		}

		/// <summary>
		/// Same image name as GetPicture; each read calls More.GetImage again.
		/// </summary>
		public System.Drawing.Image MyPicture {
			get {
				return AlriTia.Extra.More.GetImage("NoFace.png");
			}
		}

		public System.Drawing.Image MyWallPicture {
			get {
				return AlriTia.Extra.More.GetImage("NoFace.png");
			}
		}
	}
}

namespace AlriTia.Controls.Indi.SizingContainer
{
    /// <summary>
    ///     The Splitboard class stacks Controls into boards, which can be resized or collapsed.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class SplitBoard : System.Windows.Forms.UserControl
    {
        /// <summary>
        ///     Creates a new SplitBoard, which is a Container for resizable and collapsible Controls.
        /// </summary>
        public SplitBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Most recently added container, or null when the board is empty; a new item is created
        /// with this as the control above it.
        /// </summary>
        protected System.Windows.Forms.Control LastControl
        {
            get { return boardItems.Count == 0 ? null : boardItems[boardItems.Count - 1]; }
        }

        /// <summary>
        /// Adds a BoardItemContainer, that is generated from the given Control, to the SplitBoard
        /// </summary>
        public BoardItemContainer AddBoardItem(System.Windows.Forms.Control control)
        {
            // Collapses every existing item first, so no earlier item stays expanded when the new
            // one is added.
            CollapseAll();
            // Read before the new container is appended, so this is the previous last item, not
            // the new one.
            System.Windows.Forms.Control controlAbove = LastControl;
            BoardItemContainer container = controlAbove == null
                    ? BoardItemContainer.CreateBoardItem(control)
                    : BoardItemContainer.CreateBoardItem(control, controlAbove);

            // The list, not Controls, is what RemoveItem and the index-based methods below look
            // items up in.
            boardItems.Add(container);
            Controls.Add(container);
            return container;
        }
        public void CollapseAll()
        {
            foreach (BoardItemContainer c in boardItems)
            {
                c.Collapse();
            }
        }
        /// <summary>
        /// Removes the item at i and reattaches the item below it to the one above it, keeping the
        /// chain unbroken. Example: with items [A, B, C], RemoveItem(1) sets C.ControlAbove to A,
        /// leaves [A, C] and disposes B; RemoveItem(0) on [A, B] gives B a null ControlAbove. An
        /// out-of-range i throws from the list indexer, unlike the public methods below.
        /// </summary>
        protected void RemoveItem(int i)
        {
            BoardItemContainer removed = boardItems[i];
            System.Windows.Forms.Control controlAbove = i > 0 ? boardItems[i - 1] : null;
            // Only relink when a following item exists; removing the last item has nothing to
            // reattach.
            if (i + 1 < boardItems.Count) {
                boardItems[i + 1].ControlAbove = controlAbove;
            }
            boardItems.RemoveAt(i);
            removed.Dispose();
        }
        /// <summary>
        /// Returns the item's height, or -1 after logging when index is negative or not less than
        /// the item count, so callers must check for -1.
        /// </summary>
        public int GetItemHeight(int index)
        {
            try
            {
                return boardItems[index].Height;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                AlriTia.Extra.DebugT.WriteLine(this + "  | Splitboard | tried to get item height by index. index out of range");
            }
            return -1;
        }
        /// <summary>
        /// A negative or too large index is logged and ignored instead of throwing.
        /// </summary>
        public void Collapse(int i)
        {
            try
            {
                boardItems[i].Collapse();
            }
            catch (System.ArgumentOutOfRangeException)
            {
                AlriTia.Extra.DebugT.WriteLine(this + "  | WidgetBoard | tried to Collapse an item with index not in range");
            }
        }

        /// <summary>
        /// Hands the target height to the container's own ChangeHeight; out-of-range indices are
        /// handled as in Collapse.
        /// </summary>
        public void ChangeHeight(int i, int finalHeight)
        {
            try
            {
                boardItems[i].ChangeHeight(finalHeight);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                AlriTia.Extra.DebugT.WriteLine(this + "  | WidgetBoard | tried to Collapse an item with index not in range");
            }
        }
        /// <summary>
        /// Sets Height directly on the container rather than going through its ChangeHeight;
        /// out-of-range indices are logged and ignored.
        /// </summary>
        protected void ForceExpand(int i, int height)
        {
            try
            {
                boardItems[i].Height = height;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                AlriTia.Extra.DebugT.WriteLine(this + "  | WidgetBoard | tried to ForceExpand an item with index not in range");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base class then
            // releases the control itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        /// <summary>
        /// Containers in the order they were added; each one after the first was created with the
        /// previous one as its control above.
        /// </summary>
        private readonly System.Collections.Generic.List<BoardItemContainer> boardItems = new System.Collections.Generic.List<BoardItemContainer>();
        private System.ComponentModel.IContainer components = null;
    }
}

namespace AlriTia.Controls.Wall.Controls.WallNewItem
{
    /// <summary>
    /// Custom Button for the Attachment list
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class AttachmentControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing delegate for the Remove event; null while no handler is subscribed.
        /// </summary>
        private System.EventHandler<AttachmentControlEventArgs> attachmentFrameEventHandler;

        private AlriTia.SimpleControls.Buttons.ExClear exClear1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private AddedAttachment addedAttachment;

        /// <summary>
        /// Event raised if the Attachment wants to remove itself from the list
        /// </summary>
        public event System.EventHandler<AttachmentControlEventArgs> Remove
        {
            // Lock-free subscribe: builds the combined delegate from a snapshot and swaps it in
            // with CompareExchange, retrying from the newer value if another thread changed the
            // field in between.
            add
            {
                System.EventHandler<AttachmentControlEventArgs> current = attachmentFrameEventHandler;
                System.EventHandler<AttachmentControlEventArgs> previous;
                do
                {
                    previous = current;
                    System.EventHandler<AttachmentControlEventArgs> updated = (System.EventHandler<AttachmentControlEventArgs>)
                        System.Delegate.Combine(previous, value);
                    // CompareExchange returns the field's value before the call, which equals
                    // previous only if the swap took effect; the loop test casts to object so this
                    // is a reference comparison, not delegate value equality.
                    current = System.Threading.Interlocked.CompareExchange(
                        ref attachmentFrameEventHandler, updated, previous);
                } while ((object)current != previous);
            }
            // Same retry loop as add but with Delegate.Remove; removing a handler that was never
            // added leaves the list unchanged.
            remove
            {
                System.EventHandler<AttachmentControlEventArgs> current = attachmentFrameEventHandler;
                System.EventHandler<AttachmentControlEventArgs> previous;
                do
                {
                    previous = current;
                    System.EventHandler<AttachmentControlEventArgs> updated = (System.EventHandler<AttachmentControlEventArgs>)
                        System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(
                        ref attachmentFrameEventHandler, updated, previous);
                } while ((object)current != previous);
            }
        }
        /// <summary>
        /// Subscriptions go straight to the link label, so handlers fire for clicks on the caption
        /// and receive the label as sender.
        /// </summary>
        public event System.Windows.Forms.MouseEventHandler MouseClicked
        {
            add { linkLabel1.MouseClick += value; }
            remove { linkLabel1.MouseClick -= value; }
        }

        /// <summary>
        /// The Caption, that is displayed in the LinkLabel
        /// </summary>
        public string Caption { get { return linkLabel1.Text; } set { linkLabel1.Text = value; } }

        /// <summary>
        /// The Value that this Attachment represents - either a File or a content element
        /// </summary>
        public AddedAttachment Value { get { return addedAttachment; } set { addedAttachment = value; } }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public AttachmentControl()
        {
            InitializeComponent();

            // Wired after InitializeComponent because exClear1 is created there; a click on the
            // clear button raises Remove.
            exClear1.Click += FireRemove;
        }
        /// <summary>
        /// Raises Remove with this control as both sender and AttachmentControl in the args, and
        /// does nothing when no handler is subscribed; being public, it also lets callers request
        /// removal without a button click.
        /// </summary>
        public void FireRemove(object sender, System.EventArgs e)
        {
            if (attachmentFrameEventHandler != null)
            {
                attachmentFrameEventHandler(this, 
                        new AttachmentControlEventArgs() { 
                            AttachmentControl = this });
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.exClear1 = new AlriTia.SimpleControls.Buttons.ExClear();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // exClear1
            // 
            this.exClear1.BackColor = System.Drawing.Color.Transparent;
            this.exClear1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exClear1.Location = new System.Drawing.Point(55, 0);
            this.exClear1.Name = "exClear1";
            this.exClear1.Size = new System.Drawing.Size(9, 14);
            this.exClear1.TabIndex = 0;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.linkLabel1.LinkColor = System.Drawing.Color.Black;
            this.linkLabel1.Location = new System.Drawing.Point(0, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(55, 13);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            // 
            // AttachmentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.exClear1);
            this.Controls.Add(this.linkLabel1);
            this.MinimumSize = new System.Drawing.Size(30, 14);
            this.Name = "AttachmentControl";
            this.Size = new System.Drawing.Size(64, 14);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Support class to encapsulate the Attachment-Value
        /// </summary>
        public class AddedAttachment
        {
            public string FilePath { get; set; }

            public bool IsFromPST { get; set; }

            /// <summary>
            /// Content element form of the attachment, alongside FilePath for the file form.
            /// </summary>
            public QuariVia.Data.IContent Element { get; set; }


            /// <summary>
            /// Constructor
            /// </summary>
            public AddedAttachment()
            {
            }
        }
        /// <summary>
        /// Additional EventArgs so that we can pass ourselve
        /// </summary>
        public class AttachmentControlEventArgs : System.EventArgs
        {
            /// <summary>
            /// Our Requesting Control
            /// </summary>
            public AttachmentControl AttachmentControl { get; set; }


            /// <summary>
            /// Constructor
            /// </summary>
            public AttachmentControlEventArgs()
            {

            }
        }
    }
}
