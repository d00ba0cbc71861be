using System.Collections.Generic;
using QuariVia.Data;
using AlriTia.Controls.General;
using AlriTia.SideBar;


namespace AlriTia.Controls.Indi.Extra.ToolstripRenderers
{
    /// <summary>
    /// Fabricates the ToolStripItemDirector
    /// </summary>
    /// <remarks>
    /// We only use this class to create the elements for the ToolStrip.
    /// </remarks>
    public static class FactoryToolStripItemDirector
    {
        ///<summary>
        /// Returns the specific item for the Contact
        /// </summary>
        public static ToolStripSBContactDirector FromContact(ContactClass contact, ISideBarControl sidebar)
        {
            // Builds a new director on every call. Nothing is cached.
            return new ToolStripSBContactDirector(contact,sidebar);
        }

        /// <summary>
        /// Returns a list of specific items based on the sent list of contacts.
        /// </summary>
        public static IList<ToolStripItemDirector> FromContacts(ISideBarControl sidebar, params ContactClass[] contacts)
        {
            // A call with no contacts returns a fresh empty list and skips the copy.
            if(contacts.Length == 0) return new List<ToolStripItemDirector>();
            // Copied into a List because ConvertAll is defined on List<T>. Note the overload takes
            // the list first.
            return FromContacts(new List<ContactClass>(contacts), sidebar);
        }

        /// <summary>
        /// Returns the list of specific items based on the sent list of contacts.
        /// </summary>
        public static IList<ToolStripItemDirector> FromContacts(List<ContactClass> contacts, ISideBarControl sidebar)
        {
            // Keeps count and order. Unlike the email, string and drillable builders, null entries
            // are not filtered out here.
            return contacts.ConvertAll<ToolStripItemDirector>(

                contact => FromContact(contact, sidebar)
            );
        }

        /// <summary>
        /// Creates a specific build for the Email Adress
        /// </summary>
        public static ToolStripEmailDirector FromEmail(string email)
        {
            return new ToolStripEmailDirector(email);
        }

        /// <summary>
        /// Creates a specific items based on the list of email adresses.
        /// </summary>
        /// <param name="emails"></param>
        /// <returns></returns>
        public static IList<ToolStripItemDirector> FromEmails(params string[] emails)
        {
            var result = new List<ToolStripItemDirector>();
            foreach (var email in emails)
            {
                // Null or empty addresses are skipped, so ("a", "", null, "b") gives two items in
                // their original order.
                if (!string.IsNullOrEmpty(email)) result.Add(FromEmail(email));
            }
            return result;
        }
        
        /// <summary>
        /// Creates a specific item from the sent text
        /// </summary>
        private static ToolStripItemDirector FromString(string str)
        {
            // Private, so plain text items are only reached through FromStrings.
            return new ToolStripItemDirector(str, null);
        }

        /// <summary>
        /// Creates a specific list of items from the sent list of texts.
        /// </summary>
        public static IList<ToolStripItemDirector> FromStrings(params string[] strings)
        {
            var result = new List<ToolStripItemDirector>();
            foreach (var str in strings)
            {
                // Same filtering as FromEmails: the result can be shorter than the input.
                if (!string.IsNullOrEmpty(str)) result.Add(FromString(str));
            }
            return result;
        }

        /// <summary>
        /// Returns a director for a general IData object.
        /// </summary>
        public static ToolStripDrillableDirector FromDrillable(IData drillable, ISideBarControl sidebar)
        {
            return new ToolStripDrillableDirector(drillable, sidebar);
        }

        /// <summary>
        /// Returns a list of general objects.
        /// </summary>
        public static IList<ToolStripItemDirector> FromDrillables(ISideBarControl sidebar, params IData[] drillables)
        {
            var result = new List<ToolStripItemDirector>();

            // A null array yields an empty list, and null entries are skipped.
            if (drillables != null)
                foreach (var drillable in drillables)
                {
                    if (drillable != null) result.Add(FromDrillable(drillable, sidebar));
                }

            return result;
        }
    }

}
