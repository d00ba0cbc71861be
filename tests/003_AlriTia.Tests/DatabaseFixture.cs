using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GardaRia.Talnenor.Installer.Execute;
using Microsoft.Win32;
using Tests.Shared;
using Xunit;

// WinForms under Mono keeps one UI thread: the window tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlriTia.Tests
{
    /// <summary>
    /// The user's local database in a temp folder (the SQLite stand-in of stubs/SqliteServer registered for 017's
    /// CLSID, the schema created by 016's SetupForm) and the user signed in through 002's SignupAssistant against the
    /// web-service stand-in on a free 127.0.0.1 port, with the user's people row as the worker's start-up writes it.
    /// Every registry value the product may write is saved first and restored at the end; the folder is deleted.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        const string Company = @"Software\GardaRia", Product = Company + @"\Impera", Client = Product + @"\Client",
            Clsid = SavedRegistry.Clsid;
        static readonly string[] Values = { "CU|" + Company + "|ServicesHost", "CU|" + Product + "|ImperaDataSource", "CU|" + Product + "|ProductUpdate",
            "CU|" + Product + "|UserIdentity", "CU|" + Product + "|NotificationsCheckPoint", "CU|" + Clsid + "|CodeBase", "CU|" + Clsid + "|Class",
            "CU|" + Client + "|ClientUID", "CU|" + Client + "|PrimaryIdentity", "CU|" + Client + "|LowerBound", "CU|" + Client + "|UpperBound",
            "CU|" + Client + "|Registration", "CU|" + Client + "|NotificationsCheckPoint", "CU|" + Client + "|UserIdentity" };
        readonly SavedRegistry saved;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "AlriTia.Tests." + Guid.NewGuid().ToString("N"));
        readonly ServicesServer.ServicesServer server = new ServicesServer.ServicesServer();

        public DatabaseFixture()
        {
            saved = new SavedRegistry(Values);
            server.Start("http://127.0.0.1:" + SavedRegistry.FreeLoopbackPort() + "/", Path.Combine(Folder, "server"));
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Company, "ServicesHost", server.Prefix);

            SqliteServer.RemoteSQliteServer.Register(Clsid);
            Talnenor.Installer.Database.Settings.ImperaDataSource = Path.Combine(Folder, "impera.db");
            using (var form = new SetupForm(null)) form.CreateDatabases();

            string message;
            Assert.True(QuariVia.Assistants.SignupAssistant.Instance.Signup("Ann", "Lee", "ann." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com", "secret", out message), message);
            QuariVia.Assistants.General.Instance.ValidateMyUser();
        }

        public void Dispose()
        {
            try
            {
                foreach (Form form in ToList(Application.OpenForms))
                    form.Dispose();
                QuariVia.Assistants.SignupAssistant.Instance.Logout();
                server.Stop();
            }
            finally
            {
                saved.Restore();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
        }

        static List<Form> ToList(FormCollection forms)
        {
            var list = new List<Form>();
            foreach (Form f in forms) list.Add(f);
            return list;
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    /// <summary>Reaches the windows' own controls and handlers, and answers the message boxes they show.</summary>
    static class Ui
    {
        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Clicks the control as the user would (its OnClick raises Click).</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Runs the action; a message box it shows is answered with the given button and its caption returned.</summary>
        public static string Answer(Action action, DialogResult answer)
        {
            string caption = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        caption = f.Text;
                        f.DialogResult = answer;
                        timer.Stop();
                        break;
                    }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return caption;
        }

        public static T OpenForm<T>() where T : Form
        {
            Application.DoEvents();
            foreach (Form f in Application.OpenForms)
                if (f is T) return (T)f;
            return null;
        }
    }
}
