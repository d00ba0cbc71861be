using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using QuariVia.Data;
using QuariVia.Data.Classes;
using QuariVia.Properties;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Help for getting started: "how to" entries from the resources, and the user's questions
    /// (contentitems of object Help: caption = question, details = the answer once it arrives).
    /// </summary>
    public sealed class GetStartedAssisant
    {
        public static readonly GetStartedAssisant Instance = new GetStartedAssisant();

        private GetStartedAssisant() { }

        /// <summary>The how-to entries that fit the kind of element shown.</summary>
        public List<HowToClass> GenerateHowTo(long objectID)
        {
            var list = new List<HowToClass>();
            if (objectID == (long)SystemObjects.Tasks)
                list.Add(new HowToClass(Resources.HowToUseSidebarTasks, Resources.HowToUseSidebarTasks, Resources.HoToTasks));
            if (Tagging.IsWorkspaceCategory(objectID))
            {
                list.Add(new HowToClass(Resources.HowToAddContentToWorkspace, Resources.HowToAddContentToWorkspace, Resources.HowTo0101));
                list.Add(new HowToClass(Resources.HowToShareWorkspace, Resources.HowToShareWorkspace, Resources.HowTo0102));
                list.Add(new HowToClass(Resources.HowToManageWorkspaces, Resources.HowToManageWorkspaces, Resources.HowTo0103));
                list.Add(new HowToClass(Resources.HowToSetAsPrivate, Resources.HowToSetAsPrivate, Resources.HowTo0104));
            }
            list.Add(new HowToClass(Resources.HowToGeneralCreateAWorkspace, Resources.HowToGeneralCreateAWorkspace, Resources.HowTo0105));
            list.Add(new HowToClass(Resources.HowToMakeConverationAnAdHocWorkspace, Resources.HowToMakeConverationAnAdHocWorkspace, Resources.HowTo0106));
            list.Add(new HowToClass(Resources.HowToCreateContentAggregation, Resources.HowToCreateContentAggregation, Resources.HowTo0201));
            list.Add(new HowToClass(Resources.HowToOpenTheWall, Resources.HowToOpenTheWall, Resources.HowTo0607));
            return list;
        }

        /// <summary>Stores a question (sent to support at the next sync) and returns its id.</summary>
        public long SubmitQuestion(string question)
        {
            if (string.IsNullOrEmpty(question)) return 0;
            long id = DataEngine.Instance.GenerateID();
            DataEngine.Instance.CreateRow("contentitems", new Dictionary<string, object>
            {
                { "id", id }, { "objectid", (long)SystemObjects.Help }, { "caption", question }, { "details", "" }, { "sender", General.Instance.MyUserID },
                { "creator", General.Instance.MyUserID }, { "crdate", DateTime.Now }, { "recieved", DateTime.Now }, { "uid", Guid.NewGuid().ToString() },
                { "threadid", 0 }, { "deleted", 0 }, { "synched", 0 }
            });
            return id;
        }

        /// <summary>My questions, newest first: id → text.</summary>
        public Dictionary<long, string> GetMyQuestions()
        {
            var d = new Dictionary<long, string>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT id, caption FROM contentitems WHERE objectid = " + (long)SystemObjects.Help + " AND sender = " + General.Instance.MyUserID + " AND (deleted IS NULL OR deleted = 0) ORDER BY crdate DESC"))
                foreach (DataRow r in dt.Rows)
                    d[DataEngine.ConvertValue<long>(r[0])] = DataEngine.ConvertValue<string>(r[1]);
            return d;
        }

        public string GetAnswer(long questionID)
        {
            string answer = DataEngine.Instance.ExecuteScalar<string>("SELECT details FROM contentitems WHERE id = " + questionID + " LIMIT 1");
            return string.IsNullOrEmpty(answer) ? "No answer yet." : answer;
        }
    }

    /// <summary>Document lists for the widgets (documents view).</summary>
    public sealed class WidgetPopulationAssistantClass
    {
        public static readonly WidgetPopulationAssistantClass Instance = new WidgetPopulationAssistantClass();

        private WidgetPopulationAssistantClass() { }

        /// <summary>The element whose header is shown.</summary>
        public long SelectedHeaderID { get; set; }

        private static List<ThinDocumentClass> Query(string where, string textFilter, string order, Dictionary<string, object> p)
        {
            p = p ?? new Dictionary<string, object>();
            string sql = "SELECT * FROM AllAttachments WHERE " + where;
            if (!string.IsNullOrEmpty(textFilter))
            {
                sql += " AND name LIKE @filter";
                p["@filter"] = "%" + textFilter.Trim() + "%";
            }
            var list = new List<ThinDocumentClass>();
            using (var dt = DataEngine.Instance.GenerateDataTable(sql + " ORDER BY " + order, p))
                foreach (DataRow r in dt.Rows)
                    list.Add(new ThinDocumentClass(DataEngine.ConvertValue<long>(r["id"]), (long)SystemObjects.Documents, DataEngine.ConvertValue<string>(r["name"]), null,
                        r.Table.Columns.Contains("sender") ? DataEngine.ConvertValue<long>(r["sender"]) : 0, null,
                        r.Table.Columns.Contains("recieved") ? DataEngine.ConvertValue<DateTime>(r["recieved"]) : DateTime.MinValue,
                        r.Table.Columns.Contains("LocalNetworkLocation") ? DataEngine.ConvertValue<string>(r["LocalNetworkLocation"]) : null, 0,
                        DataEngine.ConvertValue<string>(r["uid"]), DataEngine.ConvertValue<long>(r["parentid"])));
            return list;
        }

        private static string InBox(long boxFilterID)
        {
            return boxFilterID > 0 ? " AND id IN (SELECT from_item_id FROM links WHERE to_item_id = " + boxFilterID + " AND (deleted IS NULL OR deleted = 0))" : "";
        }

        public List<ThinDocumentClass> GetDocuments(string textFilter) { return Query("1 = 1", textFilter, "name", null); }

        public List<ThinDocumentClass> GetRecentDocuments(string textFilter) { return Query("recieved >= @since", textFilter, "recieved DESC", new Dictionary<string, object> { { "@since", DateTime.Now.AddDays(-14) } }); }

        public List<ThinDocumentClass> GetFollowedDocuments(string textFilter, long boxFilterID)
        {
            long me = General.Instance.MyUserID;
            return Query("id IN (SELECT id FROM documents WHERE following LIKE @me)" + InBox(boxFilterID), textFilter, "name", new Dictionary<string, object> { { "@me", "%" + me + "%" } })
                .Where(d => { var doc = ElementsFactory.Instance.GenerateDocument(d.ID); return doc != null && doc.Followed; }).ToList();
        }

        public List<ThinDocumentClass> GetTagDocuments(ITag tag, string textFilter)
        {
            if (tag == null) return new List<ThinDocumentClass>();
            return Query("(id IN (SELECT from_item_id FROM links WHERE to_item_id = " + tag.ID + " AND (deleted IS NULL OR deleted = 0)) OR parentid IN (SELECT from_item_id FROM links WHERE to_item_id = " + tag.ID + " AND (deleted IS NULL OR deleted = 0)))", textFilter, "name", null);
        }

        /// <summary>Documents the contact sent me (attached to items whose sender is the contact).</summary>
        public List<ThinDocumentClass> GetContactDocuments(IThinContact contact, string textFilter, long boxFilterID)
        {
            if (contact == null) return new List<ThinDocumentClass>();
            return Query("parentid IN (SELECT id FROM contentitems WHERE sender = " + contact.ID + ")" + InBox(boxFilterID), textFilter, "recieved DESC", null);
        }
    }
}

namespace QuariVia.Assistants.WizardAssistant
{
    /// <summary>The answers of the getting-started wizard: how the user works with documents and teams.</summary>
    public class UserHabits
    {
        public bool InOutlookFolders { get; set; }
        public bool LocationLocal { get; set; }
        public bool LocationServer { get; set; }
        public bool WebFolder { get; set; }
        public string Location { get; set; }
        public bool RecieveWorkspaces { get; set; }
        public bool SendWorkspaces { get; set; }
        public bool WorkspacesPublicByDefault { get; set; }
        public bool ShareWorkspacesWithTeam { get; set; }

        /// <summary>Stores the habits as the product options they stand for.</summary>
        public void Apply()
        {
            var c = Configuration.Instance;
            c.CreateOutlookFolderForEachWorkspaceCreated = InOutlookFolders;
            c.CreateWindowsFoldersForMyWorkspaces = LocationLocal;
            c.AutomateTalnenorBoxWebFolders = WebFolder;
            c.SetMyTagsPublicAsDefault = WorkspacesPublicByDefault;
            if (!string.IsNullOrEmpty(Location)) Configuration.SetLocalSettings("HabitsLocation", Location);
        }
    }
}
