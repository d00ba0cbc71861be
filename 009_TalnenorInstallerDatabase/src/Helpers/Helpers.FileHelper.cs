namespace Talnenor.Installer.Database.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// False for a null or empty path as well as for a missing file.
        /// </summary>
        public static bool FileExists(string path)
        {
            return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path);
        }
    }
}
