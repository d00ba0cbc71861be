/*
 * Shared constants; MaximumFileSize evaluates to 10 * 1024 * 1024 = 10485760.
 */
namespace Talnenor.Server.API
{
    public static class Settings
    {
        public const long MaximumFileSize = 10 * 1024 * 1024;
    }
}
