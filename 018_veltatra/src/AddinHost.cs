/*
 * Creates one Outlook application wrapper and one document host the first time the class is used,
 * then subscribes static handlers to Outlook application, explorer and inspector events and to
 * module-control events. The two wrappers are assigned before any subscription, because the
 * application hooks read event sources through the Outlook field. Most handlers have empty bodies.
 * Only closing an explorer or an inspector does work: the parent of the closing window is passed
 * to CCHRNClient.Close.
 */
using veltatra.Interop.Documents;
using veltatra.Interop.Office;
using veltatra.Office.Outlook;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using veltatra.Windows.Panes;
using veltatra.Windows.Remote;
using veltatra.Windows.Sidbar;
using veltatra.Windows.Splt;
using veltatra.WinAPI;
/// <summary>
/// 不启用COM组件
/// </summary>
[ComVisible(false)]
internal static class AddinHost
{
    public static readonly OLApplication Outlook;
    public static readonly TDocAppHost DocumentHost;

    /// <summary>
    /// Runs once, before the first use of any member. The field assignments come first because
    /// HookApplicationEvents dereferences AddinHost.Outlook and would fail if it were still null.
    /// </summary>
    static AddinHost() {
        AddinHost.Outlook = new OLApplication();
        AddinHost.DocumentHost = new TDocAppHost();
        AddinHost.HookApplicationEvents(true);
        AddinHost.HookModuleEvents(true);
    }

    private static void OnMapiLogonComplete(ApplicationEvents_10_SinkHelper application) {
    }

    private static void OnQuit(ApplicationEvents_10_SinkHelper application) {
    }

    private static void OnExplorerClose(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer) {
        // Passes explorer.Parent, not the sink helper itself, so the close call gets the explorer
        // object that owns the event source.
        CCHRNClient.Close(explorer.Parent);
    }

    private static void OnBeforeFolderSwitch(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer, object target, ref bool cancel) {
    }

    private static void OnFolderSwitch(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer) {
    }

    private static void OnNewExplorer(OLExplorersAdviseSink sink, OLExplorer explorer) {
    }

    private static void OnSelectionChange(OLExplorersAdviseSink sink, ExplorerEvents_10_SinkHelper explorer) {
    }

    private static void OnInspectorClose(OLInspectorsAdviseSink sink, InspectorEvents_10_SinkHelper inspector) {
        // Mirrors the explorer case for inspector windows and passes inspector.Parent to the same
        // close call.
        CCHRNClient.Close(inspector.Parent);
    }

    private static void OnNewInspector(OLInspectorsAdviseSink sink, OLInspector inspector) {
    }

    private static void OnGetUserControl(TPane pane) {
    }

    private static void OnGetSidebarControl(OLSidebar sidebar) {
    }

    private static void OnGetDropdownControl(TDrop drop, ref Control control) {
    }

    private static void OnSidebarStateChanged(OLSidebar sidebar) {
    }

    private static void OnButtonClick(EComBtn_SinkHelper button, object control, ref bool cancelDefault) {
    }

    private static void OnDocWindowClose(nint handle) {
    }

    private static void OnItemSend(OLItem item) {
    }

    private static void OnNewOpusView(TOpusView view) {
    }

    /// <summary>
    /// Subscribes to three sources on the Outlook wrapper: its application Events object, its
    /// ExplorersAdviseSink and its InspectorsAdviseSink. Explorer close and inspector close are the
    /// only subscriptions here whose handlers do anything.
    /// </summary>
    private static void HookApplicationEvents(bool attach) {
        AddinHost.Outlook.Events.E_MAPILogonComplete += new IApplicationEvents_10_MAPILogonComplete(OnMapiLogonComplete);
        AddinHost.Outlook.Events.E_Quit += new IApplicationEvents_10_Quit(OnQuit);
        AddinHost.Outlook.ExplorersAdviseSink.E_Explorers_NewExplorer += new ExplorersEx_NewExplorer(OnNewExplorer);
        AddinHost.Outlook.ExplorersAdviseSink.E_Explorer_FolderSwitch += new ExplorersEx_Notify1(OnFolderSwitch);
        AddinHost.Outlook.ExplorersAdviseSink.E_Explorer_BeforeFolderSwitch += new ExplorersEx_BeforeFolderSwitch(OnBeforeFolderSwitch);
        AddinHost.Outlook.ExplorersAdviseSink.E_Explorer_Close += new ExplorersEx_Notify1(OnExplorerClose);
        AddinHost.Outlook.ExplorersAdviseSink.E_Explorer_SelectionChange += new ExplorersEx_Notify1(OnSelectionChange);
        AddinHost.Outlook.InspectorsAdviseSink.E_Inspectors_NewInspector += new OLInspectorsAdviseSink_NewInspector(OnNewInspector);
        AddinHost.Outlook.InspectorsAdviseSink.E_Inspector_Close += new OLInspectorsEx_10_Notify1(OnInspectorClose);
    }

    /// <summary>
    /// Subscribes to static events on E_ModuleControl, so this step does not depend on the Outlook
    /// instance. Every handler wired here has an empty body.
    /// </summary>
    private static void HookModuleEvents(bool attach) {
        E_ModuleControl.E_GetSidebarControl += new CtrlEvent_OLSidebar(OnGetSidebarControl);
        E_ModuleControl.E_GetUserControl += new CtrlEvent_GetControl(OnGetUserControl);
        // The event name is spelled E_DocWidnowClose on E_ModuleControl and has to be written that
        // way.
        E_ModuleControl.E_DocWidnowClose += new TFrame(OnDocWindowClose);
        E_ModuleControl.E_BarCtrlEvent_Click += new ICommandBarButtonEvents_Click(OnButtonClick);
        E_ModuleControl.E_GetDropdownControl += new CtrlEvent_GetDropdownControl(OnGetDropdownControl);
        E_ModuleControl.E_SidebarStateChanged += new CtrlEvent_OLSidebar(OnSidebarStateChanged);
        E_ModuleControl.E_OLItemSend += new OLEvent_ItemSend(OnItemSend);
        E_ModuleControl.E_NewOpusView += new TOpusPane(OnNewOpusView);
    }
}
