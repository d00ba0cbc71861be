/*
 * Works as the one client-side gateway to a remote signup web service for joining, logging in,
 * account recovery, station updates, invitations and member lookups. Each operation checks its
 * inputs, asks the base class whether the service is reachable, fills an argument object,
 * serializes it to bytes for the web method and deserializes the reply. An empty or
 * undeserializable reply yields false or null; otherwise the server's Message is passed out.
 * Station identity comes from the registry and Database.Settings through Client, MachineID and
 * Identity, and a successful login records the user in Database.Settings and LocalRegistration.
 */
using System;
using System.Data;
using System.Security.Permissions;
using System.Xml;

using Diagnostic;
using GardaRia.Utils;
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services.Client.SignupWebService;

using Talnenor.Server.API;
using Talnenor.Server.API.Signup;
using Database = Talnenor.Installer.Database;

using WebSignupService = GardaRia.Web.Services.Client.SignupWebService.SignupService;


namespace Talnenor.Server.Client
{
    [Support("support@vendor.example")]
    sealed class SignupService : BaseService<WebSignupService>, ISignupService, IService
    {

        #region Fields
        /// <summary>
        /// Gates every remote call below: while true each operation sends its request; were it
        /// false, each would return false or null once its argument object is built, with Message
        /// still null.
        /// </summary>
        private static readonly Boolean Enabled = true;

        /// <summary>
        /// m_machineID and m_machineName are filled once, on their first successful read, while
        /// m_client is overwritten on every Client read with the registry's value.
        /// </summary>
        private string m_client, m_machineID, m_machineName;
        /// <summary>
        /// Null means not read yet; Update clears it so that the next Identity read goes back to
        /// the registry.
        /// </summary>
        private Int64? m_identity;

        private static SignupService instance;
        #endregion


        #region Properties
        protected override Boolean Suspend
        {
            get { return ServicesNeutralizer.SuspendSignupService; }
        }
        public Int32 TimeZone
        {
            // Sent with Update; read from the API's General settings each time rather than cached.
            get { return Talnenor.Server.API.General.TimeZone; }
        }
        public String MachineName
        {
            get { return machineName(); }
        }
        public String MachineID
        {
            get
            {
                // Only a successful first computation is cached: if Database.Settings.MachineID
                // throws, the catch leaves m_machineID null, the getter returns null and the next
                // read tries again.
                if (m_machineID == null)
                    try
                    {
                        String tmp = Database.Settings.MachineID;
                        // A stored value that is not a GUID is replaced by Client, which reads or
                        // creates the ClientUID GUID in the current-user hive, so machine ID and
                        // client ID can end up as the same string.
                        m_machineID = Validations.IsGuid(tmp) ? tmp : Client;
                    }
                    catch { }
                    finally
                    {
                        // The finally block mirrors the new value into the local-machine hive
                        // under Client\MachineID; later reads return the cached value and do not
                        // write again.
                        if (!String.IsNullOrEmpty(m_machineID))
                            Registry.SetValue(Registry.LocalMachineRegistryKeyFullName + "\\Client", "MachineID", m_machineID);
                    }
                return m_machineID;
            }
        }
        public Int64 Identity
        {
            get
            {
                // The value is cached after the first read (Update reads it afresh). A missing
                // value, one that does not parse, or one at or below 1000000 is stored as 0.
                if (!m_identity.HasValue)
                    try
                    {
                        // Example: a PrimaryIdentity of "1000001" is kept, while "1000000", "-5"
                        // or "abc" each leave 0; a registry failure also stores 0 and is not
                        // retried until Update clears the cache.
                        String identityStr = Registry.GetValue(Registry.CurrentUserRegistryKeyFullName + "\\Client", "PrimaryIdentity");
                        Int64 identity;
                        if (!String.IsNullOrEmpty(identityStr) && Int64.TryParse(identityStr, out identity) && identity > 1000000) m_identity = identity;
                        else m_identity = 0;
                    }
                    catch
                    {
                        m_identity = 0;
                    }
                // By this point m_identity always holds a value, so the ?? 0 only satisfies the
                // nullable type.
                return m_identity ?? 0;
            }
        }
        public String Client
        {
            get
            {
                // The registry is read on every call, so a ClientUID changed elsewhere is picked
                // up at once.
                String str = Registry.GetValue(Registry.CurrentUserRegistryKeyFullName + "\\Client", "ClientUID");
                // A missing or malformed ClientUID is replaced: the in-memory GUID is reused if it
                // is valid, else a new one in hyphenated "d" form is made, and that value is
                // written to the registry.
                if (!Validations.IsGuid(str))
                {
                    // check memory var
                    if (!Validations.IsGuid(m_client))
                        // create new GUID
                        m_client = Guid.NewGuid().ToString("d");
                    // update the registry value
                    Registry.SetValue(Registry.CurrentUserRegistryKeyFullName + "\\Client", "ClientUID", m_client);
                    // The value is read back rather than taken from m_client, so the property
                    // returns and keeps whatever the registry now holds.
                    str = Registry.GetValue(Registry.CurrentUserRegistryKeyFullName + "\\Client", "ClientUID");
                }
                m_client = str;
                return m_client;
            }
        }
        #endregion


        #region Methods
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        private String machineName()
        {
            // Environment.MachineName can throw InvalidOperationException; the failure is cached
            // as an empty string, which is not null, so it is not retried.
            if (m_machineName == null)
                try
                {
                    m_machineName = Environment.MachineName;
                }
                catch
                {
                    m_machineName = "";
                }
            return m_machineName;
        }
        #endregion


        #region IService

        public override void Abort()
        {
            try
            {
                // Any exception from aborting the proxy is swallowed, so Abort does not fail its
                // caller.
                if (Service != null) Service.Abort();
            }
            catch { }
        }

        #endregion


        #region Constructor
        public static SignupService Instance
        {
            get
            {
                // Lazily creates the single instance on first use; the private constructor leaves
                // this property as the only way to obtain one.
                if (instance == null) instance = new SignupService();
                return instance;
            }
        }
        private SignupService() { }
        #endregion


        #region Destructor
        protected override void Dispose()
        {
            try
            {
                try
                {
                    // The proxy is closed before it is disposed, and a failure in either step is
                    // swallowed so that base.Dispose in the finally block still runs.
                    if (service != null)
                    {
                        service.Close();
                        service.Dispose();
                    }
                }
                catch (Exception) { }
            }
            finally
            {
                base.Dispose();
            }
        }
        #endregion


        #region BaseService abstract methods impl
        protected override WebSignupService CreateService()
        {
            // Services.Init runs on every proxy creation, not only the first, and before the
            // factory is asked for the signup proxy.
            Services.Init();
            return ServiceFactory.Instance.CreateSignupService();
        }
        protected override Int32 InvokeIsAvailableMethod(WebSignupService Service, Int32 Echo)
        {
            // The echo value goes straight to the remote IsAvailable and its answer is returned
            // unchanged; a null proxy throws rather than answering.
            if (Service == null) throw new ArgumentNullException("Service");
            return Service.IsAvailable(Echo);
        }
        protected override Int32 Version
        {
            // This is the API version handed to the base class; request arguments carry
            // ProductVersion from Database.Settings, which is read from a different place.
            get { return Talnenor.Server.API.General.Version; }
        }
        #endregion


        #region ISignupService Members
        private Int32 ProductVersion
        {
            get { return Database.Settings.ProductVersion; }
        }
        Boolean ISignupService.Login(String User, String Password, String ADLogon, out Int64? UserID, out String Message)
        {
            Message = null;
            UserID = null;

            // User is required, plus at least one of Password and ADLogon: an empty password is
            // accepted when ADLogon is given, and both empty throws naming Password.
            if (String.IsNullOrEmpty(User))
                throw new ArgumentNullException("User");

            if (String.IsNullOrEmpty(Password) && String.IsNullOrEmpty(ADLogon))
                throw new ArgumentNullException("Password");

            // An unreachable service is reported through Message and a false result, not an
            // exception; every operation below opens the same way.
            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return false;
            }
            WebSignupService sc = Service;
            // Each field falls back to an empty string, so a null Client read-back, a missing
            // Password under ADLogon or a null ADLogon is serialized as "".
            LoginMemberArgs args =
                    new LoginMemberArgs()
                    {
                        Client = Client ?? "",
                        Password = Password ?? "",
                        User = User ?? "",
                        Version = this.ProductVersion,
                        ADLogon = ADLogon ?? ""
                    };
            if (Enabled)
            {
                Byte[] result = sc.LoginMember(args.Serialize());
                // An empty or missing reply returns false with Message and UserID still null.
                if (result == null || result.Length <= 0)
                    return false;
                LoginMemberResult res
                    = LoginMemberResult.Deserialize(result);
                if (res == null)
                    return false;
                // The server's Message is passed out whether or not the login succeeded.
                Message = res.Message;
                if (res.Succeed)
                {
                    UserID = res.UserID;
                    // Stored before the registration is announced: the database setup (016) its handlers start
                    // sets up the store for this user.
                    Database.Settings.UserIdentity = res.UserID.ToString();
                    Registration.Client.LocalRegistration.Instance.Register(res.UserID, User);
                }
                return res.Succeed;
            }
            return false;
        }
        Boolean ISignupService.Signup(String FirstName, String LastName, String Email, String Password, String ADLogon, String Domain, out String Message)
        {
            Message = null;

            // All four personal fields must be non-empty; unlike Login, ADLogon cannot stand in
            // for Password here.
            if (String.IsNullOrEmpty(FirstName))
                throw new ArgumentNullException("FirstName");
            if (String.IsNullOrEmpty(LastName))
                throw new ArgumentNullException("LastName");
            if (String.IsNullOrEmpty(Email))
                throw new ArgumentNullException("Email");
            if (String.IsNullOrEmpty(Password))
                throw new ArgumentNullException("Password");
            // Example: ADLogon " AbC " becomes "abc" and Domain " corp " becomes "CORP"; when
            // ADLogon is null or blank, Domain becomes empty whatever was passed.
            ADLogon = (ADLogon ?? "").Trim().ToLower();
            Domain = ADLogon.Length > 0 ? (Domain ?? "").Trim().ToUpper() : "";


            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return false;
            }
            WebSignupService sc = Service;
            SignupMemberArgs args =
                    new SignupMemberArgs()
                    {
                        Client = Client,
                        Password = Password,
                        FirstName = FirstName,
                        LastName = LastName,
                        Email = Email,
                        Version = this.ProductVersion
                    };
            if (Enabled)
            {
                Byte[] result = sc.SignupMember(args.Serialize());
                if (result == null || result.Length <= 0)
                    return false;
                SignupMemberResult res
                            = SignupMemberResult.Deserialize(result);
                if (res == null)
                    return false;
                // Message comes from the server on success and on failure; only an empty or
                // undeserializable reply leaves it null.
                Message = res.Message;

                return res.Succeed;
            }
            return false;
        }
        Boolean ISignupService.Recover(String User, out String Message)
        {
            Message = null;
            // Only the user name and ProductVersion are sent; the station's Client GUID is not
            // part of a recovery request.
            if (String.IsNullOrEmpty(User))
                throw new ArgumentNullException("User");

            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return false;
            }
            WebSignupService sc = Service;
            RecoverMemberArgs args =
                new RecoverMemberArgs() { User = User, Version = this.ProductVersion };

            if (Enabled)
            {
                Byte[] result = sc.RecoverMember(args.Serialize());
                if (result == null || result.Length <= 0)
                    return false;
                RecoverMemberResult res = RecoverMemberResult.Deserialize(result);
                if (res == null)
                    return false;
                Message = res.Message;
                return res.Succeed;
            }
            return false;
        }
        Boolean ISignupService.Update(out String Message, out Int64? LowerBound, out Int64? UpperBound, out Int64? CurrentIdentity)
        {
            Message = null;
            LowerBound = null;
            UpperBound = null;
            CurrentIdentity = null;
            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return false;
            }


            WebSignupService sc = Service;
            // The server answers from the identity reported here: the station's current one.
            m_identity = null;
            // Building these arguments reads Client and MachineID, either of which may write
            // registry values, and re-reads Identity because its cache was just cleared.
            UpdateClientArgs args =
                new UpdateClientArgs()
                {
                    Client = Client,
                    TimeZone = this.TimeZone,
                    Version = this.ProductVersion,
                    MachineName = this.MachineName,
                    MachineID = this.MachineID,
                    Identity = this.Identity
                };
            if (Enabled)
            {
                Byte[] result = sc.UpdateClient(args.Serialize());
                if (result == null || result.Length <= 0)
                    return false;
                UpdateClientResult res
                            = UpdateClientResult.Deserialize(result);
                if (res == null)
                    return false;
                Message = res.Message;
                // The bounds and current identity are copied out whenever a reply deserializes,
                // even when Succeed is false.
                LowerBound = res.LowerBound;
                UpperBound = res.UpperBound;
                CurrentIdentity = res.Identity;
                return res.Succeed;
            }
            return false;
        }
        Boolean ISignupService.Invite(out String Message, params String[] Users)
        {
            Message = null;

            // Entries that fail Validations.IsEmail are dropped, and if none remain the method
            // returns false with Message null before contacting the service; three entries with
            // one non-email leave two.
            if (Users != null)
                Users = Array.FindAll(Users, Validations.IsEmail);
            if (Users == null || Users.Length <= 0)
                return false;

            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return false;
            }

            WebSignupService sc = Service;
            // The remaining entries travel as one string joined with ';', sent from the current
            // General.LocalUser.
            InviteFriendsArgs args =
                    new InviteFriendsArgs()
                    {
                        From = General.LocalUser,
                        Users = String.Join(";", Users)
                    };
            if (Enabled)
            {
                Byte[] result = sc.InviteFriends(args.Serialize());
                if (result == null || result.Length <= 0)
                    return false;
                InviteFriendsResult res
                            = InviteFriendsResult.Deserialize(result);
                if (res == null)
                    return false;
                Message = res.Message;

                return res.Succeed;
            }
            return false;
        }
        String[] ISignupService.GetRegisteredUsers(out String Message, params String[] Users)
        {
            Message = null;

            // Filtered the same way as Invite: with no valid entry the result is null, with
            // Message null, and no network call is made.
            if (Users != null)
                Users = Array.FindAll(Users, Validations.IsEmail);
            if (Users == null || Users.Length <= 0)
                return null;

            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return null;
            }

            WebSignupService sc = Service;
            GetRegisteredMembersArgs args =
                    new GetRegisteredMembersArgs()
                    {
                        Users = String.Join(";", Users)
                    };
            if (Enabled)
            {
                Byte[] result = sc.GetRegisteredMembers(args.Serialize());
                if (result == null || result.Length <= 0)
                    return null;
                GetRegisteredMembersResult res
                            = GetRegisteredMembersResult.Deserialize(result);
                if (res == null)
                    return null;
                Message = res.Message;
                // A reply without a Users list gives null even though Message has been set.
                if (res.Users == null) return null;
                // The reply may separate names with ';', ',' or spaces, and empty entries are
                // kept: "a; b" splits into "a", "" and "b".
                return res.Users.Split(new Char[] { ';', ',', ' ' });
            }
            return null;
        }
        XmlDocument ISignupService.GetOtherADLogon(out String Message, String Email)
        {
            Message = null;

            // An invalid email returns null with Message null, before availability is checked.
            if (!Validations.IsEmail(Email)) return null;
            if (!IsServiceAvailable())
            {
                Message = "Service is currently unavailable";
                return null;
            }


            WebSignupService sc = Service;
            GetOtherADLogonArgs args =
                    new GetOtherADLogonArgs() { Email = Email };
            if (Enabled)
            {
                Byte[] result = sc.GetOtherADLogon(args.Serialize());
                if (result == null || result.Length <= 0)
                    return null;
                GetOtherADLogonResult res
                            = GetOtherADLogonResult.Deserialize(result);
                if (res == null)
                    return null;
                Message = res.Message;
                // A null or empty ResultXml gives null after Message has been set.
                if (String.IsNullOrEmpty(res.ResultXml))
                    return null;

                XmlDocument ret = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // server's XML; malformed XML still throws XmlException to the caller.
                ret.XmlResolver = null;
                ret.LoadXml(res.ResultXml);
                return ret;
            }
            return null;
        }
        #endregion


    }
}
