/*
 * Carries one company's settings (storage, merge and sharing options, edition, and arrays of
 * account and user configurations) and converts them to and from bytes through custom
 * serialization. A lazily created shared Default instance supplies Web storage and Always merge
 * mode. GetObjectData writes most fields every time, storing null strings as empty ones and enums
 * as ints, and writes Logo, Accounts and Users only when set. The serialization constructor
 * matches names case-insensitively and leaves unmatched properties at their defaults, and the
 * update time is kept to the minute and marked as UTC on both sides.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Talnenor.Server.API
{
    [Serializable]
    [DebuggerDisplay("{ToString()}")]
    public class CompanyConfig : ISerializable
    {
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CompanyConfig _default = null;

        /// <summary>
        /// Built on first access and then returned as the same instance, so changes made through it
        /// are seen by every later caller.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CompanyConfig Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new CompanyConfig()
                    {
                        NetworkStorageMode   = NetworkStorageMode.Web,
                        AutoMergeMode        = AutoMergeMode.Always,
                    };
                }

                return _default;
            }
        }

        public long ID { get; set; }

        public Uri Logo { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
        public string DisplayName { get; set; }

        public string NetworkStorageLocation { get; set; }

        public string SPCommunityContainer { get; set; }
        public string SPPersonalContainer { get; set; }

        public DateTime UpdatedUtc { get; set; }

        public NetworkStorageMode NetworkStorageMode { get; set; }
        public AutoMergeMode AutoMergeMode { get; set; }
        public ProductEdition Edition { get; set; }

        public bool Shared { get; set; }
        public bool CRMAutoSharing { get; set; }
        public bool CRMAllAccountsSharing { get; set; }

        public string SPPersonalFormat { get; set; }
        public string SPAuthentication { get; set; }

        public AccountConfig[] Accounts { get; set; }
        public UserConfig[] Users { get; set; }

        public CompanyConfig() { }

        /// <summary>
        /// Names are lowercased, not trimmed, before matching; unknown names are skipped, and
        /// because GetObjectData stores null strings as empty ones, those strings read back as
        /// empty rather than null.
        /// </summary>
        protected CompanyConfig(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                switch (enumerator.Name.ToLower())
                {
                    case "id":
                        this.ID = (long)enumerator.Value;
                        break;
                    case "networkstoragemode":
                        // Written by GetObjectData as an int and cast back to the enum here, like
                        // AutoMergeMode and Edition.
                        this.NetworkStorageMode = (NetworkStorageMode)enumerator.Value;
                        break;
                    case "networkstoragelocation":
                        this.NetworkStorageLocation = (string)enumerator.Value;
                        break;
                    case "domain":
                        this.Domain = (string)enumerator.Value;
                        break;
                    case "automergemode":
                        this.AutoMergeMode = (AutoMergeMode)enumerator.Value;
                        break;
                    case "shared":
                        this.Shared = (bool)enumerator.Value;
                        break;
                    case "crmautosharing":
                        this.CRMAutoSharing = (bool)enumerator.Value;
                        break;
                    case "crmallaccountssharing":
                        this.CRMAllAccountsSharing = (bool)enumerator.Value;
                        break;
                    case "spcommunitycontainer":
                        this.SPCommunityContainer = (string)enumerator.Value;
                        break;
                    case "sppersonalcontainer":
                        this.SPPersonalContainer = (string)enumerator.Value;
                        break;
                    case "name":
                        this.Name = (string)enumerator.Value;
                        break;
                    case "displayname":
                        this.DisplayName = (string)enumerator.Value;
                        break;
                    case "spauthentication":
                        this.SPAuthentication = (string)enumerator.Value;
                        break;
                    case "sppersonalformat":
                        this.SPPersonalFormat = (string)enumerator.Value;
                        break;
                    case "logo":
                        this.Logo = (Uri)enumerator.Value;
                        break;
                    case "edition":
                        this.Edition = (ProductEdition)enumerator.Value;
                        break;
                    case "accounts":
                        this.Accounts = (AccountConfig[])enumerator.Value;
                        break;
                    case "users":
                        this.Users = (UserConfig[])enumerator.Value;
                        break;
                    case "updated":
                        // Seconds are dropped and Kind is set to UTC; a value from the year 2000
                        // or earlier, such as the year-1 value written for an unset time, is
                        // ignored and UpdatedUtc keeps its default.
                        var Value = (DateTime)enumerator.Value;
                        if (Value.Year > 2000)
                            this.UpdatedUtc = new DateTime(Value.Year, Value.Month, Value.Day, Value.Hour, Value.Minute, 0, DateTimeKind.Utc);
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards to the private method that carries the SecurityPermission demand, so the
        /// serializer reaches it only through ISerializable.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("id", this.ID);

            info.AddValue("networkstoragemode", (int)this.NetworkStorageMode);
            // Null strings are stored as empty strings, so every string entry is present in the
            // stream.
            info.AddValue("networkstoragelocation", this.NetworkStorageLocation ?? "");
            info.AddValue("domain", this.Domain ?? "");

            info.AddValue("automergemode", (int)this.AutoMergeMode);
            info.AddValue("edition", (int)this.Edition);

            info.AddValue("shared", this.Shared);
            info.AddValue("crmautosharing", this.CRMAutoSharing);
            info.AddValue("crmallaccountssharing", this.CRMAllAccountsSharing);

            info.AddValue("spcommunitycontainer", this.SPCommunityContainer ?? "");
            info.AddValue("sppersonalcontainer", this.SPPersonalContainer ?? "");

            info.AddValue("name", this.Name  ?? "");
            info.AddValue("displayname",  this.DisplayName ?? "");

            info.AddValue("spauthentication", this.SPAuthentication ?? "");
            info.AddValue("sppersonalformat", this.SPPersonalFormat ?? "");

            // Logo and the two arrays are optional: a null Logo or a null or empty array writes no
            // entry, and the property reads back as null.
            if (this.Logo != null)
                info.AddValue("logo", this.Logo);

            if (this.Accounts != null && this.Accounts.Length > 0)
                info.AddValue("accounts", this.Accounts, typeof(AccountConfig[]));

            if (this.Users != null && this.Users.Length > 0)
                info.AddValue("users", this.Users, typeof(UserConfig[]));

            // Always written, cut to the minute and relabelled as UTC without converting the time;
            // an unset value goes out as year 1 and is skipped on read.
            DateTime Utc = this.UpdatedUtc;
            info.AddValue("updated", new DateTime(Utc.Year, Utc.Month, Utc.Day, Utc.Hour, Utc.Minute, 0, DateTimeKind.Utc));
        }

        /// <summary>
        /// SerializationHelper does the byte conversion, and Deserialize is its counterpart.
        /// </summary>
        public byte[] Serialize()
        {
            return SerializationHelper.Serialize(this);
        }

        public static CompanyConfig Deserialize(byte[] data)
        {
            return SerializationHelper.Deserialize<CompanyConfig>(data);
        }

        /// <summary>
        /// For a positive ID, prefers DisplayName, then Name, then a placeholder such as "{Company
        /// #7}" for ID 7; a zero or negative ID falls back to object.ToString(), which the
        /// DebuggerDisplay attribute also shows.
        /// </summary>
        public override string ToString()
        {
            if (ID > 0)
            {
                if (!String.IsNullOrEmpty(DisplayName)) return DisplayName;
                else if (!String.IsNullOrEmpty(Name)) return Name;
                else return "{Company #" + ID + "}";
            }
            else return base.ToString();
        }
    }
}
