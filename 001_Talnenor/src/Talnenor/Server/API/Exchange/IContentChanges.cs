#region Using Directives

using System;

#endregion

namespace Talnenor.Server.API.Exchange
{
    /// <summary>
    /// Used to return a list of objects (files) that have been changed (or would get changed should the odl changes be submitted).
    /// 
    /// The changes are returned as mapping IDs.
    /// </summary>
    public interface IContentChanges : IDisposable
    {
        /// <summary>
        /// Each array lists mapping IDs of changed objects. Implementations are disposable, so
        /// callers should dispose them once the lists have been read.
        /// </summary>
        MappingID[] ServerDeleted { get; }
        MappingID[] ServerModified { get; }
        MappingID[] ClientDeleted { get; }
        MappingID[] ClientModified { get; }
        MappingID[] Conflicts { get; }
        /// <summary>
        /// Unlike the other lists, added client items are reported as ClientID values, not
        /// MappingID values.
        /// </summary>
        ClientID[] ClientAdded { get; }
    }
}
