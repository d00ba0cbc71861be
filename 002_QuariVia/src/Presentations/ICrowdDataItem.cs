/*
 * Contract for entries in a crowd view, each with caption, id, type, volume level, circle and the
 * underlying IData item; a callback delegate takes an entry id.
 */
using System;
using QuariVia.Data;

namespace QuariVia.Presentations
{
    public delegate void CallbackDelegate(long ID);

    public enum CrowdItemCircle
    {
        Center=0,
        Circle1=1,
        Circle2=2
    }

    public enum CrowdItemType
    {
        Contact=1,
        Workspace=2,
        SharedWorkspace=3
    }

    public enum CrowdItemVolume
    {
        Volume1 = 0,
        Volume2 = 1,
        Volume3 = 2,
        Volume4 = 3,
        /// <summary>
        /// Maximum is an alias of Volume4 (value 3), not a fifth level.
        /// </summary>
        Maximum = Volume4

    }

    public interface ICrowdDataItem
    {
        string Caption { get; }

        long ID { get; }

        CrowdItemType Type { get; }

        CrowdItemVolume Volume { get; }

        CrowdItemCircle Circle { get; }

        IData Item { get; }
    }


}
