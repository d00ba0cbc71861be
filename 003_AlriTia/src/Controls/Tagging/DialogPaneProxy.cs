namespace AlriTia.Controls.Tagging
{
    /// <summary>
    /// The dialog pane proxy.
    /// </summary>
    public class DialogPaneProxy : IDialogPaneProxy
    {
        /// <summary>
        /// Gets or sets a value indicating whether can parent close on deactivate.
        /// </summary>
        public bool CanParentCloseOnDeactivate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether hold close on deactivate.
        /// </summary>
        public bool HoldCloseOnDeactivate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether old close.
        /// </summary>
        public bool OldClose { get; set; }
    }
}
