/*
 * Product editions marked as flags, with Basic at zero and Enterprise at one.
 */
using System;

namespace Talnenor.Server.API
{
    [Flags()]
    public enum ProductEdition
    {
        Basic,
        Enterprise
    }
}
