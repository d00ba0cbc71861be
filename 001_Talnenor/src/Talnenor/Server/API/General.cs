/*
 * Holds process-wide service settings: a fixed service version, a cached local UTC offset in whole
 * hours, a settable user ID, and read-only accessors that pass through to DataRequestArgs.Default.
 * Trim strips leading and trailing whitespace and maps null or blank input to an empty string.
 */
using System;
using System.Collections.Generic;



namespace Talnenor.Server.API {
    /// <summary>
    /// Електронен архив
    /// </summary>
    public static class General {
        public const int ServiceVersion = 174;
        private static int? timeZone;

        /// <summary>
        /// Часова зона
        /// </summary>
        public static int TimeZone {
            // Computed once on first read and then cached; the cast truncates TotalHours, so an
            // offset of +5:30 gives 5 and -3:30 gives -3.
            get { return (timeZone ?? (timeZone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalHours)).GetValueOrDefault(0); }
        }

        /// <summary>
        /// Client
        /// </summary>
        public static string Client
        {
            get { return DataRequestArgs.Default.Client; }
        }

        /// <summary>
        /// Session ID
        /// </summary>
        public static string SessionId
        {
            get { return DataRequestArgs.Default.SessionId; }
        }

        /// <summary>
        /// Потребител
        /// </summary>
        public static string User
        {
            get { return DataRequestArgs.Default.User; }
        }

        /// <summary>
        /// Фирма
        /// </summary>
        public static long Company
        {
            get { return DataRequestArgs.Default.Company; }
        }

        /// <summary>
        /// Потребителски ID
        /// </summary>
        public static long UserID { get; set; }

        /// <summary>
        /// Версия
        /// </summary>
        public static int Version
        {
            get { return DataRequestArgs.Default.Version; }
        }

        public static string Trim(string Value) {
            string result = "";

            if (!string.IsNullOrEmpty(Value)) {
                int start = 0;

                for (; start < Value.Length; ++start) {
                    if (!char.IsWhiteSpace(Value, start))
                        break;
                }

                // When start reaches the end, the input was all whitespace and the result stays
                // empty.
                if (start < Value.Length) {
                    int end = Value.Length - 1;

                    // The loop stops at start at the latest, since that character is known not to
                    // be whitespace; for "  ab " start is 2 and end is 3, giving Substring(2, 2) =
                    // "ab".
                    for (; end > start; --end) {
                        if (!char.IsWhiteSpace(Value, end))
                            break;
                    }

                    result = Value.Substring(start, end - start + 1);
                }
            }
            return result;
        }
    }
}
