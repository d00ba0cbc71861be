using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Security.Permissions;


namespace Talnenor.Server.API
{
	/// <summary>
	/// Uses the same keyed format as AccountConfig: lowercase names are written in GetObjectData
	/// and matched by name on read.
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("{ToString()}")]
	public class UserConfig : ISerializable
	{
		private long _id;
		private string _firstname;
		private string _lastname;
		private string _name;
		private string _email;
		private string _adlogon;
		private Uri _profile;


		public UserConfig() { }

		/// <summary>
		///  	Initializes a new instance of the <see cref="UserConfig"/> class
		///     and deserializes the serialized data
		/// </summary>
		/// <param name="info">The object holding the serialized data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected UserConfig(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				// Lookup is by name, so order is free. Unknown keys are ignored, and a missing key
				// leaves its field at the default.
				switch (enumerator.Name.ToLower())
				{
					case "id":
						this.ID = (long)enumerator.Value;
						break;
					case "firstname":
						this.FirstName = (string)enumerator.Value;
						break;
					case "lastname":
						this.LastName = (string)enumerator.Value;
						break;
					case "name":
						this.Name = (string)enumerator.Value;
						break;
					case "adlogon":
						this.ADLogon = (string)enumerator.Value;
						break;
					case "email":
						this.Email = (string)enumerator.Value;
						break;
					case "profile":
						// This key exists only if Profile was non-null when written; otherwise
						// Profile stays null.
						this.Profile = (Uri)enumerator.Value;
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
		/// This property hold the ADLogon (Directory) for this account.
		/// </summary>
		public string ADLogon
		{
			get { return _adlogon; }
			set { _adlogon = value; }
		}
		/// <summary>
		/// This property hold the FirstName (Directory) for this account.
		/// </summary>
		public string FirstName
		{
			get { return _firstname; }
			set { _firstname = value; }
		}
		/// <summary>
		/// This property hold the LastName (Directory) for this account.
		/// </summary>
		public string LastName
		{
			get { return _lastname; }
			set { _lastname = value; }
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
		/// This property hold the Email (Directory) for this account.
		/// </summary>
		public string Email
		{
			get { return _email; }
			set { _email = value; }
		}

		/// <summary>
		/// This property hold the Profile (url) (Directory) for this account.
		/// This is the user picture.
		/// </summary>
		public Uri Profile
		{
			get { return _profile; }
			set { _profile = value; }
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
			// Null strings are written as "", so after a round trip these five properties are
			// never null.
			info.AddValue("name", this.Name ?? "");
			info.AddValue("firstname", this.FirstName ?? "");
			info.AddValue("lastname", this.LastName ?? "");
			info.AddValue("adlogon", this.ADLogon ?? "");
			info.AddValue("email", this.Email ?? "");
			// A null Profile is left out rather than written, so the reader never reaches the
			// "profile" case for it.
			if (!(this.Profile == null))
				info.AddValue("profile", this.Profile);
		}
		#endregion

	}
}
