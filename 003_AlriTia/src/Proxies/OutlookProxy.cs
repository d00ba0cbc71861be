/*
 * Static helpers that pass mail composition, saving documents and workspace-change confirmation on
 * to shared singleton services. The class has no state of its own, and none of these helpers needs
 * another to run first.
 */
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Windows;

namespace AlriTia.Proxies
{
    public class OutlookProxy
    {
        #region Construction
        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private OutlookProxy() {}
        #endregion

        public static void ComposeMail(string email)
        {
            Sharing.Instance.ComposeMail(email);
        }

        public static void ComposeMail(ContactClass recipient)
        {
            Sharing.Instance.ComposeMail(recipient.ID);
        }

        public static void SaveAs(BaseDocumentClass element)
        {
            string lastSaveDir;

            // The dialog gets the document name and its extension. Only an OK answer sends the
            // document ID and the chosen folder to the gateway.
            if (DialogResult.OK ==
                DialogsAssistant.SaveAsDialog(element.DocumentName, System.IO.Path.GetExtension(element.DocumentName),
                                              out lastSaveDir))
                OutlookRequestsGateway.Instance.FireSaveAsDocument(element.ID, lastSaveDir);
        }

        public static DialogResult CheckAndAlertWorkspaceDegrading(long workspaceID)
        {
            // A workspace with no members returns DialogResult.None without asking the user.
            if (!Tagging.Instance.HasMembers(workspaceID)) return DialogResult.None;

            var answer = ConfirmationProxy.Manage.WorkspaceChange();
            
            // Members are cleared only on Yes; any other answer is returned unchanged.
            if (answer == DialogResult.Yes) 
                Tagging.Instance.ClearMembers(workspaceID);

            return answer;
        }

    }
}
