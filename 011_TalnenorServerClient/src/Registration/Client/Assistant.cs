/*
 * Gives one lazily created access point to the local registration record, reading status from
 * LocalRegistration.Instance and able to clear it. The assistant holds no state of its own; every
 * property reads the registration singleton afresh.
 */
using System.Net.Sockets;

using Talnenor.Server.Client;
using Talnenor.Server.Client.Helpers;

using Registration.API;

namespace Registration.Client
{
    public sealed class Assistant
    {

        private static Assistant m_Instance = null;

        private Assistant()
        {
        }
                
        public IRegistrationInfo Registration
        {
            get { return LocalRegistration.Instance; }
        }
        /// <summary>
        /// False when Registration is null as well as when the record says it is not registered.
        /// </summary>
        public bool IsRegistered
        {
            get { return (null != Registration && Registration.IsRegistered); }
        }
                
        public static Assistant Instance
        {
            get
            {
                if (null == m_Instance) m_Instance = new Assistant();
                return m_Instance;
            }
        }

        /// <summary>
        /// Calls LocalRegistration directly rather than going through the Registration property.
        /// </summary>
        public void ClearRegistration()
        {
            LocalRegistration.Instance.Clear();
        }

    }
}
