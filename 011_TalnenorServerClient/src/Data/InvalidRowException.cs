using System;

namespace Talnenor.Server.Client.Data
{
	/// <summary>
	/// Represents a "Corrupted Row" exception (i.e. when rows are inconsistent
	/// in the local and server replicated databases).
	/// </summary>
	internal sealed class InvalidRowException : ArgumentException
	{
		/// <summary>
		/// Gets or sets the row that trigger the exception
		/// </summary>
		public SolidifyDataRow Row { get; private set; }
		/// <summary>
		/// Gets or sets the SQL ID of the failing row
		/// </summary>
		public long ID { get; private set; }
		/// <summary>
		/// Gets or sets the name of the field where the error has been detected
		/// </summary>
		public string Field { get; private set; }
		/// <summary>
		/// Gets or sets the SQL Table where the error has been detected
		/// </summary>
		public string Table { get; private set; }
		/// <summary>
		/// Creates a new instance of the exception
		/// </summary>
		/// <param name="Row">The invalid row</param>
		/// <param name="ID">The SQL ID of the failing row</param>
		/// <param name="Field">The field name for the failing row</param>
		/// <param name="Table">The SQL table for the failing row</param>
		public InvalidRowException(SolidifyDataRow Row, long ID, string Field, string Table)
			: base("INVALID " + (Row.IsClient ? "CLIENT" : "SERVER") + " ROW ([" + Table + "].[" + Field + "] = #" + ID + ")", "Row")
		{
			// The base message has already read Row.IsClient, so a null Row fails before reaching
			// here. For example, a client row in table T, field F, ID 5 gives "INVALID CLIENT ROW
			// ([T].[F] = #5)".
			this.Row = Row;
			// The setters are private, so these values are fixed once set here.
			this.Table = Table;
			this.Field = Field;
			this.ID = ID;
		}
	}
}
