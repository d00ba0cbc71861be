/*
 * Carries one IData element to event handlers; the constructor sets it, and the public setter can
 * still replace it.
 */
using System;

namespace QuariVia.Data
{
    public class DataElementEventArgs : EventArgs
    {
        private IData iData;
        public IData Element
        {
            get { return iData; }
            set { iData = value; }
        }

        public DataElementEventArgs(IData element)
        {
            Element = element;
        }
    }
}
