/*
 * A list box of plain strings. Each string is wrapped in a StringElement that holds it as its
 * Caption, and a FormatTemplate wrapper shows that caption as the item's text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using static AlriTia.Extra.MoreQuameLia.Lists;

namespace AlriTia.Windows.Parts
{
    [ToolboxItem(true)]
    public class StringsListBox : ExListBox<StringsListBox.StringElement>
    {
        FormatTemplate format = new FormatTemplate();

        public StringsListBox()
            : base()
        {
            // Sets each row to 16 pixels high.
            this.ListBox.ItemHeight = 16;
        }

        public void PopulateAllItemsList(List<string> list)
        {
            // Wraps every string in its own element; a null list throws. The shared format
            // instance is passed as the wrapper, and its CreateInstance overrides build
            // FormatTemplate objects.
            this.PopulateAllItemsList(list.ConvertAll<StringElement>(delegate(string str) { return new StringElement(str); }), (ListBoxElementItemWrapper<StringElement>)this.format);
        }

        /// <summary>
        /// Only Caption comes from the input. ID and ObjectID stay 0 until set, and IconID can be
        /// changed only inside this class.
        /// </summary>
        public class StringElement : QuariVia.Data.IBaseData
        {
            public StringElement(string input)
            {
                Caption = input;
            }

            long id;
            public long ID { get { return id; } set { id = value; } }

            long objectID;
            public long ObjectID { get { return objectID; } set { objectID = value; } }

            string caption;
            public string Caption { get { return caption; } set { caption = value; } }

            int iconID;
            public int IconID { get { return iconID; } private set { iconID = value; } }
        }

        public class FormatTemplate : ListBoxElementItemWrapper<StringElement>
        {
            public FormatTemplate()
                : base() { }

            public FormatTemplate(StringElement element)
                : base(element) { }

            /// <summary>
            /// The text form of a wrapper is its element's Caption.
            /// </summary>
            public override string ToString()
            {
                return this.Element.Caption;
            }

            /// <summary>
            /// Factory methods that return new FormatTemplate wrappers, either around an element or
            /// empty.
            /// </summary>
            public override ListBoxElementItemWrapper<StringElement> CreateInstance(StringElement element)
            {
                return new FormatTemplate(element);
            }

            public override ListBoxElementItemWrapper<StringElement> CreateInstance()
            {
                return new FormatTemplate();
            }
        }
    }
}
