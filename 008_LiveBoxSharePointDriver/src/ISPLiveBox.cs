using System.Net;

namespace LiveBoxSharePointDriver
{
    /// <summary>
    /// the LiveBox functionality of the SharePoint API the ISharePointLiveBox class represents
    /// </summary>
    interface ISPLiveBox
    {
        /// <summary>
        /// rememberConnection sets whether the connection is kept for reuse.
        /// </summary>
        bool Connect(string host, NetworkCredential nwc, bool rememberConnection);
        void CloseConneciton();
        bool IsConnected{get;}
    }
}
