// Plays the user signing up in the app server's sign-in form (lbxex) before the host starts, for a host run with
// --signup: the product's own sign-up (002's SignupAssistant, 011's SignupService) against the server that the
// ServicesHost setting names, which stores the station's registration; then the app server's start-up step that has
// the user's local database set up (002's ImperaDatabaseOperator, which runs the setup program 016).
using System;
using System.Linq;

namespace OutlookHost
{
    static class Station
    {
        internal static void SignUp(string[] args)
        {
            if (!args.Contains("--signup")) return;
            bool done = QuariVia.Assistants.SignupAssistant.Instance.Signup("Dan", "Lee", "dan@example.com", "secret", out string message);
            Console.WriteLine("signup: " + (done ? "registered, database " + (QuariVia.Data.ImperaDatabaseOperator.Instance.IsDatabaseOperational ? "set up" : "not set up") : message));
        }
    }
}
