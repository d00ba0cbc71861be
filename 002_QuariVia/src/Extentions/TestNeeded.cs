/*
 * Holds developer, date and optional comment but is not an IReportAttribute; lacking
 * AttributeUsage, it may mark any target, once each.
 */
using System;

namespace QuariVia.Extentions
{
    public class TestNeeded : Attribute
    {
        public string Developer { get; set; }
        public string Date { get; set; }
        public string Comment { get; set; }

        public TestNeeded(string developer, string date)
        {
            this.Developer = developer;
            this.Date = date;
        }
    }
}
