/*
 * Holds cube items for one client and user in a dictionary keyed by each item's Key, compared
 * case-insensitively under the current culture. Items enter only through Add, which rejects
 * invalid or duplicate entries, and are read through the indexer, enumeration or
 * ICollection.CopyTo. Custom serialization stores Client, User and Version only when they pass
 * format or range checks, and packs the dictionary into a byte array that the serialization
 * constructor rebuilds with the same comparer. ToFile and FromFile wrap this in a BinaryFormatter
 * file, and FromFile limits which types the formatter may bind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace Talnenor.Server.API
{
    [Serializable]
    public class BusinessActivitiesCubeItemCollection : ISerializable, ICollection, IEnumerable<BusinessActivitiesCubeItem>
    {
        #region Properties

        public string Client { get; set; }

        public string User { get; set; }

        /// <summary>
        /// Left out of default serialization; GetObjectData stores it as the byte array under
        /// "items" instead.
        /// </summary>
        [NonSerializedAttribute]
        private readonly Dictionary<string, BusinessActivitiesCubeItem> Items;

        public int Version { get; set; }

        /// <summary>
        /// Leaves Items as an empty case-insensitive dictionary, so members can use it without null
        /// checks.
        /// </summary>
        public BusinessActivitiesCubeItemCollection()
        {
            if (Items == null)
                Items = new Dictionary<string, BusinessActivitiesCubeItem>(StringComparer.CurrentCultureIgnoreCase);
        }

        ~BusinessActivitiesCubeItemCollection()
        {
            try
            {
                Items.Clear();
            }
            catch { }
            finally { }
        }

        /// <summary>
        /// Names are trimmed and lowercased before matching; absent entries leave Client and User
        /// null and Version 0.
        /// </summary>
        protected BusinessActivitiesCubeItemCollection(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                switch (enumerator.Name.Trim().ToLower())
                {
                    case "client":
                        Client = (string)enumerator.Value ?? "";
                        break;

                    case "user":
                        User = (string)enumerator.Value ?? "";
                        break;

                    case "version":
                        Version = (int)enumerator.Value;
                        break;

                    case "items":
                        var Data = (byte[])enumerator.Value;
                        if (Data != null && Data.Length > 0)
                        {
                            // Copied into a new dictionary with the case-insensitive comparer, so
                            // lookups ignore case whatever comparer came back with the data; an
                            // empty payload leaves Items unset here.
                            var Dict = SerializationHelper.Deserialize<Dictionary<string, BusinessActivitiesCubeItem>>(Data);
                            if (Dict != null && Dict.Count > 0)
                                Items = new Dictionary<string, BusinessActivitiesCubeItem>(Dict, StringComparer.CurrentCultureIgnoreCase);
                        }
                        break;
                }
            }

            // Covers streams with no "items" entry or an empty one, keeping Items non-null for
            // Count, Add and the indexer.
            if (Items == null)
                Items = new Dictionary<string, BusinessActivitiesCubeItem>(StringComparer.CurrentCultureIgnoreCase);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each header field is written only if it is valid: User must pass IsEmail, Client
            // must pass IsUID, and Version must exceed 170, so a Version of 170 is dropped and
            // reads back as 0.
            if (Validations.IsEmail(User))
                info.AddValue("user", User);

            if (Validations.IsUID(Client))
                info.AddValue("client", Client);

            if (Version > 170)
                info.AddValue("version", Version);

            // An empty collection writes no "items" entry.
            if (Items.Count > 0)
            {
                byte[] Data = SerializationHelper.Serialize(Items);
                info.AddValue("items", Data, typeof(byte[]));
            }
        }

        public byte[] Serialize()
        {
            return SerializationHelper.Serialize<BusinessActivitiesCubeItemCollection>(this);
        }

        public static BusinessActivitiesCubeItemCollection Deserialize(byte[] data)
        {
            return SerializationHelper.Deserialize<BusinessActivitiesCubeItemCollection>(data);
        }

        /// <summary>
        /// Returns false rather than throwing for null, for items failing IsValid, or for a Key
        /// already present ignoring case, e.g. "abc" after "ABC"; returns true only when the item
        /// was stored.
        /// </summary>
        public bool Add(BusinessActivitiesCubeItem Item)
        {
            if (Item == null || !Item.IsValid || String.IsNullOrEmpty(Item.Key))
                return false;

            if (Items.ContainsKey(Item.Key))
                return false;

            Items.Add(Item.Key, Item);
            return true;
        }

        /// <summary>
        /// Copies the item values, not the keys, in the dictionary's enumeration order.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)Items.Values).CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// The collection takes no locks itself; SyncRoot is the instance, for callers that lock
        /// around it.
        /// </summary>
        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public IEnumerator<BusinessActivitiesCubeItem> GetEnumerator()
        {
            return Items.Values.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// True only when User passes IsEmail, Client passes IsGuid, at least one item is held, and
        /// Version is 0 or 174.
        /// </summary>
        public bool IsReady
        {
            get
            {
                if (!Validations.IsEmail(User))
                    return false;

                if (!Validations.IsGuid(Client))
                    return false;

                return (Count > 0 && (Version == 0 || Version == 174));
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Packs a date from the years 2000 to 2100 into one count, step by step, with 12, 31, 24
        /// and 60 as multipliers; other years give 0. For 2001-02-03 04:05: 12, then 13*31=403,
        /// then 405*24=9720, then 9723*60=583380, plus 5 gives 583385.
        /// </summary>
        public static long ToInt64(DateTime Date)
        {
            if (Date.Year < 2000 || Date.Year > 2100)
                return 0;

            long V = (Date.Year - 2000) * 12;
            V = (V + Date.Month - 1) * 31;
            V = (V + Date.Day - 1) * 24;
            V = (V + Date.Hour - 1) * 60;
            V = V + Date.Minute;
            return V;
        }

        /// <summary>
        /// Returns null rather than throwing for a null or empty key, an empty collection, or an
        /// absent key; matching ignores case.
        /// </summary>
        public BusinessActivitiesCubeItem this[string index]
        {
            get
            {
                if (String.IsNullOrEmpty(index) || Count <= 0 || !Items.ContainsKey(index))
                    return null;

                return Items[index];
            }
        }

        #endregion
        #region Files

        /// <summary>
        /// Fills an empty Client or User from DataRequestArgs.Default before writing, which changes
        /// this instance; FileMode.Create replaces any existing file, and the write goes through
        /// GetObjectData, so its filters apply.
        /// </summary>
        public void ToFile(string path)
        {
            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException(path);

            if (String.IsNullOrEmpty(Client))
                Client = DataRequestArgs.Default.Client;

            if (String.IsNullOrEmpty(User))
                User = DataRequestArgs.Default.User;

            using (FileStream Stream = new FileStream(path, FileMode.Create))
            {
                BinaryFormatter Formatter = new BinaryFormatter();
                Formatter.Serialize(Stream, this);
                Stream.Close();
            }
        }

        public static BusinessActivitiesCubeItemCollection FromFile(string path)
        {
            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException(path);

            // FileMode.Open requires the file to exist already.
            using (FileStream Stream = new FileStream(path, FileMode.Open))
            {
                BinaryFormatter Formatter = new BinaryFormatter();
                Formatter.Binder = new CollectionBinder();
                BusinessActivitiesCubeItemCollection Serializable = Formatter.Deserialize(Stream) as BusinessActivitiesCubeItemCollection;
                Stream.Close();

                return Serializable;
            }
        }

        /// <summary>
        /// Resolves only the collection type's full name and throws SerializationException for any
        /// other name the formatter asks for, which ends FromFile.
        /// </summary>
        private sealed class CollectionBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(BusinessActivitiesCubeItemCollection).FullName)
                    return typeof(BusinessActivitiesCubeItemCollection);

                throw new SerializationException("Unexpected type: " + typeName);
            }
        }

        #endregion
    }
}
