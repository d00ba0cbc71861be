using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	/// <summary>
	/// The AD logons as an XML document text. Same key rules as LoginMemberArgs.
	/// </summary>
	[Serializable]
	public sealed class GetOtherADLogonResult : ISerializable
	{
		public string Message { get; set; }
		public string ResultXml { get; set; }

		public GetOtherADLogonResult() { }
		public GetOtherADLogonResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.ResultXml = SerializationHelper.GetValue<string>(info, "resultxml");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("message", this.Message ?? "");
			info.AddValue("resultxml", this.ResultXml ?? "");
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<GetOtherADLogonResult>(this);
		}

		public static GetOtherADLogonResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<GetOtherADLogonResult>(data);
		}
	}
}
