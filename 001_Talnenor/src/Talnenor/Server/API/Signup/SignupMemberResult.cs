/*
 * Reports the outcome of a signup as a message and a success flag. It is serialized by hand
 * through ISerializable under the keys "message" and "succeed".
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class SignupMemberResult : ISerializable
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

		public SignupMemberResult() { }
		/// <summary>
		/// The formatter calls this on deserialization, and it reads exactly the keys that
		/// GetObjectData writes.
		/// </summary>
		public SignupMemberResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.Succeed = SerializationHelper.GetValue<bool>(info, "succeed");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		/// <summary>
		/// The attribute demands SerializationFormatter permission from callers, the same demand
		/// used on every message class here.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("message", this.Message ?? "");
			info.AddValue("succeed", this.Succeed);
		}

		public byte[] Serialize()
		{
			// The call is typed to this class, so Deserialize can rebuild the same type from the
			// bytes.
			return SerializationHelper.Serialize<SignupMemberResult>(this);
		}

		public static SignupMemberResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<SignupMemberResult>(data);
		}
	}
}
