using System;
using QuariVia.Configurations;
using Diagnostic;

namespace AlriTia.Extra
{
    /// <summary>
    /// MoreQuameLia is an umbrella class that covers
    /// functionality so specific and idiosyncratic,
    /// such that none of the other UI V3.0 packaged groups
    /// adequately cover the functionality.
    /// </summary>
    public sealed partial class MoreQuameLia
    {
        #region Helper Routines



        public static void NotImplemented(object obj, string method) {
            // The failure is reported rather than thrown. The exception goes to Errors.OnError,
            // with the method name in its message.
            Errors.OnError(obj, new ApplicationException(method + " Is Not Implemented"));
        }
        #endregion

        public sealed class App
        {
            public static string ImperaFolder
            {
                get { return imperaFolder; }
            }

            /// <summary>
            /// Read once, when the App type is first used; later changes to ApplicationPath.Common
            /// are not seen.
            /// </summary>
            public static readonly string imperaFolder = ApplicationPath.Common;
        }
}
}
