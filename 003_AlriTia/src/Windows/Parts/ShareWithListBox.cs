/*
 * Fills a list box of share targets from a caller's list by wrapping each element in a display
 * template and sorting the wrapped items alphabetically, with one variant also putting the current
 * user's entry at the top. The short overloads pass null, which the full overloads replace with a
 * FormatTemplate. Layout is suspended around the population and sort steps.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVia.Data;
using static AlriTia.Extra.MoreQuameLia.Lists;
using AlriTia.Proxies;
namespace AlriTia.Windows.Parts
{
    [ToolboxItem(false)]
    public class ShareWithListBox : ExListBox<IShareWith>
    {
        public void PopulateSortAndAddMeFirst<T>(System.Collections.Generic.List<T> shareWithList)
            where T : IShareWith
        {
            PopulateSortAndAddMeFirst(shareWithList, null);
        }

        public void PopulateSortAndAddMeFirst<T>(System.Collections.Generic.List<T> shareWithList, ListBoxElementItemWrapper<IShareWith> contactTempListBoxFormat)
            where T : IShareWith
        {
            SuspendLayout();
            // A null template falls back to FormatTemplate, which adds email text for contacts to
            // the display.
            contactTempListBoxFormat = contactTempListBoxFormat ?? new FormatTemplate();

            PopulateAllItemsList(shareWithList, contactTempListBoxFormat);
            SortAtoZ();
            // The template also works as a factory: CreateInstance wraps the Me element in the
            // same template type as the other items. It is added only after SortAtoZ, so the sort
            // cannot move it among the other entries.
            AddItemFirst(contactTempListBoxFormat.CreateInstance(UIConfigurationProxy.Me));
            ResumeLayout();
        }
        public void PopulateAndSort<T>(System.Collections.Generic.List<T> shareWithList)
            where T : IShareWith
        {
            PopulateAndSort(shareWithList, null);
        }

        public void PopulateAndSort<T>(System.Collections.Generic.List<T> shareWithList, ListBoxElementItemWrapper<IShareWith> contactTempListBoxFormat)
            where T : IShareWith
        {
            SuspendLayout();
            contactTempListBoxFormat = contactTempListBoxFormat ?? new FormatTemplate();

            PopulateAllItemsList(shareWithList, contactTempListBoxFormat);
            SortAtoZ();
            ResumeLayout();
        }
        public class FormatTemplate : ListBoxElementItemWrapper<IShareWith>
        {
            public FormatTemplate()
            {
            }
            public FormatTemplate(IShareWith element) : base(element)
            {
                // Only ContactClass elements get an Email. Any other element keeps a null Email,
                // so ToString shows its caption alone.
                ContactClass contactClass = element as ContactClass;
                if (contactClass != null) Email = contactClass.Email;
            }
            private string _email;
            public string Email
            {
                get
                {
                    return _email;
                }
                set
                {
                    _email = value;
                }
            }
            public override string ToString()
            {
                if (!String.IsNullOrEmpty(Email) && !Element.Caption.Contains(Email))
                {
                    return string.Format("{0}({1})", Element.Caption, Email);
                }
                return Element.Caption;
            }
            public override ListBoxElementItemWrapper<IShareWith> CreateInstance(IShareWith element)
            {
                return new FormatTemplate(element);
            }

            public override ListBoxElementItemWrapper<IShareWith> CreateInstance()
            {
                return new FormatTemplate();
            }
        }

    }

}
