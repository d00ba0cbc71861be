using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace lbxutl32.Remote
{
    /// <summary>The documents closed in the hosts, in the order the close notices came.</summary>
    internal sealed class CDocStack
    {
        public readonly List<CDocStackInfo> Documents = new List<CDocStackInfo>();
    }

    /// <summary>uuids of documents opened before they had an item id, kept for filing later.</summary>
    internal sealed class CDocAutostack
    {
        public readonly List<string> Items = new List<string>();
        public void Add(string uuid)
        {
            lock (Items) if (!Items.Contains(uuid)) Items.Add(uuid);
        }
    }

    /// <summary>
    /// Reports deleted files. The shell's change notifications are Windows' own; a file system
    /// watcher on the user's documents does the work, its events raised on the window's thread.
    /// </summary>
    internal sealed class Shellnotify32 : IDisposable
    {
        FileSystemWatcher m_Watcher;
        public event e_vas E_Afterfiledeleted;

        /// <summary>Starts watching; the window given receives the events on its thread.</summary>
        public void Loadhandle(IntPtr H)
        {
            if (null != m_Watcher) return;
            try
            {
                string root = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                if (!Directory.Exists(root)) return;
                m_Watcher = new FileSystemWatcher(root) { IncludeSubdirectories = true, SynchronizingObject = Control.FromHandle(H) };
                m_Watcher.Deleted += (s, e) => E_Afterfiledeleted?.Invoke(e.FullPath);
                m_Watcher.EnableRaisingEvents = true;
            }
            catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex.Message); }
        }
        public void Dispose() { m_Watcher?.Dispose(); m_Watcher = null; }
    }
}
