/*
 * Provides a list box of contacts, hidden from the designer toolbox, whose FormatTemplate wrapper
 * sets each contact's display text and adds the email to the caption when it adds information.
 */
namespace AlriTia.Windows.Parts
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using QuariVia.Data;

    using AlriTia.Controls.Complex;
    using AlriTia.Proxies;
    using static AlriTia.Extra.MoreQuameLia.Lists;


    [ToolboxItem(false)]
    public class ContactsListBox : ExListBox<ContactClass>
    {
        public ContactsListBox()
        {
        }

        #region INNER_CLASS: FormatTemplate

        public class FormatTemplate : ListBoxElementItemWrapper<ContactClass>
        {
            public FormatTemplate()
            {
                
            }

            public FormatTemplate(ContactClass element)
                : base(element)
            {
            }

            /// <summary>
            /// The email is appended in parentheses only when it is set and not already in the
            /// caption: Caption "A" with Email "b" gives "A(b)", while Caption "A b" with Email "b"
            /// gives just "A b".
            /// </summary>
            public override string  ToString()
            {
                if (!String.IsNullOrEmpty(this.Element.Email)
                     && !Element.Caption.Contains(this.Element.Email))
                { return String.Format("{0}({1})", Element.Caption, Element.Email); }
                else return this.Element.Caption;
            }

            /// <summary>
            /// Both factory overrides return this wrapper type, so wrappers created through them
            /// keep this formatting.
            /// </summary>
            public override ListBoxElementItemWrapper<ContactClass> CreateInstance(ContactClass element)
            {
                return new FormatTemplate(element);
            }

            public override ListBoxElementItemWrapper<ContactClass> CreateInstance()
            {
                return new FormatTemplate();
            }
        }
        #endregion

    }
}
