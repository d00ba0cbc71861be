using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using pelvevio.sqlite32;
using Talnenor.Installer.Database;
using Talnenor.Installer.Database.Structures;

namespace GardaRia.Talnenor.Installer.Execute
{
    /// <summary>
    /// Creates or completes the local database at Settings.TalnenorDataSource from the schema shipped with 009
    /// (Structure.Schema), through 017's SQlite server, shows its progress and closes. Errors go to Program.OnError.
    /// </summary>
    public class SetupForm : Form
    {
        readonly string userIdentity;
        readonly Label status = new Label { Dock = DockStyle.Top, Height = 24, Text = "Preparing local databases..." };
        readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top };

        public SetupForm(string userIdentity)
        {
            this.userIdentity = userIdentity;
            Text = "LiveDox Setup";
            ClientSize = new Size(360, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            Controls.Add(progress);
            Controls.Add(status);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try { CreateDatabases(); }
            catch (Exception ex) { global::Talnenor.Installer.Execute.Program.OnError(ex, this); }
            Close();
        }

        /// <summary>
        /// Runs every CREATE statement of the schema on the database file (created if missing), then records the
        /// database path, the user identity and the product version it was set up for.
        /// </summary>
        public void CreateDatabases()
        {
            string path = Settings.TalnenorDataSource;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            var schema = Structure.Schema;
            progress.Maximum = schema.Count;
            var server = new CSQliteSvr32();
            if (!server.Init("pass") || !server.Open(path)) throw new InvalidOperationException("Cannot open database '" + path + "'");
            try
            {
                foreach (Structure structure in schema)
                {
                    status.Text = "Creating " + structure.Type.ToLowerInvariant() + " " + structure.Name;
                    if (!server.SQlExecute(structure.Definition)) throw new InvalidOperationException("Cannot create " + structure.Name);
                    progress.Value++;
                    Refresh();
                }
            }
            finally
            {
                server.Close();
                server.Release();
            }
            Settings.ImperaDataSource = path;
            if (!string.IsNullOrEmpty(userIdentity)) Settings.UserIdentity = userIdentity;
            Settings.ProductUpdate = Settings.ProductVersion;
        }
    }
}
