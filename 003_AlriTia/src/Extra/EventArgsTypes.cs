/*
 * Event-argument type that hands one IBaseData item to event handlers.
 */
using System;
using QuariVia.Data;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public class EventArgsTypes
        {
            public class BaseDataEventArgs : EventArgs
            {
                public IBaseData BaseData { get; set; }

                /// <summary>
                /// Leaves BaseData null, so either the raiser sets it before raising or handlers
                /// check for null.
                /// </summary>
                public BaseDataEventArgs() { }
                public BaseDataEventArgs(IBaseData baseData)
                {
                    BaseData = baseData;
                }
            }
        }
    }
}
