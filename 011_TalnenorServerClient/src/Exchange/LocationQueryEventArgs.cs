/*
 * Event data asking a handler to supply a file path for a record, identified by a positive ID and
 * a non-empty UID. The handler assigns Location. Handled then reports whether that path names an
 * existing file.
 */
using System;
using System.Security.Permissions;
namespace Talnenor.Server.Client.Exchange {
	public sealed class LocationQueryEventArgs : EventArgs {
		string location;
		long id;
		string uid;
		public string Location {
			get { return location; }
			set { location = value; }
		}
		public long ID { get { return id; } private set { id = value; } }
		public string UID { get { return uid; } private set { uid = value; } }
		public bool Handled {
			get {
				// This is re-evaluated on every read, so the result changes if the file is created
				// or deleted later.
				return ID > 0 && Exists();
			}
		}
		[FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
		bool Exists() {
			bool e = false;
			try {
				e = (!string.IsNullOrEmpty(Location) && System.IO.File.Exists(Location));
			} catch (Exception) {
				e = false;
			}
			return e;
		}
		private LocationQueryEventArgs() {
			this.Location = "";
			this.ID = 0;
		}
		public LocationQueryEventArgs(long ID, string UID) : this() {
			if (!(ID > 0)) throw new ArgumentOutOfRangeException("ID");
			if (string.IsNullOrEmpty(UID)) throw new ArgumentNullException("UID");
			this.ID = ID;
			this.UID = UID;
		}
		/// <summary>
		/// Empty has ID 0 and a blank Location, so its Handled is always false.
		/// </summary>
		public static readonly LocationQueryEventArgs Empty = new LocationQueryEventArgs();
	}
}
