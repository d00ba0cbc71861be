/*
 * Event data that carries the text of one request, which must be non-empty.
 */
using System;

namespace Talnenor.Server.Client
{
    public sealed class SoapRequestEventArgs : EventArgs
    {
        public string Request { get; private set; }

        public SoapRequestEventArgs(string Request)
            : this()
        {
            // Empty text is rejected the same way as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(Request))
                throw new ArgumentNullException("Request");
            this.Request = Request;
        }

        private SoapRequestEventArgs()
        { }

        ~SoapRequestEventArgs()
        { }
    }
}
