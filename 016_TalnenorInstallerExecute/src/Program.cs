/*
 * Entry point of a single-instance setup program: it checks that the user is registered, adjusts
 * Outlook and Office add-in settings and the user registry, then runs a SetupForm for the resolved
 * user identity. The identity comes from stored settings when General.BeginNewRevision returns
 * true, and otherwise from the command-line arguments. Any exception in that sequence goes to
 * OnError, which reports it and swallows its own failures.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using Talnenor.Installer.Database;
using Talnenor.Installer.Database.Helpers;
using GardaRia.Talnenor.Installer.Execute;

#pragma warning disable 1591

namespace Talnenor.Installer.Execute{
	static class Program{
		[STAThread]
		[SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
		static void Main(string[] args){
			bool firstInstance;
			// This runs before the mutex check, so it executes even when another instance already
			// holds the mutex.
			bool newRevision = General.BeginNewRevision();
			using (ProcessHelper.CreateMutex(Settings.MutexName(true), out firstInstance)){
				// A second instance exits at once, and the using block still disposes the mutex
				// handle.
				if (!firstInstance) return;
				try {
					// verify user registration
					if (!Settings.HasRegistration){
						Debug.WriteLine("USER IS NOT REGISTERED", "SETUPDB");
						return;
					}
					// identity
					string userIdentity = newRevision ? Settings.UserIdentity : ProcessHelper.GetUserIdentityFromArgs(args);
					// Disable social connector:
					General.DisableMicrosoftOutlookSocialConnector();
					// Enable Talnenor COM AdD-In:
					General.UpdateOfficeExtensibilityLoadBehavior((int)(LoadBehaviorFlags.LOAD_AT_STARTUP | LoadBehaviorFlags.CONNECTED));
					// Update registry
					General.ResetUserRegistry();
					// Verify that user is known or running under restricted setup (user identity is required)
					if (string.IsNullOrEmpty(userIdentity)){
						// undetermined user: a new user needs a stored identity, else the argument is required
						if (Settings.IsNewUser){
							if (string.IsNullOrEmpty(Settings.UserIdentity)) throw new Exception("undefined user");
						}
						else{
							Debug.WriteLine("/u:{id} argument is required", "SetupDB");
							return;
						}
					}
					if (string.IsNullOrEmpty(Settings.TalnenorDataSource)) throw new Exception("cannot define 'livedox' database");
					// Create default Database
					Application.EnableVisualStyles();
					// This must run before any window is created, which is why it comes before
					// Application.Run.
					Application.SetCompatibleTextRenderingDefault(false);
					// Application.Run blocks until the dialog closes, and the form is then
					// disposed.
					using (var dialog = new SetupForm(userIdentity)) Application.Run(dialog);
				}
				catch (Exception ex) {
					OnError(ex, null);
				}
			}
		}

		public static void OnError(Exception ex, Form owner){
			// Any error while reporting is caught so that the handler itself never throws.
			try{
				Debug.WriteLine(ex.Message, ex.GetType().FullName);
				String msg = "Cannot setup local databases due to critical error.\n";
				msg += "Exception: " + ex.GetType().FullName;
				msg += "\nDescription:\n" + ex.Message;
				if (owner == null)
					MessageBox.Show(msg, "LiveDox Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MessageBox.Show(owner, msg, "LiveDox Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch{ }
		}
	}
}
#pragma warning restore 1591
