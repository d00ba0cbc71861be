/*
 * Attribute holding a developer, a date and an optional comment as plain strings; it also
 * implements IReportAttribute.
 */
using System;

namespace QuariVia.Extentions
{
    public class UpdateNeeded : Attribute, IReportAttribute
    {
        private string developer;
        public string Developer
        {
            get { return developer; }
            set { developer = value; }
        }

        private string date;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private string comment;
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Comment stays null unless given as a named argument; the date string is stored as given,
        /// without parsing.
        /// </summary>
        public UpdateNeeded(string developer, string date)
        {
            Developer = developer;
            Date = date;
        }
    }
}
