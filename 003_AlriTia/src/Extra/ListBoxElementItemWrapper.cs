/*
 * Wraps an IBaseData element for list display: ToString gives its caption as the item text, and
 * Icon looks up its image by IconID.
 */
using System;
using System.Drawing;
using QuariVia.Data;
using AlriTia.Proxies;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class Lists
        {
            public class ListBoxElementItemWrapper<T> where T : IBaseData
            {
                #region Properties

                private T element;
                public T Element { get { return element; } set { element = value; } }

                #endregion

                #region Constructors

                /// <summary>
                /// Leaves Element at its default value; for a null reference element, Icon and
                /// ToString throw until Element is set.
                /// </summary>
                public ListBoxElementItemWrapper() { }
                public ListBoxElementItemWrapper(T element)
                {
                    Element = element;
                }

                #endregion

                public virtual Image Icon
                {
                    // Looked up on every read; the wrapper caches nothing.
                    get { return UIProxyIconsLibrary.Instance.GetIcon(Element.IconID); }
                }

                #region Overrides

                public override string ToString()
                {
                    return Element.Caption;
                }

                #endregion

               #region IDisposable Members

                public void Dispose() { }

                #endregion

                /// <summary>
                /// Virtual factories, so a derived wrapper can return its own type wherever code
                /// builds new wrappers through an existing instance.
                /// </summary>
                public virtual ListBoxElementItemWrapper<T> CreateInstance() {
                    return new ListBoxElementItemWrapper<T>();
                }

                public virtual ListBoxElementItemWrapper<T> CreateInstance(T element) {
                    return new ListBoxElementItemWrapper<T>(element);
                }
            }
        }
    }
}
