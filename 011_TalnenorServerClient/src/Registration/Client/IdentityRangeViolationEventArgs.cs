/*
 * Event data holding one Handled flag, false when created; Empty is one shared instance.
 */
using System;

namespace Registration.Client
{
    public sealed class IdentityRangeViolationEventArgs : EventArgs
    {
        public Boolean Handled;
        public IdentityRangeViolationEventArgs()
        { Handled = false; }

        public static readonly IdentityRangeViolationEventArgs Empty = new IdentityRangeViolationEventArgs();
    }
}
