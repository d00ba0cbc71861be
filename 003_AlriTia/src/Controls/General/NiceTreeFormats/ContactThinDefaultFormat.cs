using QuariVia.Data;
using static AlriTia.Controls.Complex.NiceTree4;

namespace AlriTia.Controls.General.NiceTreeFormats
{
    /// <summary>
    /// Tree display format for contacts in the contact pickers: the name, with the e-mail beside
    /// it when the two differ.
    /// </summary>
    class ContactThinDefaultFormat : NiceTreeItemDefaultFormat<IThinContact>
    {
        static ContactThinDefaultFormat instance;
        protected ContactThinDefaultFormat()
        {
        }

        public static ContactThinDefaultFormat Instance
        {
            get
            {
                if (instance == null)
                    instance = new ContactThinDefaultFormat();
                return instance;
            }
        }

        public override long UniqueID(IThinContact item)
        {
            return item.ID;
        }

        public override string GetText(IThinContact item)
        {
            if (!string.IsNullOrEmpty(item.Email) && !item.Email.Equals(item.Caption))
                return string.Format("{0}({1})", item.Caption, item.Email);
            return item.Caption;
        }
    }
}
