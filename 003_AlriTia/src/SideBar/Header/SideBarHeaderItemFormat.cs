/*
 * Abstract description of one side-bar header item. Subclasses must supply the sender id, the text
 * lines, the tool-strip item lists, tags, images, a quick-action menu and the action run when the
 * first line is used. Virtual members give defaults that a subclass may override: no info-line
 * tooltip, sharing and liking allowed, a bold more-info line that is not a link, a menu present, a
 * content object, and not shared. ShareWithLabel is the only default that reads other members,
 * combining SharedWithLine with SenderID. UIFacade is plain settable storage with no logic
 * attached.
 */
using System.Collections.Generic;
using System.Drawing;

using QuariVia.Data;

using AlriTia.Controls.Indi.Extra.ToolstripRenderers;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Proxies;

namespace AlriTia.SideBar.Header
{
    public abstract class SideBarHeaderItemFormat
    {
        #region Abtracts

        /// <summary>
        /// ShareWithLabel passes this id to UIConfigurationProxy.IsItMe to choose between its two
        /// unshared labels.
        /// </summary>
        public abstract long SenderID { get; }
        public abstract string FirstLine { get; }
        public abstract IList<ToolStripItemDirector> InfoLine { get; }
        public abstract string MoreInfoLine { get; }
        /// <summary>
        /// ShareWithLabel treats a null list and an empty list the same way.
        /// </summary>
        public abstract IList<ToolStripItemDirector> SharedWithLine { get; }
        public abstract List<ITag> TagsLine { get; }
        public abstract Image Photo { get; }
        public abstract Image FirstLineIcon { get; }
        public abstract MenuActions QuickActions { get; }
        public abstract void FirstLineAction();
        #endregion

        #region Virtuals

        #region Virtuals on setters

        private UIFacade uiFacade;
        public UIFacade UIFacade
        {
            get { return uiFacade; }
            set { uiFacade = value; }
        }

        #endregion Virtual setters

        #region Virtual getters

        public virtual string InfoLineToolTip
        {
            get
            {
                return null;
            }
        }

        public virtual bool CanShare { 
            get
            {
                return true;
            }
        }

        public virtual bool CanLike
        {
            get
            {
                return true;
            }
        }

        public virtual FontStyle MoreInfoLineStyle
        {
            get
            {
                return FontStyle.Bold;
            }
        }

        public virtual bool MoreInfoLineIsLink
        {
            get
            {
                return false;
            }
        }
        
        public virtual string ShareWithLabel 
        {
            get
            {
                // A non-empty SharedWithLine gives "Shared:" without consulting SenderID. A null
                // or empty list falls through to IsItMe, which gives "Created by you." when true
                // and "Sent to you." otherwise.
                return (SharedWithLine != null && SharedWithLine.Count != 0) ? "Shared:" : (UIConfigurationProxy.IsItMe(SenderID)) ? "Created by you." : "Sent to you.";
            }
        }

        #endregion Virtual getters

        #region Virtual Action

        public virtual void MoreInfoLinkAction()
        {
        }

        public virtual bool HasMenu
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsContentObject
        {
            get
            {
                return true;
            }
        }

        public virtual bool Shared
        {
            get
            {
                return false;
            }
        }

        #endregion

        #endregion
    }
}
