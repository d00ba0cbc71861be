namespace Talnenor.Server.API
{
    /// <summary>
    /// Lists possible business activity types.
    /// </summary>
    public enum BusinessActivityType
    {
        /// <summary>
        /// E-mail sended type.
        /// </summary>
        SendEmail = 1,

        /// <summary>
        /// E-mail recieved type.
        /// </summary>
        ReceiveEmail = 2,

        /// <summary>
        /// Comment sended type.
        /// </summary>
        SendComment = 3,

        /// <summary>
        /// Comment recieved type.
        /// </summary>
        ReceiveComment = 4,

        /// <summary>
        /// Document sended type.
        /// </summary>
        SendDocument = 5,

        /// <summary>
        /// Document recived type.
        /// </summary>
        ReceiveDocument = 6,

        /// <summary>
        /// Version sended type.
        /// </summary>
        SendVersion = 7,

        /// <summary>
        /// Version recieved type.
        /// </summary>
        RecieveVersion = 8
    }
}
