/*
 * Attribute holding developer, date and optional comment as an IReportAttribute; with no
 * AttributeUsage it fits any target, once each.
 */
using System;

namespace QuariVia.Extentions
{
   public class Tested : Attribute, IReportAttribute
   {
      public string Developer { get; set; }
      public string Date { get; set; }
      public string Comment { get; set; }

      public Tested(string developer, string date)
      {
         this.Developer = developer;
         this.Date = date;
      }
   }
}
