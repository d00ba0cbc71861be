using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	/// <summary>
	/// Asks for the other AD logons known for an e-mail address. Same key rules as LoginMemberArgs.
	/// </summary>
	[Serializable]
	public sealed class GetOtherADLogonArgs : ISerializable
	{
		public string Email { get; set; }

		public GetOtherADLogonArgs() { }
		public GetOtherADLogonArgs(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Email = SerializationHelper.GetValue<string>(info, "email");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("email", this.Email ?? "");
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<GetOtherADLogonArgs>(this);
		}

		public static GetOtherADLogonArgs Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<GetOtherADLogonArgs>(data);
		}
	}
}
