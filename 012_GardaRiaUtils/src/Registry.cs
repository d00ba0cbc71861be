using System;

namespace GardaRia.Utils
{
	/// <summary>
	/// Reads and writes the product's string values in the registry by full key name
	/// ("HKEY_CURRENT_USER\Software\GardaRia\Impera\Client").
	/// </summary>
	public static class Registry
	{
		/// <summary>The company node of the current user: HKEY_CURRENT_USER\Software\GardaRia.</summary>
		public static string CurrentUserCompanyNodeFullName
		{
			get { return @"HKEY_CURRENT_USER\Software\GardaRia"; }
		}

		/// <summary>The product key of the current user: HKEY_CURRENT_USER\Software\GardaRia\Impera.</summary>
		public static string CurrentUserRegistryKeyFullName
		{
			get { return CurrentUserCompanyNodeFullName + @"\Impera"; }
		}

		/// <summary>The product key of the machine: HKEY_LOCAL_MACHINE\Software\GardaRia\Impera.</summary>
		public static string LocalMachineRegistryKeyFullName
		{
			get { return @"HKEY_LOCAL_MACHINE\Software\GardaRia\Impera"; }
		}

		/// <summary>Returns the value as text, or an empty string when the key or the value is missing.</summary>
		public static string GetValue(string keyFullName, string name)
		{
			object value = Microsoft.Win32.Registry.GetValue(keyFullName, name, null);
			return value == null ? "" : value.ToString();
		}

		/// <summary>
		/// Writes the value as text, creating the key when it is missing, and flushes it, so that a process started
		/// next reads it (Mono writes a changed key some seconds later otherwise).
		/// </summary>
		public static void SetValue(string keyFullName, string name, string value)
		{
			int slash = keyFullName.IndexOf('\\');
			Microsoft.Win32.RegistryKey hive = keyFullName.StartsWith("HKEY_LOCAL_MACHINE") ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;
			using (Microsoft.Win32.RegistryKey key = hive.CreateSubKey(keyFullName.Substring(slash + 1)))
			{
				key.SetValue(name, value ?? "");
				key.Flush();
			}
		}
	}
}
