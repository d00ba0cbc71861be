/*
 * Keeps the link table that ties an item to a target item, such as a message to a folder tag,
 * through Synchronizer.CAPP. The core Link overload looks up a row by both item ids. It inserts
 * the row with a fresh id when none is found, or rewrites it through UpdateLinkInfo, which sets
 * its deleted flag, and each successful write is reported through DBNotify. The list overload
 * resolves tag ids to folder objects and links a message and its attachments to each. Move feeds
 * it a user-defined folder's synced ids with link type 1, and Commit then refreshes the message's
 * category data and the category pane of its inspector.
 */
namespace lbxutl32.Db
{
    using lbxutl32.Db.SyncObjects;
    using lbxutl32.MSO;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using veltatra.Office.Outlook;

    public static class LinkDb
    {
        /// <summary>
        /// Returns the link's id. That is -1 when either item id is not positive or the insert
        /// fails, the new id after an insert, and the looked-up value otherwise. With fDelete and
        /// no existing row, nothing is written, because UpdateLinkInfo skips ids that are not
        /// positive.
        /// </summary>
        public static long Link(bool fComposed, long FromObjId, long FromId, long ToObjId, long ToId, bool fDelete, long LinkTypeId = 0L, long msoId = 0L, bool fUpdateIfExist = true)
        {
            long linkId = -1L;
            string whr = Synchronizer.SQL_LINK(FromId, ToId);
            if ((FromId > 0L) && (ToId > 0L))
            {
                linkId = Convert.ToInt64(Synchronizer.CAPP.SQlReadField(sysinfo.GetTable(objtype.link), "id", whr));
                // No row was found; a delete request never inserts.
                if ((linkId <= 0L) && !fDelete)
                {
                    // The new id is taken from NextId inside the initializer, so linkId holds it even
                    // if the insert fails; that case resets it to -1 below.
                    if (!Synchronizer.CAPP.SQlCreate(sysinfo.GetTable(objtype.link), string.Empty, new Dictionary<string, object> { 
                        { 
                            "id",
                            linkId = Synchronizer.NextId(true)
                        },
                        { 
                            "source_object_id",
                            FromObjId
                        },
                        { 
                            "from_item_id",
                            FromId
                        },
                        { 
                            "target_object_id",
                            ToObjId
                        },
                        { 
                            "to_item_id",
                            ToId
                        },
                        { 
                            "linktype_id",
                            LinkTypeId
                        },
                        { 
                            "extid",
                            msoId
                        },
                        { 
                            "deleted",
                            0
                        },
                        { 
                            "suggest",
                            0
                        },
                        { 
                            "crdate",
                            DateTime.Now
                        },
                        { 
                            "creator",
                            LModule.RPC_E_LUSERID
                        }
                     }, true))
                    {
                        linkId = -1L;
                    }
                    else
                    {
                        DBNotify.OnNotify_LinkCreated(fComposed, linkId, FromObjId, FromId, ToObjId, ToId);
                    }
                }
                else if (fUpdateIfExist || fDelete)
                {
                    // When deleting, callers pass -1 for both object ids, so UpdateLinkInfo keeps
                    // the stored ones and only sets deleted to 1.
                    UpdateLinkInfo(linkId, FromObjId, ToObjId, fDelete, msoId);
                }
            }
            return linkId;
        }

        public static bool Link(CMessage msg, List<long> Ids, long LinkTypeId, bool fDelete)
        {
            using (CMessageInfo info = new CMessageInfo(msg))
            {
                // Commit runs only when linking reports success, since && short-circuits.
                return (Link(info.ID, Ids, LinkTypeId, fDelete) && Commit(msg));
            }
        }

        /// <summary>
        /// Returns false for an empty list. linked is overwritten for each id whose tag and folder
        /// object resolve, so the result follows the last such id: with Ids [a, b], where a links
        /// and b fails, the result is false.
        /// </summary>
        public static bool Link(long MsoId, List<long> Ids, long LinkTypeId, bool fDelete)
        {
            if (Ids.Count <= 0)
            {
                return false;
            }
            bool linked = false;
            List<long>.Enumerator enumerator = Ids.GetEnumerator();
            using (MsoItemInfo info = new MsoItemInfo(MsoId))
            {
                while (enumerator.MoveNext())
                {
                    long tagIdFromIID = SyncUtil.GetTagIdFromIID(enumerator.Current);
                    if (tagIdFromIID > 0L)
                    {
                        long folderObjectId;
                        if ((folderObjectId = SyncUtil.ReadObjectId(objtype.folder, tagIdFromIID)) > 0L)
                        {
                            if (linked = (Link(false, fDelete ? -1L : info.SysObjectId, info.SysId, fDelete ? -1L : folderObjectId, tagIdFromIID, fDelete, LinkTypeId, 0L, true) > 0L))
                            {
                                foreach (long attachmentId in info.SysAttachmentIds)
                                {
                                    // Attachments are linked only after the message's own link
                                    // succeeds, and their results are not counted.
                                    Link(false, fDelete ? -1L : sysinfo.GetObjectId(objtype.attachment), attachmentId, fDelete ? -1L : folderObjectId, tagIdFromIID, fDelete, LinkTypeId, 0L, true);
                                }
                            }
                        }
                    }
                }
            }
            return linked;
        }

        /// <summary>
        /// Does nothing for an Id that is not positive. Object ids below zero and an msoId that is
        /// not positive are left out of the update, while deleted is always written. A successful
        /// write is reported with fDelete, so clearing the flag is reported as false.
        /// </summary>
        public static long UpdateLinkInfo(long Id, long FromObjId, long ToObjId, bool fDelete, long msoId)
        {
            IDictionary<string, object> dictionary = new Dictionary<string, object>();
            if (Id > 0L)
            {
                if (FromObjId >= 0L)
                {
                    dictionary.Add("source_object_id", FromObjId);
                }
                if (ToObjId >= 0L)
                {
                    dictionary.Add("target_object_id", ToObjId);
                }
                if (msoId > 0L)
                {
                    dictionary.Add("extid", msoId);
                }
                dictionary.Add("deleted", fDelete ? 1 : 0);
                if (Synchronizer.CAPP.SQlCreate(sysinfo.GetTable(objtype.link), Synchronizer.SQL_FIELD_LONG("id", Id), dictionary, false))
                {
                    DBNotify.OnNotify_LinkDeleted(Id, fDelete);
                }
            }
            return Id;
        }

        public static bool Move(CMessage msg, CFolder dst, bool fDelete)
        {
            // A folder that is not user-defined is skipped and yields false; otherwise link type 1
            // is passed for the folder's synced ids.
            return (dst.IsUserDefined && Link(msg, SyncObjUtl.Sync(dst), 1L, fDelete));
        }

        public static bool Move(long MsoId, CFolder dst, bool fDelete)
        {
            return (dst.IsUserDefined && Link(MsoId, SyncObjUtl.Sync(dst), 1L, fDelete));
        }

        /// <summary>
        /// Always returns true; a null message, or one without a positive ID, is left untouched.
        /// </summary>
        public static bool Commit(CMessage msg)
        {
            if (null != msg)
            {
                using (CMessageInfo info = new CMessageInfo(msg))
                {
                    if (info.ID > 0L)
                    {
                        // Rebuilds the message's PidNameIdWorks value from the categories stored
                        // for its id.
                        msg.PidNameIdWorks = SyncUtil.getCategories2List(info.ID);
                        var inspector = msg.Inspector;
                        // The category pane is only touched for inspectors that are not Word mail.
                        if ((inspector != null) && !inspector.SinkHelper.IsWordMail)
                        {
                            var window = inspector.Window;
                            var categoryControl = (window.Views[veltatra.Panes.DockType.Top].ContainedControl as veltatra.UI.MAPI.TCtgCtrl);
                            if (!ReferenceEquals(null, categoryControl))
                            {
                                categoryControl.Categories.Clear();
                                categoryControl.Categories.AddRange(SyncUtil.getSysCategories(info.AppID));
                                bool isCategorized = SyncUtil.IsCategorized(info.ID);
                                // The top pane shows only while the item has categories.
                                window.Views[veltatra.Panes.DockType.Top].Properties.Visible = isCategorized;
                                window.UpdateLayout();
                                // BeginInvoke needs a created window handle, so the refresh is
                                // queued only when one exists.
                                if (isCategorized && categoryControl.IsHandleCreated)
                                {
                                    categoryControl.BeginInvoke(new MethodInvoker(categoryControl.Refresh));
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
