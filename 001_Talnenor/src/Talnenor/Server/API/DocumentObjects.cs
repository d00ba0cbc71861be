/*
 * Groups three long constants, named for documents, videos and pictures, as shared identifiers.
 */
namespace Talnenor.Server.API
{
    public static class DocumentObjects
    {
        public const long Documents = 3105;
        public const long Videos = 3107;
        public const long Picture = 3108;
    }
}
