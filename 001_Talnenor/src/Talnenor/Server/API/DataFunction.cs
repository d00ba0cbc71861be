using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists function that can be measured.
    /// </summary>
    [Flags]
    public enum DataFunction
    {
        /// <summary>
        /// No flags.
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Fill method.
        /// </summary>
        Fill = 0x01,

        /// <summary>
        /// Select method.
        /// </summary>
        Select = 0x02,

        /// <summary>
        /// Update method
        /// </summary>
        Update = 0x04,

        /// <summary>
        /// Delete method
        /// </summary>
        Delete = 0x08,

        /// <summary>
        /// Insert method
        /// </summary>
        Insert = 0x10,

        /// <summary>
        /// Read function = Fill + Select.
        /// </summary>
        Read = 0x03,

        /// <summary>
        /// All flags.
        /// </summary>
        All = 0x1F,
    }
}
