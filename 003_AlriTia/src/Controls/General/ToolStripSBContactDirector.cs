/*
 * Shows a contact as a tool-strip item. The image comes from the shared contacts picture cache,
 * keyed by the contact ID. The text is the contact's caption. Clicking the link drills into that
 * contact through the side-bar's UI facade.
 */
using System;
using System.Drawing;
using QuariVia.Data;
using AlriTia.Controls.Indi.Extra;
using AlriTia.SideBar;
using AlriTia.Controls.Indi.Extra.ToolstripRenderers;

namespace AlriTia.Controls.General
{
    /// <summary>
    /// Contact item director for tool strips
    /// </summary>
    public class ToolStripSBContactDirector : ToolStripItemDirector<ContactClass>
    {
        readonly ISideBarControl Sidebar;

        /// <summary>
        /// Shows the contact's cached picture; the link opens the contact in the side-bar.
        /// </summary>
        public ToolStripSBContactDirector(ContactClass contact, ISideBarControl sidebar) : base(contact)
        {
            Sidebar = sidebar;
            if (contact != null)
                image = AlriTia.Proxies.ContactsPicturesCache.Instance.GetCachedPicture(contact.ID);
            // LinkAction stays unset when the contact, the sidebar or its UIFacade is null. The
            // lambda reads Sidebar.UIFacade again each time it runs.
            if (contact != null && sidebar != null && sidebar.UIFacade != null)
                LinkAction = (s, e) => Sidebar.UIFacade.DrillDown(contact);
        }

        Image image;
        public override Image Image
        {
            get
            {
                return image;
            }
            protected set
            {
                // Updates the local field and the base image together, so the getter and the base
                // class agree.
                base.Image = image = value;
            }
        }

        public override string Text
        {
            get
            {
                // With no wrapped contact, the text is empty rather than null.
                if (ObjectWrapped != null)
                {
                    return ObjectWrapped.Caption;
                }
                else
                    return String.Empty;
            }
            protected set
            {
                Extra.MoreQuameLia.NotImplemented(this, System.Reflection.MethodBase.GetCurrentMethod().ToString());                
            }
        }
    }
}
