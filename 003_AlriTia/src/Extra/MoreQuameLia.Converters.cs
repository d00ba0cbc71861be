/*
 * Static converters that turn tags and contacts into their captions, look up a contact's name by
 * ID, or build a thin contact. The single-argument methods match Converter delegates, so they can
 * be passed to List.ConvertAll.
 */
using QuariVia.Assistants;
using QuariVia.Data;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class Converters
        {
            /// <summary>
            /// Example for converting a list of tags to list of tag's captions.
            /// </summary>
            public static string TagToString(ITag input)
            {
                // Throws if input is null, as do the other caption converters here.
                return input.Caption;
            }

            
            public static string ContactToNameString(ContactClass input)
            {
                return input.Caption;
            }


            public static string ContactToNameString(IContact input)
            {
                return input.Caption;
            }

            public static string ContactToNameString(IThinContact input)
            {
                return input.Caption;
            }


            public static string ContactIDToNameString(long input)
            {
                ContactClass contact= ElementsFactory.Instance.GenerateContact(input);
                // Falls back to the literal "unknown" when the factory produces no contact for the
                // ID.
                if (contact == null) return "unknown";
                else return contact.Caption;
            }


           
            public static IThinContact ContactToThinContact(ContactClass input)
            {
                // Copies only ID, Email and Caption into the new thin contact.
                return new ThinContactClass(input.ID, input.Email, input.Caption);
            }
        }
    }
}
