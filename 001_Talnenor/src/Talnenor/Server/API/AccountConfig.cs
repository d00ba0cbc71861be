using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Security.Permissions;


namespace Talnenor.Server.API
{
	/// <summary>
	/// Serialized through ISerializable: the lowercase keys written in GetObjectData are read back
	/// by name in the constructor below.
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("{ToString()}")]
	public class AccountConfig : ISerializable
	{
		private long _id;
		private long _objectid;
		private string _domain;
		private string _name;
		private bool _visibled;
		private bool _enableautosharing;
		private string[] _contacts;


		public AccountConfig() { }

		/// <summary>
		///  	Initializes a new instance of the <see cref="AccountConfig"/> class
		///     and deserializes the serialized data
		/// </summary>
		/// <param name="info">The object holding the serialized data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected AccountConfig(SerializationInfo info, StreamingContext context)
		{
			// Entries are matched by name, not position, so write order does not matter. Unknown
			// keys are skipped, and a missing key leaves its field at the default (0, false or
			// null).
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				switch (enumerator.Name.ToLower())
				{
					case "id":
						// Each cast expects the exact stored type; a key holding another type
						// throws InvalidCastException.
						this.ID = (long)enumerator.Value;
						break;
					case "objectid":
						this.ObjectID = (long)enumerator.Value;
						break;
					case "domain":
						this.Domain = (string)enumerator.Value;
						break;
					case "name":
						this.Name = (string)enumerator.Value;
						break;
					case "visibled":
						this.Visibled = (bool)enumerator.Value;
						break;
					case "enableautosharing":
						this.EnableAutoSharing = (bool)enumerator.Value;
						break;
					case "contacts":
						this.Contacts = (string[])enumerator.Value;
						break;
				}
			}
		}

		/// <summary>
		/// This property hold the ID (Directory) for this account.
		/// </summary>
		public long ID
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// This property hold the objectID (Directory) for this account.
		/// </summary>
		public long ObjectID
		{
			get { return _objectid; }
			set { _objectid = value; }
		}
		/// <summary>
		/// This property hold the Domain (Directory) for this account.
		/// </summary>
		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}
		/// <summary>
		/// This property hold the Name (Directory) for this account.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// This property indicates if the account should be presented on the default page or not.
		/// </summary>
		public bool Visibled
		{
			get { return _visibled; }
			set { _visibled = value; }
		}
		/// <summary>
		/// This property indicates if the account should change the sharepoint permissions or not.
		/// </summary>
		public bool EnableAutoSharing
		{
			get { return _enableautosharing; }
			set { _enableautosharing = value; }
		}

		/// <summary>
		/// This property holds the contacts for the support and the Server admin.
		/// </summary>
		public string[] Contacts
		{
			get { return _contacts; }
			set { _contacts = value; }
		}

		#region ISerializable Members

		/// <summary>
		/// Forwards to the private method so its formatter permission demand runs on every
		/// serialization.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		private void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("id", this.ID);
			info.AddValue("objectid", this.ObjectID);
			// Null strings are written as empty, so a null Domain or Name reads back as "".
			info.AddValue("domain", this.Domain ?? "");
			info.AddValue("name", this.Name ?? "");
			info.AddValue("visibled", this.Visibled);
			info.AddValue("enableautosharing", this.EnableAutoSharing);
			// Written even when null, with the array type given, so a null Contacts reads back as
			// null.
			info.AddValue("contacts", this.Contacts, typeof(string[]));
		}
		#endregion

	}
}
