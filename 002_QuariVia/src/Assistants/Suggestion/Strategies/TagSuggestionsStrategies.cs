using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuariVia.Data;

namespace QuariVia.Assistants.Suggestion.Strategies
{
    /// <summary>
    /// Suggests tags of one category from the local data: each candidate name comes with the
    /// e-mails it was found in. Rejected names are kept in the local setting
    /// "RejectedSuggestions" and never suggested again; names already used as tags are skipped.
    /// </summary>
    public abstract class TagSuggestionsStrategyBase : ITagSuggestionsStrategy
    {
        private const int RelevantLinks = 3;
        private List<ISuggestedTag> data;

        protected abstract SystemObjects Category { get; }
        protected abstract string Noun { get; }

        /// <summary>Candidate name → ids of the e-mails behind it.</summary>
        protected abstract Dictionary<string, List<long>> Candidates();

        /// <summary>Groups e-mails by a people column of their sender.</summary>
        protected static Dictionary<string, List<long>> BySenderColumn(string column)
        {
            var result = new Dictionary<string, List<long>>(StringComparer.OrdinalIgnoreCase);
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT contentitems.id, people." + column + " FROM contentitems INNER JOIN people ON contentitems.sender = people.id WHERE (contentitems.deleted IS NULL OR contentitems.deleted = 0) AND people." + column + " IS NOT NULL AND people." + column + " <> ''"))
                foreach (DataRow r in dt.Rows)
                    Add(result, DataEngine.ConvertValue<string>(r[1]), DataEngine.ConvertValue<long>(r[0]));
            return result;
        }

        protected static void Add(Dictionary<string, List<long>> d, string key, long id)
        {
            if (string.IsNullOrEmpty(key)) return;
            key = key.Trim();
            List<long> l;
            if (!d.TryGetValue(key, out l)) d[key] = l = new List<long>();
            if (!l.Contains(id)) l.Add(id);
        }

        private static HashSet<string> Rejected
        {
            get { return new HashSet<string>(Configuration.GetLocalSettings("RejectedSuggestions", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)); }
        }

        public List<ISuggestedTag> LoadData()
        {
            var rejected = Rejected;
            data = new List<ISuggestedTag>();
            foreach (var c in Candidates())
            {
                if (rejected.Contains(((long)Category) + ":" + c.Key.ToLowerInvariant()) || Tagging.Instance.TagExistsInCategory((long)Category, c.Key))
                    continue;
                var s = new SuggestedTag(c.Key, (long)Category) { MostRelevent = c.Value.Count >= RelevantLinks };
                foreach (var id in c.Value)
                {
                    var e = ElementsFactory.Instance.GenerateElement((long)SystemObjects.Emails, id);
                    if (e != null) { s.SuggestedLinkedContent.Add(e); s.SuggestedLinksSelected.Add(e); }
                }
                data.Add(s);
            }
            return data;
        }

        private List<ISuggestedTag> Data { get { return data ?? LoadData(); } }

        /// <summary>Creates the tag (a workspace for workspace categories) and tags the selected linked items.</summary>
        public ITag AcceptSuggestedTag(ISuggestedTag suggested)
        {
            if (suggested == null || Tagging.Instance.TagExistsInCategory(suggested.ObjectID, suggested.Caption)) return null;
            TagClass tag = Tagging.IsWorkspaceCategory(suggested.ObjectID)
                ? Tagging.Instance.CreateWorkspaceObject(suggested.Caption, suggested.ObjectID, "", suggested.SuggestedLinksSelected.OfType<BaseContentClass>().SelectMany(c => c.CommunicatedWithIDs).Distinct().ToList(), false)
                : Tagging.Instance.CreateTagObject(suggested.Caption, suggested.ObjectID, false, "", "", null);
            foreach (var c in suggested.SuggestedLinksSelected)
                Tagging.Instance.Tag(c.ObjectID, c.ID, tag);
            if (data != null) data.Remove(suggested);
            return tag;
        }

        public void RejectSuggestedTag(ISuggestedTag suggested)
        {
            if (suggested == null) return;
            var rejected = Rejected;
            rejected.Add(suggested.ObjectID + ":" + (suggested.Caption ?? "").ToLowerInvariant());
            Configuration.SetLocalSettings("RejectedSuggestions", string.Join("\n", rejected));
            if (data != null) data.Remove(suggested);
        }

        public int TotalSuggestionsCount { get { return Data.Count; } }
        public int MostRelevantSuggestionsCount { get { return Data.Count(s => s.MostRelevent); } }
        public string CountDescription { get { return TotalSuggestionsCount + " suggested " + Noun + "."; } }
        public string MostRelevantSuggestionsCountDescription { get { return MostRelevantSuggestionsCount + " most relevant " + Noun + "."; } }

        public void AcceptAllRelevant()
        {
            foreach (var s in Data.Where(s => s.MostRelevent).ToList())
                AcceptSuggestedTag(s);
        }
    }

    /// <summary>Companies of the people who wrote to me.</summary>
    public class TagSuggestionsStrategyCompanies : TagSuggestionsStrategyBase
    {
        protected override SystemObjects Category { get { return SystemObjects.Companies; } }
        protected override string Noun { get { return "companies"; } }
        protected override Dictionary<string, List<long>> Candidates() { return BySenderColumn("company"); }
    }

    /// <summary>Job titles of the people who wrote to me.</summary>
    public class TagSuggestionsStrategyRoles : TagSuggestionsStrategyBase
    {
        protected override SystemObjects Category { get { return SystemObjects.Roles; } }
        protected override string Noun { get { return "roles"; } }
        protected override Dictionary<string, List<long>> Candidates() { return BySenderColumn("title"); }
    }

    /// <summary>Teams of the people who wrote to me.</summary>
    public class TagSuggestionsStrategyTeams : TagSuggestionsStrategyBase
    {
        protected override SystemObjects Category { get { return SystemObjects.Teams; } }
        protected override string Noun { get { return "teams"; } }
        protected override Dictionary<string, List<long>> Candidates() { return BySenderColumn("team"); }
    }

    /// <summary>Subjects that recur in several e-mails (reply prefixes removed).</summary>
    public class TagSuggestionsStrategyTopics : TagSuggestionsStrategyBase
    {
        protected override SystemObjects Category { get { return SystemObjects.Topics; } }
        protected override string Noun { get { return "topics"; } }

        protected override Dictionary<string, List<long>> Candidates()
        {
            var d = new Dictionary<string, List<long>>(StringComparer.OrdinalIgnoreCase);
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT id, caption FROM contentitems WHERE objectid = " + (long)SystemObjects.Emails + " AND (deleted IS NULL OR deleted = 0)"))
                foreach (DataRow r in dt.Rows)
                    Add(d, General.RemoveDiscussionPrefix(DataEngine.ConvertValue<string>(r[1])), DataEngine.ConvertValue<long>(r[0]));
            return d.Where(p => p.Value.Count > 1).ToDictionary(p => p.Key, p => p.Value);
        }
    }

    /// <summary>Conversations with three or more people: each could be a workspace.</summary>
    public class TagSuggestionsStrategyWorkspaces : TagSuggestionsStrategyBase
    {
        protected override SystemObjects Category { get { return SystemObjects.DocumentsWorkspaces; } }
        protected override string Noun { get { return "workspaces"; } }

        protected override Dictionary<string, List<long>> Candidates()
        {
            var d = new Dictionary<string, List<long>>(StringComparer.OrdinalIgnoreCase);
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM contentitems WHERE objectid = " + (long)SystemObjects.Emails + " AND (deleted IS NULL OR deleted = 0) AND (shadowof IS NULL OR shadowof = 0)"))
                foreach (DataRow r in dt.Rows)
                {
                    var mail = new EmailClass(r);
                    if (mail.CommunicatedWith.Count >= 2)
                        Add(d, General.RemoveDiscussionPrefix(mail.Caption), mail.ID);
                }
            return d;
        }
    }
}

namespace QuariVia.Assistants.Suggestion
{
    /// <summary>Several strategies shown as one.</summary>
    public class TagSuggestionsCompositeStrategy : ITagSuggestionsStrategy
    {
        private readonly ITagSuggestionsStrategy[] strategies;
        private readonly Dictionary<ISuggestedTag, ITagSuggestionsStrategy> owners = new Dictionary<ISuggestedTag, ITagSuggestionsStrategy>();

        public TagSuggestionsCompositeStrategy(params ITagSuggestionsStrategy[] strategies)
        {
            this.strategies = strategies ?? new ITagSuggestionsStrategy[0];
        }

        public List<ISuggestedTag> LoadData()
        {
            owners.Clear();
            var all = new List<ISuggestedTag>();
            foreach (var s in strategies)
                foreach (var t in s.LoadData())
                {
                    owners[t] = s;
                    all.Add(t);
                }
            return all;
        }

        private ITagSuggestionsStrategy OwnerOf(ISuggestedTag t)
        {
            ITagSuggestionsStrategy s;
            return t != null && owners.TryGetValue(t, out s) ? s : null;
        }

        public ITag AcceptSuggestedTag(ISuggestedTag suggested) { var s = OwnerOf(suggested); return s == null ? null : s.AcceptSuggestedTag(suggested); }
        public void RejectSuggestedTag(ISuggestedTag suggested) { var s = OwnerOf(suggested); if (s != null) s.RejectSuggestedTag(suggested); }
        public int TotalSuggestionsCount { get { return strategies.Sum(s => s.TotalSuggestionsCount); } }
        public int MostRelevantSuggestionsCount { get { return strategies.Sum(s => s.MostRelevantSuggestionsCount); } }
        public string CountDescription { get { return TotalSuggestionsCount + " suggestions."; } }
        public string MostRelevantSuggestionsCountDescription { get { return MostRelevantSuggestionsCount + " most relevant suggestions."; } }
        public void AcceptAllRelevant() { foreach (var s in strategies) s.AcceptAllRelevant(); }
    }
}

namespace QuariVia.Assistants.Suggestion
{
    /// <summary>The suggestion dialogs' access to one strategy (no suggestions until one is set).</summary>
    public class TagSuggestionsFacade
    {
        private ITagSuggestionsStrategy strategy = Strategies.TagSuggestionsStrategyEmpty.Instance;

        public ITagSuggestionsStrategy Strategy
        {
            get { return strategy; }
            set { strategy = value ?? Strategies.TagSuggestionsStrategyEmpty.Instance; }
        }

        public List<ISuggestedTag> LoadData() { return Strategy.LoadData(); }

        public ITag AcceptSuggestedTag(ISuggestedTag suggested) { return Strategy.AcceptSuggestedTag(suggested); }
    }
}
