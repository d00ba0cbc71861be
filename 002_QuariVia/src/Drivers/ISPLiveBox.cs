using System.Net;

namespace QuariVia.Drivers
{
    /// <summary>
    /// Internal connection contract; callers should check IsConnected before issuing requests after
    /// Connect.
    /// </summary>
    internal interface ISPLiveBox
    {
        /// <summary>
        /// Connect to the liveboxes args
        /// </summary>
        /// <param name="host">host url</param>
        /// <param name="nwc">credentials. will be using current if null</param>
        /// <param name="rememberConnection">save the args of the host and credentials to connect and perform next requests faster</param>
        /// <returns>false if connecting failed</returns>
        bool Connect(string host, NetworkCredential nwc, bool rememberConnection);

        /// <summary>
        /// Attepmt to close connection to livebox
        /// </summary>
        void CloseConneciton();

        /// <summary>
        /// Wether currently connected to a livebox
        /// </summary>
        bool IsConnected { get; }
    }
}
