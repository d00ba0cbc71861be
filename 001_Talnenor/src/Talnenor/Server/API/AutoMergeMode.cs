namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists automerge modes.
    /// </summary>
    public enum AutoMergeMode
    {
        /// <summary>
        /// Default value when no automerge mode has been set; distinct from None, which disables
        /// automerge.
        /// </summary>
        Undefined,

        /// <summary>
        /// Automerge disabled.
        /// </summary>
        None,

        /// <summary>
        /// Mode per company.
        /// </summary>
        Company,

        /// <summary>
        /// Automerge always.
        /// </summary>
        Always,

        /// <summary>
        /// Mode per shared folders.
        /// </summary>
        Shared
    }
}
