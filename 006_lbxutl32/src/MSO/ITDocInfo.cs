using System;
using System.Data;
using System.IO;
using veltatra;
using veltatra.Interop.Documents;
using lbxutl32.Db;

namespace lbxutl32.MSO
{
    /// <summary>
    /// An Office document (Word, PowerPoint, Excel) with its Documents and CollaborationSpaces rows,
    /// found by the piidUUID kept in the file's custom properties.
    /// </summary>
    public sealed class ITDocInfo : IDisposable
    {
        readonly ITDoc m_Doc;
        public ITDocInfo(ITDoc doc)
        {
            m_Doc = doc;
            FullName = doc?.FullName;
            Name = doc?.Name;
            try { if (File.Exists(FullName)) piidUUID = Convert.ToString(UCOMIEX.ReadPidNameUUID(FullName)); }
            catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex.Message); }
        }
        public string FullName { get; }
        public string Name { get; }
        public string Extension => Path.GetExtension(FullName ?? string.Empty);
        /// <summary>The document is stored in a file and has no unsaved changes.</summary>
        public bool Saved => null != m_Doc && m_Doc.Saved && File.Exists(FullName);
        public bool Deleted => !File.Exists(FullName);
        public long Size => File.Exists(FullName) ? new FileInfo(FullName).Length : 0;
        public DateTime Crdate => File.GetCreationTime(FullName);
        public DateTime Mfdate => File.GetLastWriteTime(FullName);
        public long StampPrimary => CCOM.GetFileStamp(FullName, false);
        public long StampSecondary => CCOM.GetFileStamp(FullName, false);
        public string piidUUID { get; set; }
        /// <summary>The file's content, when the caller has read it.</summary>
        public object Blob { get; set; }

        /// <summary>Documents row of this document, 0 when none.</summary>
        public long ID => Read("SELECT id FROM Documents WHERE piidUUID = @u");
        /// <summary>CollaborationSpaces row of this document, 0 when none.</summary>
        public long ConnectionId => Read("SELECT id FROM CollaborationSpaces WHERE piidUUID = @u");
        public long CollaborationSpaceId { get; set; }
        /// <summary>The item the document's space belongs to (CollaborationSpaces.ImperaID).</summary>
        public long TalnenorId => Read("SELECT ImperaID FROM CollaborationSpaces WHERE piidUUID = @u");
        public long ImperaId => TalnenorId;
        /// <summary>The rows of both tables are found by the document's piidUUID.</summary>
        public string SQL_CONNECTION => Synchronizer.SQL_FIELD_STRING("piidUUID", piidUUID);

        long Read(string zStmt)
        {
            if (string.IsNullOrEmpty(piidUUID)) return 0;
            DataRow r = CMpiObj.Row(zStmt, "@u", piidUUID);
            return null == r || r[0] is DBNull ? 0 : Convert.ToInt64(r[0]);
        }

        /// <summary>Synchronizing needs a saved, writable file; resetting needs an existing space.</summary>
        public bool AllowSink(bool fSync) => fSync ? (File.Exists(FullName) && !m_Doc.Readonly) : ConnectionId > 0;
        /// <summary>Drops the document's connection to the item Id (its space), so it shows as not connected until connected again.</summary>
        public bool Reset(long Id) => ConnectionId > 0 && TalnenorId == Id && Synchronizer.CAPP.SQlDelete("CollaborationSpaces", Synchronizer.SQL_FIELD_LONG("id", ConnectionId));
        /// <summary>A synchronized document keeps the hash of its content.</summary>
        public bool IsHashRequired => ID > 0;
        public string ComputeHashContent()
        {
            byte[] b = Blob as byte[];
            if (null == b && File.Exists(FullName)) b = File.ReadAllBytes(FullName);
            return null == b ? null : QuariVia.StgEx.FileStgEx.ComputeHash(b, out int size);
        }
        public bool UpdateContentHash()
        {
            long id = ID;
            return id > 0 && Synchronizer.CAPP.SQlUpdate("Documents", "hash2", Synchronizer.SQL_FIELD_LONG("id", id), ComputeHashContent());
        }
        public void Dispose() { Blob = null; }
    }
}
