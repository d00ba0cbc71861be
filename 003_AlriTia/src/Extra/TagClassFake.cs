/*
 * TagClass subtype with only a public parameterless constructor and no members of its own.
 */
using QuariVia.Data;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed partial class Types
        {
            public class TagClassFake : TagClass
            {
                public TagClassFake() { }
            }
        }
    }
}
