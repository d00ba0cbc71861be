using Registration.API;
using Xunit;

namespace RegistrationAPI.Tests
{
  public class ConfidentialTextTests
  {
    // The stored cloud-account password round trip (002 Accounts.Save / Load).
    [Fact]
    public void EncryptsInsecureTextAndDecryptsItBack()
    {
      var stored = ConfidentialText.FromInsecure("s3cret pass", true, 64);
      Assert.NotEqual("s3cret pass", stored.Text);

      var read = ConfidentialText.FromSecure(stored.Text, false, 64);
      Assert.Equal("s3cret pass", read.Text);
    }
  }
}
