/*
 * Filters an Outlook explorer view by building a MAPI search folder from the explorer's current
 * folder and a restriction, then switching the explorer to it. Clear switches back to the original
 * folder and deletes the search folder. Load creates a new search the first time and restarts the
 * existing one while FILTER_MODE is set. CreateFilter records the entry IDs and store ID that
 * NavigateToFolder and DeleteSearchFolder reuse later. Release stops the search before the folder
 * is deleted.
 */
using System;

using veltatra.MAPI;

namespace veltatra.Office.Outlook
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class OLExplorerFilter
    {
        /// <summary>
        /// Set true only after a search folder is created and its IDs are read. Load and Clear
        /// branch on it, and Release resets it.
        /// </summary>
        public bool FILTER_MODE;
        /// <summary>
        /// The live search folder object. It is null outside filter mode, and StopSearch and
        /// DeleteSearchFolder do nothing while it is null.
        /// </summary>
        private IMAPIOBJECT searchFolder;
        private string searchParentEntryID;
        private string searchFolderEntryID;
        private string storeID;
        /// <summary>
        /// Entry ID of the folder shown before filtering, which Clear navigates back to.
        /// </summary>
        private string originalFolderEntryID;
        private OLExplorer parent;

        private OLExplorerFilter()
        {
            FILTER_MODE = false;
            searchFolder = null;
        }

        /// <summary>
        /// Instances are built only through Create, so every filter has its owning explorer set.
        /// </summary>
        internal static OLExplorerFilter Create(OLExplorer owner) { var f = new OLExplorerFilter(); f.SetParent(owner); return f; }

        public OLExplorer Parent { get { return parent; } }
        private void SetParent(OLExplorer s) { parent = s; }

        public bool FLAG_FILTER_MODE { get { return FILTER_MODE; } }

        /// <summary>
        /// The first call creates the search folder. Later calls made while filtering only replace
        /// its criteria with res and restart the search.
        /// </summary>
        public void Load(object res)
        {
            if (FLAG_FILTER_MODE)
                RestartFilter(res);
            else
                CreateFilter(res);
        }

        private void CreateFilter(object res)
        {
            string folderEntryID;
            object[] rgprops;
            object entryIdHex;
            object parentEntryIdHex;
            IMAPIOBJECT iMAPIOBJECT = null;
            OLMAPIFolder olmapiFolder = new OLMAPIFolder();
            try
            {
                // The explorer's current folder is the one searched. If binding fails, nothing
                // changes and FILTER_MODE stays false.
                if (olmapiFolder.BindToPtr(Parent.SinkHelper.LPCurrentFolder))
                {
                    folderEntryID = olmapiFolder.EntryID;
                    // Recorded before any later step can fail.
                    originalFolderEntryID = folderEntryID;
                    if (!string.IsNullOrEmpty(folderEntryID))
                    {
                        if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetObject(olmapiFolder.LPMAPIOBJECT, out iMAPIOBJECT)))
                        {
                            searchFolder = MAPIRESEXUTIL.GetSearchObject(iMAPIOBJECT, res, false);
                            if (searchFolder != null)
                            {
                                // Both IDs are needed later to reopen the parent folder and delete
                                // the search folder.
                                if (CCOM.SUCCEEDED(searchFolder.GetProps(new uint[2]
                                {
                  PSETID.PR_ENTRYID,
                  PSETID.PR_PARENT_ENTRYID
                                }, out rgprops)))
                                {
                                    // The values come from the first element of rgprops read as an
                                    // array: index 0 holds the entry ID and index 1 the parent
                                    // entry ID. Each is converted from binary to a hex string.
                                    MAPISUPPORT.Session.Support.BinToHex(((object[])rgprops[0])[0] as byte[], out entryIdHex);
                                    MAPISUPPORT.Session.Support.BinToHex(((object[])rgprops[0])[1] as byte[], out parentEntryIdHex);
                                    storeID = olmapiFolder.StoreID;
                                    searchParentEntryID = Convert.ToString(parentEntryIdHex);
                                    // Filter mode is set before navigation, so it stays set even
                                    // if NavigateToFolder returns false.
                                    FILTER_MODE = true;
                                    // The search folder's ID is kept for DeleteSearchFolder, and
                                    // the explorer is switched to that folder.
                                    NavigateToFolder(searchFolderEntryID = Convert.ToString(entryIdHex));
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The folder wrapper is disposed whether or not the search was created.
                olmapiFolder.Dispose();
            }
            CCOM.ReleaseComObj(iMAPIOBJECT);
        }

        private void RestartFilter(object res)
        {
            if (!FILTER_MODE || searchFolder == null)
                return;
            // Replaces the criteria on the existing folder with res and restarts the search
            // instead of creating a new folder.
            CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.SetSearchCriteria(searchFolder, res, null, MAPI_SEARCH_FLAG.RESTART_SEARCH));
        }

        public void Clear()
        {
            if (!FILTER_MODE)
                return;
            // The explorer leaves the search folder before Release deletes it.
            NavigateToFolder(originalFolderEntryID);
            Release();
        }

        public void Release()
        {
            // StopSearch must run first, because DeleteSearchFolder sets searchFolder to null and
            // StopSearch returns early on null.
            StopSearch();
            DeleteSearchFolder();
            searchFolder = null;
            FILTER_MODE = false;
        }

        private void StopSearch()
        {
            if (searchFolder == null)
                return;
            MAPISUPPORT.Session.Support.SetSearchCriteria(searchFolder, null, null, MAPI_SEARCH_FLAG.STOP_SEARCH);
        }

        private void DeleteSearchFolder()
        {
            object[] rgprops = new object[1];
            IMAPIOBJECT parentFolder = null;
            if (searchFolder == null)
                return;
            // The search folder object is released first. The folder itself is then deleted by
            // entry ID through its parent, which is opened from the store found by storeID.
            CCOM.ReleaseComObj(searchFolder);
            rgprops[0] = storeID;
            IMAPIOBJECT store;
            // If the store or the parent folder cannot be opened, the folder is not deleted, but
            // searchFolder is still cleared.
            if (CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.GetObject(rgprops, out store)) && CCOM.SUCCEEDED(MAPISUPPORT.Session.Support.OpenContainer(store, searchParentEntryID, out parentFolder)))
                MAPISUPPORT.Session.Support.DeleteFolder(parentFolder, searchFolderEntryID, true);
            CCOM.ReleaseComObj(parentFolder);
            CCOM.ReleaseComObj(store);
            searchFolder = null;
        }

        private bool NavigateToFolder(string entryID)
        {
            using (OLNamespace olNamespace = new OLNamespace())
            {
                // The session pointer is reached from the application through the explorers
                // collection.
                if (olNamespace.BindToPtr(Parent.Explorers.Explorers.Application.SinkHelper.LPSession))
                {
                    IntPtr folderFromId = olNamespace.GetFolderFromID(entryID, storeID);
                    if (folderFromId != IntPtr.Zero)
                    {
                        // The explorer's current folder is replaced with the found folder, and the
                        // local reference from GetFolderFromID is released afterwards.
                        Parent.SinkHelper.LPCurrentFolder = folderFromId;
                        CCOM.Release(folderFromId);
                        return true;
                    }
                }
            }
            // Reached when the session cannot be bound or no folder matches entryID and storeID.
            return false;
        }
    }
}
