using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace veltatra.Office.Outlook
{
  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_AdvancedSearchStopped(ApplicationEvents_10_SinkHelper sender, object SearchObject);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_ItemSend(ApplicationEvents_10_SinkHelper sender, object Item, ref bool Cancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_MAPILogonComplete(ApplicationEvents_10_SinkHelper sender);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_NewMail(ApplicationEvents_10_SinkHelper sender);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_OptionsPagesAdd(ApplicationEvents_10_SinkHelper sender,
                                                             object Pages);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_Quit(ApplicationEvents_10_SinkHelper sender);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_Reminder(ApplicationEvents_10_SinkHelper sender, object Item);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events.
  /// </summary>
  [ComVisible(false)]
  public delegate void IApplicationEvents_10_Startup(ApplicationEvents_10_SinkHelper sender);

  /// <summary>
  /// Exposes the events of an Outlook explorer window.
  /// </summary>
  [ComImport]
  [Guid("0006300F-0000-0000-C000-000000000046")]
  [ComVisible(false)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IExplorerEvents_10
  {
    /// <summary>
    /// DispIds must match the Outlook type library, because IDispatch events are delivered by
    /// DispId and not by method name or declaration order.
    /// </summary>
    [DispId(61441)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Activate();

    [DispId(61442)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint FolderSwitch();

    /// <summary>
    /// The folder arrives as a raw IDispatch, so it has to be cast to the Outlook folder type
    /// before its members can be used.
    /// </summary>
    [DispId(61443)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeFolderSwitch([In][MarshalAs(UnmanagedType.IDispatch)] object NewFolder,
                            [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

    [DispId(61444)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint ViewSwitch();

    /// <summary>
    /// NewView is marshalled as a VARIANT (Struct), not as IDispatch, so the managed object is
    /// whatever the variant holds.
    /// </summary>
    [DispId(61445)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeViewSwitch([In][MarshalAs(UnmanagedType.Struct)] object NewView,
                          [In][Out] ref bool Cancel);

    [DispId(61446)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Deactivate();

    /// <summary>
    /// This member returns void while its neighbours return uint; a change to it must keep the
    /// PreserveSig signature in step with the sink that implements it.
    /// </summary>
    [DispId(61447)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    void SelectionChange();

    [DispId(61448)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Close();

    /// <summary>
    /// The 64017 to 64020 range is shared with InspectorEvents_10, so the same window-state cancel
    /// handling applies to both.
    /// </summary>
    [DispId(64017)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeMaximize([In][Out] ref bool Cancel);

    [DispId(64018)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeMinimize([In][Out] ref bool Cancel);

    [DispId(64019)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeMove([In][Out] ref bool Cancel);

    [DispId(64020)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeSize([In][Out] ref bool Cancel);

    /// <summary>
    /// The copy, cut and paste events use the 6401x DispIds, which lie below the window-state
    /// events even though they are declared after them.
    /// </summary>
    [DispId(64014)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    void BeforeItemCopy([In][Out] ref bool Cancel);

    [DispId(64015)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    void BeforeItemCut([In][Out] ref bool Cancel);

    /// <summary>
    /// A handler may replace ClipboardContent through the ref parameter, and the new value is
    /// passed back to the caller.
    /// </summary>
    [DispId(64016)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    void BeforeItemPaste([In][Out][MarshalAs(UnmanagedType.Struct)] ref object ClipboardContent,
                         [In][MarshalAs(UnmanagedType.IDispatch)] object TargetFolder,
                         [In][Out] ref bool Cancel);
  }

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="IExplorerEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void IExplorerEvents_10_BeforeFolderSwitch(ExplorerEvents_10_SinkHelper sender,
                                                             object NewFolder, ref bool Cancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="IExplorerEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void IExplorerEvents_10_BeforeItemPaste(ExplorerEvents_10_SinkHelper sender,
                                                          ref object ClipboardContent,
                                                          object TargetFolder, ref bool Cancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="IExplorerEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void IExplorerEvents_10_BeforeViewSwitch(ExplorerEvents_10_SinkHelper sender,
                                                           object NewView, ref bool Cancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="IExplorerEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void IExplorerEvents_10_Notify1(ExplorerEvents_10_SinkHelper sender);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="IExplorerEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void IExplorerEvents_10_Notify2(ExplorerEvents_10_SinkHelper sender, ref bool Cancel);

  /// <summary>
  /// Provides access to the events defined for the Explorers collection.
  /// </summary>
  [ComImport]
  [Guid("00063078-0000-0000-C000-000000000046")]
  [ComVisible(false)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IExplorersEvents
  {
    /// <summary>
    /// NewExplorer uses DispId 61441, the same number as Activate; DispIds only have to be unique
    /// within a single interface.
    /// </summary>
    [DispId(61441)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint NewExplorer([In][MarshalAs(UnmanagedType.IDispatch)] object Explorer);
  }

  /// <summary>
  /// Unlike the other delegates, this one takes no sender parameter, so a handler cannot tell which
  /// sink raised the event.
  /// </summary>
  [ComVisible(false)]
  public delegate void IExplorersEvents_NewExplorer(object Explorer);

  /// <summary>
  /// Represents a top level Inspector window to provide access to events defined
  /// for an Inspector window.
  /// </summary>
  [ComImport]
  [Guid("0006302A-0000-0000-C000-000000000046")]
  [ComVisible(false)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface InspectorEvents_10
  {
    /// <summary>
    /// These DispIds must be the same as the ones in IExplorerEvents_10 for the matching events,
    /// because both come from the same window event family.
    /// </summary>
    [DispId(61441)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Activate();

    [DispId(61446)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Deactivate();

    [DispId(61448)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Close();

    /// <summary>
    /// Setting Cancel to true stops the window from being maximized.
    /// </summary>
    [DispId(64017)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeMaximize([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

    [DispId(64018)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeMinimize([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

    [DispId(64019)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeMove([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

    [DispId(64020)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeSize([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
  }

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="InspectorEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void InspectorEvents_10_Notify1(InspectorEvents_10_SinkHelper sender);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="InspectorEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void InspectorEvents_10_Notify2(InspectorEvents_10_SinkHelper sender, ref bool Cancel);

  /// <summary>
  /// This is the events interface of the Inspectors collection; NewInspector fires once for each
  /// inspector window that is opened.
  /// </summary>
  [ComImport]
  [ComVisible(false)]
  [Guid("00063079-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface InspectorsEvents
  {
    [DispId(61441)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint NewInspector([In][MarshalAs(UnmanagedType.IDispatch)] object Inspector);
  }

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="InspectorsEvents"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void InspectorsEvents_NewInspector(InspectorsEvents_SinkHelper sender, object Inspector);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_AttachmentAdd(ItemEvents_10_SinkHelper src, object Attachment);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_AttachmentRead(ItemEvents_10_SinkHelper src, object Attachment);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_BeforeAttachmentSave(ItemEvents_10_SinkHelper src,
                                                         object Attachment, ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_BeforeCheckNames(ItemEvents_10_SinkHelper src, ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_BeforeDelete(ItemEvents_10_SinkHelper src, object Item,
                                                 ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Close(ItemEvents_10_SinkHelper src, ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_CustomAction(ItemEvents_10_SinkHelper src, object Action,
                                                 object Responce, ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_CustomPropertyChange(ItemEvents_10_SinkHelper src, string Name);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Forward(ItemEvents_10_SinkHelper src, object Forward,
                                            ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Open(ItemEvents_10_SinkHelper src, ref bool fOpen);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_PropertyChange(ItemEvents_10_SinkHelper src, string Name);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Read(ItemEvents_10_SinkHelper src);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Reply(ItemEvents_10_SinkHelper src, object Reply,
                                          ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_ReplyAll(ItemEvents_10_SinkHelper src, object Reply,
                                             ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Send(ItemEvents_10_SinkHelper src, ref bool fCancel);

  /// <summary>
  /// This delegate is used as a signature to listen for Outlook application events of class
  /// <see cref="ItemEvents_10"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate uint ItemEvents10_Write(ItemEvents_10_SinkHelper src, ref bool fCancel);

  /// <summary>
  /// Exposes the events of an Outlook item, such as a contact, folder, journal entry,
  /// mail item, meeting item, note, post, or task.
  /// </summary>
  [ComImport]
  [Guid("0006302B-0000-0000-C000-000000000046")]
  [ComVisible(false)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface ItemEvents_10
  {
    /// <summary>
    /// Setting fOpen to false stops the item from opening; unlike the other events, the flag has
    /// the opposite meaning to Cancel.
    /// </summary>
    [DispId(61443)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Open([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fOpen);

    /// <summary>
    /// Responce keeps that spelling as it stands; for IDispatch binding only the DispId matters, so
    /// renaming the parameter would not change the binding.
    /// </summary>
    [DispId(61446)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint CustomAction([In][MarshalAs(UnmanagedType.IDispatch)] object Action,
                      [In][MarshalAs(UnmanagedType.IDispatch)] object Responce,
                      [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    /// <summary>
    /// CustomPropertyChange and PropertyChange both receive the property name as a BSTR that is
    /// marshalled to a string.
    /// </summary>
    [DispId(61448)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint CustomPropertyChange([In][MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// Forward, Reply and ReplyAll use the 6256x DispIds, apart from the 6144x block.
    /// </summary>
    [DispId(62568)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Forward([In][MarshalAs(UnmanagedType.IDispatch)] object Forward,
                 [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    [DispId(61444)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Close([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    [DispId(61449)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint PropertyChange([In][MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// Read has no cancel flag, so a handler can only observe it.
    /// </summary>
    [DispId(61441)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Read();

    [DispId(62566)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Reply([In][MarshalAs(UnmanagedType.IDispatch)] object Reply,
               [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    [DispId(62567)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint ReplyAll([In][MarshalAs(UnmanagedType.IDispatch)] object Reply,
                  [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    /// <summary>
    /// Setting fCancel to true stops the item from being sent.
    /// </summary>
    [DispId(61445)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Send([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    /// <summary>
    /// Setting fCancel to true stops the item from being saved.
    /// </summary>
    [DispId(61442)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint Write([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    [DispId(61450)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeCheckNames([In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    [DispId(61451)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint AttachmentAdd([In][MarshalAs(UnmanagedType.IDispatch)] object Attachment);

    [DispId(61452)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint AttachmentRead([In][MarshalAs(UnmanagedType.IDispatch)] object Attachment);

    [DispId(61453)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeAttachmentSave([In][MarshalAs(UnmanagedType.IDispatch)] object Attachment,
                              [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);

    /// <summary>
    /// BeforeDelete sits alone in the 641xx range, so its DispId cannot be inferred from its
    /// neighbours.
    /// </summary>
    [DispId(64117)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    uint BeforeDelete([In][MarshalAs(UnmanagedType.IDispatch)] object Item,
                      [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool fCancel);
  }

  /// <summary>
  /// This delegate is used as a signature to listen for new inspectors reported by
  /// <see cref="OLInspectorsAdviseSink"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void OLInspectorsAdviseSink_NewInspector(OLInspectorsAdviseSink sender, OLInspector e);

  /// <summary>
  /// This delegate is used as a signature to listen for inspector events forwarded by
  /// <see cref="OLInspectorsAdviseSink"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void OLInspectorsEx_10_Notify1(OLInspectorsAdviseSink sender, InspectorEvents_10_SinkHelper e);

  /// <summary>
  /// This delegate is used as a signature to listen for cancelable inspector events forwarded by
  /// <see cref="OLInspectorsAdviseSink"/>.
  /// </summary>
  [ComVisible(false)]
  public delegate void OLInspectorsEx_10_Notify2(OLInspectorsAdviseSink sender, InspectorEvents_10_SinkHelper e,
                                                 ref bool Cancel);

  [ComVisible(false)]
  public enum OlAccountType
  {
    /// <summary>
    /// These values are passed to and from Outlook as numbers, so each must keep its explicit
    /// value; 4 (olEas in Outlook's own enum) has no member here.
    /// </summary>
    olExchange = 0,
    olImap = 1,
    olPop3 = 2,
    olHttp = 3,
    olOtherAccount = 5
  }

  [ComVisible(false)]
  public enum OlAttachmentType
  {
    /// <summary>
    /// Values 2 and 3 are skipped, so a cast from an int outside the listed values will not match a
    /// named member.
    /// </summary>
    olByValue = 1,
    olByReference = 4,
    olEmbeddeditem = 5,
    olOLE = 6
  }

  [ComVisible(false)]
  public enum OlEditorType
  {
    /// <summary>
    /// The members are listed out of numeric order; code should match on the name and never on the
    /// declaration position.
    /// </summary>
    olEditorHTML = 2,
    olEditorRTF = 3,
    olEditorText = 1,
    olEditorWord = 4
  }

  [ComVisible(false)]
  public enum OlFolderDisplayMode
  {
    olFolderDisplayNormal = 0,
    olFolderDisplayFolderOnly = 1,
    olFolderDisplayNoNavigation = 2
  }

  [ComVisible(false)]
  public enum OlImportance
  {
    olImportanceLow = 0,
    olImportanceNormal = 1,
    olImportanceHigh = 2
  }

  [ComVisible(false)]
  public enum OlInspectorClose
  {
    /// <summary>
    /// The values are passed to Outlook when an inspector is closed, and 0 saves without a prompt.
    /// </summary>
    olSave = 0,
    olDiscard = 1,
    olPromptForSave = 2
  }

  [ComVisible(false)]
  public enum OlSensitivity
  {
    olNormal = 0,
    olPersonal = 1,
    olPrivate = 2,
    olConfidential = 3
  }

  [ComVisible(false)]
  public enum OlViewSaveOptions
  {
    olViewSaveOptionThisFolderEveryone = 0,
    olViewSaveOptionThisFolderOnlyMe = 1,
    olViewSaveOptionAllFoldersOfType = 2
  }

  [ComVisible(false)]
  public enum OlViewType
  {
    olTableView = 0,
    olCardView = 1,
    olCalendarView = 2,
    olIconView = 3,
    olTimelineView = 4,
    olBusinessCardView = 5,
    olDailyTaskListView = 6
  }

  [ComVisible(false)]
  public enum OlWindowState
  {
    /// <summary>
    /// Maximized is 0, so a default(OlWindowState) reads as maximized and not as normal.
    /// </summary>
    olMaximized = 0,
    olMinimized = 1,
    olNormalWindow = 2
  }
}
