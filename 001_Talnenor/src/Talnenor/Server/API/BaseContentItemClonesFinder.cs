/*
 * Looks for an existing copy of a content item in the database and records it as that item's
 * clone. Find prepares the connection and reads the item's header through the first Read. FindSame
 * then narrows candidates of the same type group by sender, subject, recipients, time window and
 * attachment names. The second Read loads body and dates, a per-type matcher picks one candidate,
 * and UpdateClone writes the link. All SQL text, field names and command execution come from the
 * shared Configuration object, and every reader loop matches columns by lowercased name rather
 * than by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Talnenor.Server.API {
    /// <summary>Provides basic methods to find a content clones.</summary>
    public class BaseContentItemClonesFinder {
        /// <summary>Configuration properties.</summary>
        private readonly BaseContentItemClonesFinderConfiguration Configuration;
        /// <summary>Initializes a new instance of the <see cref="T:BaseContentItemClonesFinder" /> class with a specified configuration properties.</summary>
        /// <param name="Configuration">Configuration properties.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="Configuration" /> is <b>null</b>.</exception>
        protected BaseContentItemClonesFinder(BaseContentItemClonesFinderConfiguration Configuration) {
            // Every query and field name comes from this object, so a null configuration is
            // rejected here instead of at the first database call.
            if (Configuration == null) throw new ArgumentNullException("Configuration");
            this.Configuration = Configuration;
        }
        /// <summary>Finds a content item clone.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="User">Current user.</param>
        /// <param name="ID">Content item ID.</param>
        /// <param name="RangeInMonths">Finding range in months.</param>
        /// <returns>ID of a found content item clone or 0 (zero) if no item has found.</returns>
        public long Find(DbConnection Connection, long User, long ID, byte? RangeInMonths) {
            // Stays 0 unless a clone is found. Read also writes into it: when the item's stored
            // clone still exists, Read returns false with that id left here, so Find returns the
            // existing clone without searching.
            long Result = 0L;
            // Timing wraps the whole search, including the preparation statements and every query
            // below.
            System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
            try {
                long ObjectID, From;
                long[] To;
                string Subject;
                string[] Attachments;
                DateTime? Received;
                // Read may replace this copy with the item's stored creator. User itself stays
                // unchanged and is the value FindSame later uses as the recipient fallback.
                long _User = User;
                // Runs the configured session statements before any query of this search.
                Prepare(Connection);
                if (Read(Connection, ID, ref _User, out ObjectID, out From, out To, out Subject, out Attachments, out Result, out Received, true)) {
                    // A search runs only with no current clone and a received time. After a
                    // successful Read, Received is always set, because Read falls back from
                    // received date to creation date to the current time.
                    if (Result <= 0L && Received.HasValue) {
                        // Candidates share the type group, sender and subject, and pass the
                        // recipient, time window and attachment checks; the matchers below pick at
                        // most one of them.
                        long[] items = FindSame(Connection, ID, User, ObjectID, From, To, Subject, Attachments, Received.Value, RangeInMonths);
                        if (items != null && items.Length > 0) {
                            string Body;
                            DateTime? StartDate, EndDate, DueDate;
                            // Body and dates are read only once candidates exist, since only the
                            // per-type matchers need them.
                            if (Read(Connection, ID, out Body, out StartDate, out EndDate, out DueDate)) {
                                // FindSame returns null for any type code not listed here, so only
                                // these five codes reach this switch.
                                switch (ObjectID) {
                                    case 3000L:
                                    case 3311L:
                                    case 3312L: {
                                            Result = FindSameEmail(Connection, items, Body);
                                            break;
                                        }
                                    case 3303L: {
                                            Result = FindSameTask(Connection, items, DueDate);
                                            break;
                                        }
                                    case 3314L: {
                                            Result = FindSameMeeting(Connection, items, StartDate, EndDate);
                                            break;
                                        }
                                }
                                // Only a positive match is stored on the item; with no match the
                                // item's clone field is not written by this call.
                                if (Result > 0L)
                                    UpdateClone(Connection, ID, Result);
                            }
                        }
                    }
                }
            } finally {
                // Elapsed time is written even when a query throws; Debug.WriteLine is compiled
                // only into debug builds.
                Clock.Stop();
                System.Diagnostics.Debug.WriteLine(Clock.Elapsed.ToString(), GetType().Name + ".Find(" + ID.ToString() + ")");
            }
            return Result;
        }

        /// <summary>Read a content item.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="ID">Content item ID.</param>
        /// <param name="User">Current user.</param>
        /// <param name="ObjectID">Content item type.</param>
        /// <param name="From">From field.</param>
        /// <param name="To">To field.</param>
        /// <param name="Subject">Subject field.</param>
        /// <param name="Attachments">Attachments.</param>
        /// <param name="CloneID">Clone id.</param>
        /// <param name="Received">Received field.</param>
        /// <param name="Validate">Need to validate.</param>
        /// <returns>An indication that the method succeeds.</returns>
        private bool Read(DbConnection Connection, long ID, ref long User, out long ObjectID, out long From, out long[] To, out string Subject, out string[] Attachments, out long CloneID, out DateTime? Received, bool Validate) {
            // All outputs are cleared first, so an early false return leaves defaults in every
            // field not yet read from the row.
            ObjectID = 0L;
            From = 0L;
            To = null;
            Subject = null;
            Attachments = null;
            CloneID = 0L;
            Received = null;
            if (ID <= 0L) return false;
            // The id is formatted straight into the configured query text, and only the first row
            // of the result is used.
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.ReadCommandText1, ID))) {
                using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                    if (Reader != null) {
                        string sTo = null, sCc = null;
                        long By = 0L;
                        DateTime? OnReceived = null, OnCreated = null;
                        if (Reader.Read()) {
                            for (int I = 0; I < Reader.FieldCount; I++) {
                                // Once a valid clone id has been read, the remaining columns are
                                // skipped and To, Received and the derived fields stay unset.
                                if (CloneID > 0L) break;
                                if (Reader.IsDBNull(I)) continue;
                                string FieldName = Reader.GetName(I).ToLower();
                                // Configured field names must be lowercase to match, because each
                                // column name is lowercased before comparison.
                                if (FieldName == Configuration.field_recieved) {
                                    OnReceived = Reader.GetDateTime(I);
                                    // Years before 2000 count as no date, the same threshold used
                                    // throughout this class.
                                    if (OnReceived.Value.Year < 2000) OnReceived = null;
                                } else if (FieldName == Configuration.field_crdate) {
                                    OnCreated = Reader.GetDateTime(I);
                                    if (OnCreated.Value.Year < 2000) OnCreated = null;
                                } else if (FieldName == Configuration.field_caption) {
                                    Subject = (Reader.GetString(I) ?? "").Trim();
                                    // An item without a subject cannot be matched by FindSame, so
                                    // the read fails at once.
                                    if (string.IsNullOrEmpty(Subject)) return false;
                                } else if (FieldName == Configuration.field_objectid) {
                                    ObjectID = Reader.GetInt64(I);
                                    // A non-positive type code makes the read fail; FindSame also
                                    // needs a positive code.
                                    if (ObjectID <= 0L) return false;
                                } else if (FieldName == Configuration.field_creator) {
                                    By = Reader.GetInt64(I);
                                    // A stored creator overrides the caller's user through the ref
                                    // parameter; a missing or non-positive creator falls back to
                                    // the caller's user.
                                    if (By <= 0L) By = User; else User = By;
                                } else if (FieldName == Configuration.field_to) {
                                    sTo = (Reader.GetString(I) ?? "").Trim();
                                } else if (FieldName == Configuration.field_cc) {
                                    sCc = (Reader.GetString(I) ?? "").Trim();
                                } else if (FieldName == Configuration.field_cloneid) {
                                    CloneID = Reader.GetInt64(I);
                                    // A clone id that is not positive or points at the item itself
                                    // is ignored. In the second, unvalidated pass any remaining
                                    // clone id makes the read fail, which limits the recursion
                                    // below to one level.
                                    if (CloneID <= 0L || CloneID == ID) CloneID = 0L; else if (!Validate) return false;
                                } else if (FieldName == Configuration.field_sender) {
                                    From = Reader.GetInt64(I);
                                }
                            }
                        }
                        // Derived fields are filled only when no clone is pending. The sender
                        // defaults to the creator, the received time falls back from received to
                        // created to now, and recipients use the user as fallback.
                        if (CloneID <= 0L) {
                            if (From <= 0L) From = By;
                            Received = OnReceived ?? OnCreated ?? DateTime.Now;
                            To = GetRecipients(sTo, sCc, User);
                        }
                        // The reader is closed explicitly; an InvalidOperationException from a
                        // reader that can no longer be closed is ignored.
                        try {
                            if (!Reader.IsClosed) Reader.Close();
                        } catch (InvalidOperationException) { }
                    }
                }
            }
            // With a clone id set, the read fails if that clone still exists, and CloneID keeps it
            // for Find. Otherwise the stale link is reset and the item is read again with
            // validation off.
            if (CloneID > 0L) {
                if (Exists(Connection, CloneID)) return false;
                ResetClone(Connection, CloneID);
                return Read(Connection, ID, ref User, out ObjectID, out From, out To, out Subject, out Attachments, out CloneID, out Received, false);
            } else {
                // Attachment names are loaded only after a successful read with no pending clone.
                Attachments = GetAttachments(Connection, ID);
                return true;
            }
        }
        /// <summary>Reads a content item.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="ID">Content item ID.</param>
        /// <param name="Body">Body field.</param>
        /// <param name="StartDate">Start date field.</param>
        /// <param name="EndDate">End date field.</param>
        /// <param name="DueDate">Due date field.</param>
        /// <returns>An indication that the method succeeds.</returns>
        private bool Read(DbConnection Connection, long ID, out string Body, out DateTime? StartDate, out DateTime? EndDate, out DateTime? DueDate) {
            // Body defaults to an empty string when the row or column is missing; the email
            // matcher treats that as an empty body.
            Body = "";
            StartDate = EndDate = DueDate = null;
            if (ID <= 0L) return false;
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.ReadCommandText2, ID))) {
                using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                    if (Reader != null) {
                        if (Reader.Read()) {
                            for (int I = 0; I < Reader.FieldCount; I++) {
                                if (Reader.IsDBNull(I)) continue;
                                string FieldName = Reader.GetName(I).ToLower();
                                if (FieldName == Configuration.field_details) Body = (Reader.GetString(I) ?? "").Trim();
                                else if (FieldName == Configuration.field_startdate) StartDate = Reader.GetDateTime(I);
                                else if (FieldName == Configuration.field_enddate) EndDate = Reader.GetDateTime(I);
                                else if (FieldName == Configuration.field_duedate) DueDate = Reader.GetDateTime(I);
                            }
                        }
                        // Missing or pre-2000 dates are filled from each other in this order: due
                        // from end, end from due, start from end, end from start. With only a due
                        // date, end and start both become that date. With only a start date, end
                        // becomes the start and due stays empty.
                        if (!(DueDate.HasValue && DueDate.Value.Year >= 2000)) DueDate = EndDate;
                        if (!(EndDate.HasValue && EndDate.Value.Year >= 2000)) EndDate = DueDate;
                        if (!(StartDate.HasValue && StartDate.Value.Year >= 2000)) StartDate = EndDate;
                        if (!(EndDate.HasValue && EndDate.Value.Year >= 2000)) EndDate = StartDate;
                        // An inverted range is swapped so start is never after end. When StartDate
                        // has a value here, EndDate has one too, because the step above copies
                        // start into an unusable end.
                        if (StartDate.HasValue && StartDate.Value > EndDate.Value) {
                            DateTime D = StartDate.Value;
                            StartDate = EndDate.Value;
                            EndDate = D;
                        }
                        try {
                            if (!Reader.IsClosed) Reader.Close();
                        } catch (InvalidOperationException) { }
                    }
                }
            }
            // Returns true for any positive id, even when no row is found, leaving an empty body
            // and null dates.
            return true;
        }
        /// <summary>Gets recipients array.</summary>
        /// <param name="to">To field.</param>
        /// <param name="cc">Cc field.</param>
        /// <param name="User">Current user.</param>
        /// <returns>Recipients array.</returns>
        private long[] GetRecipients(string to, string cc, long User) {
            // Recipients are built from the To text with the Cc text added. When both give
            // nothing, the current user is added, so an item with no recipients is treated as
            // addressed to that user.
            OptionsSet<long> Result = string.IsNullOrEmpty(to) ? OptionsSet<long>.Empty : to;
            if (!string.IsNullOrEmpty(cc)) Result += cc;
            if (OptionsSet<long>.IsNullOrEmpty(Result)) Result += User;
            return Result.OptionsArray;
        }
        /// <summary>Gets attachments.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="ID">Content item ID.</param>
        /// <returns>The attachments of a specified content item.</returns>
        private string[] GetAttachments(DbConnection Connection, long ID) {
            // Stays null when the id is not positive or no reader is returned; a query with no
            // rows gives an empty array.
            string[] Result = null;
            if (ID > 0L) {
                using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.GetAttachmentsCommandText, ID))) {
                    using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                        if (Reader != null) {
                            List<string> Temp = new List<string>();
                            while (Reader.Read()) {
                                string FileName = "", Extension = "";
                                for (int I = 0; I < Reader.FieldCount; I++) {
                                    if (Reader.IsDBNull(I)) continue;
                                    string FieldName = Reader.GetName(I).ToLower();
                                    if (FieldName == Configuration.field_name) {
                                        // An empty name ends the column scan, and the row is
                                        // skipped below.
                                        if ((FileName = (Reader.GetString(I) ?? "").Trim()) == "") break;
                                    } else if (FieldName == Configuration.field_extension) Extension = (Reader.GetString(I) ?? "").Trim().ToLower();
                                }
                                if (FileName == "") continue;
                                // Extensions are lowercased and given a leading dot; a missing
                                // extension becomes a single dot.
                                if (Extension.Length > 0) {
                                    if (Extension[0] != '.') Extension = '.' + Extension;
                                } else Extension = ".";
                                // A name that already ends with the extension, ignoring case,
                                // loses it before the normalized extension is appended. For
                                // example, name 'Report.PDF' with extension 'pdf' becomes
                                // 'Report.pdf', and 'notes' with no extension becomes 'notes.'.
                                if (FileName.EndsWith(Extension, StringComparison.CurrentCultureIgnoreCase)) FileName = FileName.Remove(FileName.Length - Extension.Length);
                                Temp.Add(FileName + Extension);
                            }
                            try {
                                if (!Reader.IsClosed) Reader.Close();
                            } catch (InvalidOperationException) { }
                            // Sorting and then dropping adjacent duplicates gives a sorted list of
                            // distinct names, which FindSame compares position by position.
                            if (Temp.Count > 1) {
                                int I = 1;
                                Temp.Sort();
                                while (I < Temp.Count) if (Temp[I - 1] == Temp[I]) Temp.RemoveAt(I); else I++;
                            }
                            Result = Temp.ToArray();
                            Temp.Clear();
                        }
                    }
                }
            }
            return Result;
        }
        /// <summary>Finds same content items.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="ID">Content item ID.</param>
        /// <param name="User">Current user.</param>
        /// <param name="ObjectID">Content item type.</param>
        /// <param name="From">From field.</param>
        /// <param name="To">To field.</param>
        /// <param name="Subject">Subject field.</param>
        /// <param name="Attachments">Attachments.</param>
        /// <param name="Received">Received field.</param>
        /// <param name="RangeInMonths">Finding range in months.</param>
        /// <returns>Same content items list.</returns>
        private long[] FindSame(DbConnection Connection, long ID, long User, long ObjectID, long From, long[] To, string Subject, string[] Attachments, DateTime Received, byte? RangeInMonths) {
            long[] Result = null;
            // A search needs a positive id, type and sender, a non-empty subject, at least one
            // recipient and a received year of 2000 or later; otherwise null is returned.
            if (ID > 0L && ObjectID > 0L && From > 0L && To != null && !string.IsNullOrEmpty(Subject) && To.Length > 0 && Received.Year >= 2000) {
                string EqualText = "";
                // The type code picks the type filter inserted into the configured query. Codes
                // 3000, 3311 and 3312 match one another, 3303 and 3314 match only themselves, and
                // any other code ends the search with null.
                switch (ObjectID) {
                    case 3000L:
                    case 3311L:
                    case 3312L: {
                            EqualText = "IN (3311,3312,3000)";
                            break;
                        }
                    case 3303L: {
                            EqualText = "= " + ObjectID.ToString();
                            break;
                        }
                    case 3314L: {
                            EqualText = "= " + ObjectID.ToString();
                            break;
                        }
                    default: {
                            return null;
                        }
                }
                // Without a range, the window runs from January 1 five years before the current
                // year to the end of the year five years after it. With a range it is Received
                // plus or minus that many months, capped at 60: 200 becomes 60, and 0 narrows the
                // window to the received instant itself.
                DateTime dLeft = new DateTime(DateTime.Now.Year - 5, 1, 1), dRight = new DateTime(DateTime.Now.Year + 5, 12, 31, 23, 59, 59, 999);
                if (RangeInMonths.HasValue) {
                    if (RangeInMonths.Value > 60) RangeInMonths = 60;
                    dLeft = Received.AddMonths(-RangeInMonths.Value);
                    dRight = Received.AddMonths(RangeInMonths.Value);
                }
                // Only the type filter is formatted into the text; id, sender and subject go in as
                // parameters, with the subject sized to 255 characters.
                using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.FindSameCommandText, EqualText))) {
                    List<long> items = new List<long>();
                    Configuration.AddParameter(Command, "@ID", DbType.Int64).Value = ID;
                    Configuration.AddParameter(Command, "@From", DbType.Int64).Value = From;
                    Configuration.AddParameter(Command, "@Subject", DbType.String, 255).Value = Subject;
                    using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                        if (Reader != null) {
                            while (Reader.Read()) {
                                long ItemID = 0L;
                                string sTo = null, sCc = null;
                                DateTime? OnReceived = null, OnCreated = null;
                                for (int I = 0; I < Reader.FieldCount; I++) {
                                    if (Reader.IsDBNull(I)) continue;
                                    string FieldName = Reader.GetName(I).ToLower();
                                    // A non-positive id ends the column scan, and the row is then
                                    // skipped.
                                    if (FieldName == Configuration.field_id) {
                                        ItemID = Reader.GetInt64(I);
                                        if (ItemID <= 0L) break;
                                    } else if (FieldName == Configuration.field_to) sTo = (Reader.GetString(I) ?? "").Trim();
                                    else if (FieldName == Configuration.field_cc) sCc = (Reader.GetString(I) ?? "").Trim();
                                    else if (FieldName == Configuration.field_recieved) {
                                        OnReceived = Reader.GetDateTime(I);
                                        if (OnReceived.Value.Year < 2000) OnReceived = null;
                                    } else if (FieldName == Configuration.field_crdate) {
                                        OnCreated = Reader.GetDateTime(I);
                                        if (OnCreated.Value.Year < 2000) OnCreated = null;
                                    }
                                }
                                if (ItemID <= 0L) continue;
                                // A candidate's time falls back from received to created to now
                                // before the window test, the same fallback the item itself gets
                                // in Read.
                                OnReceived = OnReceived ?? OnCreated ?? DateTime.Now;
                                if (OnReceived.Value < dLeft || OnReceived.Value > dRight) continue;
                                // Candidate recipients are built with the same rules as the
                                // item's, including the user fallback. They must have the same
                                // length and equal entries at every position.
                                long[] CandidateTo = GetRecipients(sTo, sCc, User);
                                if (CandidateTo == null || To.Length != CandidateTo.Length) continue;
                                bool IsEqual = true;
                                for (int I = 0; I < To.Length; I++) if (!(IsEqual = (To[I] == CandidateTo[I]))) break;
                                if (IsEqual) items.Add(ItemID);
                            }
                            try {
                                if (!Reader.IsClosed) Reader.Close();
                            } catch (InvalidOperationException) { }
                        }
                    }
                    // Sorting puts duplicate ids next to each other so they can be removed. Each
                    // remaining candidate is kept only if its attachments match: when the
                    // candidate has none, the item must have none too. Otherwise both sorted name
                    // lists must have the same length and equal entries at every position.
                    if (items.Count > 0) {
                        int I = 0;
                        items.Sort();
                        while (I < items.Count) {
                            if (I > 0 && items[I - 1] == items[I]) {
                                items.RemoveAt(I);
                                continue;
                            }
                            // One attachment query runs for each distinct candidate.
                            string[] CandidateAttachments = GetAttachments(Connection, items[I]);
                            if (CandidateAttachments == null || CandidateAttachments.Length <= 0) {
                                if (Attachments != null && Attachments.Length > 0) {
                                    items.RemoveAt(I);
                                    continue;
                                }
                                I++;
                                continue;
                            }
                            if (Attachments == null || Attachments.Length != CandidateAttachments.Length) {
                                items.RemoveAt(I);
                                continue;
                            }
                            bool IsEqual = true;
                            for (int J = 0; J < Attachments.Length; J++) if (!(IsEqual = (Attachments[J] == CandidateAttachments[J]))) break;
                            if (!IsEqual) items.RemoveAt(I);
                            else I++;
                        }
                    }
                    // An empty array, not null, is returned when every candidate is filtered out;
                    // Find treats both the same.
                    Result = items.ToArray();
                    items.Clear();
                }
            }
            return Result;
        }
        /// <summary>Determines whether the specified 'DateTime's are equal.</summary>
        /// <param name="A">The first 'DateTime' to compare.</param>
        /// <param name="B">The second 'DateTime' to compare.</param>
        /// <param name="DateOnly">The flag of 'date-only' comparison.</param>
        /// <returns><b>true</b> if the specified 'DateTime's are equal; otherwise, <b>false</b>.</returns>
        private bool AreEqual(DateTime A, DateTime B, bool DateOnly) {
            // Dates before 2000 count as empty, and two empty dates are equal; an empty date never
            // equals a real one, because the year test fails.
            if (A.Year < 2000) return (B.Year < 2000);
            if (A.Year != B.Year) return false;
            if (A.Month != B.Month) return false;
            if (A.Day != B.Day) return false;
            // A date-only comparison stops at the day. Otherwise hour and minute must also match
            // and seconds are ignored, so 10:15:02 and 10:15:59 on the same day are equal.
            if (DateOnly) return true;
            if (A.Hour != B.Hour) return false;
            if (A.Minute != B.Minute) return false;
            return true;
        }
        /// <summary>Represents the method that finds items by sub items.</summary>
        /// <param name="Items">The array of sub items.</param>
        /// <returns>The found item.</returns>
        private delegate long PartialFindSameDelegate(long[] Items);
        /// <summary>Finds a clone by processing items in portions.</summary>
        /// <param name="items">Items' list.</param>
        /// <param name="Func">The method that processes a sub list of items.</param>
        private long PartialFindSame(long[] items, PartialFindSameDelegate Func) {
            // Walks items in chunks of at most ten and stops at the first chunk whose callback
            // returns a positive id. For 23 items the chunks are 10, 10 and 3. The buffer is
            // shrunk only for the last, shorter chunk, and the same array instance is passed to
            // every call.
            long Result = 0L;
            if (Func == null) throw new ArgumentNullException("Func");
            long[] Chunk = new long[10];
            int I = 0;
            while ((Result <= 0L) && (I < items.Length)) {
                int J = items.Length - I;
                if (J > Chunk.Length) J = Chunk.Length;
                if (J < Chunk.Length) Array.Resize<long>(ref Chunk, J);
                Array.Copy(items, I, Chunk, 0, J);
                I += J;
                Result = Func(Chunk);
            }
            return Result;
        }
        /// <summary>Finds clone email.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="items">Items' list.</param>
        /// <param name="Body">Comparing text.</param>
        private long FindSameEmail(DbConnection Connection, long[] items, string Body) {
            long Result = 0L;
            // More than ten ids are split through PartialFindSame. Each chunk then holds ten or
            // fewer and runs the query directly, so the recursion is one level deep.
            if (items.Length > 10) return PartialFindSame(items, subItems => FindSameEmail(Connection, subItems, Body));
            // Ids are joined with commas and formatted into the configured query text.
            string ItemList = string.Join(",", Array.ConvertAll<long, string>(items, x => x.ToString()));
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.FindSameEmailCommandText, ItemList))) {
                using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                    if (Reader != null) {
                        // Rows are scanned until the first match, and later rows are not read.
                        while ((Result <= 0L) && Reader.Read()) {
                            long Id = 0L;
                            string Details = "";
                            for (int I = 0; I < Reader.FieldCount; I++) {
                                if (Reader.IsDBNull(I)) continue;
                                string FieldName = Reader.GetName(I).ToLower();
                                if (FieldName == Configuration.field_id) {
                                    Id = Reader.GetInt64(I);
                                    if (Id <= 0L) break;
                                } else if (FieldName == Configuration.field_details) Details = (Reader.GetString(I) ?? "").Trim();
                            }
                            if (Id <= 0L) continue;
                            // A candidate with an empty body matches only an item with an empty
                            // body. Otherwise the trimmed bodies must be exactly equal, case
                            // included.
                            if (string.IsNullOrEmpty(Details)) {
                                if (string.IsNullOrEmpty(Body)) Result = Id;
                                else continue;
                            }
                            if (string.IsNullOrEmpty(Body)) continue;
                            if (Body == Details) Result = Id;
                        }
                        try {
                            if (!Reader.IsClosed) Reader.Close();
                        } catch (InvalidOperationException) { }
                    }
                }
            }
            return Result;
        }
        /// <summary>Finds clone task.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="items">Items' list.</param>
        /// <param name="DueDate">Comparing DueDate.</param>
        private long FindSameTask(DbConnection Connection, long[] items, DateTime? DueDate) {
            long Result = 0L;
            // Split into chunks of ten as in FindSameEmail.
            if (items.Length > 10) return PartialFindSame(items, subItems => FindSameTask(Connection, subItems, DueDate));
            string ItemList = string.Join(",", Array.ConvertAll<long, string>(items, x => x.ToString()));
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.FindSameTaskCommandText, ItemList))) {
                using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                    if (Reader != null) {
                        while ((Result <= 0L) && Reader.Read()) {
                            long Id = 0L;
                            DateTime? Date = null, EndDate = null;
                            for (int I = 0; I < Reader.FieldCount; I++) {
                                if (Reader.IsDBNull(I)) continue;
                                string FieldName = Reader.GetName(I).ToLower();
                                if (FieldName == Configuration.field_id) {
                                    Id = Reader.GetInt64(I);
                                    if (Id <= 0L) continue;
                                } else if (FieldName == Configuration.field_duedate) Date = Reader.GetDateTime(I);
                                else if (FieldName == Configuration.field_enddate) EndDate = Reader.GetDateTime(I);
                            }
                            // A candidate's due date falls back to its end date and is compared by
                            // day only with the item's due date. A missing date on both sides
                            // counts as equal.
                            if (!(Date.HasValue && Date.Value.Year >= 2000)) Date = EndDate;
                            if (AreEqual(DueDate ?? DateTime.MinValue, Date ?? DateTime.MinValue, true)) Result = Id;
                        }
                        try {
                            if (!Reader.IsClosed) Reader.Close();
                        } catch (InvalidOperationException) { }
                    }
                }
            }
            return Result;
        }
        /// <summary>Finds clone meeting.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="items">Items' list.</param>
        /// <param name="StartDate">Comparing start date.</param>
        /// <param name="EndDate">Comparing end date.</param>
        private long FindSameMeeting(DbConnection Connection, long[] items, DateTime? StartDate, DateTime? EndDate) {
            long Result = 0L;
            // Split into chunks of ten as in FindSameEmail.
            if (items.Length > 10) return PartialFindSame(items, subItems => FindSameMeeting(Connection, subItems, StartDate, EndDate));
            string ItemList = string.Join(",", Array.ConvertAll<long, string>(items, x => x.ToString()));
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.FindSameMeetingCommandText, ItemList))) {
                using (DbDataReader Reader = Configuration.ExecuteReader(Command)) {
                    if (Reader != null) {
                        while ((Result <= 0L) && Reader.Read()) {
                            long Id = 0L;
                            DateTime? OnStartDate = null, OnEndDate = null, OnDueDate = null;
                            for (int I = 0; I < Reader.FieldCount; I++) {
                                if (Reader.IsDBNull(I)) continue;
                                string FieldName = Reader.GetName(I).ToLower();
                                if (FieldName == Configuration.field_id) {
                                    Id = Reader.GetInt64(I);
                                    if (Id <= 0L) continue;
                                } else if (FieldName == Configuration.field_duedate) OnDueDate = Reader.GetDateTime(I);
                                else if (FieldName == Configuration.field_startdate) OnStartDate = Reader.GetDateTime(I);
                                else if (FieldName == Configuration.field_enddate) OnEndDate = Reader.GetDateTime(I);
                            }
                            // Candidate dates are filled and ordered like the item's dates in the
                            // second Read, without keeping a due date, so both sides compare the
                            // same normalized range.
                            if (!(OnEndDate.HasValue && OnEndDate.Value.Year >= 2000)) OnEndDate = OnDueDate;
                            if (!(OnStartDate.HasValue && OnStartDate.Value.Year >= 2000)) OnStartDate = OnEndDate;
                            if (!(OnEndDate.HasValue && OnEndDate.Value.Year >= 2000)) OnEndDate = OnStartDate;
                            if (OnStartDate.HasValue && OnStartDate.Value > OnEndDate.Value) {
                                DateTime D = OnStartDate.Value;
                                OnStartDate = OnEndDate.Value;
                                OnEndDate = D;
                            }
                            // Start and end must both agree to the minute; a missing value on both
                            // sides counts as equal.
                            if (!AreEqual(StartDate ?? DateTime.MinValue, OnStartDate ?? DateTime.MinValue, false)) continue;
                            if (AreEqual(EndDate ?? DateTime.MinValue, OnEndDate ?? DateTime.MinValue, false)) Result = Id;
                        }
                        try {
                            if (!Reader.IsClosed) Reader.Close();
                        } catch (InvalidOperationException) { }
                    }
                }
            }
            return Result;
        }
        /// <summary>Checks whether clone content item is actual.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="ID">Clone item ID.</param>
        private bool Exists(DbConnection Connection, long ID) {
            // The clone counts as present only when the configured query returns that same id as
            // its scalar.
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.ExistsCommandText, ID))) return (Configuration.ExecuteScalar<long>(Command, true) == ID);
        }
        /// <summary>Updates a content item clone.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="ID">Content item ID.</param>
        /// <param name="CloneID">Content item clone ID.</param>
        private void UpdateClone(DbConnection Connection, long ID, long? CloneID) {
            // A null clone id is written as the SQL literal NULL; Find only passes positive ids.
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.UpdateCloneCommandText, ID, (CloneID == null) ? "NULL" : CloneID.ToString()))) Configuration.ExecuteNonQuery(Command);
        }
        /// <summary>Resets earlier content item.</summary>
        /// <param name="Connection">Database connection.</param>
        /// <param name="CloneID">Content item clone ID.</param>
        private void ResetClone(DbConnection Connection, long CloneID) {
            // Runs the configured reset statement for the old clone id; Read calls it before
            // reading the item again.
            using (DbCommand Command = Configuration.CreateCommand(Connection, string.Format(Configuration.ResetCloneCommandText, CloneID))) Configuration.ExecuteNonQuery(Command);
        }
        /// <summary>Prepares database connection.</summary>
        /// <param name="Connection">Database connection.</param>
        private void Prepare(DbConnection Connection) {
            // Skipped when there is no connection or no statement list. Empty entries are ignored,
            // and the rest run in order on one reused command.
            if (Connection == null || Configuration.PrepareCommandText == null) return;
            using (DbCommand Command = Configuration.CreateCommand(Connection, "")) {
                foreach (string Item in Configuration.PrepareCommandText) {
                    if (string.IsNullOrEmpty(Item)) continue;
                    Command.CommandText = Item;
                    Configuration.ExecuteNonQuery(Command);
                }
            }
        }
    }
}
