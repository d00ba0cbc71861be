/*
 * InvalidOperationException subtype whose parameterless constructor always supplies the same fixed
 * message.
 */
using System;
using Diagnostic;

namespace Registration.Client
{
    [Support("support@vendor.example")]
    public sealed class NotOperationalException : InvalidOperationException
    {
        public NotOperationalException() : base("NOT OPERATIONAL (0x04CF423C1D2)")
        {
        }
    }
}
