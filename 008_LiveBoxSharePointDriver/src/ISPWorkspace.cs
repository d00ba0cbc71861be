/*
 * Declares a workspace contract with a settable name, two settable flags, three parameterless
 * upload operations and creation from another workspace.
 */
namespace LiveBoxSharePointDriver
{
    interface ISPWorkspace
    {
        string Name { get; set; }
        bool ShowingInQuickLaunch { get; set; }
        bool ShowingInTopLinkBar { get; set; }
        void UploadDocument();
        void UploadTask();
        void UploadDiscussion();
        void CreateWorkspace(ISPWorkspace workspace);

    }
}
