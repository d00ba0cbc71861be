/*
 * Keeps per-session counts of user and system actions in memory and persists them to a local
 * "Statistics" table, with one row per command per session. It can also push those counts to the
 * server's statistics service and builds a text report of the stored rows plus several table
 * counters for diagnostics. The single shared instance creates a session UID when it is built.
 * Recording is gated by the configuration flag behind Enabled. Reads such as CommandDone and
 * CommandCount query the local table directly, not the in-memory cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Talnenor.Server.API;
using Talnenor.Server.Client;


using System.Xml.Serialization;
using System.Data;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using QuariVia.Extentions;

namespace QuariVia.Assistants
{
    [Support("support@vendor.example")]
    public sealed class Statistics
    {
        /// <summary>
        /// The constructor is private, so this field is the only instance; its session UID and
        /// cache last for the life of the process.
        /// </summary>
        public static readonly Statistics Instance = new Statistics();
        private readonly object lockObj = new object();
        /// <summary>
        /// In-memory counts for the current session only, keyed by action. A new process starts
        /// every action at zero, which is what makes WriteStatisticRecord create a fresh row on the
        /// first occurrence.
        /// </summary>
        private Dictionary<RecordedActionENUM, int> Cache;
        /// <summary>
        /// These numbers are written to the command column and sent to the server, so changing a
        /// value changes how already stored rows are read back. ConvertCommandToText turns a stored
        /// number back into one of these names.
        /// </summary>
        public enum RecordedActionENUM
        {
            None = -1,
            OutlookLoaded = 0,
            OutlookClosed = 1,
            Backuping = 2,
            Restoring = 3,

            IndexRecieved = 4,
            IndexSent = 5,
            Recieved = 6,
            Sent = 7,

            IndexRecievedDocument = 8,
            IndexSentDocument = 9,
            RecievedDocument = 10,
            SentDocument = 11,

            Pushed = 12,
            ExtractPackage = 13,
            Pushed2 = 14,

            OutlookBeforeIndex = 15,
            OutlookIndexComplete = 16,

            OptionsDialogOpen = 17,
            OptionsDialogClosed = 18,

            BeforeTalnenorSidebar = 19,
            TaggedContent = 20,
            UnTaggedContent = 21,
            StarContent = 22,
            UnStarContent = 23,
            MarkComplete = 24,
            UnMarkCompelete = 25,
            DeleteEmail = 26,
            ExpendDiscussion = 27,
            CollapseDiscussion = 28,
            SendComment = 29,
            SendDiscussionEmail = 30,
            SendDiscussionDocument = 31,
            SendDiscussionTask = 32,
            SendDiscussionMeeting = 33,

            ServerTag = 36,
            ServerUnTag = 37,

            ExpendAll = 38,
            CollapseAll = 39,


            UI_TagsSuggestionWizard = 40, 
            UI_CreateTag = 41,
            UI_Tagging = 42,

            UI_FilteringOutlook = 43,
            UI_FilteringWall = 44,
            UI_Agg_Filtering = 45,

            UI_UsingTheWall = 46,

            UI_CreateSharedWorkspace = 47,
            CreatePersonalWorkspace = 48,
            UI_SharingInSharedWorkspace = 49,

            UI_Agg_ShareContent = 50,
            UI_Agg_TaggingAndFiltering = 51,

            RecievedPublicTag = 52,
            RecievedPublicWorkspace = 53,

            UI_ManageTagsAndWorkspaces = 54,

            UI_SuggestedCreated = 55,


            UI_ElementMarkedAsCompleted = 56,
            UI_ElementMarkedAsNotCompleted = 57,

            UI_OpenWall = 58,
            UI_CloseWall = 59,
            UI_Wall_SelectFolder = 60,

            UI_OpenURL1 = 61,
            UI_OpenURL2 = 62,
            UI_OpenURL3 = 63,
            UI_OpenURL4 = 64,
            UI_OpenURL5 = 65,
            UI_OpenURL6 = 66,
        }

        private Statistics()
        {
            Cache = new Dictionary<RecordedActionENUM, int>();
            // Each row this instance creates carries this UID, and later updates are matched on it
            // together with the command.
            SessionUID = General.Instance.GenerateRootUID();


            // Registers GenerateDiagnosticData as the report provider for this type.
            Diagnostic.DiagnosticData.Add(typeof(Statistics), GenerateDiagnosticData);
        }

        public bool CommandDone(long CommandID)
        {
            // True when any session has a row with a positive count for this command.
            return DataEngine.Instance.TableCount("Statistics", "Q>0 AND command = " + CommandID) > 0;
        }

        public int DaysScanned()
        {
            int i = 0;
            // MIN over the whole table gives the earliest received date. The day count is whole
            // days, so a date 10.5 days ago gives 10.
            using (DataTable dt = DataEngine.Instance.GenerateDataTable("SELECT MIN(recieved) AS since FROM ContentItems"))
            {
                if (dt.Rows.Count > 0)
                {


                    DataRow dr = dt.Rows[0];
                    DateTime since = dr.ExtractDateTime("since");
                    i = DateTime.Now.Subtract(since).Days;
                }
            }
            return i;
        }
        public int CommandCount(long CommandID)
        {
            // Filters by command only. Each session that recorded the command has its own row, so
            // the rows are summed.
            using (DataTable dt = DataEngine.Instance.GenerateDataTable("SELECT [Q] from Statistics WHERE [Q]>0 AND [command] = " + CommandID))
                return dt.Rows.Cast<DataRow>().Sum(row => Convert.ToInt32(row["Q"]));
        }

        public bool Enabled
        {
            get
            {
                return Configuration.Instance.EnableStatistics;
            }
        }
        string _sessionUID;
        public string SessionUID
        {
            get { return _sessionUID; }
            private set { _sessionUID = value; }
        }

        /// <summary>
        /// Stored as text in local settings using _conStatisticTimeFormat. A missing or unparseable value
        /// reads as null.
        /// </summary>
        DateTime? LastSendStatisticsTime
        {
            get
            {
                DateTime? result = null;

                string storedText = Configuration.GetLocalSettings(_conSendStatisticsTime, string.Empty);
                if (!String.IsNullOrEmpty(storedText))
                {
                    DateTime storedTime;
                    if (DateTime.TryParse(storedText, out storedTime))
                        result = storedTime;
                }
                return result;

            }
            set
            {
                if (value != null)
                {
                    string newTime = value.Value.ToString(_conStatisticTimeFormat);
                    Configuration.SetLocalSettings(_conSendStatisticsTime, newTime);
                }
            }
        }

        /// <summary>
        /// Output is the per-row text from ConvertToText, then a separator line, then one labelled
        /// counter per line. If an exception occurs midway, the part built so far is still
        /// returned.
        /// </summary>
        public string GenerateDiagnosticData()
        {
            string ret = null;

            try
            {
                ret = ConvertToText();
                ret += '\n' + "-----------------------------------------------------";
                ret = ret + '\n' + "Total tagging Waiting To synch  " + Statistics.Instance.GetTaggingWaitingToSynch();
                ret = ret + '\n' + "Total tags waiting for sync  " + Statistics.Instance.GetTagsWaitingToSynch();
                ret = ret + '\n' + "Total failures  " + Statistics.Instance.GetTotalFailuresCount();
                ret = ret + '\n' + "Total content waiting for sync  " + Statistics.Instance.GetItemsWaitingToSynch();
                ret = ret + '\n' + "Total content count  " + Statistics.Instance.GetTotalItemsCount();
                ret = ret + '\n' + "Total roots  " + Statistics.Instance.GetTotalRootsCount();
                ret = ret + '\n' + "Total un indexed  " + Statistics.Instance.GetTotalUnIndexedCount();
                ret = ret + '\n' + "Total tags count  " + Statistics.Instance.GetTagsCount();
                ret = ret + '\n' + "Total people count  " + Statistics.Instance.GetTotalPeopleCount();
                ret = ret + '\n' + "Total documents count  " + Statistics.Instance.GetTotalDocumentsCount();
                ret = ret + '\n' + "Total attachments count  " + Statistics.Instance.GetTotalAttachmentsCount();
                ret = ret + '\n' + "Error count  " + Configuration.ErrorsCount;

            }
            catch (Exception err)
            {
                Errors.OnError(this, err);

            }

            return ret;
        }
        private string ConvertToText()
        {
            // Stays null when the table has no rows or reading fails.
            string ret = null; ;
            try
            {
                using (DataTable dt = DataEngine.Instance.GenerateDataTable("Select * from Statistics"))
                {
                    if (dt != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {

                            string Row = null;
                            long action = (long)dr["command"];
                            long Q = dr.ExtractInt64("Q");
                            DateTime time = dr.ExtractDateTime("modified");
                            string info = dr.ExtractString("info");
                            // A row reads like "UI_Tagging(3) last on <modified>", with " (info)"
                            // appended when info is present. Rows are joined with newlines.
                            string actionInString = ConvertCommandToText(action);
                            if (string.IsNullOrEmpty(info))
                            {
                                Row = actionInString + "(" + Q + ") last on " + time;

                            }
                            else
                            {
                                Row = actionInString + "(" + Q + ") last on " + time + " (" + info + ")";
                            }

                            if (string.IsNullOrEmpty(ret))
                            {
                                ret = Row;
                            }
                            else
                            {
                                ret = ret + '\n' + Row;
                            }



                        }

                    }
                }
            }
            catch (Exception err)
            {
                Errors.OnError(this, err);

            }
            return ret;

        }

        public string ConvertCommandToText(long CommandID)
        {
            // Enum.ToString yields the member name. For a number with no matching member it yields
            // the number itself as text.
            return ((RecordedActionENUM)CommandID).ToString();
        }
        //--------------------------------------------------OLD STATISTICS-----------------------------------------
        private void HandleCommandAggregationOLD(RecordedActionENUM command)
        {
            // Rolls a specific UI action up into aggregate counters. For example, UI_FilteringWall
            // also increments UI_Agg_TaggingAndFiltering and UI_Agg_Filtering. The aggregates have
            // no case here, so the recursion through RecordActionOLD stops after one level.
            switch (command)
            {

                case RecordedActionENUM.UI_CreateTag:
                    RecordActionOLD(RecordedActionENUM.UI_Agg_TaggingAndFiltering);
                    break;
                case RecordedActionENUM.UI_Tagging:
                    RecordActionOLD(RecordedActionENUM.UI_Agg_TaggingAndFiltering);
                    break;
                case RecordedActionENUM.UI_FilteringOutlook:
                    RecordActionOLD(RecordedActionENUM.UI_Agg_TaggingAndFiltering);
                    RecordActionOLD(RecordedActionENUM.UI_Agg_Filtering);
                    break;
                case RecordedActionENUM.UI_FilteringWall:
                    RecordActionOLD(RecordedActionENUM.UI_Agg_TaggingAndFiltering);
                    RecordActionOLD(RecordedActionENUM.UI_Agg_Filtering);
                    break;
                case RecordedActionENUM.UI_CreateSharedWorkspace:
                    RecordActionOLD(RecordedActionENUM.UI_Agg_ShareContent);
                    break;
                case RecordedActionENUM.UI_SharingInSharedWorkspace:
                    RecordActionOLD(RecordedActionENUM.UI_Agg_ShareContent);
                    break;

            }
        }

        public void RecordActionOLD(RecordedActionENUM Action)
        {
            // When disabled, nothing is counted, written or aggregated.
            if (!Enabled)
                return;
            // Example: the third UI_Tagging in a session reads 2 from the cache, stores 3 and
            // updates the existing row. The first one stores 1 and creates the row.
            int Q = GetCurrentCount(Action) + 1;
            Cache[Action] = Q;
            WriteStatisticRecord((int)Action, Q);
            HandleCommandAggregationOLD(Action);
        }

        public int GetCurrentCount(RecordedActionENUM Action)
        {

            int q = 0;
            try
            {
                // Returns 0 when statistics are disabled or the action has not been seen in this
                // session.
                if (Enabled)
                {
                    if (!Cache.TryGetValue(Action, out q))
                        q = 0;
                }


            }
            catch (Exception err)
            {
                Errors.OnError(this, err);
            }


            return q;
        }


        /// <summary>
        /// The int overload writes to the local table. The long overload below sends to the server,
        /// so the argument type decides which one runs.
        /// </summary>
        private void WriteStatisticRecord(int Action, int Q)
        {
            Dictionary<string, object> Values = new Dictionary<string, object>();

            Values.Add("Q", Q);
            Values.Add("Command", Action);
            // A count of 1 means the first occurrence in this session, so a row is created with
            // the session UID and creation time. Higher counts update the row matched by command
            // and session UID and set modified.
            if (Q == 1)
            {
                Values.Add("sessionuid", SessionUID);
                Values.Add("created", DateTime.Now);
                DataEngine.Instance.CreateRow("Statistics", Values);
            }
            else
            {
                Values.Add("modified", DateTime.Now);
                DataEngine.Instance.ModifyRow("Statistics", Values, String.Format("[{0}]={1} AND [{2}]='{3}'", "command", Action, "SessionUID", SessionUID));
            }
        }

        private void SendStatistics()
        {
            Array values = Enum.GetValues(typeof(RecordedActionENUM));
            if (values.Length > 0)
            {
                try
                {


                    int Q;
                    foreach (object i in values)
                    {
                        // Walks every enum member and pushes each one with a positive session
                        // count. The cast to long routes the call to the server overload.
                        Q = GetCurrentCount((RecordedActionENUM)i);
                        if (Q > 0)
                            WriteStatisticRecord((long)(RecordedActionENUM)i, Q);

                    }
                }
                catch (Exception err)
                {

                    Errors.OnError(this, err);
                }
            }

        }

        private void WriteStatisticRecord(long Command, int Count)
        {
            // This check sits outside the try, so a negative count reaches the caller.
            // SendStatistics catches it in its own handler.
            if (Count < 0)
                throw new ArgumentOutOfRangeException("Count");
            // A null or whitespace session UID means nothing is sent.
            string s = (SessionUID ?? "").Trim();
            if (!String.IsNullOrEmpty(s))
            {
                try
                {
                    // Server writes are skipped when the server is disabled in configuration or
                    // the code runs inside a LiveBox or toolbox application.
                    if (Configuration.Instance.DisableServer || LiveBox.LiveBoxApplication.IsInAnyLiveBoxApplication || (LiveBox.LiveBoxApplication.IsInToolboxApplication))
                        return;

                    Services.Instance.Statistics.WriteStatisticRecord(new StatisticRecord()
                    {
                        Session = s,
                        Command = Command,
                        Count = Count
                    });
                }
                catch (Exception err)
                {
                    Errors.OnError(this, err);
                }
            }
        }

        public int GetTotalItemsCount()
        {

            return DataEngine.Instance.TableCount("contentitems");
        }

        public int GetTotalRootsCount()
        {

            // Rows whose threadid is 0 count as roots.
            return DataEngine.Instance.TableCount("contentitems", "threadid = 0");
        }

        public int GetTotalFailuresCount()
        {

            // Rows with no threadid are reported as failures in the diagnostic text.
            return DataEngine.Instance.TableCount("contentitems", "threadid IS NULL");
        }

        public int GetTotalUnIndexedCount()
        {

            // Rows with no type_id are reported as un-indexed.
            return DataEngine.Instance.TableCount("contentitems", "type_id IS NULL");
        }

        public int GetTagsCount()
        {

            return DataEngine.Instance.TableCount("tags");
        }
        public int GetTotalPeopleCount()
        {

            return DataEngine.Instance.TableCount("people");
        }
        public int GetTotalDocumentsCount()
        {

            return DataEngine.Instance.TableCount("documents");
        }
        public int GetTotalAttachmentsCount()
        {

            return DataEngine.Instance.TableCount("attachments");
        }
        public int GetRecievedTagsCount()
        {
            // Counts tags created by another positive user ID that are not marked deleted.
            return DataEngine.Instance.TableCount("tags", "(Deleted = 0 OR Deleted IS NULL) AND (Creator > 0) AND (NOT Creator = " + General.Instance.MyUserID + ")");
        }
        public int GetFriendsUsingGardaRiaCount()
        {
            // Same creator filter as GetRecievedTagsCount, but deleted tags are included.
            return DataEngine.Instance.TableCount("tags", "(Creator > 0) AND (NOT Creator = " + General.Instance.MyUserID + ")");
        }
        public int GetItemsWaitingToSynch()
        {

            // Only business-event rows are counted, selected by the SystemObjects.BusinessEvents
            // object ID. Both NULL and 0 in synched count as not synced.
            return DataEngine.Instance.TableCount("contentitems", "(objectid = " + (long)SystemObjects.BusinessEvents + ") AND (synched IS null OR synched = 0)");
        }

        public int GetTagsWaitingToSynch()
        {

            return DataEngine.Instance.TableCount("tags", "(synched IS null OR synched = 0)");
        }

        public int GetTaggingWaitingToSynch()
        {

            // Pending taggings are rows in the links table that are not yet marked as synced.
            return DataEngine.Instance.TableCount("links", "(synched IS null OR synched = 0)");
        }
        /// <summary>
        /// Key for the last-send time in local settings.
        /// </summary>
        const string _conSendStatisticsTime = @"LastSendStatisticsTime";
        /// <summary>
        /// Seconds precision, so any fraction of a second is lost when the value is read back.
        /// </summary>
        const string _conStatisticTimeFormat = @"yyyy-MM-dd HH:mm:ss";
        bool StatisticsSent = false;
    }
}
