using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	/// <summary>
	/// Invite reply. Same key rules as LoginMemberArgs.
	/// </summary>
	[Serializable]
	public sealed class InviteFriendsResult : ISerializable
	{
		public string Message { get; set; }
		public bool Succeed { get; set; }

		public InviteFriendsResult() { }
		public InviteFriendsResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.Succeed = SerializationHelper.GetValue<bool>(info, "succeed");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("message", this.Message ?? "");
			info.AddValue("succeed", this.Succeed);
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<InviteFriendsResult>(this);
		}

		public static InviteFriendsResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<InviteFriendsResult>(data);
		}
	}
}
