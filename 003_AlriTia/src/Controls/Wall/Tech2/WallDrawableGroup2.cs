/*
 * A base for wall tree items that host hot spots, which are rectangles whose live controls come
 * from a shared HotSpotsManager and are placed relative to the item's bounds. Drawing runs the
 * background, the optional Extender left margin, each spot's Paint, and then the outline. Spots
 * are registered with AddHotSpot and instantiated through InitSpot or ReInitSpot. The generic
 * subclass stores the data item and initializes every registered spot in Init, while Clean
 * disposes the spots and Dispose also detaches the events, extender and manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Wall.Abstracts;
using AlriTia.Controls.Wall.Tech;
using static AlriTia.Extra.More.Generics;

using static AlriTia.Controls.Wall.Controls.CommentCreatorControl;

namespace AlriTia.Controls.Wall.Tech2
{
	public abstract class WallDrawableGroup2 : NiceItem, IHaveHotSpots, IHaveBounds
	{
		public const int DefaultBaseHeight = 40;
		public const int ExtraHeightForDecisions = 14;
		public IWallItemExtender Extender;
		public event EventHandler<EventArgs<WallDrawableGroup2>> LoadRecentSubItems;
		/// <summary>
		/// Both the sender and the event argument are this item.
		/// </summary>
		protected void FireLoadRecentSubItems() { if (LoadRecentSubItems != null) { LoadRecentSubItems(this, new EventArgs<WallDrawableGroup2>(this)); } }

		public event EventHandler<EventArgs<WallDrawableGroup2>> LoadSubItems;
		/// <summary>
		/// True while any handler is subscribed; ClearLoadSubItemsEvent removes all of them at
		/// once.
		/// </summary>
		public bool NeedToLoadMoreSubItems { get { return LoadSubItems != null; } }
		public void ClearLoadSubItemsEvent()
		{
			LoadSubItems = null;
		}
		protected void FireLoadSubItems() { if (LoadSubItems != null) { LoadSubItems(this, new EventArgs<WallDrawableGroup2>(this)); } }

		public virtual int BaseHeight
		{
			get {
				return DefaultBaseHeight;
			}
		}

		public int Left
		{
			get {
				// In timeline mode the content shifts right by the margin width; for example,
				// Indent 20 with a 30-pixel margin gives Left 50.
				if (Extender != null) if (Extender.ShowTimeLine) return Indent + Extender.WallLeftMargin.Width;
				return Indent;
			}
		}

		protected int InnerWidth
		{
			get {
				return Width - Left;
			}
		}

		IData itemData;

		public IData ItemData
		{
			get { return itemData; }
			protected set { itemData = value; }
		}

		HotSpotsManager manager;
		public HotSpotsManager Manager
		{
			get { return manager; }
			internal set { manager = value; }
		}

		public Rectangle bounds = Rectangle.Empty;
		public override Rectangle Bounds
		{
			get { return bounds; }
		}

		/// <summary>
		/// In this context it is very important for bounds to change first.
		/// </summary>
		/// <param name="newBounds"></param>
		[DebuggerStepThrough]
		public override void UpdateBounds(Rectangle newBounds)
		{
			// The base runs even for unchanged bounds. After that, validationNeeded is set only
			// for size changes, and re-init is requested only for width changes, so a move or a
			// height-only change does not re-init.
			base.UpdateBounds(newBounds);

			if (bounds.Equals(newBounds)) return;

			this.validationNeeded = !bounds.Size.Equals(newBounds.Size);

			if (!(bounds.Width == newBounds.Width))
			{
				RequestReInit();
			}

			// Stored last, because the checks above compare against the old value.
			bounds = newBounds;

		}

		public void SetParent(NiceItem parent)
		{
			this.Parent = parent;
		}

		[DebuggerStepThrough]
		protected virtual void _DrawItemLeftMargin(Graphics g, Rectangle marginBounds)
		{
			// Grows the margin by one pixel on the left, top and bottom; the width passed is
			// marginBounds.Left plus the margin width.
			DrawItemLeftMargin(g, new Rectangle(marginBounds.Left - 1, marginBounds.Top - 1, marginBounds.Left + Extender.WallLeftMargin.Width, marginBounds.Bottom + 1));
		}

		[DebuggerStepThrough]
		protected virtual void DrawItemLeftMargin(Graphics g, Rectangle marginBounds)
		{
			Extender.WallLeftMargin.Draw(g, marginBounds);
		}

		[DebuggerStepThrough]
		public override void DrawItem(Graphics g, Rectangle itemBounds)
		{
			DrawItemBackground(g, itemBounds);
			if (Extender != null)
				if (Extender.WallLeftMargin != null)
					_DrawItemLeftMargin(g, itemBounds);

			foreach (var spot in HotSpots)
			{
				spot.Paint(g);
			}

			DrawItemForeground(g, itemBounds);
		}

		[DebuggerStepThrough]
		public virtual void DrawItemBackground(Graphics g, Rectangle bounds)
		{
			if (Extender != null)
			{
				// Paints the Left-wide strip before the content with the tree's background colour,
				// so the indent matches the tree.
				using (SolidBrush marginBrush = new SolidBrush(Extender.Tree.BackgroundBrush.Color))
				{
					g.FillRectangle(marginBrush, new Rectangle(bounds.Left - 1, bounds.Top - 1, Left, bounds.Height + 1));
				}
			}

			Rectangle contentBounds = new Rectangle(Left + bounds.Left - 1, bounds.Top - 1, bounds.Width - Left + 1, bounds.Height + 1);

			using (SolidBrush backgroundBrush = new SolidBrush(BackgroundBrushColor))
			{
				g.FillRectangle(backgroundBrush, contentBounds);
			}
		}

		[DebuggerStepThrough]
		public virtual void DrawItemForeground(Graphics g, Rectangle bounds)
		{
			if (ShowOutline)
			{
				g.DrawRectangle(OutlinePen, new Rectangle(Left + bounds.Left - 1, bounds.Top, bounds.Width - Left, bounds.Height - 1));
			}
		}

		public override void Repaint()
		{
			// Disposal sets disposing first, so repaints raised during cleanup stop here.
			if (disposed || disposing) return;

			foreach (HotSpot2 spot in HotSpots)
			{
				Manager.RepaintSpot(spot);
			}

			base.Repaint();
		}

		protected WallDrawableGroup2(HotSpotsManager manager)
		{
			this.HotSpots = new List<HotSpot2>();
			this.Manager = manager;

		}

		protected WallDrawableGroup2()
		{
			this.HotSpots = new List<HotSpot2>();
		}

		[DebuggerStepThrough]
		public override void Clean()
		{
			base.Clean();

			if (HotSpots != null)
			{
				foreach (HotSpot2 spot in this.HotSpots)
				{
					if (spot != null) spot.Dispose();
				}

				this.HotSpots.Clear();
			}
		}

		List<HotSpot2> hotSpots;
		public List<HotSpot2> HotSpots
		{
			get { return hotSpots; }
			set { hotSpots = value; }
		}

		public void AddHotSpot(HotSpot2 spot)
		{
			// Duplicates are ignored, so repeated hovers do not stack the same spot.
			if (HotSpots.Contains(spot)) return;
			HotSpots.Add(spot);
		}

		public bool RemoveHotSpot(HotSpot2 spot)
		{
			// An active spot is deactivated through the manager before it leaves the list.
			if (spot.Active) Manager.Deactivate(spot, false);
			return HotSpots.Remove(spot);
		}

		public void InitSpot(HotSpot2 spot)
		{
			ReInitSpot(spot, true);

			// A handler is attached only when none exists, so repeated InitSpot calls do not add
			// more.
			if (spot.Activation == null) spot.Activation += (sender, e) =>
			{
				Manager.Activate(spot);
				Invalidate();
			};


		}

		public void ReInitSpot(HotSpot2 spot) { ReInitSpot(spot, true); }
		void ReInitSpot(HotSpot2 spot, bool fixPosition)
		{
			if (spot == null || Manager.IsDisposed) return;
			
			// Spots with zero or negative size are skipped with only a debug message.
			if(spot.Bounds.Width <=0 || spot.Bounds.Height<=0 )
			{
				Debug.WriteLine("Allavel UI: HotSpot to ReInit has invalid size.");
				return;
			}

			// Active spots, and spots without inactive custom drawing, get the manager's shared
			// control of their ControlType instantiated at their bounds; all other spots draw
			// themselves.
			if (spot.Active || !spot.InactiveCustomDraw)
			{
				IComeToLife temp_control = Manager.GetTempControl(spot.ControlType);

				if (temp_control == null || temp_control.control == null || temp_control.control.IsDisposed || temp_control.control.Disposing) return;

				spot.Instantiate(temp_control, spot.Bounds, fixPosition);
			}
			else
			{
				spot.InvokeInactiveCustomDraw();
			}
		}

		protected void FixLocation(IComeToLife obj, HotSpot2 controlPlaceHolder)
		{
			// Spot bounds are item-relative; adding bounds.Location moves a spot at (284,1) in an
			// item at (0,200) to (284,201).
			obj.Location = Point.Add(controlPlaceHolder.Bounds.Location, new Size(this.bounds.Location));
		}

		public override void Dispose()
		{
			// Set before Clean so that Repaint returns early during teardown.
			disposing = true;

			Clean();

			HotSpots = null;

			LoadSubItems = null;

			LoadRecentSubItems = null;
			Extender = null;
			manager = null;

			base.Dispose();
		}

		internal virtual void OnCommentCreated(object sender, CommentEventArgs e)
		{
		}
	}

	public class WallDrawableGroup2<T> : WallDrawableGroup2
	{
		protected T item;

		public WallDrawableGroup2(HotSpotsManager manager)
			: base(manager)
		{
		}

		public WallDrawableGroup2()
		{
		}

		public virtual void Init(T item)
		{
			// The item is stored before the spots are initialized, so instantiation strategies can
			// read it.
			this.item = item;

			foreach (HotSpot2 spot in this.HotSpots)
			{
				InitSpot(spot);
			}
		}

		public override void Dispose()
		{
			disposing = true;

			item = default(T);

			base.Dispose();

		}
	}
}
