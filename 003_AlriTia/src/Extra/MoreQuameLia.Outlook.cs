/*
 * Static relay that passes toolbar filter commands to whoever subscribed. ClearFilter, LockFilter
 * and LoadFilterExternally each raise the matching handler with a null sender, and do nothing when
 * no handler is attached.
 */
using System;
using QuariVia.Data;
using static AlriTia.Extra.More.Generics;
using System.Collections.Generic;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class Outlook
        {
            public sealed class Toolbars
            {
                /// <summary>
                /// These are public static fields, not events, so assigning with = replaces every
                /// attached handler; subscribers add themselves with +=.
                /// </summary>
                public static EventHandler ClearFilterEvent;
                public static EventHandler<EventArgs<bool>> LockFilterEvent;
                public static EventHandler<EventArgs<Dictionary<long, List<long>>>> LoadFilterExternallyEvent;

                public static void ClearFilter()
                {
                    if (ClearFilterEvent != null)
                        ClearFilterEvent(null, EventArgs.Empty);
                }

                public static void LockFilter(bool state)
                {
                    if (LockFilterEvent != null)
                        LockFilterEvent(null, new EventArgs<bool>(state));
                }

                public static void LoadFilterExternally(Dictionary<long, List<long>> items) 
                {                
                    // Handlers receive the selection in the object ID to item IDs form that the
                    // Data helpers use.
                    if (LoadFilterExternallyEvent != null)
                        LoadFilterExternallyEvent(null, new EventArgs<Dictionary<long, List<long>>>(items));                   
                }
            }
        }
    }
}
