using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using veltatra.Interop.Office;
using System.Windows.Forms;

namespace veltatra.Office.Outlook {
    // An AdviseSink created for the management of the Outlook Explorer object
    // interconnections and events.
    [ComVisible(false)]
    public class OLExplorersAdviseSink : List<OLExplorer> {
        // Events forwarded from the bound Explorer objects. One event is defined for
        // each event in [ExplorerEvents_10_Event].
        public event ExplorersEx_Notify1 E_Explorer_Activate;
        public event ExplorersEx_Notify1 E_Explorer_Deactivate;
        public event ExplorersEx_Notify1 E_Explorer_SelectionChange;
        public event ExplorersEx_Notify1 E_Explorer_Close;
        public event ExplorersEx_Notify1 E_Explorer_FolderSwitch;
        public event ExplorersEx_Notify1 E_Explorer_ViewSwitch;
        public event ExplorersEx_Notify2 E_Explorer_BeforeMaximize;
        public event ExplorersEx_Notify2 E_Explorer_BeforeMinimize;
        public event ExplorersEx_Notify2 E_Explorer_BeforeMove;
        public event ExplorersEx_Notify2 E_Explorer_BeforeSize;
        public event ExplorersEx_Notify2 E_Explorer_BeforeItemCopy;
        public event ExplorersEx_Notify2 E_Explorer_BeforeItemCut;
        public event ExplorersEx_BeforeFolderSwitch E_Explorer_BeforeFolderSwitch;
        public event ExplorersEx_BeforeViewSwitch E_Explorer_BeforeViewSwitch;
        public event ExplorersEx_BeforeItemPaste E_Explorer_BeforeItemPaste;
        // Raised after an OLExplorer object has been created for a new Explorer.
        public event ExplorersEx_NewExplorer E_Explorers_NewExplorer;

        // Factory used to create OLExplorer objects on the module's invoke queue.
        private readonly ExplorerFactory createExplorer;
        // Internal fields.
        private bool newExplorerBound;
        private OLExplorers explorers;

        // Summary   : Returns the Explorer in this sink that matches the window
        //             handle that is compared to the Explorer windows.
        // Parameters:
        //    handle : The window handle of the Explorer object.
        public OLExplorer this[System.IntPtr handle] {
            get {
                // Null entries are skipped. The first match is returned, and null is returned when
                // no explorer has this handle.
                foreach (OLExplorer c in this) {
                    if (c != null && c.Handle == handle)
                        return c;
                }
                return null;
            }
        }

        // Gets the Explorers object of this Outlook application.
        public OLExplorers Explorers {
            get {
                return explorers;
            }
        }

        // Internal constructor.
        internal OLExplorersAdviseSink() {
            newExplorerBound = false;
            // The delegate is created once and reused for every BeginInvoke, rather than
            // allocating a new one for each New Explorer event.
            createExplorer = CreateExplorer;
        }

        private void SetExplorers(OLExplorers value) {
            explorers = value;
        }

        // Summary   : Binds the Explorers sink to the specified Explorers object.
        // Parameters:
        //    source : The Outlook Explorers object.
        // Return    : none.
        public void BindToObject(OLExplorers source) {
            // A null source is ignored. A second bind is ignored while the New Explorer event is
            // hooked. After Release clears the flag, the sink can be bound again.
            if (source == null || newExplorerBound) {
                return;
            }
            SetExplorers(source);
            BindNewExplorerEvent(true);
            BindExistingExplorers();
        }

        // Unbinds the New Explorer event, then unbinds, releases and disposes
        // every OLExplorer held by this sink and empties the collection.
        public void Release() {
            // Unhooking NewExplorer first stops new explorers from being queued while the list is
            // torn down.
            BindNewExplorerEvent(false);
            foreach (OLExplorer explorer in this) {
                // Unbinding each explorer before it is released keeps OnClose from removing items
                // from this list while the foreach is still enumerating it.
                BindExplorerEvents(explorer, false);
                explorer.Release();
                explorer.Dispose();
            }
            // The list is empty afterwards. The Explorers reference is kept.
            this.Clear();
        }

        // Changes the class event registration for the New Explorer event depending
        // on the "bind" parameter's value. If true, the events are added, if false
        // they are removed if they have been added.
        private void BindNewExplorerEvent(bool bind) {
            // Before BindToObject has set Explorers, both binding and unbinding do nothing.
            if (Explorers == null)
                return;
            // The flag keeps the handler from being added twice and from being removed when it was
            // never added, so repeated calls are harmless.
            if (bind && !newExplorerBound) {
                Explorers.Events.E_Explorers_NewExplorer += OnNewExplorer;
                newExplorerBound = true;
            }
            if (!bind && newExplorerBound) {
                Explorers.Events.E_Explorers_NewExplorer -= OnNewExplorer;
                newExplorerBound = false;
            }
        }

        // Changes the event registration for the Explorer events of the given
        // object. New objects are registered when they are created
        // (inside CreateExplorer).
        private void BindExplorerEvents(OLExplorer explorer, bool bind) {
            if (explorer == null)
                return;
            if (bind) {
                explorer.Events.E_Explorer_Close += OnClose;
                explorer.Events.E_Explorer_Activate += OnActivate;
                explorer.Events.E_Explorer_Deactivate += OnDeactivate;
                explorer.Events.E_Explorer_SelectionChange += OnSelectionChange;
                explorer.Events.E_Explorer_FolderSwitch += OnFolderSwitch;
                explorer.Events.E_Explorer_ViewSwitch += OnViewSwitch;
                explorer.Events.E_Explorer_BeforeMaximize += OnBeforeMaximize;
                explorer.Events.E_Explorer_BeforeMinimize += OnBeforeMinimize;
                explorer.Events.E_Explorer_BeforeMove += OnBeforeMove;
                explorer.Events.E_Explorer_BeforeSize += OnBeforeSize;
                explorer.Events.E_Explorer_BeforeItemCopy += OnBeforeItemCopy;
                explorer.Events.E_Explorer_BeforeItemCut += OnBeforeItemCut;
                explorer.Events.E_Explorer_BeforeFolderSwitch += OnBeforeFolderSwitch;
                explorer.Events.E_Explorer_BeforeViewSwitch += OnBeforeViewSwitch;
                explorer.Events.E_Explorer_BeforeItemPaste += OnBeforeItemPaste;
            } else {
                explorer.Events.E_Explorer_Close -= OnClose;
                explorer.Events.E_Explorer_Activate -= OnActivate;
                explorer.Events.E_Explorer_Deactivate -= OnDeactivate;
                explorer.Events.E_Explorer_SelectionChange -= OnSelectionChange;
                explorer.Events.E_Explorer_FolderSwitch -= OnFolderSwitch;
                explorer.Events.E_Explorer_ViewSwitch -= OnViewSwitch;
                explorer.Events.E_Explorer_BeforeMaximize -= OnBeforeMaximize;
                explorer.Events.E_Explorer_BeforeMinimize -= OnBeforeMinimize;
                explorer.Events.E_Explorer_BeforeMove -= OnBeforeMove;
                explorer.Events.E_Explorer_BeforeSize -= OnBeforeSize;
                explorer.Events.E_Explorer_BeforeItemCopy -= OnBeforeItemCopy;
                explorer.Events.E_Explorer_BeforeItemCut -= OnBeforeItemCut;
                explorer.Events.E_Explorer_BeforeFolderSwitch -= OnBeforeFolderSwitch;
                explorer.Events.E_Explorer_BeforeViewSwitch -= OnBeforeViewSwitch;
                explorer.Events.E_Explorer_BeforeItemPaste -= OnBeforeItemPaste;
            }
        }

        // Do binding to objects in the provided list, creating OLExplorer objects
        // for each Explorer item.
        private void BindExistingExplorers() {
            // This assumes the list starts empty, so the explorer created for item n lands at
            // index n - 1. Outlook collections are 1-based: with a Count of 2, items 1 and 2 are
            // stored at indices 0 and 1.
            for (int count = Explorers.SinkHelper.Count, index = 0; index < count; index++) {
                CreateExplorer(Explorers.SinkHelper.GetItem(index + 1));
                // Each existing explorer gets this layout update in addition to the one at the end
                // of CreateExplorer.
                base[index].Window.Views.UpdateLayout(true);
            }
        }

        // Summary   : Creates an OLExplorer object and resolves the event
        //             interconnections with the associated Explorer object.
        // Parameters:
        //    source : A pointer to an Explorer object or the Explorer object itself.
        // Return    : An initialized OLExplorer object.
        private OLExplorer CreateExplorer(object source) {
            OLExplorer explorer = new OLExplorer(this);
            // A raw pointer is bound with BindToPtr and is not released here. Any other value is a
            // COM object, and the reference passed in is released once it has been bound.
            if (source is System.IntPtr) {
                explorer.BindToPtr((System.IntPtr)source);
            } else {
                explorer.BindToObject(source);
                CCOM.ReleaseComObj(source);
            }
            // Events are hooked before the explorer is added and announced, so no event from the
            // window is missed once subscribers know about it.
            BindExplorerEvents(explorer, true);
            Add(explorer);
            // The window is bound before the sidebar call and before the NewExplorer subscribers
            // run, so they receive an explorer whose window is already set up.
            explorer.Window.BindToObject(explorer);
            explorer.Sidebar.Initialize();
            if (E_Explorers_NewExplorer != null)
                E_Explorers_NewExplorer(this, explorer);
            // The layout update runs after the subscribers, so any change they make is part of
            // this update.
            explorer.Window.Views.UpdateLayout(true);
            return explorer;
        }

        // Sink event handlers. The events of all bound explorers are forwarded
        // from here.
        private void OnBeforeItemPaste(ExplorerEvents_10_SinkHelper sender, ref object clipboardContent, object target, ref bool cancel) {
            // The values passed by ref let a subscriber set cancel or replace the clipboard
            // content, and the change flows back to Outlook. Only the last assignment by any
            // subscriber takes effect.
            if (E_Explorer_BeforeItemPaste != null)
                E_Explorer_BeforeItemPaste(this, sender, ref clipboardContent, target, ref cancel);
        }

        /// <summary>
        /// Every forwarder passes this sink as the first argument, followed by the sink helper of
        /// the explorer that raised the event.
        /// </summary>
        private void OnBeforeViewSwitch(ExplorerEvents_10_SinkHelper sender, object newView, ref bool cancel) {
            if (E_Explorer_BeforeViewSwitch != null)
                E_Explorer_BeforeViewSwitch(this, sender, newView, ref cancel);
        }

        private void OnBeforeFolderSwitch(ExplorerEvents_10_SinkHelper sender, object newFolder, ref bool cancel) {
            if (E_Explorer_BeforeFolderSwitch != null)
                E_Explorer_BeforeFolderSwitch(this, sender, newFolder, ref cancel);
        }

        private void OnBeforeItemCut(ExplorerEvents_10_SinkHelper sender, ref bool cancel) {
            if (E_Explorer_BeforeItemCut != null)
                E_Explorer_BeforeItemCut(this, sender, ref cancel);
        }

        private void OnBeforeItemCopy(ExplorerEvents_10_SinkHelper sender, ref bool cancel) {
            if (E_Explorer_BeforeItemCopy != null)
                E_Explorer_BeforeItemCopy(this, sender, ref cancel);
        }

        private void OnBeforeSize(ExplorerEvents_10_SinkHelper sender, ref bool cancel) {
            if (E_Explorer_BeforeSize != null)
                E_Explorer_BeforeSize(this, sender, ref cancel);
        }

        private void OnBeforeMove(ExplorerEvents_10_SinkHelper sender, ref bool cancel) {
            if (E_Explorer_BeforeMove != null)
                E_Explorer_BeforeMove(this, sender, ref cancel);
        }

        private void OnBeforeMinimize(ExplorerEvents_10_SinkHelper sender, ref bool cancel) {
            if (E_Explorer_BeforeMinimize != null)
                E_Explorer_BeforeMinimize(this, sender, ref cancel);
        }

        private void OnBeforeMaximize(ExplorerEvents_10_SinkHelper sender, ref bool cancel) {
            if (E_Explorer_BeforeMaximize != null)
                E_Explorer_BeforeMaximize(this, sender, ref cancel);
        }

        /// <summary>
        /// With no subscribers the event is dropped. The null check avoids invoking an empty
        /// delegate.
        /// </summary>
        private void OnViewSwitch(ExplorerEvents_10_SinkHelper sender) {
            if (E_Explorer_ViewSwitch != null)
                E_Explorer_ViewSwitch(this, sender);
        }

        private void OnFolderSwitch(ExplorerEvents_10_SinkHelper sender) {
            if (E_Explorer_FolderSwitch != null)
                E_Explorer_FolderSwitch(this, sender);
        }

        private void OnSelectionChange(ExplorerEvents_10_SinkHelper sender) {
            if (E_Explorer_SelectionChange != null)
                E_Explorer_SelectionChange(this, sender);
        }

        private void OnDeactivate(ExplorerEvents_10_SinkHelper sender) {
            if (E_Explorer_Deactivate != null)
                E_Explorer_Deactivate(this, sender);
        }

        private void OnActivate(ExplorerEvents_10_SinkHelper sender) {
            if (E_Explorer_Activate != null)
                E_Explorer_Activate(this, sender);
        }

        /// <summary>
        /// The Close subscribers run first, while the explorer is still in this list and still
        /// bound, so a lookup by handle still finds it from their handlers.
        /// </summary>
        private void OnClose(ExplorerEvents_10_SinkHelper sender) {
            if (E_Explorer_Close != null)
                E_Explorer_Close(this, sender);
            // The events are unbound before the explorer is removed and released, so no handler of
            // this sink is left on an explorer that is no longer held here.
            BindExplorerEvents(sender.Parent, false);
            this.Remove(sender.Parent);
            sender.Parent.Release();
        }

        // The New Explorer event of the Outlook Explorers object is handled here; an
        // OLExplorer is created for the new Explorer through the module's invoke queue.
        private void OnNewExplorer(object explorer) {
            // The handler only queues creation through BeginInvoke and returns at once. The
            // OLExplorer is built, added and announced through E_Explorers_NewExplorer later, when
            // the queue runs, not during Outlook's NewExplorer callback.
            E_ModuleControl.BeginInvoke(createExplorer, new object[1] { explorer });
        }

        /// <summary>
        /// This matches CreateExplorer so the method can be queued through BeginInvoke with a
        /// single object argument.
        /// </summary>
        private delegate OLExplorer ExplorerFactory(object source);
    }
}
