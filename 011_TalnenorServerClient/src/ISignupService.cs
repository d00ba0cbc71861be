/*
 * Service contract for account operations: login, signup, recovery, invitations, registered-user
 * lookup and AD logon queries. Each operation reports a message through an out parameter.
 */
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services;
using System.Xml;

namespace Talnenor.Server.Client
{
    public interface ISignupService : IService
    {
        bool Login(string User, string Password, string ADLogon, out long? UserID, out string Message);

        bool Signup(string FirstName, string LastName, string Email, string Password, string ADLogon, string Domain, out string Message);

        bool Recover(string User, out string Message);

        /// <summary>
        /// The identity bounds and current identity are nullable out values, so each may come back
        /// empty.
        /// </summary>
        bool Update(out string Message, out long? LowerBound, out long? UpperBound, out long? CurrentIdentity);

        bool Invite(out string Message, params string[] Users);

        string[] GetRegisteredUsers(out string Message, params string[] Users);

        XmlDocument GetOtherADLogon(out string Message, string Email);
    }
}
