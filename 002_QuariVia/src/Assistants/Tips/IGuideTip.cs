using System;

namespace QuariVia.Assistants.Tips
{
    /// <summary>
    /// Interface that need to be implemented by all tips 
    /// </summary>
    public interface IGuideTip
    {
        /// <summary>
        /// Get text of a tip. If tip is actionable html should be returned otherwise not normalized code could not be displayed in browser.
        /// </summary>
        string Text { get; }
        /// <summary>
        /// Return action path.
        /// </summary>
        string Action { get; }
        /// <summary>
        /// Return true if tip has action;
        /// </summary>
        bool HasAction { get; }
        /// <summary>
        /// Get tootlip text for tip balloon;
        /// </summary>
        string ToolTipText { get; }
        ///<summary>
        ///Gets the text for the action link.
        ///</summary>
        string ActionText { get; }
        /// <summary>
        /// Gets id of icon that should be showned in dialog.
        /// </summary>
        int TipIcon { get;}
    }
}
