using System;
using System.Diagnostics;

namespace Talnenor.Server.API.Exchange
{
    /// <summary>
    /// An ID as the server side numbers it. Converts implicitly to and from long.
    /// </summary>
    [Serializable]
    public sealed class ServerID : IDWrapper
    {
        [DebuggerStepThrough]
        public ServerID()
        {
        }

        [DebuggerStepThrough]
        public ServerID(long ID) : base(ID)
        {
        }

        [DebuggerStepThrough]
        public static implicit operator ServerID(long value)
        {
            return new ServerID(value);
        }

        [DebuggerStepThrough]
        public static implicit operator long(ServerID value)
        {
            return (long)(IDWrapper)value;
        }
    }
}
