/*
 * Static text helpers for the UI. They check e-mail syntax with a regular expression, turn a
 * DateTime into relative or short date text, switch DateTimePicker controls to fixed formats for
 * listed cultures, write byte counts in kb or mb, join list items into one sentence, and test
 * whether text starts with a Hebrew-block character. No state is kept between calls apart from the
 * fixed culture list.
 */
namespace AlriTia.Extra
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using AlriTia.Auxilliary;
    using QuariVia.Data;
    using AlriTia.Controls.Simple;

    [NoNeedForUIFacade]
    static class TextTransformer
    {
            /// <summary>
            /// Culture names for which the pickers are given fixed custom formats; it is checked
            /// against CurrentCulture.Name.
            /// </summary>
            private static readonly string[] culturesNeedFix = new[] { "he-IL" };

        public static bool IsInputValidEmail(string str)
        {
            // The local part is either dot-joined runs that contain no brackets, commas,
            // semicolons, colons, whitespace, @ or quotes, or one quoted string. The domain is
            // either four bracketed groups of 1–3 digits or dot-ended labels followed by a final
            // label of at least two letters. Empty runs such as two dots in a row fail.
            const string pattern = @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$";

            var emailRegex = new Regex(pattern);
            return emailRegex.IsMatch(str);
        }

        public static string DateToFriendlyDateString(DateTime time)
        {
            // CompareTo returns less than 1 when now is at or before time, so present and future
            // times give "Not yet.".
            if (DateTime.Now.CompareTo(time) < 1)
                return "Not yet.";

            var ts = DateTime.Now.Subtract(time);

            if (ts.TotalHours < 1)
            {
                // ts.Minutes is only the minutes part, which equals the whole count here because
                // the span is under an hour.
                return string.Format("{0} minutes ago", ts.Minutes);
            }
            if (ts.TotalHours < 4)
            {
                // For example, 2.6 hours rounds to 3. Math.Round rounds halves to even, so 2.5
                // gives 2.
                return string.Format("about {0} hours ago", Convert.ToInt16(Math.Round(ts.TotalHours)));
            }
            // The weekday check stops a span under 24 hours that crosses midnight from being
            // called "Today".
            if (ts.Days < 1 && time.DayOfWeek.Equals(DateTime.Now.DayOfWeek))
            {
                return string.Format("Today at {0}", time.ToShortTimeString());
            }
            // Any span under two whole days that reaches this point is called "Yesterday"; for
            // example, 30 hours earlier gives "Yesterday at" plus the time.
            if (ts.Days < 2)
            {
                return string.Format("Yesterday at {0}", time.ToShortTimeString());
            }
            return string.Format("{0} {1}", time.ToShortDateString(), time.ToShortTimeString());
        }

        public static void FixDateFormat(DateTimePicker picker)
        {
            // Both conditions must hold: the UI culture must differ from the formatting culture,
            // and the formatting culture must be listed in culturesNeedFix.
            if (!CultureInfo.CurrentUICulture.Equals(CultureInfo.CurrentCulture) && Array.Exists(culturesNeedFix, cultureName => cultureName.Equals(CultureInfo.CurrentCulture.Name)))
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = "yyyy/MM/dd";
            }
        }

        public static void FixTimeFormat(DateTimePicker picker)
        {
            if (!CultureInfo.CurrentUICulture.Equals(CultureInfo.CurrentCulture) && Array.Exists(culturesNeedFix, cultureName => cultureName.Equals(CultureInfo.CurrentCulture.Name)))
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = "HH:mm";
            }
        }

        public static string GetFileSize(double size)
        {
            var file = "bytes";

            // The test is strict, so exactly 1024 stays in bytes; 1536 gives "~ 1.5 kb" and
            // 3145728 gives "~ 3 mb". Nothing goes above mb.
            if (size > 1024)
            {
                size /= 1024;
                file = "kb";
            }
            if (size > 1024)
            {
                size /= 1024;
                file = "mb";
            }

            return string.Format("~ {0} {1}", size.ToString("0.##"), file);
        }

        public static string BuildListString<T>(List<T> list, Converter<T, string> converter, string prefix, string emptyString)
        {
            if (list == null)
                return emptyString;

            var listText = string.Empty;

            // RemoveAll changes the caller's list in place, and count below still includes items
            // whose converted text is empty.
            list.RemoveAll(More.Generics.IsDefault);

            var count = list.Count;
            if (count == 0)
                return emptyString;

            // lastMember keeps the converted text of the final item even when it is empty, which
            // sends the result to the plain comma form.
            var lastMember = string.Empty;
            foreach (var item in list)
            {
                lastMember = converter(item);

                if (string.IsNullOrEmpty(lastMember))
                    continue;

                listText += string.Format("{0}, ", lastMember);
            }

            if (listText.Length == 0) return emptyString;

            // For A, B, C the text is "A, B, C, ". Remove(4, 4) cuts ", C," to leave "A, B ",
            // which gives "prefix A, B and C.". When only one item yields text, the else branch
            // drops the trailing ", " instead. Two items whose first converts to empty give
            // "prefix B.".
            return count > 1 && !string.IsNullOrEmpty(lastMember) && listText.Length > lastMember.Length + 2 ? string.Format("{0} {1}and {2}.", prefix, listText.Remove(listText.Length - 4 - lastMember.Length, 3 + lastMember.Length), lastMember) : string.Format("{0} {1}.", prefix, listText.Remove(listText.Length - 2, 2));
        }

        /// <summary>
        /// Same day gives the time, or with abbreviate the short date cut before its last date
        /// separator (M/d/yyyy becomes M/d). Within a week gives the weekday, abbreviated to three letters
        /// ("Mon"). Older times give the short date, cut the same way when abbreviated.
        /// </summary>
        public static string DateToFriendlyDateStringDays(DateTime time, bool abbreviate)
        {
            var now = DateTime.Now;
            var ts = now.Subtract(time);

            if (ts.Days < 1 && time.DayOfWeek.Equals(now.DayOfWeek))
            {
                if (!abbreviate)
                    return string.Format("{0}", time.ToShortTimeString());
                var todayDate = time.ToShortDateString();
                var todaySeparatorIndex = todayDate.LastIndexOf(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator, StringComparison.Ordinal);
                // If the culture's separator is not found, the whole short date is returned.
                return todaySeparatorIndex < 0 ? todayDate : string.Format("{0}", todayDate).Substring(0, todaySeparatorIndex);
            }
            if (ts.Days < 7)
            {
                if (!abbreviate)
                    return string.Format("{0}", time.DayOfWeek);
                // DayOfWeek formats as its English enum name whatever the culture, and the first
                // three letters are kept.
                return string.Format("{0}", time.DayOfWeek).Substring(0, 3);
            }
            if (!abbreviate)
                return string.Format("{0}", time.ToShortDateString());
            var shortDate= time.ToShortDateString();
            var separatorIndex = shortDate.LastIndexOf(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator, StringComparison.Ordinal);
            return separatorIndex < 0 ? shortDate : string.Format("{0}", shortDate).Substring(0, separatorIndex);
        }

        public static bool IsTextRTL(string bodyPlainText)
        {
            if (string.IsNullOrEmpty(bodyPlainText))
                return false;

            // Only the first character is tested, so text that starts with a Latin letter gives
            // false even if Hebrew follows.
            return Regex.IsMatch(bodyPlainText, @"^[\u0590-\u05FF]");
        }
    }
}
