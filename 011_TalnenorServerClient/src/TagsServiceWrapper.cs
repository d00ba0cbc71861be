using GardaRia.Web.Services;
using GardaRia.Web.Services.Client.TagsWebService;

namespace Talnenor.Server.Client
{
    /// <summary>
    /// Forwards each typed tags request to the web service proxy; a missing proxy yields null.
    /// </summary>
    internal static class TagsServiceWrapper
    {
        public static Response<long> GetResponse(GardaRia.Web.Services.Client.TagsWebService.TagsService Service, AddTagArgsEx e)
        {
            return Service != null ? new Response<long>(Service.AddTag(e)) : null;
        }

        public static Response<bool> GetResponse(GardaRia.Web.Services.Client.TagsWebService.TagsService Service, UpdateTagArgsEx e)
        {
            return Service != null ? new Response<bool>(Service.UpdateTag(e)) : null;
        }

        public static Response<bool> GetResponse(GardaRia.Web.Services.Client.TagsWebService.TagsService Service, DeleteTagArgsEx e)
        {
            return Service != null ? new Response<bool>(Service.DeleteTag(e)) : null;
        }

        public static Response<bool> GetResponse(GardaRia.Web.Services.Client.TagsWebService.TagsService Service, HasTagChangedArgsEx e)
        {
            return Service != null ? new Response<bool>(Service.HasTagChanged(e)) : null;
        }
    }
}
