/*
 * Attribute storing a developer, a date string and an optional comment, typed as IReportAttribute.
 */
using System;

namespace QuariVia.Extentions
{
	/// <summary>
	/// Limited to these five targets; AllowMultiple = false allows one Reviewed per element.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class |
				AttributeTargets.Constructor |
				AttributeTargets.Method |
				AttributeTargets.Property |
				AttributeTargets.Interface, AllowMultiple = false)]
	public class Reviewed : Attribute, IReportAttribute
	{
		public string Developer { get; set; }
		public string Date { get; set; }
		public string Comment { get; set; }

		public Reviewed(string developer, string date)
		{
			this.Developer = developer;
			this.Date = date;
		}
	}
}
