/*
 * Reports whether a request succeeded, together with a message, as a two-field serializable
 * message. GetObjectData writes the keyed layout, and the serialization constructor reads it back.
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class RecoverMemberResult : ISerializable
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

		public RecoverMemberResult() { }
		/// <summary>
		/// The key names must stay "message" and "succeed" to match the writer below. Byte
		/// conversion goes through SerializationHelper in Serialize and Deserialize.
		/// </summary>
		public RecoverMemberResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.Succeed = SerializationHelper.GetValue<bool>(info, "succeed");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A null Message is written as "", so a result built without one deserializes with an
			// empty message.
			info.AddValue("message", this.Message ?? "");
			info.AddValue("succeed", this.Succeed);
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<RecoverMemberResult>(this);
		}

		public static RecoverMemberResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<RecoverMemberResult>(data);
		}
	}
}
