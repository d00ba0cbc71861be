/*
 * Event data naming a table and a positive row ID to validate, with a Prepare flag fixed at
 * construction. Invalid is the only publicly settable member, so a handler can mark the item as
 * failing.
 */
using System;
namespace Talnenor.Server.Client.Exchange {
	public sealed class ValidateItemEventArgs : EventArgs {
		string table;
		long id;
		bool invalid, prepare;
		public string Table { get { return table; } private set { table = value; } }
		public long ID { get { return id; } private set { id = value; } }
		public bool Invalid { get { return invalid; } set { invalid = value; } }
		public bool Prepare { get { return prepare; } private set { prepare = value; } }
		private ValidateItemEventArgs() {
			this.Table = "";
			this.ID = 0;
			this.Invalid = false;
		}
		public ValidateItemEventArgs(string Table, long ID, bool Prepare) : this() {
			// The checks run in order, so when both arguments are bad the Table exception is
			// thrown.
			if (string.IsNullOrEmpty(Table)) throw new ArgumentNullException("Table");
			if (!(ID > 0)) throw new ArgumentOutOfRangeException("ID");
			this.Table = Table;
			this.ID = ID;
			this.Prepare = Prepare;
		}
		/// <summary>
		/// Empty has a blank Table, ID 0 and both flags false, a state the public constructor
		/// cannot produce.
		/// </summary>
		public static readonly ValidateItemEventArgs Empty = new ValidateItemEventArgs();
	}
}
