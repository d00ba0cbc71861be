using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists network storage support modes.
    /// </summary>
    [Flags]
    public enum NetworkStorageMode
    {
        /// <summary>
        /// Web mode.
        /// </summary>
        Web = 0x0001,

        /// <summary>
        /// .NET mode.
        /// </summary>
        Net = 0x0002,

        /// <summary>
        /// SharePoint mode.
        /// </summary>
        SharePoint = 0x0004,
    }
}
