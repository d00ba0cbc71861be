/*
 * Reads and writes the cookies that WinINet keeps for a URL and exposes them as name-value
 * dictionaries. GetCookie asks WinINet for the cookie string, parses it through a CookieContainer
 * and folds it into a case-insensitive dictionary. SetCookie writes each pair as a separate cookie
 * sharing one expiry. Failures in either path go to debug output, and only null arguments throw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace GardaRia.Web.Services.Client
{

    public sealed class Cookies
    {

        #region [ Methods ]

        private static CookieContainer GetUriCookieContainer(Uri uri)
        {

            CookieContainer cookies = null;

            // Capacity in characters; if 256 is too small, the first call fails and reports the
            // needed size through the ref argument, and the buffer is rebuilt at that size for one
            // retry.
            Int32 datasize = 256;
            StringBuilder cookieData = new StringBuilder(datasize);

            if (!InternetGetCookie(uri.ToString(), null, cookieData, ref datasize))
            {

                if (datasize < 0) return null;

                cookieData = new StringBuilder(datasize);

                if (!InternetGetCookie(uri.ToString(), null, cookieData, ref datasize)) return null;
            }

            if (cookieData.Length > 0)
            {
                cookies = new CookieContainer();
                // WinINet joins pairs with semicolons, while SetCookies expects cookies separated
                // by commas, so each semicolon becomes a comma.
                cookies.SetCookies(uri, cookieData.ToString().Replace(';', ','));
            }
            return cookies;
        }


        private static bool SetCookie(Uri Site, String Name, String Value, DateTime Expired)
        {
            if (String.IsNullOrEmpty(Name)) return false;
            // Empty names are rejected; the value is quoted and followed by an Expires attribute
            // in the RFC 1123 form given by the R format.
            return InternetSetCookieEx(Site.ToString(), Name, "\"" + (Value ?? "") + "\"; Expires = " + Expired.ToString("R"), 0x00000400u | 0x80000000u, IntPtr.Zero);
        }

        public static Boolean SetCookie(Uri Site, Dictionary<String, String> items, DateTime? Expired = null)
        {

            Int32 Count = 0;
            if (Site == null) throw new ArgumentNullException("Site");
            if (items == null) throw new ArgumentNullException("items");
            try
            {

                // With no expiry given, cookies last ten days from the local current time.
                DateTime Time = Expired ?? DateTime.Now.AddDays(10);

                foreach (KeyValuePair<String, String> I in items) if (Cookies.SetCookie(Site, I.Key, I.Value, Time)) Count++;
            }
            catch (Exception E)
            {
                Debug.WriteLine(E.Message, E.GetType().FullName);
            }

            // True only when every pair was stored. An empty dictionary gives true, and an
            // exception stops the loop so the count falls short.
            return (Count == items.Count);
        }


        public static Dictionary<String, String> GetCookie(Uri Site)
        {

            Dictionary<String, String> V = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

            if (Site == null) throw new ArgumentNullException("Site");

            try
            {

                CookieContainer Cookie = GetUriCookieContainer(Site);
                // Returns null when WinINet has no cookie data for the site, but an empty or
                // partly filled dictionary when parsing throws.
                if (Cookie == null) return null;

                CookieCollection Collection = Cookie.GetCookies(Site);

                foreach (Cookie C in Collection)
                {

                    if (String.IsNullOrEmpty(C.Name)) continue;
                    // Keys ignore case, so the first of two cookies differing only in case wins;
                    // values are trimmed and a null value becomes empty.
                    if (!V.ContainsKey(C.Name)) V.Add(C.Name, (C.Value ?? "").Trim());

                }

            }
            catch (Exception E)
            {
                Debug.WriteLine(E.Message, E.GetType().FullName);
            }

            return V;
        }


        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern Boolean InternetSetCookieEx(string lpszUrlName, string lpszCookieName, string lpszCookieData, UInt32 dwFlags, IntPtr dwReserved);

        // Объявляем метод и параметры Win-API
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern Boolean InternetGetCookie(String url, String cookieName, StringBuilder cookieData, ref Int32 size);
       


        #endregion
    }

}
