/*
 * Groups tree items under a checkable parent node and files its direct children into three lists
 * keyed by CheckState. Children added through AddItem or AddGroup are subscribed to check-change
 * events, so OnItemCheckChange moves them between lists and UpdateCheckState recomputes the
 * group's own tri-state from the counts. In the other direction, CheckChanged pushes a Checked
 * state down to unchecked and indeterminate children. The shared _checkUpdating flag keeps these
 * two paths from feeding each other. Static helpers walk one state's list recursively through
 * nested groups, and ItemRemoved, Clear and Dispose undo the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlriTia.Controls.Complex
{
    [System.Diagnostics.DebuggerStepThrough]
    public class NiceItemCheckGroup : NiceItem
    {
        /// <summary>
        /// Direct children bucketed by their current check state; an item sits in exactly the list
        /// matching its CheckState as long as every change reaches OnItemCheckChange.
        /// </summary>
        private Dictionary<CheckState, List<NiceVirtualItem>> statesLists;

        /// <summary>
        /// Re-entrancy guard set while this group is changing its own state or cascading to
        /// children, so the resulting notifications do not trigger another recalculation or
        /// cascade.
        /// </summary>
        private bool _checkUpdating;

        /// <summary>
        /// Nested groups added through AddGroup; the static helpers recurse through this list only,
        /// not through plain children.
        /// </summary>
        protected List<NiceItemCheckGroup> CheckGroups = new List<NiceItemCheckGroup>();

        public NiceItemCheckGroup(long uniqueId) : base(uniqueId)
        {
            statesLists = new Dictionary<CheckState, List<NiceVirtualItem>>()
            {
                {CheckState.Checked, new List<NiceVirtualItem>()},
                {CheckState.Unchecked, new List<NiceVirtualItem>()},
                {CheckState.Indeterminate, new List<NiceVirtualItem>()}

            };
            ShowPlusMinus = true;
        }

        /// <summary>
        /// Chains to the id constructor with -2, then builds the buckets and plus/minus setting
        /// again.
        /// </summary>
        public NiceItemCheckGroup() : this(-2)
        {
            statesLists = new Dictionary<CheckState, List<NiceVirtualItem>>()
            {
                {CheckState.Checked, new List<NiceVirtualItem>()},
                {CheckState.Unchecked, new List<NiceVirtualItem>()},
                {CheckState.Indeterminate, new List<NiceVirtualItem>()}

            };
            ShowPlusMinus = true;
        }

        public List<NiceVirtualItem> GetItems(CheckState state)
        {
            return statesLists[state];
        }

        public List<NiceVirtualItem> GetCheckedItems()
        {
            return GetItems(CheckState.Checked);
        }

        /// <summary>
        /// Rebuilds empty buckets if they were nulled or emptied (for example by Dispose), so this
        /// overload returns an empty list rather than failing; order is checked, then unchecked,
        /// then indeterminate.
        /// </summary>
        public List<NiceVirtualItem> GetItems()
        {
            if ((statesLists == null) || (statesLists.Count == 0))
            {
                statesLists = new Dictionary<CheckState, List<NiceVirtualItem>>()
                {
                    {CheckState.Checked, new List<NiceVirtualItem>()},
                    {CheckState.Unchecked, new List<NiceVirtualItem>()},
                    {CheckState.Indeterminate, new List<NiceVirtualItem>()}

                };
            }
            List<NiceVirtualItem> result = new List<NiceVirtualItem>(statesLists[CheckState.Checked].Count + statesLists[CheckState.Unchecked].Count + statesLists[CheckState.Indeterminate].Count);
            result.AddRange(statesLists[CheckState.Checked]);
            result.AddRange(statesLists[CheckState.Unchecked]);
            result.AddRange(statesLists[CheckState.Indeterminate]);
            return result;
        }

        public override void AddItem(NiceVirtualItem item)
        {
            base.AddItem(item);
            // Both the user and system check events route to the same handler so the buckets
            // follow every state change.
            item.CheckChangedEvent += OnItemCheckChange;
            item.SystemCheckChangedEvent += OnItemCheckChange;
            // Filed under the state the item has at the moment it is added; later changes are
            // tracked through the events above.
            statesLists[item.CheckState].Add(item);
            item.Indent = Indent + ChildIndent;
        }

        public virtual void AddGroup(NiceItemCheckGroup group)
        {
            // A subgroup is a normal child (bucketed and subscribed) and is also recorded for
            // recursive lookups.
            AddItem(group);
            CheckGroups.Add(group);
        }

        public override NiceItem AddItem<TItem, NiceItemType>(TItem item, NiceTree4.IUseExternalBuilder<TItem, NiceItemType> formatItem)
        {
            NiceItem niceItem = base.AddItem(item, formatItem);
            niceItem.Indent = Indent + ChildIndent;
            niceItem.CheckChangedEvent += OnItemCheckChange;
            niceItem.SystemCheckChangedEvent += OnItemCheckChange;
            // Adds the built item only if no item with the same UniqueID, as computed by the
            // formatter for this source item, is already in that state's list, so repeated adds of
            // the same source item are filed once.
            if (statesLists[niceItem.CheckState].Exists(item1 => item1.UniqueID == formatItem.Format.UniqueID(item)))
            {
            }
            else
                statesLists[niceItem.CheckState].Add(niceItem);
            return niceItem;
        }

        private void OnItemCheckChange(object sender, CheckEventArgs e)
        {
            // Moves the item from its old bucket to its new one using the states carried by the
            // event.
            statesLists[e.OldCheckState].Remove(e.Item);
            statesLists[e.NewCheckState].Add(e.Item);
            // The group's own state is recomputed only when it has a parent.
            if (Parent != null)
                UpdateCheckState();
        }

        private void UpdateCheckState()
        {
            if (_checkUpdating)
                return;
            // Automatic parent state follows only when the tree links parent and child checks.
            if (!Tree.CheckChildrenOnClick)
                return;
            if (CheckStateLocked)
                return;
            int directCheckedCount = statesLists[CheckState.Checked].Count;
            int directUnCheckedCount = statesLists[CheckState.Unchecked].Count;
            int directIndeterminateCount = statesLists[CheckState.Indeterminate].Count;
            CheckState checkState = CheckState.Indeterminate;
            // Derives the group state from direct children only: with no checked child it is
            // Unchecked unless some child is indeterminate; with no unchecked child it is Checked
            // unless some child is indeterminate; when both checked and unchecked children exist
            // it stays Indeterminate. Example: 2 checked, 0 unchecked, 0 indeterminate gives
            // Checked; an empty group gives Unchecked.
            if (directCheckedCount == 0)
            {
                checkState = directIndeterminateCount > 0 ? CheckState.Indeterminate : CheckState.Unchecked;
            }
            else if (directUnCheckedCount == 0)
            {
                checkState = directIndeterminateCount > 0 ? CheckState.Indeterminate : CheckState.Checked;
            }
            // The flag stays set while assigning, so CheckChanged does not cascade this computed
            // state back down.
            _checkUpdating = true;
            CheckState = checkState;
            _checkUpdating = false;
        }

        protected override void CheckChanged(CheckState oldCheckState, CheckState newCheckState)
        {
            base.CheckChanged(oldCheckState, newCheckState);
            if (_checkUpdating) return;
            // Cascading runs only when the tree links parent and child checks, and only a new
            // Checked state cascades; unchecking the group leaves children as they are.
            if (!Tree.CheckChildrenOnClick) return;
            _checkUpdating = true;
            if (newCheckState == CheckState.Checked)
            {
                // Copied with ToArray because checking a child can move it between buckets through
                // OnItemCheckChange while the loop is running.
                NiceVirtualItem[] toCheck = statesLists[CheckState.Unchecked].ToArray();
                foreach (NiceVirtualItem item in toCheck)
                {
                    item.IsChecked = true;
                    // Each changed child's control is repainted to show its new check.
                    item.Inst.Invalidate();
                }
                toCheck = statesLists[CheckState.Indeterminate].ToArray();
                foreach (NiceVirtualItem item in toCheck)
                {
                    item.IsChecked = true;
                    item.Inst.Invalidate();
                }
            }
            _checkUpdating = false;
        }

        public static List<T> GetAllItems<T>(NiceItemCheckGroup group, CheckState state) where T : class
        {
            List<T> result = new List<T>(10);
            // Keeps only check items and maps each Tag with "as T", so an item whose Tag is not a
            // T contributes null; results from nested groups are appended after this group's own
            // items.
            result.AddRange(group.GetItems(state).FindAll(item => item.IsCheckItem).ConvertAll(item => item.Tag as T));
            group.CheckGroups.ConvertAll(list => GetAllItems<T>(list, state)).ForEach(result.AddRange);
            return result;
        }

        public static List<T> GetAllUnCheckedItems<T>(NiceItemCheckGroup group) where T : class
        {
            if (group != null)
                return GetAllItems<T>(group, CheckState.Unchecked);
            else
                return null;
        }

        public static List<T> GetAllCheckedItems<T>(NiceItemCheckGroup group) where T : class
        {
            if (group != null)
                return GetAllItems<T>(group, CheckState.Checked);
            else
                return null;
        }

        public static List<T> GetAllIndeterminateItems<T>(NiceItemCheckGroup group) where T : class
        {
            return GetAllItems<T>(group, CheckState.Indeterminate);
        }

        public static List<NiceVirtualItem> GetAllTreeItems(NiceItemCheckGroup group, CheckState state)
        {
            List<NiceVirtualItem> result = new List<NiceVirtualItem>(20);
            // Same recursive walk as GetAllItems but returns the items themselves instead of their
            // tags.
            result.AddRange(group.GetItems(state).FindAll(item => item.IsCheckItem));
            group.CheckGroups.ConvertAll(list => GetAllTreeItems(list, state)).ForEach(result.AddRange);
            return result;
        }

        public static int GetAllTreeItemsCount(NiceItemCheckGroup group, CheckState state)
        {
            int listResults = 0;
            listResults += group.GetItems(state).FindAll(item => item.IsCheckItem).Count;
            // The lambda adds each nested group's recursive count into the captured total.
            group.CheckGroups.ForEach(list => listResults += GetAllTreeItemsCount(list, state));
            return listResults;
        }

        public static List<NiceVirtualItem> GetAllUnCheckedTreeItems(NiceItemCheckGroup group)
        {
            return GetAllTreeItems(group, CheckState.Unchecked);
        }

        public static List<NiceVirtualItem> GetAllCheckedTreeItems(NiceItemCheckGroup group)
        {
            return GetAllTreeItems(group, CheckState.Checked);
        }

        public static int GetAllCheckedTreeItemsCount(NiceItemCheckGroup group)
        {
            return GetAllTreeItemsCount(group, CheckState.Checked);
        }

        public static List<NiceVirtualItem> GetAllIndeterminateTreeItems(NiceItemCheckGroup group)
        {
            return GetAllTreeItems(group, CheckState.Indeterminate);
        }

        /// <summary>
        /// Called when a child leaves this group.
        /// </summary>
        protected internal override void ItemRemoved(NiceVirtualItem item)
        {
            base.ItemRemoved(item);
            // Every added child was filed in the buckets, so every removed child is unhooked and removed.
            item.CheckChangedEvent -= OnItemCheckChange;
            item.SystemCheckChangedEvent -= OnItemCheckChange;
            statesLists[item.CheckState].Remove(item);
            // For a child that is not a group the cast yields null and the removal simply finds
            // nothing.
            CheckGroups.Remove(item as NiceItemCheckGroup);
        }

        /// <summary>
        /// Empties the buckets and subgroup list but keeps the dictionary, so the group can be
        /// filled again.
        /// </summary>
        public virtual void Clear()
        {
            CheckGroups.Clear();
            if (statesLists != null)
            {
                foreach (KeyValuePair<CheckState, List<NiceVirtualItem>> pair in statesLists)
                {
                    if (pair.Value != null)
                    {
                        foreach (NiceVirtualItem item in pair.Value)
                        {
                            if (item != null)
                            {
                                item.CheckChangedEvent -= OnItemCheckChange;
                                item.SystemCheckChangedEvent -= OnItemCheckChange;
                            }
                        }
                        // Each list is emptied only after its items are unhooked, since the loop
                        // above enumerates it.
                        pair.Value.Clear();
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Marks the item as disposing before releasing children.
            disposing = true;
            CheckGroups.Clear();
            if (statesLists != null)
            {
                foreach (KeyValuePair<CheckState, List<NiceVirtualItem>> pair in statesLists)
                {
                    foreach (NiceVirtualItem item in pair.Value)
                    {
                        item.CheckChangedEvent -= OnItemCheckChange;
                        item.SystemCheckChangedEvent -= OnItemCheckChange;
                    }
                    pair.Value.Clear();
                }
                statesLists.Clear();
                // Nulled after unhooking; GetItems() rebuilds empty buckets if called later.
                statesLists = null;
            }
            base.Dispose();
        }
    }
}
