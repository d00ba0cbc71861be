/*
 * Service contract for documents identified by a UID: uploading from a local path, getting a URL,
 * updating, deleting, publishing and several status checks. It also exposes an event that carries
 * SOAP request arguments.
 */
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using System;

namespace Talnenor.Server.Client
{
    public interface IDocumentsService : IService
    {
        bool UploadDocument(string UID, string FullPath, bool Update , string CommandKey , bool Pending );

        string GetDocumentUrl(string UID);

        long UpdateDocument(string UID, bool Force, string CommandKey);

        void ExecutePendingUploads();

        bool DeleteDocument(string UID, string CommandKey);

        bool IsDocumentExist(string UID);

        bool IsDocumentLocked(string UID);

        bool IsDocumentUploaded(string UID);

        bool IsRootUIDInUse ( string RootUID );

        bool PublishDocument(string UID, bool Publish);

        event EventHandler<SoapRequestEventArgs> SoapRequest;
    }
}
