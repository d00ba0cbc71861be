/*
 * Keeps client-wide state in static members that every caller in the process shares: a one-way
 * exit flag, the database connection, the local user's ID and name, a delegate that hands out new
 * IDs, and the client UID read from the default request arguments.
 */
using System.Data.Common;
using Talnenor.Server.API;

namespace Talnenor.Server.Client
{
    public static class General
    {
        private static bool isExisted = false;
        public static bool IsExited
        {
            get { return isExisted; }
            set 
            { 
                // The flag only latches: assigning false is ignored, and assigning true again
                // changes nothing, so once set it stays set.
                if (isExisted || !value)
                    return;
                isExisted = true; 
            }
        }

        private static DbConnection connection = null;
        public static DbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        private static long localUserID;

        public static long LocalUserID
        {
            get { return localUserID; }
            set { localUserID = value; }
        }

        private static string localUser = null;

        public static string LocalUser
        {
            get { return localUser; }
            set { localUser = value; }
        }

        public static string ClientUID
        {
            get { return DataRequestArgs.Default.Client; }
        }

        public delegate long NewIDFunction();

        private static NewIDFunction newID = null;
        public static NewIDFunction NewID
        {
            get { return newID; }
            set { newID = value; }
        }
    }
}
