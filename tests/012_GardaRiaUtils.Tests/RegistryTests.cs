using System;
using GardaRia.Utils;
using Xunit;

namespace GardaRiaUtils.Tests
{
	public class RegistryTests
	{
		// The product's string settings (ServicesHost, NotificationsCheckPoint, ...) kept under the user's product key.
		[Fact]
		public void WritesAValueAndReadsItBackAndAMissingValueReadsEmpty()
		{
			string key = Registry.CurrentUserRegistryKeyFullName + @"\Tests";
			string name = "Value" + Guid.NewGuid().ToString("N");
			try
			{
				Assert.Equal("", Registry.GetValue(key, name));
				Registry.SetValue(key, name, "42");
				Assert.Equal("42", Registry.GetValue(key, name));
			}
			finally
			{
				using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\GardaRia\Impera\Tests", true))
					k?.DeleteValue(name, false);
			}
		}
	}
}
