using Registration.Client;
using Talnenor.Server.Client;
using Xunit;

namespace TalnenorServerClient.Tests
{
    [Collection("server")]
    public class SignupTests
    {
        readonly ServerFixture fixture;
        public SignupTests(ServerFixture fixture) { this.fixture = fixture; }

        // Sign-up, then login: the server checks the password, the station stores the registration, and only a
        // registered station stores the identity range the server hands out (LocalIdentity then counts in it).
        [Fact]
        public void SignupThenLoginRegistersTheStationAndItsIdentityRange()
        {
            ISignupService signup = Services.Instance.Signup;
            string message, email = "signup." + fixture.User;
            long? userID, lower, upper, current;
            Assistant.Instance.ClearRegistration();
            try
            {
                Assert.True(signup.Signup("Ann", "Lee", email, "secret", null, null, out message), message);
                Assert.False(signup.Login(email, "wrong", null, out userID, out message));
                Assert.False(Assistant.Instance.IsRegistered);

                Assert.True(signup.Update(out message, out lower, out upper, out current), message);
                Assert.True(lower > 1000000 && upper > lower && current >= lower);
                LocalIdentity.Instance.UpdateBounds(lower.Value, upper.Value, current.Value);
                Assert.Null(LocalIdentity.Instance.LowerBound); // refused: not registered

                Assert.True(signup.Login(email, "secret", null, out userID, out message), message);
                Assert.True(Assistant.Instance.IsRegistered);
                Assert.Equal(userID, LocalRegistration.Instance.ID);
                Assert.Equal(email, LocalRegistration.Instance.Email);

                LocalIdentity.Instance.UpdateBounds(lower.Value, upper.Value, current.Value);
                Assert.Equal(lower, LocalIdentity.Instance.LowerBound);
                long id = LocalIdentity.Instance.NewID();
                Assert.True(id > current && id <= upper);
                Assert.Equal(id, LocalIdentity.Instance.CurrentIdentity);
            }
            finally { Assistant.Instance.ClearRegistration(); }
        }
    }
}
