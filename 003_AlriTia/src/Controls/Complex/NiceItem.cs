using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using QuariVia.Extentions;
using Errors = Diagnostic.Errors;

namespace AlriTia.Controls.Complex
{
	[DebuggerDisplay("NiceItem internalIndex = {_internalIndex} Text = {Text}")]
    public class NiceItem : NiceVirtualItem
    {
		#region Fields and Properties
		#region Fields

        /// <summary>
        /// a string which holds the text which user is looking for
        /// </summary>
        private String searchString;

		/// <summary>
		/// used to know if item is open or not
		/// </summary>
		private bool opened = false;

		/// <summary>
		/// fired when item is clicked
		/// </summary>
		private EventHandler<NiceTree4.NiceTreeItemEventArgs> Clicked;

		/// <summary>
		/// fired when item is selected
		/// </summary>
		private EventHandler SelectionGained;

		/// <summary>
		/// fired when item is unselected
		/// </summary>
		private EventHandler SelectionLost;

        /// <summary>
        /// Invoked when a requested re-initialization is performed
        /// </summary>
        public Action ReInitRequired;

		/// <summary>
		/// fired when item requires initialization
		/// </summary>
		private Action initRequired;

		/// <summary>
		/// Used to receive system draw events for item  
		/// </summary>
		public PaintEventHandler PaintEvent;

		/// <summary>
		/// used to keep the item check state
		/// </summary>
		private CheckState checkState;

        /// <summary>
        /// True if the re init was requested and not performed yet
        /// </summary>
        private bool reInitRequested = false;

        /// <summary>
        /// True if the item needs validation, false if the item was already redrawn and can
        /// be painted as is
        /// </summary>
        protected internal bool validationNeeded = true;

        /// <summary>
        /// The current client rectangle of the item
        /// </summary>
        private Rectangle rect = Rectangle.Empty;

        public override NiceItem Inst
        {
            get 
            {
                // Lazy initialization happens on access. initRequired is cleared only by
                // Initialized(), so until then every access through Inst runs the handlers again.
                if (!IsInitialized)
                    initRequired();

                return this; 
            }
        }

        /// <summary>
        /// Gets the tree this item belongs to
        /// </summary>
        public virtual NiceTree4 Tree
        {
            get
            {
                return this.Parent.Tree;
            }
        }

        /// <summary>
        /// True if the item is connected through its parents to the tree root
        /// </summary>
        public virtual bool IsConnectedToRoot
        {
            get
            {
                return this.Parent != null && this.Parent.IsConnectedToRoot;
            }
        }

		#region text brush
		private SolidBrush textBrush;

		/// <summary>
		/// gets back the text brush,if null returns parentBrush if parent is null returns tree defualt text brush
		/// </summary>
		public virtual SolidBrush TextBrush
		{
			get
			{
				// A null own value falls back to the parent. A detached item with no Parent throws
				// here, as do the other inherited properties.
				return (this.textBrush ?? this.Parent.TextBrush);
			}
			set
			{
				textBrush = value;
			}
		}
		#endregion

        #region TextBrushColor
        public virtual Color TextBrushColor
        {
            get
            {
                return this.Parent.TextBrushColor;
            }
        }
        #endregion
		#region background Brush
		private SolidBrush backgroundBrush;

		/// <summary>
		/// gets the relevant background Brush (computed thanks to parent link)
		/// </summary>
		public virtual SolidBrush BackgroundBrush
		{
			get
			{
				return (this.backgroundBrush ?? this.Parent.BackgroundBrush);
			}

			set
			{
				// The item owns its background brush. The previous one is disposed on replacement,
				// and assigning null falls back to the parent's brush.
				if (this.backgroundBrush != null)
                    this.backgroundBrush.Dispose();

				this.backgroundBrush = value;

                // The color is cached so BackgroundBrushColor can be answered without touching the
                // brush.
                if(value != null)
				    this.backgroundBrushColor = value.Color;
                else
                    this.backgroundBrushColor = Color.Empty;
			}
		}


        /// <summary>
        /// The brush used to paint items that are part of a selection but are not 
        /// selected individually
        /// </summary>
        private SolidBrush selectedBackgroundBrush;
        public virtual SolidBrush SelectedBackgroundBrush
        {
            get 
            { 
                return (this.selectedBackgroundBrush ?? this.Parent.SelectedBackgroundBrush); 
            } set 
            {
                this.selectedBackgroundBrush = value;
            }
        }

        private Color backgroundBrushColor = Color.Empty;
        public virtual Color BackgroundBrushColor
        {
            get
            {
                return (this.backgroundBrushColor.IsEmpty) ? this.Parent.BackgroundBrushColor : backgroundBrushColor;
            }
        }
		#endregion
		#region outline pen
		private bool showOutline = false;

        /// <summary>
        /// specifies whether to show the rectangle outline or not
        /// </summary>
        public bool ShowOutline
        {
            get { return showOutline; }
            set { showOutline = value; }
        }

		private Pen outlinePen;

        /// <summary>
        /// gets back the outline pen,if null returns parentPen or parent is null returns tree OutlinePen
        /// </summary>
        public virtual Pen OutlinePen
        {
            get { return this.outlinePen ?? this.Parent.OutlinePen; }
            set
            {
                // The previous pen is disposed when replaced, so a pen passed in must not be
                // shared.
                if (this.outlinePen != null)
                    this.outlinePen.Dispose();
                this.outlinePen = value;
            }
        }
        #endregion


        private Font textFont;

        /// <summary>
        /// gets back the text font,if null returns parentBrush,if parent is null returns tree defualt font
        /// </summary>
        public virtual Font TextFont
        {
            get
            {
                return (this.textFont ?? this.Parent.TextFont);
            }
            set
            {
                textFont = value;
            }
        }

		/// <summary>
		/// gets or sets the image file of this item
		/// </summary>
		private Image icon;

        protected DrawItemState drawState = DrawItemState.Default;

        private Point iconRelativePosition = Point.Empty;

		#region Icon Relative Position
        /// <summary>
        /// The relative position of the icon to the node. This is only relative to the x
        /// position, the y position is always from the node top
        /// </summary>
        public virtual Point IconRelativePosition 
        {
            get 
            {
                // Point.Empty means "inherit", so setting (0,0) explicitly still falls back to the
                // parent's value.
                if (this.iconRelativePosition.IsEmpty)
                    return this.Parent.IconRelativePosition;

                return this.iconRelativePosition;
            }

            set 
            {
                this.iconRelativePosition = value;    
            }
        }
		#endregion

		#endregion
		#endregion



		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public NiceItem(long uniqueId)
			: base(uniqueId)
        {
            this.Selectable = true;
		}

		/// <summary>
		/// Constructor (uses default uninitialized id)
		/// </summary>
        public NiceItem()
            : this(-2)
        {
            this.Selectable = true;
        }
        #endregion

		public DrawItemState DrawState
		{
			get 
			{
				return drawState; 
			}
			set
			{
				// Assigning the current state again sets ValidationNeeded to false; only a real
				// change invalidates.
				this.ValidationNeeded = !(value == drawState);
				this.drawState = value;
			}
		}

		#region Stirng stuff

		#region Text
		private string text;

		/// <summary>
		/// Gets or sets the text member of this item
		/// </summary>
        public virtual string Text
        {
            get => text;
            set => text = value;
        }
		#endregion

        #region Search String
        /// <summary>
        /// Used to search node in the tree, computed when null uses the Text
        /// </summary>
        public String SearchString
        {
            get 
            {
                // A null search string means the item is searched by its Text.
                return this.searchString ?? this.Text;    
            }

            set 
            {
                this.searchString = value;
            }
        }
		#endregion

        #region Custom Indenttion
        private bool isCustomChildChildIndent = false;

        /// <summary>
        /// if true then CustomChildIndent is relevent
        /// </summary>
        public bool IsCustomChildIndent
        {
            get { return isCustomChildChildIndent; }
            set { isCustomChildChildIndent = value; }
        }

        int customChildIndent = 0;

        public int CustomChildIndent
        {
            get { return customChildIndent; }
            set { customChildIndent = value; }
        }


        /// <summary>
        /// Gets the child indent that is the indent of the sub items under this node in pixels from the right.
        /// if IsCustomChildIndent is false parent Child indentent is used
        /// </summary>
        public override int ChildIndent
        {
            get
            {
                // The parent's indent is used unless the custom flag is set, whatever
                // CustomChildIndent holds.
                return !IsCustomChildIndent ? Parent.ChildIndent : CustomChildIndent;
            }
        }
        #endregion
		#endregion

		#region Open/Close
        /// <summary>
        /// Gets or sets whether the node is in "Opened" state and its child items are visible.
        /// Will Ignore if the item does not have chlidren
        /// Will Expand and Collapse only item childnodes not the item
        /// </summary>
		public override bool Opened
        {
            get
            {
                // An item with no children never reports Opened, even when its flag is set.
                return opened && this.FirstChild != null && this.LastChild != null;
            }

            set
            {
                if (opened != value)
                {
                    opened = value;
                    
					// The parent's visible-item count grows or shrinks by this branch's visible
					// total, so the flag must change only when it actually differs.
					if(value)
						Parent.UpdateBranchVisibleItemsNumber(totalVisibleBranchItemsNumber);
					else
						Parent.UpdateBranchVisibleItemsNumber(-totalVisibleBranchItemsNumber);

                    _ToggleOpen(this);
                }

                // Anyway, let's redraw the node and its child nodes so the "+/-" will be redrawn
                Invalidate();
            }
        }

		int totalBranchItemsNumber;
		/// <summary>
		/// The total number of items this item holds including all subnodes and their subnodes
		/// </summary>
        public override int TotalBranchItemsNumber
        {
            get => totalBranchItemsNumber;
            set => totalBranchItemsNumber = value;
        }

		int directBranchItemsNumber;
		/// <summary>
		/// The number of items direclty under this item
		/// </summary>
        public override int DirectBranchItemsNumber
        {
            get => directBranchItemsNumber;
            set => directBranchItemsNumber = value;
        }

		/// <summary>
		/// ends a stream of updates, updates are needed if actions on nodes will change an the behavoiur of the item
		/// for instance add/remove etc
		/// </summary>
		/// <param name="invalidate">if is set to true will recalculate size etc</param>
		public override void EndUpdate(bool invalidate)
		{
			base.EndUpdate(invalidate);

			// Only the outermost EndUpdate repaints; nested updates leave Updating true.
			if (invalidate && !Updating)
				Invalidate();
		}
		#endregion

        #region Simple Dependent Events

        #region Click
        /// <summary>
        /// Fired when item is clicked
        /// </summary>
        public event EventHandler<NiceTree4.NiceTreeItemEventArgs> Click
        {
            add
            {
                EventHandler<NiceTree4.NiceTreeItemEventArgs> handler = this.Clicked;
                EventHandler<NiceTree4.NiceTreeItemEventArgs> previous;

                // Lock-free subscribe. The combined delegate is swapped in only if the field still
                // holds the value that was read; otherwise the loop retries with the newer value.
                // The other event accessors below follow the same pattern.
                do
                {
                    previous = handler;
                    var newHandler = (EventHandler<NiceTree4.NiceTreeItemEventArgs>)System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.Clicked, newHandler, previous);
                }
                while (handler != previous);
            }

            remove
            {
                EventHandler<NiceTree4.NiceTreeItemEventArgs> handler = this.Clicked;
                EventHandler<NiceTree4.NiceTreeItemEventArgs> previous;

                do
                {
                    previous = handler;
                    var newHandler = (EventHandler<NiceTree4.NiceTreeItemEventArgs>)System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.Clicked, newHandler, previous);
                }
                while (handler != previous);
            }
        }

        /// <summary>
        /// Sends the click event for handling
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The mouse event</param>
        public virtual void OnClick(object sender, MouseEventArgs e)
        {
            // Double clicks are ignored here; OnDoubleClick handles them by toggling open.
            if (e.Clicks > 1)
                return;

            if (this.Clicked != null)
            {
                this.Clicked(this, new NiceTree4.NiceTreeItemEventArgs(this));
            }
			bool keepCheckState;
			if (!Tree.CheckOnSelection)
			{
				var checkRectangle = CheckRectangle;
				// Only the X coordinate is tested (Y is forced to 0), so a click anywhere in the
				// check column counts. With CheckOnSelection, every single click toggles the
				// check.
				keepCheckState = (!(checkRectangle).Contains(new Point(e.Location.X, 0)));
			}
			else
				keepCheckState = false;
			if (!keepCheckState)
                this.CheckState = (CheckState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;


            ValidationNeeded = true;
        }

        /// <summary>
        /// Sends the double click event for handling
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The mouse event</param>
        public virtual void OnDoubleClick(object sender, MouseEventArgs e)
        {
            ToggleOpen();
        }
        #endregion

		#region Selection


		/// <summary>
		/// if indicate if the item will be allowed to paint in selected state or not
		/// </summary>
		public bool Selectable { get; set; }


        /// <summary>
        /// Selects the item
        /// </summary>
		public virtual void Select()
		{
			if (!Selectable)
				return;

			if (this.Selected)
                return;

            // The item toggles itself first, so the parent sees it already selected when notified.
            _ToggleSelect();

            this._Select(this);

            // A select isn't a click - it just says that an item is selected and the click event
            // was fired on a child. SO the select should behave like a click in the sense that
            //on radio buttons it will be checked
            this.IsChecked = !this.IsChecked;
		}


		/// <summary>
		/// marks tis item as selected but dosent updates parent and root that it has been selected,helps in performance,for internal use
		/// </summary>
		internal virtual void SelectInternal()
        {
			if (!Selectable)
				return;

			if (this.Selected)
                return;

            _ToggleSelect();

			Invalidate();
        }

		protected virtual void _Select(NiceItem item)
        {
            Parent._Select(item);
        }

		/// <summary>
		/// very quick for internal use only,unselects items without forwarding the info to parent
		/// </summary>
		internal virtual void UnSelectInternal()
        {
			if (!Selectable)
				return;

			if (!this.Selected)
                return;
            _ToggleSelect();

			Invalidate();
        }

		/// <summary>
		/// unSelects the item
		/// </summary>
		public virtual void UnSelect()
		{
			if (!Selectable)
				return;

			if (!this.Selected)
                return;
            _ToggleSelect();
            _UnSelect(this);
		}


        protected virtual void _UnSelect(NiceItem item)
        {
			Parent._UnSelect(item);
        }

		/// <summary>
		/// Sent whenever the item is selected
		/// </summary>
		public event EventHandler SelectEvent
		{
			add
			{
				EventHandler handler = this.SelectionGained;
				EventHandler previous;
				
				do
                {
					previous = handler;
					var newHandler = (EventHandler)System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.SelectionGained, newHandler, previous);
                }
               while (handler != previous);
			}

			remove
			{
				EventHandler handler = this.SelectionGained;
				EventHandler previous;

				do
                {
					previous = handler;
					var newHandler = (EventHandler)System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.SelectionGained, newHandler, previous);
                }
                while (handler != previous);
			}
		}

		/// <summary>
		/// Sent whenever the item is unselected
		/// </summary>
		public event EventHandler DeSelectEvent
		{
			add
			{
				EventHandler handler = this.SelectionLost;
				EventHandler previous;

				do
                {
					previous = handler;
					var newHandler = (EventHandler)System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.SelectionLost, newHandler, previous);
                }
                while (handler != previous);
			}

			remove
			{
				EventHandler handler = this.SelectionLost;
				EventHandler previous;

				do
                {
					previous = handler;
					var newHandler = (EventHandler)System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.SelectionLost, newHandler, previous);
                }
                while (handler != previous);
			}
		}

        /// <summary>
        /// Sets the selection state of this item
        /// </summary>
		public void ToggleSelect()
        {
			if (!Selectable)
				return;
            _ToggleSelect();

			if(Selected)
				_Select(this);
			else
				_UnSelect(this);
        }

		/// <summary>
		/// used internally to toggle items without the need to inform parent
		/// </summary>
        private void _ToggleSelect()
        {
			if (!Selectable)
				return;
            // Focus is always added here. With ShowSelectionRect set, Selected and Default are
            // flipped together, so an item starting in Default swaps to Selected and back on each
            // toggle.
            this.DrawState |= DrawItemState.Focus;
            if (ShowSelectionRect) 
            {
				this.DrawState ^= DrawItemState.Selected | DrawItemState.Default;
			}

            // Selected flips before the events fire, so handlers see the new state.
            Selected = !Selected;

            if (Selected)
            {
                if (this.SelectionGained != null)
					this.SelectionGained(this, EventArgs.Empty);
            }
            else
            {
				if (this.SelectionLost != null)
					this.SelectionLost(this, EventArgs.Empty);
            }

            this.Invalidate();
        }
		#endregion

		#region Expanding

		/// <summary>
		/// expands the item to show its sub items
		/// </summary>
		public void Expand()
        {
			if (Opened)
				return;

			ToggleOpen();
		}

		protected virtual void _ToggleOpen(NiceItem item)
        {
            Parent._ToggleOpen(item);
        }

		/// <summary>
        /// Expands the item to show its sub items in a range
		/// </summary>
		public void Expand(int rangeStart, int rangeEnd)
        {
			// When the item is already open, the range is ignored rather than reapplied.
			if (Opened)
				return;

			ToggleOpen(rangeStart, rangeEnd);
		}

		/// <summary>
		/// hides the items sub items
		/// </summary>
		public void Collapse()
		{
			if (!Opened)
				return;

			Opened = false;
		}

		/// <summary>
		/// Open/Close the item
		/// </summary>
		public void ToggleOpen()
        {
            ToggleOpen(-1, -1);
        }

        /// <summary>
		/// Open/Close the item from rangeStart to rangeEnd of its child items
        /// </summary>
        public void ToggleOpen(int rangeStart, int rangeEnd)
        {
            try
            {
                if (FirstChild == null)
                {
                    return;
                }

                // Closing only flips Opened. The children's Visible flags are left as they were.
                if (Opened)
                {
                    Opened = false;
                    return;
                }

                NiceVirtualItem item = FirstChild;

                BeginUpdate();

                // Opened is false at this point, so show is always true.
                bool show = !Opened;

                Opened = show;
                //if no range was specified, opens/close all items
                if (rangeStart < 0 || rangeEnd < 0)
                {
                    while (item != null)
                    {
                        item.Inst.Visible = show;
                        item = item.NextSibling;
                    }

                    EndUpdate(true);

                    return;
                }

                //Move to range 
                int currIndex = 0;

                // Children before rangeStart are left untouched. Those in [rangeStart, rangeEnd)
                // get show, and all after rangeEnd are hidden. For example, with 7 children and
                // range 2..5, children 0-1 are unchanged, 2-4 are shown and 5-6 are hidden.
                for (; currIndex < rangeStart && item != null; currIndex++)
                {
                    item = item.NextSibling;
                }
                //Open/close range
                for (; currIndex < rangeEnd && item != null; currIndex++)
                {
                    item.Visible = show;
                    item = item.NextSibling;
                }

                //hide the items after the range
                while (item != null)
                {
                    item.Inst.Visible = false;
                    item = item.NextSibling;
                }
                EndUpdate(true);

            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                Debug.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Opens the parents of this item so that it becomes visible
        /// </summary>
        public virtual void ExpandToItem()
        {
            // Each ancestor is opened before its own parent, walking up until a visible item or
            // the root is reached.
            if (this.Parent != null && !this.Visible)
            {
                this.Parent.Opened = true;
                this.Parent.ExpandToItem();
            }
        }
        #endregion

		#region Initialization

		/// <summary>
		/// marks the item as initialized
		/// </summary>
		internal void Initialized()
        {
			initRequired = null;
		}

		/// <summary>
		/// check to see if item is already initialized
		/// </summary>
        internal bool IsInitialized
        {
			get 
			{
				return initRequired == null;
			}
		}

        /// <summary>
        /// Tries to perform the init again if something requested it. 
        /// If the initialization procedure requires some time consuming operation 
        /// (like searching through files on disk), you should not call this method
        /// on paint but rather use it when the initialization process is complete
        /// which in turn will invoke a paint event
        /// </summary>
        private void TryInit()
        {
            // A first initialization also drops any pending re-init request, since a fresh init
            // makes it redundant. initRequired stays set until Initialized() is called, so it runs
            // on every BeforeDraw until then.
            if (this.initRequired != null)
            {
                initRequired();
                this.reInitRequested = false;
            }

            if (this.reInitRequested && this.ReInitRequired != null)
            {
                this.ReInitRequired();
                this.reInitRequested = false;
            }
        }

		/// <summary>
		/// Fires when the item requires initialization
		/// </summary>
		public event Action InitRequired
		{
			add
			{
				Action handler = this.initRequired;
				Action previous;

				do
				{
					previous = handler;
					var newHandler = (Action)System.Delegate.Combine(previous, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.initRequired, newHandler, previous);
				}
				while (handler != previous);
			}

			remove
			{
				Action handler = this.initRequired;
				Action previous;

				do
				{
					previous = handler;
					var newHandler = (Action)System.Delegate.Remove(previous, value);
					handler = System.Threading.Interlocked.CompareExchange(ref this.initRequired, newHandler, previous);
				}
				while (handler != previous);
			}
		}
        #endregion

		#region overidden VirtualItem  behaviour
        /// <summary>
        /// Request the Re init procedure to be performed in the next call for 
        /// BeforePaint
        /// </summary>
        public virtual void RequestReInit()
        {
            this.reInitRequested = true;
            this.Invalidate();
        }

		/// <summary>
		/// Repaints the item
		/// </summary>
		/// <remarks>
		///	<para>Forces the item to be repainted by invalidating it</para>
		/// </remarks>
		public virtual void Repaint()
        {
            Invalidate();
        }

		/// <summary>
		/// sets the items hover status
		/// </summary>
		public virtual void SetHover()
        {
        }

		/// <summary>
		/// clears the item from hover status
		/// </summary>
		public virtual void OnClearHover()
        {
        }
        #endregion

        #region Basic Item stuff

        /// <summary>
        /// Gets the image this item holds, can be null if cleared
        /// </summary>
		public virtual Image Icon { get => icon; set => icon = value; }

        /// <summary>
        /// Gets or sets the validation status of this item, setting to true 
        /// invalidates the item
        /// </summary>
        [Updated("Jordan", "17/1/2013")]
        protected internal virtual bool ValidationNeeded
        {
            get
            {
                return this.validationNeeded;
            }
            set
            {
                this.validationNeeded = value;
                
                // When an item needs a validation, it means that it may have changed its
                // width/height, so its parent needs to revalidate it, which also makes
                // the parent validate its own parent etc.
                if (value && !this.Updating && this.Parent != null)
                    this.Parent._Invalidate(this.rect);
            }
        }

        /// <summary>
        /// Invalidates the item
        /// </summary>
        public override void Invalidate()
        {
            this.ValidationNeeded = true;
        }

        /// <summary>
        /// Used internally to keep the validation cycle working, this is the override for the
        /// internal checking of Validated
        /// </summary>
        protected internal virtual void _Invalidate(Rectangle rect)
        {
            // A child's invalidation is ignored while this item is inside an update; EndUpdate
            // invalidates once at the end instead.
            if (!this.Updating)
                this.ValidationNeeded = true;
        }
        #endregion

		#region UI RELATED CODE

		#region Misc attribs
		/// <summary>
		/// The bounds of this particular item
		/// </summary>
		public virtual Rectangle Bounds { get { return rect; } }

		/// <summary>
		/// Gets the width of this item, currently using the width of the tree - since all items inherit it from their parent
		/// we can be sure of their real width. The actual width of the item may be lower, so in case this is too slow to calculate,
		/// just return the actual item's width
		/// </summary>
		public int Width
		{
			// Until the first paint sets Bounds, the tree width is used.
			get { return this.Bounds.Width > 0 ? this.Bounds.Width : this.Tree.Width; }
		}

		Rectangle _openRectangle = Rectangle.Empty;
		Rectangle _checkRectangle = Rectangle.Empty;

		bool showFocusRect;
		bool showSelectionRect;
		bool showPlusMinus;
		bool showPlusMinusPlace;

        /// <summary>
        /// Gets whether the item is focused or not.
        /// </summary>
		public bool IsFocused
        {
            get { return this.drawState.HasFlag(DrawItemState.Focus); }
        }

        /// <summary>
        /// Specifies whether to show the node in a focused rectangle in default
        /// OnPaint when the node is focused
        /// </summary>
		public bool ShowFocusRect { get => showFocusRect; set => showFocusRect = value; }

		/// <summary>
		/// specify whether a selection rectangle will be drawen or not
		/// </summary>
		public bool ShowSelectionRect { get => showSelectionRect; set => showSelectionRect = value; }

		/// <summary>
		/// specify whether a plus Or Minus sign should appear or not
		/// </summary>
		public bool ShowPlusMinus { get => showPlusMinus; set => showPlusMinus = value; }

		/// <summary>
		/// if true a place is provided for plus or minus buttons even if not displayed
		/// </summary>
		public bool ShowPlusMinusPlace { get => showPlusMinusPlace; set => showPlusMinusPlace = value; }

		/// <summary>
		/// Gets the rectangle in which associated with the node's "open/collapse" button
		/// </summary>
		public System.Drawing.Rectangle OpenRectangle
        {
            get 
            {
				if (this.ShowPlusMinus || this.ShowPlusMinusPlace)
				{
                    if (_openRectangle.IsEmpty)
                    {
                        // The rectangle is computed on first use and cached. Later changes to
                        // Indent, Height or the save-place flags do not move it.
                        _openRectangle = new Rectangle(Indent + 2 + CheckRectangle.Width + ((this.CheckRectangleSavePlace && !this.IsCheckItem) ? 13 : 0) + ((this.Parent.CheckRectangleSavePlace && !this.Parent.IsCheckItem) ? 13 : 0), 0, this.Tree.ExpandedIcon.Width + 6, this.Height);
                    }
                    return _openRectangle;
                }
				else
					return Rectangle.Empty;
            }
        }

		/// <summary>
		/// Gets the rectangle in which associated with the node's "check" button
		/// </summary>
		public Rectangle CheckRectangle
		{
			get
			{
				if (this.IsCheckItem)
				{
                    if (_checkRectangle.IsEmpty)
                    {
                        // It is cached like OpenRectangle. Example: Indent 20 with a parent that
                        // saves the check place gives X 35 and width 15.
                        _checkRectangle = new Rectangle(Indent + 2 + ((this.Parent.CheckRectangleSavePlace || this.Parent.IsCheckItem) ? 13 : 0), 0, 15, Height);
                    }
                    return _checkRectangle;
				}
				else
					return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Focuses on this element
		/// </summary>
		public void Focus() 
        {
            // XOR is used only after testing the flag, so Focus sets and UnFocus clears it;
            // neither toggles blindly.
            if (!this.drawState.HasFlag(DrawItemState.Focus)) 
            {
                this.DrawState = (this.drawState ^ DrawItemState.Focus);
            }        
        }

        /// <summary>
        /// UnFocuses on this element
        /// </summary>
        public void UnFocus() 
        {
            if (this.drawState.HasFlag(DrawItemState.Focus)) 
            {
                this.DrawState = (this.drawState ^ DrawItemState.Focus);
            }        
        }
		#endregion

        #region CheckState Information

        /// <summary>
        /// defines whether add a empty space to check rectangle
        /// </summary>
        bool checkRectangleSavePlace = false;

        /// <summary>
        /// gets or sets wether check rectangle should save the place for check rectangle or not
        /// </summary>
        public bool CheckRectangleSavePlace { get => checkRectangleSavePlace; set => checkRectangleSavePlace = value; }

        /// <summary>
        /// defines wether CheckStateLocked Is locked or amy change CheckState or not
        /// </summary>
        bool checkStateLocked = false;

        /// <summary>
        /// if set to true CheckState won't be able to change normallly
        /// </summary>
        public bool CheckStateLocked { get => checkStateLocked; set => checkStateLocked = value; }

        /// <summary>
        /// Gets or sets the check state of the item
        /// </summary>
        public override CheckState CheckState
        {
            get 
            {
                return checkState;
            }
            set 
            {
                if (this.CheckStateLocked || !this.IsCheckItem)
                    return;

                CheckState previousState = checkState;
                checkState = value;

                // CheckChanged receives the old and new state even when they are equal.
                CheckChanged(previousState, checkState);
            }
        }
        #endregion

        /// <summary>
        /// Gets the number of items this node holds including all items under this node
        /// </summary>
		public int ItemsCount
        {
			get
			{
				return TotalBranchItemsNumber;
			}
		}
		#endregion

		#endregion

        public override void SystemCheckStateChange(CheckState newCheckState)
        {
            // The flag is raised only around the assignment, so CheckChanged can tell a
            // system-driven change from a user one. Lock and check-item rules still apply.
            this.systemCheckStateUpdate = true;

            this.CheckState = newCheckState;
            this.systemCheckStateUpdate = false;
        }

		public override void Clean()
		{
            Tag = null;
            if (DoubleBuffer != null)
            DoubleBuffer.Dispose();
            // A 1x1 size never matches a real clip, so the next paint rebuilds the buffer.
            DoubleBuffer = new Bitmap(1, 1);
			rect.Size = new Size(1, 1);
			base.Clean();
		}

		#region disposing data


		private Image DoubleBuffer = new Bitmap(1, 1);

		#region CheckBitmaps
		Image lockedCheckedImage = Extra.More.GetImage("LockedChecked.png");
		Image checkedImage = Extra.More.GetImage("checked.png");

		Image uncheckedLockedImage = Extra.More.GetImage("unchecked_locked.png");
		Image uncheckedImage = Extra.More.GetImage("unchecked.png");
		#endregion

		/// <summary>
		/// disposes this item and its child branch, should not be used anymore
		/// </summary>
		public override void Dispose()
		{
			// The check images are loaded per item, so each item disposes its own copies. Icon is
			// only dropped, not disposed.
			disposing = true;


			#region CheckBitmaps
			if (checkedImage != null)
				checkedImage.Dispose();
			if (uncheckedImage != null)
				uncheckedImage.Dispose();
			if (lockedCheckedImage != null)
				lockedCheckedImage.Dispose();
			if (uncheckedLockedImage != null)
				uncheckedLockedImage.Dispose();
			#endregion
			if (textFont != null)
			{
				textFont.Dispose();
				textFont = null;
			}

			if (textBrush != null)
			{
				textBrush.Dispose();
				textBrush = null;
			}

			if (backgroundBrush != null)
			{
				backgroundBrush.Dispose();
				backgroundBrush = null;
			}

			if (outlinePen != null)
			{
				outlinePen.Dispose();
				outlinePen = null;
			}

			Text = null;

            if (DoubleBuffer != null)
                DoubleBuffer.Dispose();

            ReInitRequired = null;

			Icon = null;

			Clicked = null;
			SelectionGained = null;

			initRequired = null;

			base.Dispose();
		}
		#endregion

		#region Paint methods

        public virtual void UpdateBounds(Rectangle bounds)
        {
            
        }

        /// <summary>
        /// Before calling OnPaint we always make sure we call this so that the item can prepare itself
        /// before the paint (for example request a background image from the server, etc)
        /// </summary>
        public virtual void BeforeDraw()
        {
            // This runs only when a redraw is needed. Lengthy work belongs outside the paint path,
            // followed by RequestReInit.
            this.TryInit();
        }


        /// <summary>
        /// Tells this item to paint itself
        /// </summary>
        /// <param name="pe"></param>
        public override void Paint(PaintEventArgs pe)
        {
            this.OnPaint(this, pe);
        }

		/// <summary>
		/// Draws item
		/// </summary>
		/// <remarks>
		///	<para>
		/// If possible, prefered this method over Draw() since it is safer (will check if in need
		/// of a rebuild and then draw)
		/// </para>
		/// </remarks>
		/// <param name="sender">The drawing tool</param>
		/// <param name="pe">Where item is going to be drawn creator</param>
        public virtual void OnPaint(object sender, PaintEventArgs pe)
        {
            try
            {
				UpdateBounds(pe.ClipRectangle);

                // Redraw when something invalidated the item or the clip size changed. Otherwise
                // the cached bitmap is copied as is, so an unchanged item costs one DrawImage per
                // paint.
                if (ValidationNeeded || rect.Size != pe.ClipRectangle.Size)
                {

                    // This sets the field, not the property, so forcing the flag here does not
                    // send an invalidation up to the parent in the middle of a paint.
                    this.validationNeeded = true;
                    this.rect = pe.ClipRectangle;

                    this.BeforeDraw();


                    int counter = 0;

                    // We allow a maximum of 3 paint operations, so we will end w
                    // with something valid before the high priority thread will crash
                    // the app
                    while (ValidationNeeded && counter < 3)
                    {
                        counter++;
                        // The flag is cleared before drawing, so anything that invalidates the
                        // item while it draws (a PaintEvent handler, for example) triggers one
                        // more pass. The cap of 3 passes stops an item that always invalidates
                        // itself from looping forever.
                        ValidationNeeded = false;
                        DrawItem(ref rect);
                    }
                }
                pe.Graphics.DrawImage(DoubleBuffer, pe.ClipRectangle.Location);
            }
            catch (Exception e)
            {
                Extra.DebugT.WriteLine(e.Message);
                Extra.DebugT.WriteLine(e.StackTrace);
            }
        }

		/// <summary>
		/// Draws item
		/// </summary>
		/// <param name="bounds">client rectangle where item is located currently, each time item height and width are calculated and if don't match is intruductiory drawn and then ok</param>
		private void DrawItem(ref Rectangle bounds)
        {
            try
            {
				// A Bitmap cannot be created with a zero width or height, so an empty clip leaves
				// the previous buffer in place.
				if (bounds.Width == 0 || bounds.Height == 0)
				{
					Extra.DebugT.WriteLine("Invalid Size for NiceItem");
					return;
				}

                if (this.DoubleBuffer != null)
                {
                    this.DoubleBuffer.Dispose();
                }
                
				this.DoubleBuffer = new Bitmap(bounds.Width, bounds.Height);

				using (Graphics g = Graphics.FromImage(this.DoubleBuffer))
				{
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.TextContrast = 1;
					g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

					// A PaintEvent handler replaces the default drawing entirely. It receives a
					// rectangle at 0,0 of the buffer's size.
					if (this.PaintEvent != null)
					{
						this.PaintEvent(this, new PaintEventArgs(g, new Rectangle(0, 0, bounds.Width, bounds.Height)));
					}
					else
						this.DrawItem(g, new Rectangle(0, 0, bounds.Width, bounds.Height));

					// bounds is a ref to rect, so after drawing, Bounds reports the item's own
					// Height rather than the clip height.
					if (bounds.Height != this.Height)
						bounds.Height = this.Height;

					g.Flush(FlushIntention.Sync);
				}
            }
            catch(Exception e)
            {
                Errors.OnError(this, e);
            }
		}

		/// <summary>
		/// draw item on graohoics
		/// </summary>
		/// <param name="g">graphics to draw with</param>
		/// <param name="rect">the bounds of the item to draw</param>
		public virtual void DrawItem(Graphics g, Rectangle rect)
        {
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;


			if ((this.drawState & DrawItemState.Selected) != 0)
				g.FillRectangle(this.SelectedBackgroundBrush, rect);

            // When both Selected and Default are set, the default background is painted over the
            // selected one.
            if ((this.drawState & DrawItemState.Default) != 0)
                g.FillRectangle(this.BackgroundBrush, rect);

            // Layout runs left to right. Example: Indent 20, parent saving the check place, a
            // check item, a 9px plus/minus icon and a 16px icon at relative X 0. x goes 22, then
            // 40 (check image at 40), then 58 (button at 58), then 69 (icon at 69), then 87 (text
            // starts at 87).
            int x = this.Indent + 2;

            int w = 13;

            // The parent's save-place flag reserves a check column of 13 plus a 5 gap, keeping
            // siblings of check items aligned.
            if (this.Parent.CheckRectangleSavePlace)
            {
                x += w + 5; 
            }

            if (this.IsCheckItem)
            {                
				var checkImage = this.IsChecked ? (this.CheckStateLocked ? this.lockedCheckedImage : this.checkedImage) : (this.CheckStateLocked ? this.uncheckedLockedImage : this.uncheckedImage);
                g.DrawImage(checkImage, x, 3, w, 12);
                x += w + 5;

            }
            else
            {
                if (this.CheckRectangleSavePlace)
                {
                    x += w + 5;
                }
            }
			if (this.ShowPlusMinus || this.ShowPlusMinusPlace)
            {
				if (this.ShowPlusMinus)
				{
					if (this.FirstChild != null)
					{
						Bitmap buttonBitmap = (!this.Opened) ? this.Tree.CollapsedIcon : this.Tree.ExpandedIcon;
						g.DrawImage(buttonBitmap, x, 5, buttonBitmap.Width, buttonBitmap.Height);
					}
				}
				// The button column is reserved even when the button is hidden or there are no
				// children. Its width is taken from CollapsedIcon.
				x += this.Tree.CollapsedIcon.Width + 2;
            }

			if (this.Icon != null)
            {
                g.DrawImage(this.Icon, Point.Add(this.IconRelativePosition, new Size(x, 0)));
                // The icon's X offset is added to the advance, while its Y offset only moves the
                // icon.
                x += this.IconRelativePosition.X + this.Icon.Width + 2;
            }

			g.DrawString(this.Text, this.TextFont, this.TextBrush, (float)x, 1);

            if (this.ShowOutline)
            {
                g.DrawRectangle(this.OutlinePen, new Rectangle(1, 1, rect.Width - 2, rect.Height - 2));
            }
            else
            {
                if (this.ShowFocusRect && (this.drawState & DrawItemState.Focus) != 0)
                {
                    ControlPaint.DrawFocusRectangle(g, new Rectangle(1, 1, rect.Width - 2, rect.Height - 2));
                }
            }
       }
        #endregion	

        public class NiceItemPaintEventArgs : PaintEventArgs
        {
            INiceItem item;

            /// <summary>
            /// Gets or sets the item associated with the event
            /// </summary>
            public INiceItem Item
            {
                get { return item; }
                set { item = value; }
            }

            public NiceItemPaintEventArgs(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipRect, INiceItem item)
                : base(graphics, clipRect)
            {
                this.Item = item;
            }
        }
	}
}
