/*
 * Formats share-with entries for the tree, keyed by their ID. The text is the caption, with a
 * contact's email appended in parentheses when it differs from that caption.
 */
using System;
using QuariVia.Data;
using static AlriTia.Controls.Complex.NiceTree4;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    class ShareWithDefaultFormat : NiceTreeItemDefaultFormat<IShareWith>
    {
        static ShareWithDefaultFormat instance;
        protected ShareWithDefaultFormat()
        {
        }

        public static ShareWithDefaultFormat Instance
        {
            get
            {
                if (instance == null)
                    instance = new ShareWithDefaultFormat();
                return instance;
            }
        }

        public override long UniqueID(IShareWith item)
        {
            return item.ID;
        }

        public override string GetText(IShareWith item)
        {
            // With caption A and a different email B, the text is "A(B)". When the email equals
            // the caption (a case-sensitive comparison), the caption is shown once. Items that are
            // not contacts always show just the caption.
            var contact = item as ContactClass;
            if (contact != null && !contact.Email.Equals(item.Caption))
                return string.Format("{0}({1})", item.Caption, contact.Email);
            return item.Caption;
        }
    }
}
