/*
 * Defines an abstract cache that a derived class fills with a tree of Node objects and then loads
 * onto a NiceTree4, turning each node into a check group or an item through the TryBuild methods.
 * Derived classes load or reload the structure, report whether it is empty and add items under
 * each group, while TreeRootNode holds the root of that tree. SubCache is a lookup of IData
 * objects by ID that can fill misses through a loader delegate.
 */
namespace AlriTia.Controls.Tagging
{
    using System.Collections.Generic;

    using QuariVia.Data;
    using QuariVia.Extentions;

    using AlriTia.Controls.Complex;
    using AlriTia.Properties;

    public abstract class BusinessTreeCacheBase
    {
        private Node registeredRoot;

        [Updated("Dana", "16/1/2013")]
        public abstract bool IsEmpty
        {
            get;
        }

        /// <summary>
        /// Kinds of tree node, numbered from zero: TopGroup is 0, ChildGroup 1, Group 2 and Leaf 3.
        /// </summary>
        public enum NodeTypeId : uint
        {
            TopGroup = 0,
            ChildGroup,
            Group,
            Leaf
        }

        public Node TreeRootNode
        {
            get { return this.registeredRoot; }
            set { this.registeredRoot = value; }
        }

        [Updated("Dana", "15/1/2013")]
        public abstract void LoadStructure();

        
        public bool StructureLoaded
        {
            get { return this.structureLoaded; }
        }

        /// <summary>
        /// Backing value for StructureLoaded; it starts false, and being protected only derived
        /// classes can change it.
        /// </summary>
        protected bool structureLoaded = false;

        [Updated("Dana", "10/2/2013")]
        public abstract void ReloadStructure();

        public abstract bool TryBuildGroup<TGroup>(Node node, TGroup itemToBuild) where TGroup : AlriTia.Controls.Complex.NiceItemCheckGroup;
        public abstract bool TryBuildLeaf<TLeaf>(Node node, TLeaf itemToBuild) where TLeaf : NiceItem;

        [Updated("Dana", "16/1/2013")]
        public abstract void LoadToBusinessTree(NiceTree4 niceTree);

        
        /// <summary>
        /// The base version returns null, so callers must handle a missing search cache; derived
        /// classes that support search override it.
        /// </summary>
        [Updated("Dana", "16/1/2013")]
        public virtual Dictionary<string, long> GetSearchTextCache(char searchTermDelimiter)
        {
            return null;
        }

        [Updated("Dana", "16/1/2013")]
        protected abstract void AddNiceItemsToParent(Node currentNode, NiceItemCheckGroup groupItem);

        /// <summary>
        /// Keyed store of IData objects by their ID, with an optional LoadItem delegate that fills
        /// misses on demand unless UseOnlyCachedItems is set.
        /// </summary>
        public class SubCache<TItemType> where TItemType : class, IData
        {
            private Dictionary<long, TItemType> _items;
            private bool _useOnlyCachedItems;
           
            /// <summary>
            /// Leaves Items null until LoadItems or the setter assigns it, and TryGetItem needs
            /// Items to be set before it is called.
            /// </summary>
            public SubCache()
            {
            }

            public SubCache(IEnumerable<TItemType> items)
            {
                this.LoadItems(items);
            }

            public Dictionary<long, TItemType> Items
            {
                get { return this._items; }
                set { this._items = value; }
            }

            /// <summary>
            /// Creates the dictionary on first use and merges the given items into it by ID; a
            /// later item whose ID is already present replaces the earlier one, and a null list
            /// leaves the dictionary created but unchanged.
            /// </summary>
            public void LoadItems(IEnumerable<TItemType> itemsList)
            {
                if (this.Items == null)
                {
                    this.Items = new Dictionary<long, TItemType>(10);
                }

                if (itemsList != null)
                {
                    foreach (var item in itemsList)
                    {
                        this.Items[item.ID] = item;
                    }
                }
            }

            public delegate TItemType LoadItemDelegate(long itemId);
            public LoadItemDelegate LoadItem;
            [Updated("Dana", "17/1/2013")]
            public bool TryGetItem(long itemId, out TItemType item)
            {
                // A hit returns true only for a non-null entry; a stored null counts as a known
                // miss and does not call the loader again.
                if (this.Items.TryGetValue(itemId, out item))
                {
                    return item != null;
                }
                else if (this.UseOnlyCachedItems || this.LoadItem == null)
                { 
                    return false; 
                }
                else
                {
                    // The loaded result is stored even when null, so asking for ID 5 when the
                    // loader returns null stores null under 5, and the next lookup of 5 returns
                    // false from the cache without calling the loader.
                    this.Items[itemId] = item = this.LoadItem(itemId);
                    return item != null;
                }
            }

            public bool UseOnlyCachedItems
            {
                get { return this._useOnlyCachedItems; }
                set { this._useOnlyCachedItems = value; }
            }

            public bool IsEmpty
            {
                // A dictionary that was never created also counts as empty.
                get { return this.Items == null || this.Items.Count == 0; }
            }
        }

        /// <summary>
        /// SubNodes isn't created by the class, so it stays null until assigned.
        /// </summary>
        public class Node
        {
            public long ID { get; set; }
            public List<Node> SubNodes { get; set; }
            public NodeTypeId NodeTypeId { get; set; }  
        }
    }
}
