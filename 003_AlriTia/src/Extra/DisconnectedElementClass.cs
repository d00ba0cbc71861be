/*
 * Content type for disconnected elements that carries image, component and UI facade IDs alongside
 * the BaseContentClass data, and ignores visitors.
 */
using QuariVia.Data;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed partial class Types
        {
            public class DisconnectedElementClass : BaseContentClass, IDisconnectedContent
            {
                #region IDisconnectedContent Members

                /// <summary>
                /// Empty override, so a visitor manager passed here receives no callbacks for this
                /// element.
                /// </summary>
                public override void Visit(IElementVisitorManager manager)
                {
                }

                /// <summary>
                /// Only code inside this class can set ImageID; other code can read it but not
                /// change it.
                /// </summary>
                public long ImageID
                {
                    get; private set;
                }

                public int ComponentID
                {
                    get; set;
                }

                public int UIFacadeID
                {
                    get; set;
                }

                #endregion
            }
        }
    }
}
