/*
 * Holds an entry's IDs and path, plus two values that are looked up again on every read, with uuid
 * depending on VersionID and VersionID depending on ImperaID.
 */
namespace lbxutl32.Remote
{
  class CDocStackInfo
  {
    private long id = 0;
    public long ID { get => id; set => id = value; }

    private long imperaId = 0;
    public long ImperaID { get => imperaId; set => imperaId = value; }

    private string path;
    public string Path { get => path; set => path = value; }

    /// <summary>
    /// Nothing is cached: each read queries CollaborationSpaces using ImperaID and converts the
    /// field to long.
    /// </summary>
    internal long VersionID
    {
      get
      {
        return System.Convert.ToInt64(lbxutl32.Db.Synchronizer.CAPP.SQlReadField("CollaborationSpaces", "ImperaID", lbxutl32.Db.Synchronizer.SQL_FIELD_LONG("id", ImperaID)));
      }
    }

    /// <summary>
    /// Each read first resolves VersionID, so it costs two lookups, then reads that attachment's
    /// uid field.
    /// </summary>
    internal string uuid
    {
      get
      {
        return System.Convert.ToString(lbxutl32.Db.Synchronizer.ReadField(lbxutl32.MSO.objtype.attachment, VersionID, "uid"));
      }
    }

    private string piidUuid;
    internal string piiduuid { get => piidUuid; set => piidUuid = value; }
  }
}
