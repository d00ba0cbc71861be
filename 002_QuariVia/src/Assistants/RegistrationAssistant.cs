using System;
using System.Drawing;
using System.Windows.Forms;
using Registration.Client;
using Talnenor.Server.Client;

namespace QuariVia.Assistants
{
    /// <summary>
    /// The station's registration: the one the server client (011) stores after a successful
    /// login (HKCU ...\Client value Registration). Nothing else makes the station registered.
    /// </summary>
    public sealed class RegistrationAssistant
    {
        public static readonly RegistrationAssistant Instance = new RegistrationAssistant();

        static RegistrationAssistant()
        {
            Services.Initialize += InitializeServerClient;
            Exchange.Attach();
        }

        private RegistrationAssistant() { }

        /// <summary>
        /// The server client asks, before its requests, which station and user it speaks for: the
        /// registered ones; unregistered, it stays uninitialized.
        /// </summary>
        private static bool InitializeServerClient()
        {
            if (!Instance.IsRegistered) return false;
            Talnenor.Server.API.DataRequestArgs.Default.Client = LocalClient.Instance.ClientUID;
            Talnenor.Server.API.DataRequestArgs.Default.User = Instance.RegisterUserID;
            Talnenor.Server.Client.General.LocalUser = Instance.RegisterUserID;
            Talnenor.Server.Client.General.LocalUserID = Instance.MyUserID;
            // Issues reported from here on name the station, the user and the product version.
            Diagnostic.SupportService.Client = LocalClient.Instance.ClientUID;
            Diagnostic.SupportService.User = Instance.RegisterUserID;
            Diagnostic.SupportService.ProductVersion = Talnenor.Installer.Database.Settings.ProductVersion;
            return true;
        }

        public bool IsRegistered { get { return Registration.Client.Assistant.Instance.IsRegistered; } }

        /// <summary>The registered user's id, 0 when the station is not registered.</summary>
        public long MyUserID { get { return IsRegistered ? LocalRegistration.Instance.ID : 0; } }

        /// <summary>The e-mail address the station is registered with ("" when not registered).</summary>
        public string RegisterUserID { get { return IsRegistered ? LocalRegistration.Instance.Email : ""; } }
    }

    /// <summary>Sign-up, login and logout of the station's user, through the server's Signup service.</summary>
    public sealed class SignupAssistant
    {
        public static readonly SignupAssistant Instance = new SignupAssistant();

        /// <summary>Raised first, for the core (database reset).</summary>
        public static event EventHandler InternalRegistrationChanged;

        /// <summary>Raised after InternalRegistrationChanged, for the UI and the host.</summary>
        public static event EventHandler RegistrationChanged;

        static SignupAssistant()
        {
            // Another user (or none) from now on: the server client asks again (RegistrationAssistant).
            LocalRegistration.RegistrationChanged += (s, e) => { Services.Uninitialize(); OnRegistrationChanged(); };
        }

        private SignupAssistant() { }

        private static void OnRegistrationChanged()
        {
            var internalHandler = InternalRegistrationChanged;
            if (internalHandler != null) internalHandler(Instance, EventArgs.Empty);
            var handler = RegistrationChanged;
            if (handler != null) handler(Instance, EventArgs.Empty);
        }

        /// <summary>Logs in; on success the server client stores the registration.</summary>
        public bool Login(string email, string password, out string message)
        {
            long? userID;
            message = null;
            var signup = Services.Instance.Signup;
            if (signup == null) { message = "The server is not available."; return false; }
            if (!signup.Login(email, password, null, out userID, out message) || !userID.HasValue) return false;
            // New local ids come from the identity range the server gives this station.
            string update;
            long? lower, upper, current;
            if (signup.Update(out update, out lower, out upper, out current) && lower.HasValue && upper.HasValue && current.HasValue)
                LocalIdentity.Instance.UpdateBounds(lower.Value, upper.Value, current.Value);
            return true;
        }

        /// <summary>Creates the account, then logs in with it.</summary>
        public bool Signup(string firstName, string lastName, string email, string password, out string message)
        {
            message = null;
            var signup = Services.Instance.Signup;
            if (signup == null) { message = "The server is not available."; return false; }
            return signup.Signup(firstName, lastName, email, password, null, null, out message) && Login(email, password, out message);
        }

        public void Logout()
        {
            Registration.Client.Assistant.Instance.ClearRegistration();
        }

        /// <summary>Shows the sign-in dialog; true when the user signed in.</summary>
        public bool OpenSignupForm(IWin32Window owner, string email, bool signupMode)
        {
            using (var form = new SignInForm(email, signupMode))
                return (owner == null ? form.ShowDialog() : form.ShowDialog(owner)) == DialogResult.OK;
        }

        public bool OpenSignupForm()
        {
            return OpenSignupForm(null, null, false);
        }

        /// <summary>E-mail and password; "Sign up" also creates the account.</summary>
        private sealed class SignInForm : Form
        {
            private readonly TextBox mail = new TextBox { Left = 90, Top = 12, Width = 200 };
            private readonly TextBox password = new TextBox { Left = 90, Top = 40, Width = 200, UseSystemPasswordChar = true };
            private readonly TextBox firstName = new TextBox { Left = 90, Top = 68, Width = 97 };
            private readonly TextBox lastName = new TextBox { Left = 193, Top = 68, Width = 97 };
            private readonly Label status = new Label { Left = 12, Top = 98, Width = 280, Height = 30, ForeColor = Color.DarkRed };

            public SignInForm(string email, bool signupMode)
            {
                Text = "Sign in";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                ClientSize = new Size(304, 168);
                mail.Text = email ?? "";
                var signIn = new Button { Text = "Sign in", Left = 134, Top = 132, Width = 75 };
                var signUp = new Button { Text = "Sign up", Left = 215, Top = 132, Width = 75 };
                signIn.Click += (s, e) => Run(false);
                signUp.Click += (s, e) => Run(true);
                Controls.AddRange(new Control[] { new Label { Text = "E-mail", Left = 12, Top = 15, Width = 70 }, mail, new Label { Text = "Password", Left = 12, Top = 43, Width = 70 }, password,
                    new Label { Text = "Name (sign up)", Left = 12, Top = 71, Width = 78 }, firstName, lastName, status, signIn, signUp });
                AcceptButton = signupMode ? signUp : signIn;
            }

            private void Run(bool signup)
            {
                string message;
                bool ok;
                // The server client rejects an empty field with ArgumentNullException (its ParamName says which).
                try { ok = signup ? Instance.Signup(firstName.Text.Trim(), lastName.Text.Trim(), mail.Text.Trim(), password.Text, out message) : Instance.Login(mail.Text.Trim(), password.Text, out message); }
                catch (ArgumentNullException ex) { ok = false; message = ex.ParamName + " is required."; }
                // The Signup service passes a failed or timed-out call on to its caller.
                catch (Exception ex) when (ex is System.ServiceModel.CommunicationException || ex is TimeoutException) { ok = false; message = ex.Message; }
                if (ok) { DialogResult = DialogResult.OK; Close(); }
                else status.Text = string.IsNullOrEmpty(message) ? "Sign in failed." : message;
            }
        }
    }
}
