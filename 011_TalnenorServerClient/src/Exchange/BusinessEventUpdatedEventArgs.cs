/*
 * Event data carrying one record ID that is never negative; Empty is a shared instance whose ID is
 * zero.
 */
using System;
namespace Talnenor.Server.Client.Exchange {
	public class BusinessEventUpdatedEventArgs : EventArgs {
		long id;
		private BusinessEventUpdatedEventArgs() {
			this.ID = 0;
		}
		public BusinessEventUpdatedEventArgs(long ID) : this() {
			// Non-positive IDs are clamped to 0 rather than rejected; for example, -5 becomes 0.
			this.ID = ID > 0 ? ID : 0;
		}
		public long ID { get { return id; } private set { id = value; } }
		public static readonly BusinessEventUpdatedEventArgs Empty = new BusinessEventUpdatedEventArgs();
	}
}
