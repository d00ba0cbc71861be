// Plays the user signing up in the app server's sign-in form (lbxex) before the host starts, for a host run with
// --signup: the product's own sign-up (002's SignupAssistant, 011's SignupService) against the server that the
// ServicesHost setting names, which stores the station's registration; then the app server's start-up step that has
// the user's local database set up (002's ImperaDatabaseOperator, which runs the setup program 016); then the user's
// "Stop Indexing" in the side bar's index view (006's CIndex; its indexer lbxindx.exe is not part of these sources),
// after which a registered station shows its toolbar and synchronises (the per-user value IndexingCompleted).
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace OutlookHost
{
    static class Station
    {
        internal static void SignUp(string[] args)
        {
            if (!args.Contains("--signup")) return;
            // the form shows only while the station is unregistered; an address the server already has signs in instead
            string message = null;
            bool done = QuariVia.Assistants.RegistrationAssistant.Instance.IsRegistered
                || QuariVia.Assistants.SignupAssistant.Instance.Signup("Dan", "Lee", "dan@example.com", "secret", out message)
                || QuariVia.Assistants.SignupAssistant.Instance.Login("dan@example.com", "secret", out message);
            if (!done) { Console.WriteLine("signup: " + message); return; }
            Console.Write("signup: registered, database " + (QuariVia.Data.ImperaDatabaseOperator.Instance.IsDatabaseOperational ? "set up" : "not set up"));
            using (var index = new lbxutl32.UI.CIndex())
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(index.Controls["TButton"], new object[] { EventArgs.Empty });
            Console.WriteLine(", indexing " + (lbxutl32.LModuleRegistry.INDEXING_COMPLETED ? "stopped" : "running"));
        }
    }
}
