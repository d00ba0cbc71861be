/*
 * Service contract through which activity on a document, keyed by UID, is reported.
 */
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using Talnenor.Server.API;

namespace Talnenor.Server.Client
{
    public interface IDocumentsMonitor : IService
    {
        void Report ( string UID , DocumentAction Activity );
    }
}
