/*
 * Contract carrying a date, a developer and a comment, all as plain strings.
 */
using System;

namespace QuariVia.Extentions
{
    public interface IReportAttribute
    {
        String Date { get; set; }
        String Developer { get; set; }
        String Comment { get; set; }
    }
}
