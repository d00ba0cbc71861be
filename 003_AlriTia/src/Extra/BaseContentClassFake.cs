/*
 * Abstract base-content type that also carries the IBaseContentClassFake interface; its protected
 * constructor lets only derived classes create instances.
 */
using QuariVia.Data;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed partial class Types
        {
            public abstract class BaseContentClassFake : BaseContentClass, IBaseContentClassFake
            {
                protected BaseContentClassFake() { }
            }
        }

    }
}
