using System;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Presentations;
using QuariVia.Drivers;
using Registration.API;

namespace QuariVia.Drivers
{
	/// <summary>
	/// Each field is stored as a local setting named after the account Name plus the field, e.g.
	/// "DropboxUrl", "DropboxUserName", "DropboxDisabled" and "DropboxPassword".
	/// </summary>
	public class DriverAccountInfo : IDriverAccountInfo
	{
		private string userName;
		private string url;
		private string password;
		private bool? disabled;
		private bool autoSave;
		#region Implementation
		/// <summary>
		/// Gets the account name of the account.
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// Gets the indication of the object should automatically to be updated when its value be changed.<para/>
		/// By default is <strong>true</strong>.
		/// </summary>
		public bool AutoSave
		{
			get
			{
				return autoSave;
			}
			set
			{
				// Switching AutoSave back on saves at once, so changes made while it was off are
				// written then.
				if (autoSave == value)
					return;
				autoSave = value;
				if (autoSave)
					Save();
			}
		}
		#endregion

		public DriverAccountInfo(string Name)
			: this()
		{

			// An empty name is rejected like null, because every setting key is built from Name.
			if (string.IsNullOrEmpty(Name))
				throw new ArgumentNullException("Name");
			this.Name = Name;

			// Settings are loaded on construction, so the properties show stored values straight
			// away.
			Load();
		}
		private DriverAccountInfo()
		{
			userName = null;
			url = null;
			password = null;
			disabled = null;
			autoSave = true;
		}
		/// <summary>
		/// Gets or set the account user name for the file driver service.<para/>
		/// Setting this value will automatically update the account info file, based on the <see cref="ImperaCore.Drivers.DriverAccountInfo"/>.
		/// </summary>
		public string UserName
		{
			get
			{
				return userName ?? "";
			}
			set
			{
				userName = value ?? "";
				if (AutoSave)
					Save();
			}
		}
		/// <summary>
		/// Gets or set the service url for the file driver service.<para/>
		/// Setting this value will automatically update the account info file, based on the <see cref="ImperaCore.Drivers.DriverAccountInfo"/>.
		/// </summary>
		public string Url
		{
			get
			{
				return url ?? "";
			}
			set
			{
				url = value ?? "";
				if (AutoSave)
					Save();
			}
		}
		/// <summary>
		/// Gets or set the account password for the driver service api.
		/// </summary>
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
				if (AutoSave)
					Save();
			}
		}
		/// <summary>
		/// Gets or set the indication of the current account has been disabled for the corresponding service.
		/// </summary>
		public bool Disabled
		{
			get
			{
				// An unknown (null) state reads as not disabled.
				return disabled == true;
			}
			set
			{
				disabled = value;
				if (AutoSave)
					Save();
			}
		}
		/// <summary>
		/// Gets an indication that the account is fully defined.
		/// </summary>
		public bool IsDefined
		{
			get
			{
				// Url is not needed for an account to count as defined.
				return !Disabled
					&& !string.IsNullOrEmpty(Name)
					&& !string.IsNullOrEmpty(UserName)
					&& !string.IsNullOrEmpty(Password)
					;
			}
		}
		/// <summary>
		/// Only values that differ from the cleared state are assigned. With AutoSave on, each
		/// assignment saves on its own.
		/// </summary>
		public void Clean()
		{
			if (!string.IsNullOrEmpty(UserName))
				UserName = "";
			if (!string.IsNullOrEmpty(Url))
				Url = "";
			if (!string.IsNullOrEmpty(Password))
				Password = "";
			if (Disabled)
				Disabled = false;
		}
		public override string ToString()
		{
			return
					(string.IsNullOrEmpty(Name) ? "Untitled" : Name)
					+ ": "
					+ (string.IsNullOrEmpty(UserName) ? "Anonymous" : UserName)
					+ (string.IsNullOrEmpty(Url) ? "" : "@" + Url)
					;
		}
		public override int GetHashCode()
		{
			// Password and Disabled are not part of the hash.
			return (Name ?? "").GetHashCode()
				^ (UserName ?? "").GetHashCode()
				^ (Url ?? "").GetHashCode()
				;
		}
		#region Serializable
		public bool Load()
		{
			if (string.IsNullOrEmpty(Name))
				return false;
			url = Configuration.GetLocalSettings(Name + "Url", "");
			userName = Configuration.GetLocalSettings(Name + "UserName", "");
			// Only "1" means disabled. Any other stored value, or a missing one, reads as enabled.
			disabled = (Configuration.GetLocalSettings(Name + "Disabled", "0") == "1");
			var _password = Configuration.GetLocalSettings(Name + "Password", "");
			// A stored password is ignored when there is no user name, and Password then reads as
			// "".
			if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(_password))
				password = "";
			else
			{
				// The 64 here matches the value passed to FromInsecure in Save.
				var _confidential = ConfidentialText.FromSecure(_password, false, 64);
				password = _confidential.Text;
			}
			return true;
		}
		public bool Save()
		{
			if (string.IsNullOrEmpty(Name))
				return false;
			Configuration.SetLocalSettings(Name + "Url", url ?? "");
			Configuration.SetLocalSettings(Name + "UserName", userName ?? "");
			Configuration.SetLocalSettings(Name + "Disabled", (disabled == true ? "1" : "0"));
			if ((string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password)))
				Configuration.SetLocalSettings(Name + "Password", "");
			else
			{
				var _confidential = ConfidentialText.FromInsecure(password, true, 64);
				Configuration.SetLocalSettings(Name + "Password", _confidential.Text);
			}
			// With AutoSave on, the values are reloaded after saving. A password set while
			// UserName is empty is therefore saved as "" and reads back as "" at once.
			return AutoSave ? Load() : true;
		}
		#endregion
	}
	/// <summary>
	/// Ddefines embedded accounts for known driver types.
	/// </summary>
	public static class Accounts
	{
		/// <summary>
		/// These accounts are built, and their settings loaded, the first time Accounts is used.
		/// </summary>
		public static DriverAccountInfo OfficeLive = new DriverAccountInfo("OfficeLive");

		/// <summary>
		/// Gets an working account for the 'Dropbox' driver service or its disabled instance.
		/// </summary>
		public static DriverAccountInfo Dropbox = new DriverAccountInfo("Dropbox");

		/// <summary>
		/// Gets an working account for the 'BoxDotNet' driver service or its disabled instance.
		/// </summary>
		/// <seealso>
		/// <a href="https://sites.google.com/site/boxdotnet/Home"></a>
		/// </seealso>
		public static DriverAccountInfo BoxDotNet = new DriverAccountInfo("BoxDotNet");
	}
}
