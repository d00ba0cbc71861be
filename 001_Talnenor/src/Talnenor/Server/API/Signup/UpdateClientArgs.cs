using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Talnenor.Server.API.Signup
{
    /// <summary>
    /// 클라이언트 갱신을 위한 인자 정보.
    /// </summary>
    [Serializable]
    public sealed class UpdateClientArgs : ISerializable
    {
        private string _machineid;
        private string _machinename;
        private long _identity;
        private string _client;
        private int _timezone;
        private int _version;

        /// <summary>
        /// 기계 식별자.
        /// </summary>
        public string MachineID { get { return _machineid; } set { _machineid = value; } }
        /// <summary>
        /// 기계 이름.
        /// </summary>
        public string MachineName { get { return _machinename; } set { _machinename = value; } }
        /// <summary>
        /// ID.
        /// </summary>
        public long Identity { get { return _identity; } set { _identity = value; } }
        /// <summary>
        /// 클라이언트 명칭.
        /// </summary>
        public string Client { get { return _client; } set { _client = value; } }
        /// <summary>
        /// 시간대.
        /// </summary>
        public int TimeZone { get { return _timezone; } set { _timezone = value; } }
        /// <summary>
        /// 버젼.
        /// </summary>
        public int Version { get { return _version; } set { _version = value; } }

        /// <summary>
        /// 객체를 초기화한다.
        /// </summary>
        public UpdateClientArgs() : base()
        {
        }

        /// <summary>
        /// 객체를 초기화한다.
        /// </summary>
        /// <param name="info"> SerializationInfo . </param>
        /// <param name="context"> StreamingContext . </param>
        public UpdateClientArgs(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Each key must match the name used in GetObjectData. Read order does not matter,
            // because values are looked up by name.
            this.MachineID = SerializationHelper.GetValue<string>(info, "machineid");
            this.MachineName = SerializationHelper.GetValue<string>(info, "machinename");
            this.Client = SerializationHelper.GetValue<string>(info, "client");
            this.TimeZone = SerializationHelper.GetValue<int>(info, "timezone");
            this.Version = SerializationHelper.GetValue<int>(info, "version");
            this.Identity = SerializationHelper.GetValue<long>(info, "identity");
        }

        #region ISerializable

        /// <summary>
        /// The explicit interface member forwards to the public method, so formatters and direct
        /// callers use the same key set.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        /// <summary>
        ///  SerializationInfo .
        /// </summary>
        /// <param name="info"> SerializationInfo . </param>
        /// <param name="context"> StreamingContext . </param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Null strings are stored as empty strings, so after a round trip these properties are
            // empty strings, never null.
            info.AddValue("machineid", this.MachineID ?? "");
            info.AddValue("machinename", this.MachineName ?? "");
            info.AddValue("client", this.Client ?? "");
            // Value types are stored as they are, and 0 is kept as 0.
            info.AddValue("timezone", this.TimeZone);
            info.AddValue("version", this.Version);
            info.AddValue("identity", this.Identity);
        }

        #endregion ISerializable

        /// <summary>
        ///  byte .
        /// </summary>
        /// <returns>
        /// 변환된 byte .
        /// </returns>
        public byte[] Serialize()
        {
            // The byte layout comes from SerializationHelper and the keys above. Changing a key
            // name breaks data written with the old name.
            return SerializationHelper.Serialize(this);
        }

        /// <summary>
        ///  UpdateClientArgs .
        /// </summary>
        /// <param name="data"> . </param>
        /// <returns>
        ///  UpdateClientArgs .
        /// </returns>
        public static UpdateClientArgs Deserialize(byte[] data)
        {
            return SerializationHelper.Deserialize<UpdateClientArgs>(data);
        }
    }
}
