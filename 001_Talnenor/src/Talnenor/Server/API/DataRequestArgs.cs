/*
 * Carries the caller context attached to a service request: client, user, session ID, version,
 * company and time zone, exposed as XML attributes through the public properties. A single lazily
 * created Default instance holds the process-wide values that General reads back. Clone produces
 * an independent instance to adjust per request. The Version and Company setters clamp negative
 * input to 0.
 */
using System;
using System.Xml.Serialization;



namespace Talnenor.Server.API {
    /// <summary>
    /// Данни за изпълнение на поисканата от потребителя дейност.
    /// </summary>
	[Serializable]
	public sealed class DataRequestArgs : ICloneable {
        /// <summary>
        /// Shared instance built on the first read of Default; it stays the same object afterwards,
        /// so changes made through its setters are visible via General's properties.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static DataRequestArgs _default;

        [NonSerialized]
        [XmlIgnore]
        private string client;

        [NonSerialized]
        [XmlIgnore]
        private string user;

        [NonSerialized]
        [XmlIgnore]
        private string sessionId;

        [NonSerialized]
        [XmlIgnore]
        private int version;

        [NonSerialized]
        [XmlIgnore]
        private long company;

        /// <summary>
        /// Nullable so the TimeZone getter can report 0 when no zone has been assigned.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private int? timeZone;
        

        /// <summary>
        /// Създаване на обект по подразбиране
        /// </summary>
		[XmlIgnore]
		public static DataRequestArgs Default {
            get {
                // First access builds the instance with empty client and user, a new GUID session
                // ID in hyphenated "d" format, company 0, and version and time zone taken from
                // General.
                if (_default == null)
                    _default = new DataRequestArgs {
						client = "",
						user = "",
						sessionId = Guid.NewGuid().ToString("d"),
                        company = 0,
                        version = General.ServiceVersion,
                        timeZone = General.TimeZone
                    };
                return _default;
            }
        }

        /// <summary>Initializes a new instance of the DataRequestArgs class.</summary>
        private DataRequestArgs() { }

        /// <summary>
        /// Приложение
        /// </summary>
        [XmlAttribute]
        public string Client {
            get { return client; }
            set { client = value; }
        }

        /// <summary>
        /// Часова зона
        /// </summary>
        [XmlAttribute]
        public int TimeZone {
            get { return timeZone.GetValueOrDefault(0); }
            set { timeZone = value; }
        }

        /// <summary>
        /// ID на потребителската сесия
        /// </summary>
        [XmlAttribute]
        public string SessionId {
            get { return sessionId; }
            set { sessionId = value; }
        }

        /// <summary>
        /// Потребители
        /// </summary>
        [XmlAttribute]
        public string User {
            get { return user; }
            set { user = value; }
        }

        /// <summary>
        /// Версия
        /// </summary>
        [XmlAttribute]
        public int Version {
            get { return version; }
            // Negative versions are stored as 0, e.g. setting -5 gives Version 0.
            set { version = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// Фирма
        /// </summary>
        [XmlAttribute]
        public long Company {
            get { return company; }
            // Same clamping as Version: a negative company such as -1 is stored as 0L.
            set { company = value < 0L ? 0L : value; }
        }

	    #region ICloneable members

        /// <summary>
        /// Създава копие
        /// </summary>
	    object ICloneable.Clone() {
		    // Forwards to the typed Clone so interface callers and direct callers get the same
		    // copy.
		    return Clone();
        }

        /// <summary>
        /// Създава копие
        /// </summary>
		public DataRequestArgs Clone() {
			// Copies through the getters, so a null time zone becomes 0 in the copy rather than
			// staying unset.
			return new DataRequestArgs {
                client = Client,
                user = User,
                version = Version,
                sessionId = SessionId,
                company = Company,
                timeZone = TimeZone
            };
		}

        #endregion
    }

}
