/*
 * Represents one cube activity entry, identified by a string Key, and carries its own
 * serialization, ordering and equality rules. GetObjectData writes only the fields that hold
 * meaningful values, and the serialization constructor reads back whatever names are present, so
 * omitted fields return at their defaults. CompareTo, Equals and IsValid each look at a different
 * set of fields: CompareTo treats a case-insensitive Key match as equal, Equals ignores Key,
 * Updated and the time of day, and IsValid decides what the collection's Add will accept.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Talnenor.Server.API
{
    [Serializable]
    public class BusinessActivitiesCubeItem : ISerializable, IComparable<BusinessActivitiesCubeItem>, IComparable
    {
        #region Properties

        /// <summary>
        /// Lookup key; the collection indexes items by it ignoring case, and CompareTo ranks two
        /// items equal whenever their keys match ignoring case.
        /// </summary>
        public string Key { get; set; }
        public long ItemID { get; set; }

        public long ObjectID { get; set; }
        public long PeriodStart { get; set; }
        public long PeriodEnd { get; set; }

        /// <summary>
        /// Nullable: a missing type is left out of the stream, sorts before any set type in
        /// CompareTo, and makes IsValid false.
        /// </summary>
        public BusinessActivityType? Type { get; set; }

        public DateTime Date { get; set; }
        public int Value { get; set; }

        /// <summary>
        /// Written on every serialization, but Equals, CompareTo and IsValid do not read it.
        /// </summary>
        public bool Updated { get; set; }

        #endregion

        #region Constructors

        public BusinessActivitiesCubeItem() { }

        /// <summary>
        /// Destructor
        /// </summary>
        ~BusinessActivitiesCubeItem()
        {
            try
            {

            }
            catch { }
            finally { }
        }

        #endregion

        #region ISerializable

        /// <summary>
        /// Walks every stored entry and matches names after trimming and lowercasing, so the casing
        /// of stored names does not matter; unknown names are skipped and absent ones leave the
        /// property at its default.
        /// </summary>
        protected BusinessActivitiesCubeItem(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                switch (enumerator.Name.Trim().ToLower())
                {
                    case "key":
                        Key = (string)enumerator.Value ?? "";
                        break;

                    case "itemid":
                        ItemID = (long)enumerator.Value;
                        break;

                    case "objectid":
                        ObjectID = (long)enumerator.Value;
                        break;

                    case "periodstart":
                        PeriodStart = (long)enumerator.Value;
                        break;

                    case "periodend":
                        PeriodEnd = (long)enumerator.Value;
                        break;

                    case "date":
                        Date = (DateTime)enumerator.Value;
                        break;

            		case "value":
                        Value = (int)enumerator.Value;
                        break;

                    case "type":
                        // Type is stored as its int value, so it is unboxed to int before the enum
                        // cast.
                        Type = (BusinessActivityType)((int)enumerator.Value);
                        break;

                    case "updated":
                        Updated = (bool)enumerator.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Updated and Value are always written; every other field is written only when it passes a
        /// check like those in IsValid, e.g. Date only after the year 2000.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("updated", Updated);

            if (!String.IsNullOrEmpty(Key))
               info.AddValue("key", Key);

            info.AddValue("value", Value);

            if (Date.Year > 2000)
               info.AddValue("date", Date);

            if (ItemID > 0)
                info.AddValue("itemid", ItemID);

            if (ObjectID > 0)
                info.AddValue("objectid", ObjectID);

            // The period bounds are written as a pair and only when start precedes end; with
            // PeriodStart 10 and PeriodEnd 10 neither is stored and both read back as 0.
            if (PeriodStart < PeriodEnd)
            {
                info.AddValue("periodstart", PeriodStart);
                info.AddValue("periodend", PeriodEnd);
            }

            if (Type.HasValue)
                info.AddValue("type", (int)Type.Value);
        }

        #endregion
        #region Methods

        public byte[] Serialize()
        {
            return SerializationHelper.Serialize<BusinessActivitiesCubeItem>(this);
        }

        public static BusinessActivitiesCubeItem Deserialize(byte[] data)
        {
            return SerializationHelper.Deserialize<BusinessActivitiesCubeItem>(data);
        }

        /// <summary>
        /// A non-null object of another type becomes null through the as cast, and the typed
        /// overload then returns 1 for it.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (ReferenceEquals(obj, null))
                return 1;

            return this.CompareTo(obj as BusinessActivitiesCubeItem);
        }

        public int CompareTo(BusinessActivitiesCubeItem obj)
        {
            if (ReferenceEquals(obj, null))
                return 1;

            // A case-insensitive Key match returns 0 before any other field is read, so items with
            // the same key but different periods compare equal.
            if (String.Compare(Key, obj.Key, true) == 0)
                return 0;

            // Otherwise the order is PeriodStart, then PeriodEnd, then Type with null first, then
            // ItemID, then Date; ObjectID and Value never affect it.
            int Result = PeriodStart.CompareTo(obj.PeriodStart);
            if (Result == 0) Result = PeriodEnd.CompareTo(obj.PeriodEnd);
            if (Result == 0 && (Type != obj.Type || Type.HasValue != obj.Type.HasValue))
                Result = (Type.HasValue ? (obj.Type.HasValue ? ((Enum)Type.Value).CompareTo(obj.Type.Value) : 1) : -1);
            if (Result == 0) Result = ItemID.CompareTo(obj.ItemID);
            if (Result == 0) Result = Date.CompareTo(obj.Date);
            return Result;
        }

        #endregion

        #region Tools

        /// <summary>
        /// Requires a non-empty Key, a Type, positive ItemID and ObjectID, PeriodStart below
        /// PeriodEnd and a Date later than the year 2000.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (String.IsNullOrEmpty(Key) || !Type.HasValue)
                    return false;

                if (ItemID <= 0 || ObjectID <= 0 || PeriodStart >= PeriodEnd || Date.Year <= 2000)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Custom Data Comparisement method
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null) || !(obj is BusinessActivitiesCubeItem))
                return false;

            BusinessActivitiesCubeItem Item = (BusinessActivitiesCubeItem)obj;

            // Key and Updated are not compared, so items that differ only in those are equal.
            if (ItemID != Item.ItemID || ObjectID != Item.ObjectID || PeriodStart != Item.PeriodStart || PeriodEnd != Item.PeriodEnd || Value != Item.Value)
                return false;

            // Only the calendar day counts: 09:00 and 17:00 on the same day compare equal here.
            if (Date.Date != Item.Date.Date)
                return false;

            if (Type.HasValue)
            {
                if (!Item.Type.HasValue)
                    return false;

                if (Type.Value != Item.Type.Value)
                    return false;
            }
            else if (Item.Type.HasValue)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Mixes the low 32 bits of ItemID with the numeric value of Type (0 when null); ItemID
            // 5 with a Type of value 3 gives 5 ^ 3 = 6.
            return (int)(ItemID & 0xFFFFFFFF) ^ (int)Type.GetValueOrDefault();
        }

        #endregion
    }
}
