/*
 * Carries a login request's user, password, client, directory logon name and version as a
 * serializable message. GetObjectData writes each field under a lowercase key, and the
 * serialization constructor reads the same keys back. Serialize and Deserialize hand the byte
 * conversion to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class LoginMemberArgs : ISerializable
	{
		string _user;
		public string User
		{
			get { return this._user; }
			set { this._user = value; }
		}
		string _password;
		public string Password
		{
			get { return this._password; }
			set { this._password = value; }
		}
		string m_client;
		public string Client
		{
			get { return this.m_client; }
			set { this.m_client = value; }
		}
		string m_adlogon;
		public string ADLogon
		{
			get { return this.m_adlogon; }
			set { this.m_adlogon = value; }
		}
		int _version;
		public int Version
		{
			get { return this._version; }
			set { this._version = value; }
		}

		public LoginMemberArgs() { }
		/// <summary>
		/// The formatter calls this constructor during deserialization. Each key here must match
		/// the one written in GetObjectData, so renaming a key on only one side breaks round trips.
		/// </summary>
		public LoginMemberArgs(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.User = SerializationHelper.GetValue<string>(info, "user");
			this.Password = SerializationHelper.GetValue<string>(info, "password");
			this.Client = SerializationHelper.GetValue<string>(info, "client");
			this.ADLogon = SerializationHelper.GetValue<string>(info, "adlogon");
			this.Version = SerializationHelper.GetValue<int>(info, "version");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Null strings are written as empty strings, so a null User comes back as "" rather
			// than null after a round trip.
			info.AddValue("user", this.User ?? "");
			info.AddValue("password", this.Password ?? "");
			info.AddValue("client", this.Client ?? "");
			info.AddValue("adlogon", this.ADLogon ?? "");
			info.AddValue("version", this.Version);
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<LoginMemberArgs>(this);
		}

		public static LoginMemberArgs Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<LoginMemberArgs>(data);
		}
	}
}
