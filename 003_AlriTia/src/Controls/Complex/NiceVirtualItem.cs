/*
 * Keeps a tree of list items as doubly linked sibling chains with first and last child pointers,
 * and caches per-branch counts (all descendants, visible descendants, direct children) that each
 * structural change pushes up through Parent. Adding, inserting, removing, hiding, opening,
 * filtering and replacing items adjust these counts and notify the parent chain, so the owner can
 * learn the flat index of each change. Between BeginUpdate and the matching EndUpdate, the deltas
 * are buffered on this item and applied in one pass when the last lock is released. Search uses
 * the cached visible counts to walk from a known flat index to a desired one, stepping into
 * children, over siblings or up to parents instead of scanning every row. An item may also hand
 * its Opened state and disposal to the NiceItem returned by Inst.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace AlriTia.Controls.Complex
{
	public abstract class NiceVirtualItem : IDisposable, INiceItem
	{
		/// <summary>
		/// UniqueID is internal
		/// </summary>
		public long UniqueID { get; internal set; }

		/// <summary>
		/// Inst is null in this class, so HasBeenInstantiated is false unless a subclass overrides
		/// Inst.
		/// </summary>
		public virtual bool HasBeenInstantiated { get { return Inst != null; } }
		public virtual NiceItem Inst { get { return null; } }

		/// <summary>
		/// Puts item into this item's place with the same parent, flat index, siblings and opened
		/// flag. The parent's counts then change by the size difference: an old branch of 4 and a
		/// new branch of 7 raise the parent total by 3. The visible delta uses the getter, so a
		/// closed item counts 0 descendants. This item's own links are left as they were.
		/// </summary>
		public void ReplaceWith(NiceVirtualItem item)
		{
			item.Parent = Parent;
			item._internalIndex = _internalIndex;

			item.PrevSibling = PrevSibling;
			// With no previous sibling this item was the first child, so the parent's head pointer
			// must move to item; the tail pointer is handled the same way below.
			if (PrevSibling != null)
				PrevSibling.NextSibling = item;
			else
				Parent.FirstChild = item;

			item.NextSibling = NextSibling;
			if (NextSibling != null)
				NextSibling.PrevSibling = item;
			else
				Parent.LastChild = item;

			// The stored flag is copied before the deltas, so item's TotalVisibleBranchItemsNumber
			// is read with this item's opened state.
			item.opened = opened;

			int visibleDelta = -this.TotalVisibleBranchItemsNumber + item.TotalVisibleBranchItemsNumber;
			int delta = -this.TotalBranchItemsNumber + item.TotalBranchItemsNumber;

			if (delta != 0) Parent.TotalBranchItemsNumber += delta;
			if (visibleDelta != 0) Parent.UpdateBranchVisibleItemsNumber(visibleDelta);
			// Copies this item's stored visible-descendant and direct-child counts onto item; item
			// keeps its own TotalBranchItemsNumber.
			item.totalVisibleBranchItemsNumber = this.totalVisibleBranchItemsNumber;
			item.DirectBranchItemsNumber = this.DirectBranchItemsNumber;

			_ReplacedItem(this, item);
		}

		protected virtual void _ReplacedItem(NiceVirtualItem oldItem, NiceVirtualItem newItem)
		{
			Parent._ReplacedItem(oldItem, newItem);
		}

		private bool visible = true;
		protected bool disposed = false;
		protected bool disposing = false;
		private bool opened = false;

		/// <summary>
		/// Flat position of this item in the owning list; Compare(item, item2) orders by it, and
		/// insert positions are computed from it.
		/// </summary>
		internal int _internalIndex = 0;
		/// <summary>Number of branch items excluding the item itself</summary>
		protected int totalVisibleBranchItemsNumber = 0;
		/// <summary>Tells how many items of the branch have been updated since the last refresh, this variable is reset everytime the list calls "InnerEndUpdate"</summary>
		private int UpdatingAddedBranchItemsNumberBuffer = 0;
		/// <summary>Tells how many items have been expanded/reduced since the last refresh, this variable is reset everytime the list calls "InnerEndUpdate"</summary>
		private int UpdatingAddedVisibleBranchItemsNumberBuffer = 0;
		/// <summary>Tells how many more items are directly below this one since the last refresh, this variable is reset everytime the list calls "InnerEndUpdate"</summary>
		private int UpdatingAddedDirectItemsNumber = 0;

		/// <summary>
		/// Nesting depth of BeginUpdate calls; while it is above zero, count changes go into the
		/// buffers above instead of up the tree.
		/// </summary>
		private int updateLockCount = 0;

		/// <summary>Direct prev sibling
		/// </summary>
		public NiceVirtualItem PrevSibling = null;
		/// <summary>Direct next sibling
		/// </summary>
		public NiceVirtualItem NextSibling = null;
		/// <summary>Direct last child item
		/// </summary>
		public NiceVirtualItem LastChild = null;


		/// <summary>
		/// Initializes a new instance of a VirtualItem with the given unique id.
		/// </summary>
		protected NiceVirtualItem(long uniqueID)
		{
			// The filter counters start at -1 until ApplyFilter resets them to 0.
			this.UniqueID = uniqueID;
			this.ExcludedByFilter = false;
			this.ExcludedByFilterNumber = -1;
			this.NotExcludedByFilterNumber = -1;
			this.CannotBeFiltered = false;
		}

		/// <summary>Additional data associated with this item
		/// </summary>
		public object Tag { get; set; }

		/// <summary>Indent of direct children
		/// </summary>
		public virtual int ChildIndent { get { return Parent.ChildIndent; } }

		/// <summary>Parent item (for root just the list itself) that own own this item
		/// </summary>
		public virtual NiceItem Parent { get; protected internal set; }

		/// <summary>Indicates if the item is top level, the first items in the items collection
		/// </summary>
		public virtual bool IsTopLevel { get { return Parent._internalIndex == -1; } }

		/// <summary>Item indent
		/// </summary>
		public int Indent { get; set; }

		/// <summary>
		/// When set, ApplyFilter never evaluates the filter for this item and the item itself adds
		/// nothing to its parent's filter totals, but its children are still filtered.
		/// </summary>
		public bool CannotBeFiltered { get; set; }

		/// <summary>Tells if the item has been directly excluded by the filter.
		/// If the item is not visible by its parent state then this field does not makes sense
		/// </summary>
		internal bool ExcludedByFilter { get; set; }

		/// <summary>Number of items below this one that have been directly excluded by the filter.
		/// </summary>
		public int ExcludedByFilterNumber { get; set; }

		/// <summary>Number of items below this one that have not been excluded by the filter.
		/// </summary>
		public int NotExcludedByFilterNumber { get; set; }

		/// <summary>
		/// Applies the filter to this item and to its branch items
		/// </summary>
		public virtual void ApplyFilter(Predicate<NiceVirtualItem> filter)
		{
			// Works depth-first. It resets this item's counters, evaluates the filter, and filters
			// the children, which add their totals into these counters. It then evaluates again,
			// hands its totals to the parent, and continues with the next sibling by recursion.
			// The second evaluation lets a filter that reads child results, such as
			// NotExcludedByFilterNumber, change the verdict.
			ExcludedByFilterNumber = 0;
			NotExcludedByFilterNumber = 0;

			if (!CannotBeFiltered)
			{
				bool newExcludedByFilter = !filter(this);

				if (ExcludedByFilter != newExcludedByFilter)
				{
					ExcludedByFilter = !ExcludedByFilter;
					// A change in exclusion shows or hides the item and its open branch, so the
					// parent's visible count moves by TotalVisibleBranchItemsNumber + 1; 3 visible
					// descendants give -4 or +4. Items hidden for other reasons do not move the
					// count.
					if (VisibleWithoutFilter)
						if (ExcludedByFilter)
							Parent.UpdateBranchVisibleItemsNumber(-TotalVisibleBranchItemsNumber - 1);
						else
							Parent.UpdateBranchVisibleItemsNumber(+TotalVisibleBranchItemsNumber + 1);
				}
				// Records the first verdict on the parent; the second pass below moves that 1
				// between the two counters if the verdict flips.
				if (newExcludedByFilter)
				{
					Parent.ExcludedByFilterNumber += 1;
				}
				else
					Parent.NotExcludedByFilterNumber += 1;
			}

			// Children run before the second evaluation, so this item's counters cover the whole
			// branch by then.
			if (FirstChild != null)
			{
				FirstChild.ApplyFilter(filter);
			}

			if (!CannotBeFiltered)
			{
				bool newExcludedByFilter = !filter(this);

				if (ExcludedByFilter != newExcludedByFilter)
				{
					ExcludedByFilter = !ExcludedByFilter;
					if (ExcludedByFilter)
					{
						if (VisibleWithoutFilter)
							Parent.UpdateBranchVisibleItemsNumber(-TotalVisibleBranchItemsNumber - 1);
						Parent.ExcludedByFilterNumber += 1;
						Parent.NotExcludedByFilterNumber -= 1;
					}
					else
					{
						if (VisibleWithoutFilter)
							Parent.UpdateBranchVisibleItemsNumber(+TotalVisibleBranchItemsNumber + 1);
						Parent.ExcludedByFilterNumber -= 1;
						Parent.NotExcludedByFilterNumber += 1;
					}
				}
			}

			// Adds the branch totals after this item's own verdict, so the parent's counters cover
			// all descendants, not only its direct children.
			Parent.ExcludedByFilterNumber += ExcludedByFilterNumber;
			Parent.NotExcludedByFilterNumber += NotExcludedByFilterNumber;

			if (NextSibling != null)
			{
				NextSibling.ApplyFilter(filter);
			}
		}

		protected internal virtual void _SubItemIncludedByFilter(NiceVirtualItem item)
		{
			Parent._SubItemIncludedByFilter(item);
		}

		protected internal virtual void _SubItemExcludedByFilter(NiceVirtualItem item)
		{
			Parent._SubItemExcludedByFilter(item);
		}

		/// <summary>
		/// Visibility that ignores this item's own filter exclusion; it decides whether a filter
		/// change alters the visible counts.
		/// </summary>
		private bool VisibleWithoutFilter
		{
			get { return visible && Parent.Opened && Parent.Visible; }
		}

		/// <summary>
		/// Walks up the Parent chain and reports removed as soon as a link has no parent.
		/// </summary>
		public virtual bool IsRemoved()
		{
			return Parent == null || Parent.IsRemoved();
		}

		/// <summary>
		/// Tells if the item is visible or has been explicitly hidden
		/// </summary>
		public virtual bool Visible
		{
			// Needs each ancestor to be open and visible, so the check recurses up through Parent.
			get
			{
				return visible && !ExcludedByFilter && Parent.Opened && Parent.Visible;
			}
			set
			{
				// Ignored while the filter excludes the item; otherwise the flag is stored and the
				// parent counts are adjusted through UnHide or Hide.
				if (value != visible && !ExcludedByFilter)
				{
					visible = value;
					if (value)
						UnHide();
					else
						Hide();
				}
			}
		}

		public void Hide(bool hide)
		{
			if (hide)
				Hide();
			else
				UnHide();
		}

		/// <summary>
		/// Removes this item and its open branch from the parent's visible count and one from its
		/// direct-child count, sends the before and after notices, then repaints. The stored
		/// visible flag is not changed here; the Visible setter does that.
		/// </summary>
		public void Hide()
		{
			if (Parent == null) return;
			Parent.UpdateBranchVisibleItemsNumber(-TotalVisibleBranchItemsNumber - 1);
			Parent.DirectBranchItemsNumber -= 1;
			Parent._BeforeSubItemHidden(this);
			Parent._AfterSubItemHidden(this);
			Parent.Invalidate();
		}

		/// <summary>
		/// Inverse of Hide: adds TotalVisibleBranchItemsNumber + 1 and one direct child back, so 2
		/// open descendants add 3 visible rows.
		/// </summary>
		public void UnHide()
		{
			if (Parent == null) return;
			Parent.UpdateBranchVisibleItemsNumber(+TotalVisibleBranchItemsNumber + 1);
			Parent.DirectBranchItemsNumber += 1;
			Parent._SubItemUnHide(this);
			Parent.Invalidate();
		}

		/// <summary>
		/// The hide, unhide, filter, add, remove and replace notices in this class forward
		/// unchanged to Parent until an override handles them.
		/// </summary>
		protected internal virtual void _SubItemUnHide(NiceVirtualItem item)
		{
			Parent._SubItemUnHide(item);
		}

		protected virtual void _BeforeSubItemHidden(NiceVirtualItem itemHidden)
		{
			Parent._BeforeSubItemHidden(itemHidden);
		}

		protected virtual void _AfterSubItemHidden(NiceVirtualItem itemHidden)
		{
			Parent._AfterSubItemHidden(itemHidden);
		}

		/// <summary>
		/// Tells if the item can be opened / expanded or not
		/// </summary>
		public bool IsGroup { get { return FirstChild != null; } }

		/// <summary>
		/// Tells if the item is opened / expanded or not. Only items with children can be opened.
		/// The default value is false
		/// </summary>
		public virtual bool Opened
		{
			// Without an instance, the stored flag only counts when the item has children; an
			// instantiated item defers wholly to Inst.
			get { return !HasBeenInstantiated ? this.opened && this.FirstChild != null && this.LastChild != null : Inst.Opened; }
			set
			{
				if (HasBeenInstantiated)
				{
					Inst.Opened = value;
				}
				else if (this.opened != value)
				{
					this.opened = value;
					// Opening adds the stored descendant count to the parent and closing takes it
					// away, so 5 visible descendants move the parent by +5 or -5. The raw field is
					// used because the getter already reads 0 once the item is closed.
					if (opened)
						Parent.UpdateBranchVisibleItemsNumber(totalVisibleBranchItemsNumber);
					else
						Parent.UpdateBranchVisibleItemsNumber(-totalVisibleBranchItemsNumber);
				}
			}
		}
		/// <summary>
		/// Clears only this item's own references; the parent and siblings are not relinked, which
		/// Remove does.
		/// </summary>
		public virtual void Clean()
		{
			CheckChangedEvent = null;
			SystemCheckChangedEvent = null;
			this.Parent = null;
			this.NextSibling = null;
			this.PrevSibling = null;
			this.FirstChild = null;
			this.LastChild = null;
		}

		public virtual void Dispose()
		{
			// A second call returns at once.
			if (disposed) return;

			disposed = true;
			this.Clean();
			this.Tag = null;
			if (HasBeenInstantiated)
				Inst.Dispose();
		}

		/// <summary>
		/// Total number of descendant visible and invisible items
		/// </summary>
		public virtual int TotalBranchItemsNumber { get; set; }

		/// <summary>
		/// Total number of descendant visible items
		/// </summary>
		public virtual int TotalVisibleBranchItemsNumber
		{
			// A closed item contributes no visible descendants, while the field keeps the count
			// for when it opens again.
			get { return !Opened ? 0 : totalVisibleBranchItemsNumber; }
			set { totalVisibleBranchItemsNumber = value; }
		}

		public virtual int DirectBranchItemsNumber { get; set; }

		public virtual NiceVirtualItem FirstChild { get; set; }

		/// <summary>
		/// Appends item as the last child. Its flat position is just after this item's current
		/// branch, so an item at index 4 with 6 descendants reports 11. While Updating, earlier
		/// additions are still in the buffer, so the buffer is added to the position and the counts
		/// wait for EndUpdate.
		/// </summary>
		public virtual void AddItem(NiceVirtualItem item)
		{
			// The child's Parent is Inst rather than this, so its notices go to the instantiated
			// item.
			item.Parent = Inst;
			item.Indent = this.Indent + ChildIndent;
			if (!Updating)
			{
				ItemAdded(item, _internalIndex + TotalBranchItemsNumber + 1);
				this.UpdateTotalBranchItemsNumber(item.TotalBranchItemsNumber + 1);
				UpdateBranchVisibleItemsNumber(item.TotalVisibleBranchItemsNumber + 1);
				this.DirectBranchItemsNumber += 1;
			}
			else
			{
				ItemAdded(item, _internalIndex + TotalBranchItemsNumber + UpdatingAddedBranchItemsNumberBuffer + 1);
				UpdatingAddedBranchItemsNumberBuffer += item.TotalBranchItemsNumber + 1;
				UpdatingAddedVisibleBranchItemsNumberBuffer += item.TotalVisibleBranchItemsNumber + 1;
				UpdatingAddedDirectItemsNumber++;
			}

			if (FirstChild == null)
			{
				FirstChild = item;
				LastChild = item;
			}
			else
			{
				LastChild.NextSibling = item;
				item.PrevSibling = LastChild;
				LastChild = item;
			}
		}

		protected internal virtual void ItemAdded(NiceVirtualItem item, int index)
		{
			Parent.ItemAdded(item, index);
		}
		protected internal virtual void ItemRemoved(NiceVirtualItem item)
		{
			Parent.ItemRemoved(item);
		}

		/// <summary>
		/// Adds delta here and at each ancestor, or only to the buffer while Updating; unlike the
		/// visible count, a closed item does not stop it.
		/// </summary>
		protected virtual void UpdateTotalBranchItemsNumber(int delta)
		{
			if (!Updating)
			{
				this.TotalBranchItemsNumber += delta;
				Parent.UpdateTotalBranchItemsNumber(delta);
			}
			else
			{
				this.UpdatingAddedBranchItemsNumberBuffer += delta;
			}
		}

		protected virtual void UpdateBranchVisibleItemsNumber(int visibleDelta)
		{
			if (!Updating)
			{
				this.totalVisibleBranchItemsNumber += visibleDelta;
				// Propagation stops at a closed item, since its descendants take no rows above it;
				// +2 under a closed item changes only that item's stored count.
				if (visibleDelta == 0 || !this.Opened) return;
				Parent.UpdateBranchVisibleItemsNumber(visibleDelta);
			}
			else
			{
				this.UpdatingAddedVisibleBranchItemsNumberBuffer += visibleDelta;
			}
		}

		/// <summary>
		/// Creates a new NiceItem and adds it to the end of the current item branch.
		/// The new item is initialized with the specified item builder
		/// </summary>
		public virtual NiceItem AddItem<TItem, NiceItemType>(TItem item, NiceTree4.IUseExternalBuilder<TItem, NiceItemType> formatItem)
			where NiceItemType : NiceItem, new()
		{
			NiceItemType newItem = new NiceItemType();
			formatItem.Build(item, newItem);
			AddItem(newItem);
			return newItem;
		}

		/// <summary>
		/// Inserts at position index among the direct children. Index 0 goes to the front, an index
		/// at or past DirectBranchItemsNumber appends, and any other index goes before the child
		/// that SimpleSearch finds.
		/// </summary>
		public virtual void Insert(NiceVirtualItem item, int index)
		{
			if (FirstChild == null)
			{
				AddItem(item);
			}
			else
			{
				item.Indent = this.Indent + ChildIndent;
				item.Parent = Inst;
				if (index == 0)
				{
					FirstChild.PrevSibling = item;
					item.NextSibling = FirstChild;
					this.FirstChild = item;
					ItemAdded(item, _internalIndex + index + 1);
					this.UpdateTotalBranchItemsNumber(item.TotalBranchItemsNumber + 1);
					UpdateBranchVisibleItemsNumber(item.TotalVisibleBranchItemsNumber + 1);
					this.DirectBranchItemsNumber += 1;
				}
				else if (index >= this.DirectBranchItemsNumber)
				{
					AddItem(item);
				}
				else
				{
					// toTheLeft is the child now at index and toTheRight is its predecessor. The
					// new item goes between them, so its flat position is right after toTheRight's
					// branch.
					NiceVirtualItem toTheLeft = SimpleSearch(index);
					NiceVirtualItem toTheRight = toTheLeft.PrevSibling;

					toTheRight.NextSibling = item;
					toTheLeft.PrevSibling = item;
					item.NextSibling = toTheLeft;
					item.PrevSibling = toTheRight;

					ItemAdded(item, toTheRight._internalIndex + toTheRight.TotalBranchItemsNumber + 1);
					this.UpdateTotalBranchItemsNumber(item.TotalBranchItemsNumber + 1);
					UpdateBranchVisibleItemsNumber(item.TotalVisibleBranchItemsNumber + 1);
					this.DirectBranchItemsNumber += 1;
				}
			}
		}

		/// <summary>
		/// Parent counts drop first, and Visible is read while the item is still linked because it
		/// depends on Parent. The parent's head or tail pointer moves when this was the first or
		/// last child. Parent is cleared last, so the notices still reach the owner.
		/// </summary>
		public void Remove()
		{
			if (this.Parent == null) return;

			this.Parent.UpdateTotalBranchItemsNumber(-this.TotalBranchItemsNumber - 1);
			this.Parent.DirectBranchItemsNumber -= 1;

			bool visible = this.Visible;
			if (visible)
			{
				this.Parent.UpdateBranchVisibleItemsNumber(-this.TotalVisibleBranchItemsNumber - 1);
				this.Parent._BeforeSubItemHidden(this);
			}

			NiceVirtualItem next = this.NextSibling;
			NiceVirtualItem prev = this.PrevSibling;

			if (prev != null)
				prev.NextSibling = next;
			else
				this.Parent.FirstChild = next;
			if (next != null)
				next.PrevSibling = prev;
			else
				this.Parent.LastChild = prev;

			this.NextSibling = null;
			this.PrevSibling = null;
			if (visible) this.Parent._AfterSubItemHidden(this);
			this.Parent.ItemRemoved(this);
			this.Parent = null;
		}

		/// <summary>
		/// Tells if the item should be paied with a check box or not
		/// </summary>
		public bool IsCheckItem { get; set; }

		public event EventHandler<CheckEventArgs> CheckChangedEvent;
		public event EventHandler<CheckEventArgs> SystemCheckChangedEvent;

		/// <summary>
		/// Capture the manual CheckState changes. If the check state is changed using the CheckState property
		/// this method is not called. If you want to change that (for example to update other items checked
		/// status) then just overwrite this method and call the base version.
		/// </summary>
		/// <param name="oldCheckState"></param>
		/// <param name="newCheckState"></param>
		protected virtual void CheckChanged(CheckState oldCheckState, CheckState newCheckState)
		{
			// systemCheckStateUpdate picks which of the two events fires; neither fires unless
			// IsCheckItem is set and a handler is attached.
			if (!systemCheckStateUpdate)
				FireCheckChanged(oldCheckState, newCheckState);
			else
				FireSystemCheckChanged(oldCheckState, newCheckState);
		}

		private void FireCheckChanged(CheckState oldCheckState, CheckState newCheckState)
		{
			if (IsCheckItem && CheckChangedEvent != null) CheckChangedEvent(this, new CheckEventArgs(this, oldCheckState, newCheckState));
		}
		private void FireSystemCheckChanged(CheckState oldCheckState, CheckState newCheckState)
		{
			if (IsCheckItem && SystemCheckChangedEvent != null) SystemCheckChangedEvent(this, new CheckEventArgs(this, oldCheckState, newCheckState));
		}

		protected bool systemCheckStateUpdate = false;
		public virtual CheckState CheckState { get; set; }

		/// <summary>
		/// The base version only resets systemCheckStateUpdate.
		/// </summary>
		public virtual void SystemCheckStateChange(CheckState checkState)
		{
			systemCheckStateUpdate = false;
		}

		public bool IsChecked
		{
			get { return CheckState == CheckState.Checked; }
			set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
		}

		/// <summary>
		/// Walks from FirstChild to the child at desiredIndex, clamped to
		/// 0..DirectBranchItemsNumber; 2 returns the third child.
		/// </summary>
		private NiceVirtualItem SimpleSearch(int desiredIndex)
		{
			NiceVirtualItem toTheLeft = FirstChild;
			int d = Math.Min(Math.Max(0, desiredIndex), DirectBranchItemsNumber);
			for (int i = 0; i < d; i++)
			{
				toTheLeft = toTheLeft.NextSibling;
			}
			return toTheLeft;
		}

		/// <summary>
		/// Starts from this item, taken to sit at flat index currentIndex, and steps toward
		/// desiredIndex. Each pass classifies the current item with Compare and moves with
		/// MoveToRelatedItem, which also updates currentIndex. It stops on Equals or when a move
		/// yields null, and returns null for an item without a parent.
		/// </summary>
		public NiceVirtualItem Search(int currentIndex, int desiredIndex, bool includeInvisible)
		{
			NiceVirtualItem currentItem = this;
			/** Indicates not found yet **/
			SearchRelation searchRelation = SearchRelation.Unknown;
			SearchRelation lastRelation = SearchRelation.Unknown;
			while (searchRelation != SearchRelation.Equals && currentItem != null)
			{
				searchRelation = Compare(currentItem, currentIndex, desiredIndex, includeInvisible);
				currentItem = MoveToRelatedItem(currentItem, searchRelation, ref currentIndex, desiredIndex,
					lastRelation, includeInvisible);
				/** Consider Skip navigation as an operator with some context, and do not replace it in the context of another operator **/
				if (searchRelation != SearchRelation.Skip)
					lastRelation = searchRelation;
			}
			if (currentItem != null)
				if (currentItem.Parent == null)
					return null;
				else
					return currentItem;
			else
				return null;
		}

		/// <summary>
		/// Turns a relation into one step. A Skip at the target index shifts currentIndex by one
		/// against the previous direction and then repeats that direction, treating an Inside step
		/// as After. Any exception during the step goes to Debug output and ends the search with
		/// null.
		/// </summary>
		private static NiceVirtualItem MoveToRelatedItem(NiceVirtualItem currentItem, SearchRelation relation, ref int currentIndex, int desiredIndex, SearchRelation lastRelation, bool includeInvisible)
		{
			try
			{
				if (relation == SearchRelation.Skip)
				{
					switch (lastRelation)
					{
						case SearchRelation.Before:
							currentIndex = currentIndex + 1;
							break;
						case SearchRelation.After:
							currentIndex = currentIndex - 1;
							break;
						case SearchRelation.Inside_CloseToEnd:
						case SearchRelation.Inside_CloseToStart:
							currentIndex = currentIndex - 1;
							lastRelation = SearchRelation.After;
							break;
					}
					relation = lastRelation;
				}

				switch (relation)
				{
					case SearchRelation.After:
						return currentItem._MoveToNextSibling(ref currentIndex, includeInvisible);
					case SearchRelation.Equals:
						return currentItem;
					case SearchRelation.Inside_CloseToStart:
						return currentItem._MoveToFirstChild(ref currentIndex, includeInvisible);
					case SearchRelation.Inside_CloseToEnd:
						// The last visible descendant sits TotalVisibleBranchItemsNumber rows
						// below: an item at 0 with 10 visible descendants puts the index at 10
						// before descending.
						currentIndex = currentIndex + currentItem.TotalVisibleBranchItemsNumber;
						return currentItem._MoveToLastChild(ref currentIndex, includeInvisible);
					case SearchRelation.Skip_Forward:
						return currentItem._SkipToNextSibling(ref currentIndex, includeInvisible);
					case SearchRelation.Before:
						return currentItem._MoveToPrevSibling(ref currentIndex, includeInvisible);
					case SearchRelation.Skip_Backward:
						return currentItem._SkipToPrevSibling(ref currentIndex, includeInvisible);
				} //end switch
			}
			catch (Exception e)
			{
				Debug.WriteLine(e.Message);
				Debug.WriteLine(e.StackTrace);
			}
			return null;
		}

		/// <summary>
		/// Moves to the previous sibling without counting the current row; a visible sibling's
		/// branch is subtracted, and with no sibling the parent is returned with the index
		/// unchanged.
		/// </summary>
		private NiceVirtualItem _SkipToPrevSibling(ref int currentIndex, bool includeInvisible)
		{
			if (PrevSibling == null)
			{
				return Parent;
			}
			else
			{
				if (PrevSibling.Visible)
					currentIndex -= PrevSibling.TotalVisibleBranchItemsNumber;
				return PrevSibling;
			}
		}

		/// <summary>
		/// Goes one row up, then back over the previous sibling's open branch to land on that
		/// sibling: from 10, with a sibling holding 3 visible descendants, the result is 6. With no
		/// sibling, the parent is the row just above.
		/// </summary>
		private NiceVirtualItem _MoveToPrevSibling(ref int currentIndex, bool includeInvisible)
		{
			currentIndex = currentIndex - 1;
			if (PrevSibling == null)
			{
				return Parent;
			}
			else
			{
				currentIndex = currentIndex - PrevSibling.TotalVisibleBranchItemsNumber;
				return PrevSibling;
			}
		}

		/// <summary>
		/// The first child is the row right after its open parent.
		/// </summary>
		private NiceVirtualItem _MoveToFirstChild(ref int currentIndex, bool includeInvisible)
		{
			currentIndex = currentIndex + 1;
			return FirstChild;
		}

		/// <summary>
		/// Descends through last children while items are visible and open, reaching the deepest
		/// last row. If the result is hidden, it backs up to the previous sibling's deepest row or
		/// to the parent until a visible item is found. currentIndex is not changed here.
		/// </summary>
		private NiceVirtualItem _MoveToLastChild(ref int currentIndex, bool includeInvisible)
		{
			NiceVirtualItem currentItem = this;
			if (currentItem.Visible && currentItem.Opened)
				return currentItem.LastChild._MoveToLastChild(ref currentIndex, includeInvisible);
			else
			{
				while (!currentItem.Visible)
				{
					if (currentItem.PrevSibling == null) currentItem = currentItem.Parent;
					else
						currentItem = currentItem.PrevSibling._MoveToLastChild(ref currentIndex, includeInvisible);
				}
				return currentItem;
			}
		}

		/// <summary>
		/// Skips this row and its open branch, so from 4 with 2 visible descendants the next
		/// sibling is at 7. Without a next sibling it climbs to the nearest ancestor that has one,
		/// or returns null past the end of the tree.
		/// </summary>
		private NiceVirtualItem _MoveToNextSibling(ref int currentIndex, bool includeInvisible)
		{
			currentIndex = currentIndex + (TotalVisibleBranchItemsNumber + 1);
			if (NextSibling == null)
			{
				NiceItem currentContainer = Parent;
				while (currentContainer != null && currentContainer.NextSibling == null)
				{
					currentContainer = currentContainer.Parent;
				}
				if (currentContainer == null)
					return null;
				else return currentContainer.NextSibling;
			}
			else return NextSibling;
		}

		/// <summary>
		/// Steps to the next sibling, or to the parent's next sibling, after taking one from
		/// currentIndex.
		/// </summary>
		private NiceVirtualItem _SkipToNextSibling(ref int currentIndex, bool includeInvisible)
		{
			currentIndex = currentIndex - 1;
			if (NextSibling == null)
				return Parent.NextSibling;
			else return NextSibling;
		}

		public enum SearchRelation
		{
			Before, Equals, Inside_CloseToEnd, Inside_CloseToStart, After
			, Skip, Skip_Backward, Skip_Forward, Unknown
		}

		/// <summary>
		/// Orders two items by their flat _internalIndex.
		/// </summary>
		public static int Compare(NiceVirtualItem item, NiceVirtualItem item2)
		{
			return Comparer<int>.Default.Compare(item._internalIndex, item2._internalIndex);
		}

		/// <summary>
		/// A hidden item that is not included gets a Skip relation by direction. Otherwise a target
		/// above gives Before, the same index gives Equals, and a target past the open branch or a
		/// closed item gives After. A target inside the branch picks the nearer end: at 0 with 10
		/// visible descendants, target 8 is 2 from the end and 8 from the start, so
		/// Inside_CloseToEnd.
		/// </summary>
		public static SearchRelation Compare(NiceVirtualItem currentItem, int currentIndex, int desiredIndex, bool includeInvisible)
		{
			if (!includeInvisible && !currentItem.Visible)
			{
				if (currentIndex > desiredIndex)
					return SearchRelation.Skip_Backward;
				else if (currentIndex < desiredIndex)
					return SearchRelation.Skip_Forward;
				else return SearchRelation.Skip;
			}
			else
				if (currentIndex > desiredIndex)
					return SearchRelation.Before;
				else if (currentIndex == desiredIndex)
					return SearchRelation.Equals;
				else if (!currentItem.Opened || currentIndex + currentItem.TotalVisibleBranchItemsNumber < desiredIndex)
					return SearchRelation.After;
				else
				{
					if ((currentItem.TotalVisibleBranchItemsNumber + currentIndex) - desiredIndex < (desiredIndex - currentIndex))
					{
						return SearchRelation.Inside_CloseToEnd;
					}
					return SearchRelation.Inside_CloseToStart;
				}
		}

		/// <summary>
		/// This item counts as row 0 and the search aims at row -1 or +1. An open item with visible
		/// children yields its first child as next; otherwise the next is its next sibling or an
		/// ancestor's next sibling.
		/// </summary>
		public NiceVirtualItem GetPreviousVisibleItem()
		{
			return Search(0, -1, false);
		}
		public NiceVirtualItem GetNextVisibleItem()
		{
			return Search(0, +1, false);
		}
		public virtual int Height { get; set; }
		public virtual void Paint(System.Windows.Forms.PaintEventArgs pe) { }

		public virtual bool Selected { get; set; }

		public bool Updating { get { return updateLockCount > 0; } }

		[System.Diagnostics.DebuggerStepThrough]
		public void BeginUpdate()
		{
			// Only the outermost call clears the buffers, so nested calls keep adding to the same
			// batch.
			if (!Updating)
			{
				UpdatingAddedBranchItemsNumberBuffer = 0;
				UpdatingAddedVisibleBranchItemsNumberBuffer = 0;
				UpdatingAddedDirectItemsNumber = 0;
			}

			updateLockCount++;
		}

		public virtual void EndUpdate()
		{
			EndUpdate(true);
		}

		public virtual void EndUpdate(bool invalidate)
		{
			// Extra calls are clamped at zero. When the last lock is released, the buffers are
			// pushed through the normal update methods, which now propagate to the ancestors, and
			// are then cleared.
			updateLockCount--;

			if (updateLockCount < 0)
				updateLockCount = 0;

			if (!Updating)
			{
				this.UpdateTotalBranchItemsNumber(UpdatingAddedBranchItemsNumberBuffer);
				UpdateBranchVisibleItemsNumber(UpdatingAddedVisibleBranchItemsNumberBuffer);
				this.DirectBranchItemsNumber += UpdatingAddedDirectItemsNumber;
				UpdatingAddedBranchItemsNumberBuffer = 0;
				UpdatingAddedVisibleBranchItemsNumberBuffer = 0;
				UpdatingAddedDirectItemsNumber = 0;
			}
		}

		public virtual void Invalidate()
		{

		}

		/// <summary>
		/// Carries the item with its old and new check state to CheckChangedEvent and
		/// SystemCheckChangedEvent handlers.
		/// </summary>
		public class CheckEventArgs : EventArgs
		{
			public NiceVirtualItem Item { get; set; }
			public CheckState NewCheckState { get; set; }
			public CheckState OldCheckState { get; set; }

			public CheckEventArgs(NiceVirtualItem item, CheckState oldCheckState, CheckState newCheckState)
			{
				Item = item;
				NewCheckState = newCheckState;
				OldCheckState = oldCheckState;
			}
		}
	}
}
