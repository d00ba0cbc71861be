/*
 * Carries a new-member signup request: first and last name, email, password, client, company and
 * version. GetObjectData writes all seven values under lowercase keys, and the serialization
 * constructor reads the same keys back. SerializationHelper does the conversion to and from bytes
 * in Serialize and Deserialize. Every string field is written as "" when null, so none of them
 * comes back null after a round trip through this class.
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class SignupMemberArgs : ISerializable
	{
		string _firstName;
		public string FirstName
		{
			get { return this._firstName; }
			set { this._firstName = value; }
		}
		string _lastName;
		public string LastName
		{
			get { return this._lastName; }
			set { this._lastName = value; }
		}
		string _email;
		public string Email
		{
			get { return this._email; }
			set { this._email = value; }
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
		int _version;
		public int Version
		{
			get { return this._version; }
			set { this._version = value; }
		}
		/// <summary>
		/// Company is declared after Version and is written last. Adding a field means adding its
		/// key to both the constructor and GetObjectData.
		/// </summary>
		string m_company;
		public string Company
		{
			get { return this.m_company; }
			set { this.m_company = value; }
		}

		public SignupMemberArgs() { }
		public SignupMemberArgs(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.FirstName = SerializationHelper.GetValue<string>(info, "firstname");
			this.LastName = SerializationHelper.GetValue<string>(info, "lastname");
			this.Email = SerializationHelper.GetValue<string>(info, "email");
			this.Password = SerializationHelper.GetValue<string>(info, "password");
			this.Client = SerializationHelper.GetValue<string>(info, "client");
			this.Version = SerializationHelper.GetValue<int>(info, "version");
			this.Company = SerializationHelper.GetValue<string>(info, "company");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("firstname", this.FirstName ?? "");
			info.AddValue("lastname", this.LastName ?? "");
			info.AddValue("email", this.Email ?? "");
			info.AddValue("password", this.Password ?? "");
			info.AddValue("client", this.Client ?? "");
			// Version is an int and is written without a null fallback, so a request that never
			// set it is written as 0.
			info.AddValue("version", this.Version);
			info.AddValue("company", this.Company ?? "");
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<SignupMemberArgs>(this);
		}

		public static SignupMemberArgs Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<SignupMemberArgs>(data);
		}
	}
}
