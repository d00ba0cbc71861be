/*
 * Handles long-backed identifiers for the server exchange API and keeps small lookup tables of
 * fixed names and IDs. IDWrapper holds one long ID and forwards every IConvertible conversion,
 * comparison, equality test and hash to that value. MappingID pairs a ClientID with a ServerID,
 * then orders, compares and converts the pair, putting a zero ID in place of a missing part.
 * SystemStatus and SystemDrivers translate between numeric IDs and names in both directions,
 * returning an empty name or ID 0 for anything they do not know, and ContentTables lazily builds
 * one shared list of table names.
 */
#region

using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Serialization;

#endregion

namespace Talnenor.Server.API.Exchange
{
    /// <summary>
    /// Base for identifier types that stand for a single long; a default-constructed instance has
    /// ID 0. Equality and ordering look only at ID, never at the concrete subclass, so two
    /// different subclasses with equal IDs compare equal.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{ID}")]
    public abstract class IDWrapper : IConvertible, IComparable
    {
        /// <summary>
        /// XmlSerializer writes this as an XML attribute rather than a child element.
        /// </summary>
        [XmlAttribute]
        public long ID;

        [DebuggerStepThrough]
        protected IDWrapper()
        {
            ID = 0;
        }

        [DebuggerStepThrough]
        protected IDWrapper(long ID) : this()
        {
            this.ID = ID;
        }


        /// <summary>
        /// A null argument counts as ID 0, so an instance with ID 5 returns a positive result and
        /// one with ID -2 a negative one. Any other IConvertible goes through ToInt64 under the
        /// current culture, so the string "7" compares as 7 and a non-numeric string throws from
        /// that conversion; only objects that are not IConvertible reach the InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (ReferenceEquals(obj, null))
                return ID.CompareTo(0L);
            if (obj is IDWrapper)
                return ID.CompareTo(((IDWrapper)obj).ID);
            if (obj is IConvertible)
                return ID.CompareTo(((IConvertible)obj).ToInt64(CultureInfo.CurrentCulture));
            throw new InvalidCastException("cannot convert <" + obj.GetType().FullName + "> to <" + typeof(long).FullName + ">");
        }

        /// <summary>
        /// Each IConvertible member below forwards to the boxed ID, so the range and format rules
        /// are those of long; for example ToInt32 on an ID above int.MaxValue throws
        /// OverflowException.
        /// </summary>
        TypeCode IConvertible.GetTypeCode()
        {
            return ((IConvertible)ID).GetTypeCode();
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToBoolean(provider);
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToByte(provider);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToChar(provider);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToDateTime(provider);
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToDecimal(provider);
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToDouble(provider);
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToInt16(provider);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToInt32(provider);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToInt64(provider);
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToSByte(provider);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToSingle(provider);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToString(provider);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return ((IConvertible)ID).ToType(conversionType, provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToUInt16(provider);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToUInt32(provider);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return ((IConvertible)ID).ToUInt64(provider);
        }

        /// <summary>
        /// A null wrapper converts to 0, so after the cast a missing ID looks the same as an ID of
        /// 0.
        /// </summary>
        [DebuggerStepThrough]
        public static explicit operator long(IDWrapper value)
        {
            if (ReferenceEquals(value, null))
                return 0;
            return value.ID;
        }

        [DebuggerStepThrough]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return ID == 0;
            if (obj is IDWrapper)
                return ((IDWrapper)obj).ID == ID;
            return ID.Equals(obj);
        }

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        [DebuggerStepThrough]
        public override string ToString()
        {
            return ID.ToString();
        }

        [DebuggerStepThrough]
        public static bool operator == (IDWrapper A, IDWrapper B)
        {
            if (ReferenceEquals(A, null))
                return ReferenceEquals(B, null);
            if (ReferenceEquals(B, null))
                return false;
            return A.ID == B.ID;
        }

        [DebuggerStepThrough]
        public static bool operator != (IDWrapper A, IDWrapper B)
        {
            if (ReferenceEquals(A, null))
                return !ReferenceEquals(B, null);
            if (ReferenceEquals(B, null))
                return true;
            return !(A.ID == B.ID);
        }

        [DebuggerStepThrough]
        public static bool operator > (IDWrapper A, IDWrapper B)
        {
            if (ReferenceEquals(A, null))
                return false;
            if (ReferenceEquals(B, null))
                return true;
            return A.ID > B.ID;
        }

        [DebuggerStepThrough]
        public static bool operator < (IDWrapper A, IDWrapper B)
        {
            if (ReferenceEquals(B, null))
                return false;
            if (ReferenceEquals(A, null))
                return true;
            return A.ID < B.ID;
        }
    }

    /// <summary>
    /// Links a client-side ID to a server-side ID. The constructors put in a zero ID for a missing
    /// part, but the fields are public and can still be set to null later, and the comparison and
    /// equality members check for that.
    /// </summary>
    [Serializable]
    public class MappingID : IComparable, IComparable<MappingID>
    {
        /// <summary>
        /// Each part is serialized as a child element named after its field and declared with its
        /// own ID type.
        /// </summary>
        [XmlElement(ElementName = "ClientID", Type = typeof(ClientID))]
        public ClientID ClientID;
        [XmlElement(ElementName = "ServerID", Type = typeof(ServerID))]
        public ServerID ServerID;

        [DebuggerStepThrough]
        public MappingID()
        {
            ClientID = (ClientID)0L;
            ServerID = (ServerID)0L;
        }

        [DebuggerStepThrough]
        public MappingID(ClientID ClientID, ServerID ServerID) : this()
        {
            this.ClientID = ClientID ?? (ClientID)0L;
            this.ServerID = ServerID ?? (ServerID)0L;
        }

        /// <summary>
        /// A null argument, or any object that is not a MappingID (the as cast then gives null),
        /// ranks below this instance unless both of this instance's fields are null.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null)
            {
                if (ClientID == null && ServerID == null)
                    return 0;
                return 1;
            }
            return ((IComparable<MappingID>)this).CompareTo(obj as MappingID);
        }

        /// <summary>
        /// Orders by ClientID first and only then by ServerID; for example (Client 1, Server 5)
        /// against (Client 1, Server 3) ties on the client, then returns 1 from the server
        /// comparison.
        /// </summary>
        int IComparable<MappingID>.CompareTo(MappingID obj)
        {
            if (obj == null)
            {
                if (ClientID == null && ServerID == null)
                    return 0;
                return 1;
            }
            if (ClientID > obj.ClientID)
                return 1;
            if (ClientID < obj.ClientID)
                return -1;
            if (ServerID > obj.ServerID)
                return 1;
            if (ServerID < obj.ServerID)
                return -1;
            return 0;
        }


        /// <summary>
        /// A null mapping converts to a zero ServerID rather than to null.
        /// </summary>
        [DebuggerStepThrough]
        public static explicit operator ServerID(MappingID value)
        {
            if (ReferenceEquals(value, null))
                return (ServerID)0L;
            return value.ServerID;
        }

        [DebuggerStepThrough]
        public static explicit operator ClientID(MappingID value)
        {
            if (ReferenceEquals(value, null))
                return (ClientID)0L;
            return value.ClientID;
        }

        /// <summary>
        /// A null ServerID gives null rather than an empty mapping; otherwise the client part is a
        /// zero ID.
        /// </summary>
        [DebuggerStepThrough]
        public static explicit operator MappingID(ServerID value)
        {
            if (value != null)
                return new MappingID((ClientID)0L, value);
            return null;
        }

        [DebuggerStepThrough]
        public static explicit operator MappingID(ClientID value)
        {
            if (value != null)
                return new MappingID(value, (ServerID)0L);
            return null;
        }


        /// <summary>
        /// Two mappings are equal only when both parts match under their own == operators; null
        /// equals only null.
        /// </summary>
        public static bool operator ==(MappingID A, MappingID B)
        {
            if (ReferenceEquals(A, null))
                return ReferenceEquals(B, null);
            if (ReferenceEquals(B, null))
                return false;
            return A.ClientID == B.ClientID && A.ServerID == B.ServerID;
        }

        public static bool operator !=(MappingID A, MappingID B)
        {
            if (ReferenceEquals(A, null))
                return !ReferenceEquals(B, null);
            if (ReferenceEquals(B, null))
                return true;
            return A.ClientID != B.ClientID || A.ServerID != B.ServerID;
        }


        /// <summary>
        /// Null matches only when both fields compare equal to null. Another MappingID defers to
        /// the == operator, and any other type is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return ClientID == null && ServerID == null;
            if (obj is MappingID)
                return (MappingID)obj == this;
            return false;
        }

        /// <summary>
        /// Missing parts hash as zero IDs, matching what the constructors put in place of null.
        /// </summary>
        public override int GetHashCode()
        {
            return
                (ClientID ?? (ClientID)0L).GetHashCode() ^ (ServerID ?? (ServerID)0L).GetHashCode();
        }

        /// <summary>
        /// Produces text such as "Client = 3, Server = 7", printing a zero ID for a missing part.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Client = {0}, Server = {1}", ClientID ?? (ClientID)0L, ServerID ?? (ServerID)0L);
        }
    }
}

namespace Talnenor.Server.API
{
    /// <summary>
    /// Maps numeric status IDs to the fixed names below; the Name constant labels the status itself
    /// and is not one of the mapped values.
    /// </summary>
    public static class SystemStatus
    {
        public const string
            Cancel = "Cancel",
            Close = "Close",
            Name = "Status",
            Open = "Open",
            Report = "Report",
            Suspend = "Suspend";

        /// <summary>
        /// Several IDs share a name: 3 and 4 both give Suspend, and 5 and 6 both give Cancel.
        /// Negative IDs and any ID above 6 give an empty string.
        /// </summary>
        public static string GetName(long ID)
        {
            if (ID >= 0L)
                switch (ID)
                {
                    case 0L:
                        return Report;
                    case 1L:
                        return Open;
                    case 2L:
                        return Close;
                    case 3L:
                    case 4L:
                        return Suspend;
                    case 5L:
                    case 6L:
                        return Cancel;
                }
            return "";
        }

        /// <summary>
        /// Runs General.Trim on the name, then compares case-insensitively. Suspend returns 4 and
        /// Cancel returns 6, so GetID(GetName(3)) is 4, not 3. Null, empty or unknown names return
        /// 0, the same ID as Report, so the result alone does not show that a name was not found.
        /// </summary>
        public static long GetID(string Name)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                Name = General.Trim(Name);
                if (string.Compare(Name, Report, true) == 0)
                    return 0;
                if (string.Compare(Name, Open, true) == 0)
                    return 1;
                if (string.Compare(Name, Close, true) == 0)
                    return 2;
                if (string.Compare(Name, Suspend, true) == 0)
                    return 4;
                if (string.Compare(Name, Cancel, true) == 0)
                    return 6;
            }
            return 0;
        }
    }


    public static class ContentTables
    {
        private static string[] toArray;
        /// <summary>
        /// Built on first access and then cached. Every later call returns the same array instance,
        /// so a change a caller makes to an element is seen by all later callers.
        /// </summary>
        public static string[] ToArray
        {
            get
            {
                if (toArray == null)
                    toArray = new[]
                    {
                        "IMP_Users",
                        "IMP_TagsTypes",
                        "IMP_Tags",
                        "IMP_ContentItems",
                        "IMP_Documents"
                    };
                return toArray;
            }
        }
    }


    public static class SystemDrivers
    {
        public const long
            WindowsFolders = 998,
            TeamTalnenorBoxFolders = 1009;

        /// <summary>
        /// Only the two constants above have names; every other ID, including 0 and negatives,
        /// gives an empty string.
        /// </summary>
        public static string GetName(long ID)
        {
            if (ID > 0L)
                switch (ID)
                {
                    case WindowsFolders:
                        return "WindowsFolders";
                    case TeamTalnenorBoxFolders:
                        return "TeamTalnenorBoxFolders";
                }
            return "";
        }

        /// <summary>
        /// Matches case-insensitively but, unlike SystemStatus.GetID, does not trim, so "
        /// WindowsFolders" with a leading space returns 0, the value used for unknown names.
        /// </summary>
        public static long GetID(string Name)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                if (string.Compare(Name, "WindowsFolders", true) == 0)
                    return WindowsFolders;
                if (string.Compare(Name, "TeamTalnenorBoxFolders", true) == 0)
                    return TeamTalnenorBoxFolders;
            }
            return 0;
        }


        /// <summary>
        /// True only for WindowsFolders and TeamTalnenorBoxFolders, the two IDs GetName recognizes.
        /// </summary>
        public static bool IsDefined(long ID)
        {
            return ID > 0L && !string.IsNullOrEmpty(GetName(ID));
        }
    }
}
