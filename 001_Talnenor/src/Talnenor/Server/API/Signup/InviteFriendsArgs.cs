using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	/// <summary>
	/// Invite request: the inviting member and the invited addresses (joined by ';'). Same key rules as LoginMemberArgs.
	/// </summary>
	[Serializable]
	public sealed class InviteFriendsArgs : ISerializable
	{
		public string From { get; set; }
		public string Users { get; set; }

		public InviteFriendsArgs() { }
		public InviteFriendsArgs(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.From = SerializationHelper.GetValue<string>(info, "from");
			this.Users = SerializationHelper.GetValue<string>(info, "users");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("from", this.From ?? "");
			info.AddValue("users", this.Users ?? "");
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<InviteFriendsArgs>(this);
		}

		public static InviteFriendsArgs Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<InviteFriendsArgs>(data);
		}
	}
}
