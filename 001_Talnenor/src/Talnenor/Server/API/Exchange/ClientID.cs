using System;
using System.Diagnostics;

namespace Talnenor.Server.API.Exchange
{
    /// <summary>
    /// An ID as the client side numbers it. Converts implicitly to and from long.
    /// </summary>
    [Serializable]
    public sealed class ClientID : IDWrapper
    {
        [DebuggerStepThrough]
        public ClientID()
        {
        }

        [DebuggerStepThrough]
        public ClientID(long ID) : base(ID)
        {
        }

        [DebuggerStepThrough]
        public static implicit operator ClientID(long value)
        {
            return new ClientID(value);
        }

        [DebuggerStepThrough]
        public static implicit operator long(ClientID value)
        {
            return (long)(IDWrapper)value;
        }
    }
}
