/*
 * Carries the arguments of a real-time notifications request as public fields and can save them to
 * a file and load them back through SerializationHelper.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace Talnenor.Server.API.Test
{
  [Serializable]
  public sealed class GetRealTimeNotificationsArgs
  {
    public int Version;

    public bool OnlyMe;

    public string User;

    public string Client;

    public long[] Tags;

    public bool NewStation;

    public long CheckPoint;

    public int Timeout;

    public GetRealTimeNotificationsArgs()
    {
      if (this.Tags != null && this.Tags.Length <= 0)
        this.Tags = null;
    }
    
    [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
    public void WriteToFile(string location)
    {
      // FileMode.CreateNew fails when the file exists, so any existing file is deleted first.
      if (System.IO.File.Exists(location))
        System.IO.File.Delete(location);
      byte[] buffer = SerializationHelper.Serialize<GetRealTimeNotificationsArgs>(this);
      using (System.IO.FileStream fstream = new System.IO.FileStream(location, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write))
      {
        fstream.Write(buffer, 0, buffer.Length);
        fstream.Close();
      }
    }

    [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
    public static GetRealTimeNotificationsArgs ReadFromFile(string location)
    {
      var buffer = new byte[] { };
      using (System.IO.FileStream fstream = new System.IO.FileStream(location, System.IO.FileMode.Open, System.IO.FileAccess.Read))
      {
        using (var ms = new System.IO.MemoryStream())
        {
          // Reads in 4000-byte blocks until Read returns 0, collecting the whole file in memory
          // before deserializing it.
          byte[] block = new byte[4000];
          int read = fstream.Read(block, 0, block.Length);
          while (read > 0)
          {
            ms.Write(block, 0, read);
            read = fstream.Read(block, 0, block.Length);
          }
          fstream.Close();
          buffer = ms.ToArray();
        }
      }

      return SerializationHelper.Deserialize<GetRealTimeNotificationsArgs>(buffer);
    }
  }
}
