using System;
using System.Globalization;

namespace Talnenor.Server.API
{
    /// <summary>
    /// The qry argument of a portal page link: what to show (type, server ID, category, name),
    /// the view and the error state, as one escaped text.
    /// </summary>
    public sealed class HttpQueryString
    {
        private readonly HttpQueryStringType type;
        private readonly long id, category;
        private readonly string name;
        private readonly HttpQueryStringError error;
        private readonly HttpQueryStringView view;

        private HttpQueryString(HttpQueryStringType Type, long ID, long Category, string Name, HttpQueryStringError Error, HttpQueryStringView View)
        {
            type = Type; id = ID; category = Category; name = Name ?? ""; error = Error; view = View;
        }

        public static HttpQueryString CreateNewFromWorkspace(long ID, long Category, string Name, HttpQueryStringError Error, HttpQueryStringView View)
        {
            return new HttpQueryString(HttpQueryStringType.Workspace, ID, Category, Name, Error, View);
        }

        /// <summary>
        /// "type=1&amp;id=..&amp;category=..&amp;name=..&amp;view=..&amp;error=0", escaped as one URI data string.
        /// </summary>
        public string GetQueryString()
        {
            string query = string.Format(CultureInfo.InvariantCulture, "type={0}&id={1}&category={2}&name={3}&view={4}&error={5}",
                (int)type, id, category, Uri.EscapeDataString(name), (int)view, (int)error);
            return Uri.EscapeDataString(query);
        }
    }
}
