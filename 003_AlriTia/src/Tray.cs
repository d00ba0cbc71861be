/*
 * Routes tray-menu commands to handlers that sign the user in or out, open a documents explorer
 * window, launch the portal and help pages, ask the Outlook gateway to open the workspace
 * management dialog, or start a collaboration sync. All handlers are static and share one
 * UIFacade, whose ID identifies this caller to the gateway.
 */
namespace AlriTia {
	using System.Windows.Forms;
	using QuariVia.Assistants;
	using QuariVia.Outlook;
	using AlriTia.Windows;
	using static AlriTia.Windows.DialogsAssistant;
	using AlriTia.Windows.Documents;
	using System.Diagnostics;
	using Errors = Diagnostic.Errors;

	public static class Tray {
		/// <summary>
		/// Created once and shared: the explorer window receives this facade and the gateway
		/// receives its ID.
		/// </summary>
		public static readonly UIFacade facade = new UIFacade (1111);

		private static bool lockOnRegisterClick = false;

		/// <summary>
		/// Command IDs without a case here are silently ignored.
		/// </summary>
		public static void OnClick (IcotrayCId e) {
			switch (e) {
			case IcotrayCId.mnuRegister:
				OnRegisterClick ();
				break;

			case IcotrayCId.mnuExplorer:
				OpenLiveDoxDocumentsExplorer ();
				break;

			case IcotrayCId.mnuOpenPortal:
				OnOpenWebPortalClick ();
				break;

			case IcotrayCId.mnuManage:
				OnOpenManageWorkspaces ();
				break;

			case IcotrayCId.mnuSynch:
				OnSync ();
				break;

			case IcotrayCId.mnuHelp:
				OnHelpClick ();
				break;
			}
		}

		#region UI Event

		private static void OnRegisterClick () {
			// Re-entry guard: while the modal sign-out question is open, a second click returns at
			// once.
			if (lockOnRegisterClick)
				return;

			try {
				lockOnRegisterClick = true;
				if (RegistrationAssistant.Instance.IsRegistered) {
					// Button2 is the default, so pressing Enter answers No and sign-out needs an
					// explicit Yes.
					if (MessageBox.Show ("Are you sure you want to sign out from LiveDox (Y/N) ?", "LiveDox", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						return;

					DoSignout ();
				} else {
					DoSignup ();
				}
			} catch (System.Exception e) {
				Errors.OnError (typeof (Tray), e);
			} finally {
				// Runs after a declined prompt or a caught error too, so the lock never stays set.
				lockOnRegisterClick = false;
			}
		}

		private static void OpenLiveDoxDocumentsExplorer () {
			var explorerWindow = new AllaVelExplorerWindow ();
			explorerWindow.SetUIFacade (facade);
			explorerWindow.StartPosition = FormStartPosition.CenterScreen;

			// The zero handle gives the window no owner window.
			General.Instance.ShowForm (explorerWindow, new DialogParent (System.IntPtr.Zero), true);
		}

		private static void OnOpenWebPortalClick () {
			ProcessAssistant.Instance.Start (Configuration.Instance.PortalURL ());
		}

		private static void OnOpenManageWorkspaces () {
			try {
				var gateway = OutlookRequestsGateway.Instance;
				gateway.FireOpenManageWorkspaceDialog (facade.ID);
			} catch (System.Exception e) {
				// Gateway failures only reach debug output, unlike registration errors, which go
				// to Errors.OnError.
				Debug.WriteLine (e.Message);
			}
		}

		private static void OnSync () {
			ServiceCommunication.Instance.SynchronizeCollaboration ();
		}

		private static void OnHelpClick () {
			ProcessAssistant.Instance.Start ("http://help-portal.example/Support/");
		}

		#endregion

		#region Registration

		private static void DoSignup () {
			SignupAssistant.Instance.OpenSignupForm (null, null, false);
		}

		private static void DoSignout () {
			SignupAssistant.Instance.Logout ();
		}

		#endregion
	}
}
