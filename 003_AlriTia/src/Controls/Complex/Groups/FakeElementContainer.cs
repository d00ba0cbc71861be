using System.Collections.Generic;
using QuariVia.Assistants;
using QuariVia.Data;

namespace AlriTia.Controls.Complex.Groups
{
    /// <summary>
    /// An element that exists only in the UI: it carries the tags, workspaces, contacts and other
    /// items the user picked (for a new item, a filter or a share field) and is loaded into the
    /// pickers like a stored element. Its lists are plain settable lists, also through IContent.
    /// </summary>
    public class FakeElementContainer : BaseContentClass, IContent
    {
        public new List<ITag> Tags { get; set; }
        public new List<IShareWith> ShareWith { get; set; }
        public new List<ContactClass> Contacts { get; set; }
        public List<IThinContact> ContactsThin { get; set; }
        public List<ITag> Workspaces { get; set; }
        public List<IData> OtherItems { get; set; }

        /// <summary>
        /// The kind of element the picked items are meant for.
        /// </summary>
        public SystemObjects TypeExpacted { get; set; }
    }
}
