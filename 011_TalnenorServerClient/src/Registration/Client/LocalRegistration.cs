using System;
using Registration.API;
using Registry = GardaRia.Utils.Registry;

namespace Registration.Client
{
    /// <summary>
    /// The registration of this station as stored by a successful sign-in: HKCU ...\Client, value
    /// Registration, holding "ID;Email". Nothing is registered until that value is written.
    /// </summary>
    public sealed class LocalRegistration : IRegistrationInfo
    {
        private const string ValueName = "Registration";

        public static readonly LocalRegistration Instance = new LocalRegistration();

        public static event EventHandler RegistrationChanged;

        private LocalRegistration() { }

        private static string KeyName
        {
            get { return Registry.CurrentUserRegistryKeyFullName + "\\Client"; }
        }

        private string[] Read()
        {
            string value = Registry.GetValue(KeyName, ValueName);
            return string.IsNullOrEmpty(value) ? new string[0] : value.Split(new[] { ';' }, 2);
        }

        public long ID
        {
            get
            {
                string[] parts = Read();
                long id;
                return parts.Length == 2 && long.TryParse(parts[0], out id) ? id : 0;
            }
        }

        public string Email
        {
            get
            {
                string[] parts = Read();
                return parts.Length == 2 ? parts[1] : null;
            }
        }

        public bool IsRegistered
        {
            get { return ID > 0 && Talnenor.Server.API.Validations.IsEmail(Email); }
        }

        /// <summary>
        /// Stores the user the server accepted at sign-in.
        /// </summary>
        internal void Register(long ID, string Email)
        {
            if (ID <= 0) throw new ArgumentOutOfRangeException("ID");
            if (string.IsNullOrEmpty(Email)) throw new ArgumentNullException("Email");
            Registry.SetValue(KeyName, ValueName, ID + ";" + Email);
            OnRegistrationChanged();
        }

        public void Clear()
        {
            Registry.SetValue(KeyName, ValueName, "");
            OnRegistrationChanged();
        }

        private void OnRegistrationChanged()
        {
            EventHandler handler = RegistrationChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This station as known to the server: the client UID kept under HKCU ...\Client\ClientUID.
    /// </summary>
    public sealed class LocalClient
    {
        public static readonly LocalClient Instance = new LocalClient();

        private LocalClient() { }

        public string ClientUID
        {
            get { return Registry.GetValue(Registry.CurrentUserRegistryKeyFullName + "\\Client", "ClientUID"); }
        }
    }
}
