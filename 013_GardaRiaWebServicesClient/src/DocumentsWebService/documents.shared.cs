/*
 * Lets each Ex data type and its counterpart convert implicitly in both directions, so code can
 * assign one to the other without writing a cast. Every operator hands the work to the Casting
 * helper for that type pair, reached through its Default member.
 */
namespace GardaRia.Web.Services.Client.DocumentsWebService {
    internal class DocumentCollaborationInfoArray {
        public static implicit operator DocumentCollaborationInfoArray(DocumentCollaborationInfoArrayEx value) {
            return GardaRia.Web.Services.Client.Casting<DocumentCollaborationInfoArrayEx, DocumentCollaborationInfoArray>.Default.Cast(value);
        }
        
        /// <summary>
        /// The reverse direction uses the same Casting type pair, Ex first, but calls CastEx so
        /// that the result is the Ex type.
        /// </summary>
        public static implicit operator DocumentCollaborationInfoArrayEx(DocumentCollaborationInfoArray value) {
            return GardaRia.Web.Services.Client.Casting<DocumentCollaborationInfoArrayEx, DocumentCollaborationInfoArray>.Default.CastEx(value);
        }
    }

    internal class DocumentCollaborationInfo {
        public static implicit operator DocumentCollaborationInfo(DocumentCollaborationInfoEx value) {
            return GardaRia.Web.Services.Client.Casting<DocumentCollaborationInfoEx, DocumentCollaborationInfo>.Default.Cast(value);
        }
        
        public static implicit operator DocumentCollaborationInfoEx(DocumentCollaborationInfo value) {
            return GardaRia.Web.Services.Client.Casting<DocumentCollaborationInfoEx, DocumentCollaborationInfo>.Default.CastEx(value);
        }
    }
}
