/*
 * Carries the outcome of a login as a message, a success flag and the user's numeric ID.
 * GetObjectData writes the three values under fixed keys, and the serialization constructor reads
 * them back. Serialize and Deserialize delegate the byte conversion to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class LoginMemberResult : ISerializable
	{
		string _message;
		public string Message
		{
			get { return this._message; }
			set { this._message = value; }
		}
		bool _succeed;
		public bool Succeed
		{
			get { return this._succeed; }
			set { this._succeed = value; }
		}
		long _userID;
		public long UserID
		{
			get { return this._userID; }
			set { this._userID = value; }
		}

		public LoginMemberResult() { }
		public LoginMemberResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.Succeed = SerializationHelper.GetValue<bool>(info, "succeed");
			this.UserID = SerializationHelper.GetValue<long>(info, "userid");
		}

		/// <summary>
		/// This explicit interface member forwards to the public GetObjectData, so the formatter
		/// and direct callers write the same set of keys.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A null Message is written as "", so it round-trips as an empty string.
			info.AddValue("message", this.Message ?? "");
			info.AddValue("succeed", this.Succeed);
			info.AddValue("userid", this.UserID);
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<LoginMemberResult>(this);
		}

		public static LoginMemberResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<LoginMemberResult>(data);
		}
	}
}
