namespace AlriTia.SideBar.Header
{
    using System;
    using System.Drawing;

    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Drivers;

    using AlriTia.Extra;
    using static AlriTia.Extra.MoreQuameLia;
    using AlriTia.Proxies;

    /// <summary>
    /// The side bar simple header item format.
    /// </summary>
    public abstract class SideBarSimpleHeaderItemFormat
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        public abstract long ID { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Gets the title icon.
        /// </summary>
        public abstract Image TitleIcon { get; }

        /// <summary>
        /// Gets the first line.
        /// </summary>
        public abstract string FirstLine { get; }

        /// <summary>
        /// Gets or sets a value indicating whether confidential.
        /// </summary>
        public abstract bool Confidential { get; set; }

        /// <summary>
        /// Gets the shadow workspace id.
        /// </summary>
        public abstract long ShadowWorkspaceID { get; }

        /// <summary>
        /// Gets or sets the side bar.
        /// </summary>
        public ISideBarControl SideBar { get; set; }

        /// <summary>
        /// Gets the first line tool tip.
        /// </summary>
        public virtual string FirstLineToolTip
        {
            get
            {
                // Default tooltip is the first line's own text. Subclasses may return a longer
                // explanation.
                return this.FirstLine;
            }
        }

        /// <summary>
        /// Gets a value indicating whether first line load async.
        /// </summary>
        public virtual bool FirstLineLoadAsync
        {
            get
            {
                // False means FirstLine is read synchronously when the header is built.
                return false;
            }
        }

        /// <summary> Title click event handler </summary>
        public virtual void TitleAction(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gets a value indicating whether first line is link.
        /// </summary>
        public virtual bool FirstLineIsLink
        {
            get
            {
                // Only when this is true does FirstLineAction or FirstLineLinkActiveColor matter.
                // The default keeps the first line as plain text.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether first line is bold.
        /// </summary>
        public virtual bool FirstLineIsBold
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the first line link active color.
        /// </summary>
        public virtual Color FirstLineLinkActiveColor
        {
            get
            {
                // Default link color. A header can return its own color for a different kind of
                // link.
                return Theme.Colors.LinkFontColor;
            }
        }
        
        /// <summary>
        /// The first line action.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public virtual void FirstLineAction(object sender, EventArgs e)
        {
        }
    }
}
