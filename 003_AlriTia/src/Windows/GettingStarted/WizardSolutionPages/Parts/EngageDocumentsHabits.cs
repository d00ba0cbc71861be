/*
 * Wizard page part that asks where the user keeps documents: on this computer, in a server folder,
 * or in web folders. The radio handler and the two link-label handlers keep a chosen folder for
 * each folder option, reset the cached Habits snapshot and recompute Valid. Valid raises
 * ValidChanged only when its value actually changes. Habits turns the current choice into a
 * UserHabits object for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using QuariVia.Assistants;
using QuariVia.Assistants.WizardAssistant;
using Ext = AlriTia.Extra.More;

namespace AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts {
	[ToolboxItem(false)]
	public partial class EngageDocumentsHabits : UserControl {

		#region .ctor

		public EngageDocumentsHabits() {
			InitializeComponent();
		}

		#endregion .ctor

		#region Properties

		public string Title {
			get {
				return labelTitle.Text;
			}
			set {
				labelTitle.Text = value;
			}
		}

		#endregion Properties

		private const string browseLocation = "Click here to choose location";

		/// <summary>
		/// CheckedChanged fires both for the button being cleared and for the one being set, so the
		/// state after the second call is what counts. Only the link of the selected option is
		/// enabled, and local or server counts as valid only once a folder has been picked.
		/// </summary>
		private void radio_CheckedChanged(object sender, EventArgs e) {
			linkLocationLocal.Enabled = radioLocal.Checked;
			linkLocationServer.Enabled = radioServer.Checked;
			habits = null;
			Valid = (radioLocal.Checked && !String.IsNullOrEmpty(localLocation)) ||
				radioWeb.Checked || (radioServer.Checked && !String.IsNullOrEmpty(serverLocation));
		}

		private string localLocation;
		private string serverLocation;

		/// <summary>
		/// A click on the path part carries the folder in LinkData and opens it if it still exists.
		/// Any other link, including the label's initial whole-text link, shows the folder dialog.
		/// </summary>
		private void linkLocationLocal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (e.Link.LinkData != null && System.IO.Directory.Exists(e.Link.LinkData.ToString())) {
				Cursor.Current = Cursors.WaitCursor;
				ProcessAssistant.Instance.Start(e.Link.LinkData.ToString());
				Cursor.Current = Cursors.Default;
				return;
			}

			FolderBrowserDialog fbd = new FolderBrowserDialog() {
				SelectedPath = localLocation,
				RootFolder = Environment.SpecialFolder.MyComputer
			};
			System.Windows.Forms.DialogResult res = fbd.ShowDialog();
			if (res == DialogResult.OK) {
				localLocation = fbd.SelectedPath;
				habits = null;
				string text = AlriTia.Extra.More.Win32API.TruncatePath(fbd.SelectedPath, 40);
				int pathLinkLength = text.Length;
				// The truncated path is padded to exactly 40 characters so the "here" of " Click
				// here to change" always starts at index 47. For example, a 25-character path gets
				// a link over characters 0 to 24 that opens the folder, and a second link with no
				// data over "here" that reopens the dialog.
				text += @"                                        ";
				text = text.Substring(0, 40);
				linkLocationLocal.Text = String.Format("{0} Click here to change", text);
				linkLocationLocal.Links.Clear();
				linkLocationLocal.Links.Add(0, pathLinkLength, localLocation);
				linkLocationLocal.Links.Add(47, 4, null);
				Valid = true;
			} else {
				// Cancelling marks the page invalid but keeps the previously chosen folder.
				Valid = false;
			}
		}

		private void linkLocationServer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (e.Link.LinkData != null && System.IO.Directory.Exists(e.Link.LinkData.ToString())) {
				Cursor.Current = Cursors.WaitCursor;
				ProcessAssistant.Instance.Start(e.Link.LinkData.ToString());
				Cursor.Current = Cursors.Default;
				return;
			}

			FolderBrowserDialog fbd = new FolderBrowserDialog() {
				SelectedPath = serverLocation,
				RootFolder = Environment.SpecialFolder.MyComputer
			};
			System.Windows.Forms.DialogResult res = fbd.ShowDialog();
			if (res == DialogResult.OK) {
				serverLocation = fbd.SelectedPath;
				habits = null;
				string text = AlriTia.Extra.More.Win32API.TruncatePath(fbd.SelectedPath, 40);
				int pathLinkLength = text.Length;
				text += @"                                        ";
				text = text.Substring(0, 40);
				linkLocationServer.Text = String.Format("{0} Click here to change", text);
				linkLocationServer.Links.Clear();
				linkLocationServer.Links.Add(0, pathLinkLength, serverLocation);
				// Same layout as the local link: the path link holds the server folder, and the
				// "here" link has no data so it reopens the dialog.
				linkLocationServer.Links.Add(47, 4, null);
				Valid = true;
			} else {
				Valid = false;
			}
		}

		private bool valid;
		public bool Valid {
			get {
				return valid;
			}
			private set {
				if (valid == value) return;
				valid = value;
				InvokeValidChanged();
			}
		}

		private UserHabits habits;
		public UserHabits Habits {
			get {
				// The snapshot is rebuilt on every read while the page is invalid. While Valid
				// stays true, the snapshot is reused until the choice or a folder changes.
				if (habits == null || !valid)
					habits = new UserHabits() {
						LocationLocal = radioLocal.Checked,
						LocationServer = radioServer.Checked,
						WebFolder = radioWeb.Checked,
						Location = radioLocal.Checked ? localLocation :
							radioServer.Checked ? serverLocation : null
					};
				return habits;
			}
		}

		#region Event ValidChanged

		private EventHandler validChanged;
		public event EventHandler ValidChanged {
			// The delegate is recombined and swapped in with CompareExchange, retrying if another
			// thread changed it in between, so no handler is lost.
			add {
				EventHandler previous, newValue;
				do {
					previous = validChanged;
					newValue = (EventHandler)(Delegate.Combine(previous, value));
				} while (System.Threading.Interlocked.CompareExchange
					(ref validChanged, newValue, previous) != previous);
			}
			remove {
				EventHandler previous, newValue;
				do {
					previous = validChanged;
					newValue = (EventHandler)(Delegate.Remove(previous, value));
				} while (System.Threading.Interlocked.CompareExchange
					(ref validChanged, newValue, previous) != previous);
			}
		}

		private void InvokeValidChanged() {
			// Reading the field once into a local keeps the null check and the call on the same
			// delegate even if a handler is removed meanwhile.
			EventHandler handler = validChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion Event ValidChanged

	}
}
