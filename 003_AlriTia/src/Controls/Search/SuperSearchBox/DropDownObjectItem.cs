/*
 * Drop-down entry that carries a typed object alongside its text and optional icon, set through
 * either constructor.
 */
using SuperTextBox;

namespace AlriTia.Controls.Search.SuperSearchBox
{
    public class DropDownObjectItem<T> : DropDownItem
    {
        public T Object { get; set; }


        public DropDownObjectItem(string text, T _object) : base(text)
        {
            Object = _object;
        }

        public DropDownObjectItem(string text, System.Drawing.Image icon, T _object) : base(text, icon)
        {
            Object = _object;
        }
    }
}
