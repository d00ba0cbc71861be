using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	/// <summary>
	/// The registered ones among the asked addresses (joined by ';'). Same key rules as LoginMemberArgs.
	/// </summary>
	[Serializable]
	public sealed class GetRegisteredMembersResult : ISerializable
	{
		public string Message { get; set; }
		public string Users { get; set; }

		public GetRegisteredMembersResult() { }
		public GetRegisteredMembersResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.Users = SerializationHelper.GetValue<string>(info, "users");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("message", this.Message ?? "");
			info.AddValue("users", this.Users ?? "");
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<GetRegisteredMembersResult>(this);
		}

		public static GetRegisteredMembersResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<GetRegisteredMembersResult>(data);
		}
	}
}
