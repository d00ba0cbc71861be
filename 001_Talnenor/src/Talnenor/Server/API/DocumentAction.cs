namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists document actions.
    /// </summary>
    public enum DocumentAction
    {
        /// <summary>
        /// The empty value.
        /// </summary>
        None,

        /// <summary>
        /// Specifies open action.
        /// </summary>
        Open,

        /// <summary>
        /// Specifies close action.
        /// </summary>
        Close,

        /// <summary>
        /// Specifies send action.
        /// </summary>
        Send,

        /// <summary>
        /// Specifies receive action.
        /// </summary>
        Receive,

        /// <summary>
        /// Specifies create action.
        /// </summary>
        Create,
    }
}
