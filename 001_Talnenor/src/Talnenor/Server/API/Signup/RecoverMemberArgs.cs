/*
 * Carries a request message that holds only a user name and a version number. It is serialized
 * through the same keyed ISerializable pattern as the other messages in this namespace.
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class RecoverMemberArgs : ISerializable
	{
		string _user;
		public string User
		{
			get { return this._user; }
			set { this._user = value; }
		}
		int _version;
		public int Version
		{
			get { return this._version; }
			set { this._version = value; }
		}

		public RecoverMemberArgs() { }
		/// <summary>
		/// Reads "user" and "version", the two keys GetObjectData writes. The int Version is stored
		/// as it is, so a value of 0 survives unchanged.
		/// </summary>
		public RecoverMemberArgs(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.User = SerializationHelper.GetValue<string>(info, "user");
			this.Version = SerializationHelper.GetValue<int>(info, "version");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// User falls back to "" when null, so the stored value is always a string.
			info.AddValue("user", this.User ?? "");
			info.AddValue("version", this.Version);
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<RecoverMemberArgs>(this);
		}

		public static RecoverMemberArgs Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<RecoverMemberArgs>(data);
		}
	}
}
