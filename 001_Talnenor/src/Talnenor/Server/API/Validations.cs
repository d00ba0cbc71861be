using System;
using System.Text.RegularExpressions;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Shape checks for the identities that travel between client and server. They never throw.
    /// </summary>
    public static class Validations
    {
        private static readonly Regex Email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.CultureInvariant);
        private static readonly Regex UID = new Regex(@"^[{]?[0-9A-Za-z]+(-[0-9A-Za-z]+)*[}]?$", RegexOptions.CultureInvariant);

        /// <summary>
        /// True for "name@domain.tld" with no spaces and exactly one '@'.
        /// </summary>
        public static bool IsEmail(string value)
        {
            return !string.IsNullOrEmpty(value) && value.Length <= 255 && Email.IsMatch(value);
        }

        /// <summary>
        /// True for a unique identifier: letters and digits in dash-separated groups (a GUID is
        /// one), at most 64 characters, the width of the UID columns.
        /// </summary>
        public static bool IsUID(string value)
        {
            return !string.IsNullOrEmpty(value) && value.Length <= 64 && UID.IsMatch(value);
        }

        /// <summary>
        /// True for a GUID in any of the framework's text forms.
        /// </summary>
        public static bool IsGuid(string value)
        {
            Guid result;
            return !string.IsNullOrEmpty(value) && Guid.TryParse(value, out result);
        }
    }
}
