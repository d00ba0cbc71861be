/*
 * An abstract wall tree item that can expand to show a text box, a strip of link actions and, when
 * it has comments, its child items. Expansion starts from a double-click or from the expand button
 * hot spot, which exists only while hovered. OnExpand grows the item to ExtendedHeight and builds
 * the links-strip hot spot. If CommentsCount is positive, it raises the sub-item load events and
 * shows the first two children, plus any later SubDiscussionWallItem children. OnCollapse restores
 * BaseHeight, clears showingMore, drops the strip spot and collapses the children, while
 * _toggleCommentsView switches between showing every child and showing the first two.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using QuariVia.Data;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Controls.Wall.Items;
using AlriTia.Controls.Wall.Controls;
using static AlriTia.Controls.Wall.Controls.WallLinksStrip;
using AlriTia.Properties;
using UIInfrastructure.Extra;
using Diagnostic;

namespace AlriTia.Controls.Complex.ActionsItems
{
    /// <summary>
    /// Subclasses supply CommentText and may override the margins, ExtentionHeight, Expandable,
    /// CommentsCount and LinksLineActions to shape the expanded area.
    /// </summary>
    public abstract class ExtandableTreeItem<T> : WallDrawableGroup2<T> where T : IBaseData
    {
        /// <summary>
        /// Get text to be painted on the extendable item.
        /// </summary>
        protected abstract string CommentText { get; }

        /// <summary>
        /// The margin width on the left side of the item.
        /// </summary>
        public virtual int LeftMarginWidth
        {
            get { return 0; }
        }

        /// <summary>
        /// The margin width on the right side of the item.
        /// </summary>
        public virtual int _rightMarginWidth
        {
            get
            {
                return 16;
            }
        }

        /// <summary>
        /// Overriding only this property changes CommentTextWidth but not the expand button, which
        /// reads _rightMarginWidth directly.
        /// </summary>
        public virtual int RightMarginWidth
        {
            get
            {
                return this._rightMarginWidth;
            }
        }

        /// <summary>
        /// The height with the expanded text.
        /// </summary>
        public virtual int ExtendedHeight
        {
            get
            {
                // With the default ExtentionHeight of 0 and a base height of 40, an expanded item
                // stays 40 pixels tall unless a subclass adds extension height.
                return BaseHeight + ExtentionHeight;
            }
        }

        protected virtual int ExtentionHeight
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// True while _toggleCommentsView is showing every child; OnCollapse resets it to false.
        /// </summary>
        protected bool showingMore
        {
            get;
            private set;
        }

        protected string _CommentText
        {
            get
            {
                string text = CommentText;

                // Null or empty text paints as the placeholder, but whitespace-only text passes
                // this check and is trimmed to an empty string.
                if (String.IsNullOrEmpty(text)) return "<no text>";
                else return text.Trim();
            }
        }

        /// <summary>
        /// In this context it is very important for bounds to change first.
        /// </summary>
        /// <param name="newBounds"></param>
        public override void UpdateBounds(Rectangle newBounds)
        {
            // Returning before the base call means identical layouts neither store bounds again
            // nor rebuild the links strip.
            if (bounds.Equals(newBounds)) return;

            // The base call must come first so the new bounds are stored before RepositionLinks
            // re-instantiates the strip, because FixLocation offsets spot controls by
            // bounds.Location.
            base.UpdateBounds(newBounds);

            if (expanded)
            {
                RepositionLinks();
            }
        }

        public override void OnDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnDoubleClick(sender, e);
            if (Expandable) ToggleExpand();
        }

        protected virtual void OnSubjectClick(object sender, EventArgs e)
        {
            if (!Selected) Select();
            this.Tree.Refresh();
        }

        /// <summary>
        /// Expand/Collapse item.
        /// </summary>
        public void ToggleExpand()
        {
            BeginUpdate();

            // The branch reads the current state, so each call flips it; OnExpand and OnCollapse
            // also guard against being called in the state they produce.
            if (!expanded)
            {
                ExpandWallItem();
            }
            else
            {
                CollapseWallItem();
            }

            EndUpdate(true);
        }

        /// <summary>
        /// A fixed 12x11 box one pixel from the top, rebuilt on every read so that Init, OnExpand
        /// and OnCollapse pick up the current Width.
        /// </summary>
        private Rectangle ExtandSpotBounds { get { return new Rectangle(Width - _rightMarginWidth, 1, 12, 11); } }

        public override void Init(T item)
        {
            // The button spot is created only once and resized on later Init calls; it joins
            // HotSpots only in SetHover, so base.Init initializes it only if it is already
            // registered.
            if (Expandable)
            {
                if (extandSpot == null)
                {
                    extandSpot = new HotSpot2(this)
                    {
                        ControlType = typeof(ExtandCollapseButton),
                        Bounds = ExtandSpotBounds,
                        InstantiateStrategy = expandCollapseInst,
                        DeactivateOnLostFocus = false,
                        DeactivateOnMouseLeave = true
                    };
                }
                else
                {
                    extandSpot.Bounds = ExtandSpotBounds;
                }
            }

            base.Init(item);

        }

        protected virtual bool Expandable { get { return true; } }

        public override void Clean()
        {
            base.Clean();
            // Lets InitExpantion set its flag again after the item is cleaned for reuse.
            expantionInitialized = false;
        }

        private bool expantionInitialized = false;
        private void InitExpantion()
        {
            if (expantionInitialized) return;

            expantionInitialized = true;
        }

        HotSpot2 linksLineSpot;
        protected virtual Rectangle LinksLineRectangle
        {
            get {
                // The strip fills a 14-pixel band ending one pixel above the bottom, for example y
                // 25 to 38 for a 40-pixel item. Its width is 1 until the spot exists, then follows
                // the spot, which linksLineInst resizes to the strip's LineWidth.
                return new Rectangle(LeftMarginWidth, Height - 15, (linksLineSpot == null ? 1 : linksLineSpot.Bounds.Width), 14);
            }
        }

        protected virtual Rectangle ChangeCommentTextControlBounds
        {
            get {
                return new Rectangle(this.LeftMarginWidth,
                this.Height - 15, 60, 14);
            }
        }

        protected virtual void RepositionLinks()
        {
            // ReInitSpot returns on a null spot, so before the strip exists this call only
            // invalidates the item.
            ReInitSpot(linksLineSpot);
            Invalidate();
        }

        private void InitLinksLine()
        {
			// The first call creates, initializes and registers the spot, and later calls
			// recompute its bounds and re-instantiate it. AddHotSpot ignores duplicates, so
			// SetHover and OnExpand can both call this.
			if (linksLineSpot == null)
			{
				var linksLineBounds = LinksLineRectangle;
                linksLineSpot = new HotSpot2(this)
                {
                    ControlType = typeof(WallLinksStrip),
                    InstantiateStrategy = linksLineInst,
                    Bounds = linksLineBounds,
                    DeactivateOnLostFocus = false,
                    DeactivateOnMouseLeave = false
                };

                InitSpot(linksLineSpot);
                AddHotSpot(linksLineSpot);
			}
			else
			{
				linksLineSpot.Bounds = LinksLineRectangle;
				ReInitSpot(linksLineSpot);
				AddHotSpot(linksLineSpot);
			}
        }

        /// <summary>
        /// Instantiation strategy for the strip: positions the shared control and loads the current
        /// LinksLineActions. When the measured LineWidth differs from the placeholder width, both
        /// are resized to it, and any exception goes to Errors.OnError instead of propagating.
        /// </summary>
        void linksLineInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);

            IWallLinksStripOver strip = control as IWallLinksStripOver;
            // Controls that do not implement IWallLinksStripOver are positioned but not loaded.
            if (strip == null) return;

            try
            {
                strip.SeperateItems = false;
                strip.LoadItems(this.LinksLineActions.ToArray());

                if (!(strip.LineWidth == controlPlaceHolder.Bounds.Width))
                {
                    strip.control.Width = strip.LineWidth;
                    controlPlaceHolder.Bounds = new Rectangle(controlPlaceHolder.Bounds.Left, controlPlaceHolder.Bounds.Top, strip.LineWidth, controlPlaceHolder.Bounds.Height);
                }

                strip.BackColor = BackgroundBrushColor;
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }

        /// <summary>
        /// A link entry whose Action and RightClickAction forward to the OnAction and OnRightClick
        /// events, doing nothing when no handler is attached.
        /// </summary>
        protected class LinkActionItem : IWallLinkItem
        {
            public string Caption { get; set; }
            public event EventHandler OnAction;
            public event MouseEventHandler OnRightClick;

            public void Action(object sender, EventArgs e)
            {
                if (OnAction != null)
                    OnAction(sender, e);
            }

            public void RightClickAction(object sender, MouseEventArgs e)
            {
                if (OnRightClick != null)
                    OnRightClick(sender, e);
            }
        }

        private List<IWallLinkItem> linksLineActions;

        /// <summary>
        /// Created on first read; after UpdateActionsLine the next read returns a fresh, empty
        /// list.
        /// </summary>
        public virtual List<IWallLinkItem> LinksLineActions
        {
            get
            {
                if (linksLineActions == null)
                {
                    linksLineActions = new List<IWallLinkItem>();
                }
                return linksLineActions;
            }
        }

        public void UpdateActionsLine()
        {
            if (linksLineActions != null)
            {
                // Clearing before dropping also empties any list reference a caller kept from an
                // earlier read.
                linksLineActions.Clear();
                linksLineActions = null;
            }
        }

		public override void DrawItemBackground(Graphics g, Rectangle bounds)
		{
			// Clamps the painted height to the item's Height so the background does not spill
			// below the item.
			if (bounds.Height > Height) bounds.Height = Height;
			base.DrawItemBackground(g, bounds);

			if (expanded)
			{
				DrawItemExtensionBackground(g, bounds);
			}
		}

		protected virtual void DrawItemExtensionBackground(Graphics g, Rectangle extendedAreaBounds)
		{
			DrawItemTextArea(g, extendedAreaBounds, 2);
		}

		protected void DrawItemTextArea(Graphics g, Rectangle extendedAreaBounds, int maxLines)
		{
			DrawItemTextArea(g, extendedAreaBounds, maxLines, Size.Empty);
		}

		protected void DrawItemTextArea(Graphics g, Rectangle extendedAreaBounds, int maxLines, Size fitToSize)
		{
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			// The text box starts below the base height, inset by the left margin; for example,
			// bounds at (0,100) with margin 0 and base height 40 put its origin at (0,140).
			var expandedAreaBounds = new Point(LeftMarginWidth + extendedAreaBounds.Left,
				extendedAreaBounds.Top + BaseHeight);

			// Leaves 4 pixels on the right, and the height is fixed at 120 whatever
			// ExtentionHeight is. DrawString wraps and clips the text inside this rectangle.
			int width = extendedAreaBounds.Width - LeftMarginWidth - 4;
			Rectangle textARea = new Rectangle(expandedAreaBounds.X, expandedAreaBounds.Y, width, 120);
			GraphicsPath textFrame = GraphicAssistant.GetRoundRectangle(textARea, 4);

			g.FillPath(Brushes.White, textFrame);
			g.DrawPath(Pens.Silver, textFrame);

			g.DrawString(_CommentText, TextFont, TextBrush, textARea);
		}

		public virtual int CommentsCount
		{
			get { return 0; }
		}
		/// <summary>
		/// Acts only with two or more comments. Collapses the children, raises LoadSubItems once
		/// per item lifetime, then flips showingMore between showing every child and showing a
		/// reduced set.
		/// </summary>
		public void _toggleCommentsView(object sender, EventArgs e)
		{
			if (CommentsCount < 2) return;

			BeginUpdate();
			Collapse();
			if (!SubItemsInstantiatied)
			{
				FireLoadSubItems();
				SubItemsInstantiatied = true;
			}

			showingMore = !showingMore;


			if (showingMore)
			{
				Expand();
			}
			else
			{
				Expand(0, 2);


				NiceVirtualItem current = FirstChild;
				int index = 0;

				while (current != null)
				{
					// Children 0 and 1 keep the state Expand(0, 2) gave them; for four children,
					// the third and fourth stay visible only if they are SubDiscussionWallItem
					// instances.
					if (index >= 2)
					{
						current.Visible = current.Inst is SubDiscussionWallItem;
					}

					current = current.NextSibling;

					index++;
				}
			}

			EndUpdate();
		}

		public override void Repaint()
		{
			base.Repaint();
		}

		protected bool expanded;

		public bool Expanded { get { return expanded; } }

		void expandCollapseInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
		{
			if (fixPosition) FixLocation(obj, controlPlaceHolder);

			var button = obj as IPictureBox;

			if (button == null) return;
			button.BackColor = BackgroundBrushColor;

			// The icon shows the action available next: collapse while expanded, expand otherwise.
			button.Image = expanded ? Resources.WallItemCollapse : Resources.WallItemExpand;
			button.Click += OnExpandCollapseClicked;
		}

		/// <summary>
		/// Calls the hooks directly, without ToggleExpand's update bracket, then swaps the clicked
		/// PictureBox image to match the new state.
		/// </summary>
		void OnExpandCollapseClicked(object sender, EventArgs e)
		{
			if (expanded)
			{
				OnCollapse();
			}
			else
			{
				OnExpand();
			}

			PictureBox pictureBox = sender as PictureBox;
			if (pictureBox != null)
			{
				pictureBox.Image = expanded ? Resources.WallItemCollapse : Resources.WallItemExpand;
			}

			Invalidate();
			this.Tree.Refresh();
		}

		public void ExpandWallItem()
		{
			OnExpand();
		}

        protected virtual int CommentTextWidth
        {
            get {
                return this.Width - this.LeftMarginWidth - this.RightMarginWidth;
            }
        }

		protected virtual void OnExpand()
		{
			if (expanded) return;

			expanded = true;

			if (extandSpot != null)
			{
				// After deactivating, the button is re-instantiated at its recomputed bounds so
				// its icon reflects the new state.
				if (extandSpot.Active) extandSpot.Deactivate(); //If the click raised from within the spot itself
				extandSpot.Bounds = ExtandSpotBounds;
				ReInitSpot(extandSpot);
			}

			// Height must change before the strip is built, because LinksLineRectangle reads
			// Height.
			Height = ExtendedHeight;

			InitExpantion();
			InitLinksLine();
			RepositionLinks();

			// Raises the recent-items load event and then the full load event, then shows the
			// first two children. Later children stay visible only if they are
			// SubDiscussionWallItem, with both the node and its instance updated.
			if (CommentsCount > 0)
			{
				FireLoadRecentSubItems();
				FireLoadSubItems();

				BeginUpdate();
				Expand(0, 2);

				NiceVirtualItem current = FirstChild;
				int index = 0;

				while (current != null)
				{
					if (index >= 2)
					{
						current.Visible = current.Inst.Visible = current.Inst is SubDiscussionWallItem;

					}

					index++;

					// Falls back to the instance's NextSibling when the node has none.
					current = current.NextSibling ?? current.Inst.NextSibling;
				}
				EndUpdate(true);
			}

			// Skips the scroll-range refresh while the tree is already updating.
			if (!Tree.Updating) Tree.ForceUpdateScrollMaximum();
		}

		private bool SubItemsInstantiatied;

		public void CollapseWallItem()
		{
			OnCollapse();
		}

		HotSpot2 extandSpot;
		protected virtual void OnCollapse()
		{
			if (!expanded) return;

			expanded = false;

			if (extandSpot != null)
			{
				if (extandSpot.Active) extandSpot.Deactivate(); //If the click raised from within the spot itself
				extandSpot.Bounds = ExtandSpotBounds;
				ReInitSpot(extandSpot);
			}

			// Restoring the base height and clearing showingMore mean the next expand starts from
			// the reduced child view.
			Height = BaseHeight;
			showingMore = false;

			if (linksLineSpot != null)
			{
				// Dropping the reference makes the next InitLinksLine build a new strip spot.
				RemoveHotSpot(linksLineSpot);
				linksLineSpot = null;
			}

			Collapse();

			Tree.ForceUpdateScrollMaximum();
		}

		/// <summary>
		/// Hovering registers and initializes the expand button, and builds or refreshes the links
		/// strip even when collapsed, since InitLinksLine does not check expanded.
		/// </summary>
		public override void SetHover()
		{
			base.SetHover();

			if (extandSpot != null)
			{
				AddHotSpot(extandSpot);
				InitSpot(extandSpot);
			}

			InitLinksLine();
		}

		/// <summary>
		/// Removes both spots but keeps the linksLineSpot reference, so the next hover re-adds the
		/// same spot. A repaint is requested whenever either spot field is set.
		/// </summary>
		public override void OnClearHover()
		{
			base.OnClearHover();

			bool refresh = false;

			if (extandSpot != null)
			{
				RemoveHotSpot(extandSpot);
				refresh = true;
			}

			if (linksLineSpot != null)
			{
				RemoveHotSpot(linksLineSpot);
				refresh = true;
			}

			if (refresh)
			{
				Invalidate();
				this.Tree.Refresh();
			}
		}
	}
}
