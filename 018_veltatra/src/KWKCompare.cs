    /// <summary>
    /// Finds the Outlook item wrapper (OLItemSinkHelper) that matches a given entry ID, search key
    /// or parameter string, or that belongs to the active window. FindWindowByState first checks
    /// the open inspectors this code tracks, then falls back to the current selection of the first
    /// active explorer. GetWindowState works the other way round. It asks the active window whether
    /// it is an inspector, then walks either the explorer or inspector list. For an active explorer
    /// it looks up the last selected item among the tracked inspectors before wrapping that item
    /// itself. All identifier matches go through CompareEx, which is case-insensitive under the
    /// invariant culture and never treats two empty values as equal. COM item pointers that are not
    /// handed back inside a helper are released before moving on.
    /// </summary>
    internal static class KWKCompare
    {
        private static readonly System.StringComparer s_Comparer = System.StringComparer.InvariantCultureIgnoreCase;
        /// <summary>
        /// Returns false when either side is null or empty, so a blank search value never matches a
        /// blank identifier on an item.
        /// </summary>
        private static bool CompareEx(string input1, string input2)
        {
            if (string.IsNullOrEmpty(input1) || string.IsNullOrEmpty(input2))
            {
                return false;
            }
            return KWKCompare.s_Comparer.Compare(input1, input2) == 0;
        }

        /// <summary>
        /// Scans the tracked inspectors in list order and returns the current item's helper of the
        /// first one that matches. entryid is tried against the item's EntryID and MAPIEntryID.
        /// parameter is tried against those two and the inspector's Parameter and Key. key is tried
        /// against the MAPI search key and the inspector Key. Returns null when nothing matches or
        /// the list is empty.
        /// </summary>
        private static veltatra.Office.Outlook.OLItemSinkHelper FindManagedItemSink(veltatra.Office.Outlook.OLApplication olk, string entryid, string key, string parameter)
        {
            using (System.Collections.Generic.List<veltatra.Office.Outlook.OLInspector>.Enumerator enumerator = olk.InspectorsAdviseSink.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    veltatra.Office.Outlook.OLInspector current = enumerator.Current;
                    string entryID = current.CurrentItem.SinkHelper.EntryID;
                    string mapiEntryId = current.CurrentItem.SinkHelper.MAPIEntryID;
                    string mapiSearchKey = current.CurrentItem.SinkHelper.MAPISearchKey;
                    string inspectorKey = current.Key;
                    if (KWKCompare.CompareEx(entryid, entryID) || KWKCompare.CompareEx(entryid, mapiEntryId) || KWKCompare.CompareEx(parameter, entryID) || KWKCompare.CompareEx(parameter, mapiEntryId) || KWKCompare.CompareEx(parameter, current.Parameter) || KWKCompare.CompareEx(parameter, current.Key) || KWKCompare.CompareEx(key, mapiSearchKey) || KWKCompare.CompareEx(key, inspectorKey))
                    {
                        return current.CurrentItem.SinkHelper;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first explorer whose Active flag is set is searched; its FindWindow result,
        /// even null, is returned without looking at later explorers.
        /// </summary>
        private static veltatra.Office.Outlook.OLItemSinkHelper FindActiveExplorer(veltatra.Office.Outlook.OLApplication olk, string entryid, string key, string parameter)
        {
            using (System.Collections.Generic.List<veltatra.Office.Outlook.OLExplorer>.Enumerator enumerator = olk.ExplorersAdviseSink.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.Active)
                    {
                        return KWKCompare.FindWindow(enumerator.Current, entryid, key);
                    }
                }
            }
            return null;
        }

        private static veltatra.Office.Outlook.OLItemSinkHelper FindWindow(veltatra.Office.Outlook.OLExplorer explorer, string entryid, string key)
        {
            // Entry ID, search key and record key are requested together so one GetProps call
            // yields all three for each selected item.
            uint[] properties = new uint[]
            {
                veltatra.MAPI.PSETID.PR_ENTRYID,
                veltatra.MAPI.PSETID.PR_SEARCH_KEY,
                veltatra.MAPI.PSETID.PR_RECORD_KEY
            };
            using (veltatra.Office.Outlook.OLSelection sel = new veltatra.Office.Outlook.OLSelection())
            {
                if (sel.BindToPtr(explorer.SinkHelper.LPSelection))
                {
                    // Walks the selection from index Count down to 1; index 0 is never requested,
                    // so a selection of 3 asks for items 3, 2, 1.
                    for (int index = sel.Count; index > 0; index--)
                    {
                        nint item = sel.GetItem(index);
                        if (System.IntPtr.Zero != item)
                        {
                            string itemEntryId = sel.CalcEID(item, false);
                            object[] props = sel.GetProps(item, properties, false);
                            if (props != null && props.Length == 3)
                            {
                                // The three hex strings come from the nested array in props[0], in
                                // the same order as the tags above.
                                string entryIdHex = veltatra.MAPI.MAPISUPPORT.Session.BinToHex(((object[])props[0])[0]);
                                string searchKeyHex = veltatra.MAPI.MAPISUPPORT.Session.BinToHex(((object[])props[0])[1]);
                                string recordKeyHex = veltatra.MAPI.MAPISUPPORT.Session.BinToHex(((object[])props[0])[2]);
                                // Entry IDs (computed or read) are compared with entryid, while
                                // both search key and record key are compared with key.
                                if (KWKCompare.CompareEx(itemEntryId, entryid) || KWKCompare.CompareEx(entryIdHex, entryid) || KWKCompare.CompareEx(searchKeyHex, key) || KWKCompare.CompareEx(recordKeyHex, key))
                                {
                                    // On a match the raw item pointer is wrapped in a new helper
                                    // tied to this explorer; if binding fails the helper is
                                    // released and disposed and the scan goes on.
                                    veltatra.Office.Outlook.OLItemSinkHelper sinkHelper = new veltatra.Office.Outlook.OLItemSinkHelper(explorer);
                                    if (sinkHelper.BindToPtr(item))
                                    {
                                        return sinkHelper;
                                    }
                                    sinkHelper.Release();
                                    sinkHelper.Dispose();
                                }
                            }
                            // Reached for every non-null item that was not returned, whether it
                            // failed to match, had no usable properties or failed to bind.
                            veltatra.CCOM.Release(item);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tracked inspectors take priority; the explorer selection is searched only when none of
        /// them matched.
        /// </summary>
        public static veltatra.Office.Outlook.OLItemSinkHelper FindWindowByState(veltatra.Office.Outlook.OLApplication olk, string entryid, string key, string parameter)
        {
            veltatra.Office.Outlook.OLItemSinkHelper sinkHelper = KWKCompare.FindManagedItemSink(olk, entryid, key, parameter);
            if (sinkHelper == null)
            {
                sinkHelper = KWKCompare.FindActiveExplorer(olk, entryid, key, parameter);
            }
            return sinkHelper;
        }

        public static veltatra.Office.Outlook.OLItemSinkHelper GetWindowState(veltatra.Office.Outlook.OLApplication olk)
        {
            // The active window is only probed for the inspector interface; both pointers are
            // released at once and only the yes/no answer is kept to pick which list to walk.
            nint activeWindow = olk.SinkHelper.LPActiveWindow;
            bool isInspector = veltatra.CCOM.QueryInterface(activeWindow, veltatra.IIDLIB.IID_IOutlookInspector, out nint inspectorInterface);
            veltatra.CCOM.Release(inspectorInterface);
            veltatra.CCOM.Release(activeWindow);
            System.Collections.IList sinks;
            if (!isInspector)
            {
                sinks = olk.ExplorersAdviseSink;
            }
            else
            {
                sinks = olk.InspectorsAdviseSink;
            }
            System.Collections.IEnumerator enumerator = sinks.GetEnumerator();
            uint[] properties = new uint[]
            {
                veltatra.MAPI.PSETID.PR_ENTRYID,
                veltatra.MAPI.PSETID.PR_SEARCH_KEY,
                veltatra.MAPI.PSETID.PR_RECORD_KEY
            };
            while (enumerator.MoveNext())
            {
                veltatra.Office.Outlook.OLExplorer explorer = enumerator.Current as veltatra.Office.Outlook.OLExplorer;
                veltatra.Office.Outlook.OLInspector inspector = enumerator.Current as veltatra.Office.Outlook.OLInspector;
                if (explorer != null && explorer.Active)
                {
                    using (veltatra.Office.Outlook.OLSelection sel = new veltatra.Office.Outlook.OLSelection())
                    {
                        if (sel.BindToPtr(explorer.SinkHelper.LPSelection))
                        {
                            int count = sel.Count;
                            if (count > 0)
                            {
                                // Only the highest-indexed selected item is examined, e.g. with 4
                                // selected items only item 4 is read.
                                nint item = sel.GetItem(count);
                                object[] props = sel.GetProps(item, properties, false);
                                if (props != null && props.Length == 3)
                                {
                                    string entryIdHex = veltatra.MAPI.MAPISUPPORT.Session.BinToHex(((object[])props[0])[0]);
                                    string searchKeyHex = veltatra.MAPI.MAPISUPPORT.Session.BinToHex(((object[])props[0])[1]);
                                    veltatra.MAPI.MAPISUPPORT.Session.BinToHex(((object[])props[0])[2]);
                                    // Reuses a tracked inspector's helper when the selected item
                                    // is already open there, matching by its hex entry ID, hex
                                    // search key and computed entry ID.
                                    veltatra.Office.Outlook.OLItemSinkHelper sinkHelper = KWKCompare.FindManagedItemSink(olk, entryIdHex, searchKeyHex, sel.CalcEID(item, false));
                                    if (sinkHelper != null)
                                    {
                                        veltatra.CCOM.Release(item);
                                        return sinkHelper;
                                    }
                                    // No tracked inspector holds the item, so it is wrapped
                                    // directly with this explorer as owner.
                                    sinkHelper = new veltatra.Office.Outlook.OLItemSinkHelper(explorer);
                                    if (sinkHelper.BindToPtr(item))
                                    {
                                        return sinkHelper;
                                    }
                                    sinkHelper.Release();
                                    sinkHelper.Dispose();
                                }
                                else
                                {
                                    veltatra.CCOM.Release(item);
                                }
                            }
                        }
                    }
                }
                // Checked for every list element, so in the inspector list the first inspector
                // that the application reports as active supplies its current item's helper.
                if (inspector != null && olk.IsActive(inspector))
                {
                    return inspector.CurrentItem.SinkHelper;
                }
            }
            return null;
        }
    }
