using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	/// <summary>
	/// Asks which of the addresses (joined by ';') belong to registered members. Same key rules as LoginMemberArgs.
	/// </summary>
	[Serializable]
	public sealed class GetRegisteredMembersArgs : ISerializable
	{
		public string Users { get; set; }

		public GetRegisteredMembersArgs() { }
		public GetRegisteredMembersArgs(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Users = SerializationHelper.GetValue<string>(info, "users");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("users", this.Users ?? "");
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<GetRegisteredMembersArgs>(this);
		}

		public static GetRegisteredMembersArgs Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<GetRegisteredMembersArgs>(data);
		}
	}
}
