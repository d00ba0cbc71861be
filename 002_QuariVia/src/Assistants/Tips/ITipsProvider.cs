namespace QuariVia.Assistants.Tips
{
    /// <summary>
    /// Interface that should be implemented by all html tips providers.
    /// </summary>
    public interface ITipsProvider
    {
        /// <summary>
        /// Check if tip is valid or if it is allowed to be showned again in browser.
        /// </summary>
        /// <param name="tip">Tip that need to be checked for validity.</param>
        /// <returns>True if tip is valid, false otherwise.</returns>
        bool IsTipValid(IGuideTip tip);
        /// <summary>
        /// Get provider's tips count;
        /// </summary>
        int TipsCount { get; }
        /// <summary>
        /// Get tip by specified index.
        /// </summary>
        IGuideTip GetTip(int index);
    }
}
