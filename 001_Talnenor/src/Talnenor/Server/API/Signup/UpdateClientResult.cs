/*
 * Carries the result of a client update: a message, a success flag, and three long values named
 * lower bound, upper bound and identity. GetObjectData writes all five under lowercase keys, and
 * the serialization constructor reads them back. Serialize and Deserialize pass the bytes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Talnenor.Server.API.Signup
{
	[Serializable]
	public sealed class UpdateClientResult : ISerializable
	{
		string m_message;
		public string Message
		{
			get { return this.m_message; }
			set { this.m_message = value; }
		}
		bool m_succeed;
		public bool Succeed
		{
			get { return this.m_succeed; }
			set { this.m_succeed = value; }
		}
		/// <summary>
		/// LowerBound, UpperBound and Identity are copied as given. The class keeps no relation
		/// between them, so any ordering rule lies with the code that fills them.
		/// </summary>
		long m_lowerBound;
		public long LowerBound
		{
			get { return this.m_lowerBound; }
			set { this.m_lowerBound = value; }
		}
		long m_upperBound;
		public long UpperBound
		{
			get { return this.m_upperBound; }
			set { this.m_upperBound = value; }
		}
		long m_identity;
		public long Identity
		{
			get { return this.m_identity; }
			set { this.m_identity = value; }
		}

		public UpdateClientResult() { }
		public UpdateClientResult(SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Message = SerializationHelper.GetValue<string>(info, "message");
			this.Succeed = SerializationHelper.GetValue<bool>(info, "succeed");
			this.LowerBound = SerializationHelper.GetValue<long>(info, "lowerbound");
			this.UpperBound = SerializationHelper.GetValue<long>(info, "upperbound");
			this.Identity = SerializationHelper.GetValue<long>(info, "identity");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { this.GetObjectData(info, context); }
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only Message gets a null fallback. The other four values are value types written
			// directly, so unset ones serialize as false or 0.
			info.AddValue("message", this.Message ?? "");
			info.AddValue("succeed", this.Succeed);
			info.AddValue("lowerbound", this.LowerBound);
			info.AddValue("upperbound", this.UpperBound);
			info.AddValue("identity", this.Identity);
		}

		public byte[] Serialize()
		{
			return SerializationHelper.Serialize<UpdateClientResult>(this);
		}

		public static UpdateClientResult Deserialize(byte[] data)
		{
			return SerializationHelper.Deserialize<UpdateClientResult>(data);
		}
	}
}
