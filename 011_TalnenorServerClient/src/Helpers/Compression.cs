using System.IO;
using System.IO.Compression;
using System.Text;

namespace Talnenor.Server.Client
{
    /// <summary>
    /// GZip packing of the XML and binary payloads exchanged with the server (UTF-8 text).
    /// </summary>
    internal static class Compression
    {
        public static byte[] Compress(string value)
        {
            if (string.IsNullOrEmpty(value)) return new byte[0];
            byte[] data = Encoding.UTF8.GetBytes(value);
            using (MemoryStream mem = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(mem, CompressionMode.Compress, true))
                    zip.Write(data, 0, data.Length);
                return mem.ToArray();
            }
        }

        public static string Decompress(byte[] value)
        {
            byte[] data = DecompressArray(value);
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        public static byte[] DecompressArray(byte[] value)
        {
            if (value == null) return null;
            if (value.Length == 0) return value;
            using (MemoryStream source = new MemoryStream(value, false))
            using (GZipStream zip = new GZipStream(source, CompressionMode.Decompress))
            using (MemoryStream target = new MemoryStream())
            {
                zip.CopyTo(target);
                return target.ToArray();
            }
        }
    }
}
