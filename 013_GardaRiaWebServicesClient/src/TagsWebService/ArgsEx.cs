namespace GardaRia.Web.Services.Client.TagsWebService {
    /// <summary>
    /// Arguments of Tags.AddTag as the callers fill them.
    /// </summary>
    internal sealed class AddTagArgsEx {
        public long CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string ClientUID { get; set; }
        public long ID { get; set; }
        public string Name { get; set; }
        public string User { get; set; }
        public int Version { get; set; }
        public string UID { get; set; }
        public long ParentID { get; set; }
        public string CommandKey { get; set; }
    }

    /// <summary>
    /// Arguments of Tags.UpdateTag as the callers fill them.
    /// </summary>
    internal sealed class UpdateTagArgsEx {
        public string ClientUID { get; set; }
        public long ID { get; set; }
        public string Name { get; set; }
        public string User { get; set; }
        public int Version { get; set; }
        public string[] Stages { get; set; }
        public int? IsPublic { get; set; }
        public bool? Followed { get; set; }
        public string Relations { get; set; }
        public string Members { get; set; }
        public string CommandKey { get; set; }
        public long ParentID { get; set; }
        public string RootShadowUID { get; set; }
    }

    /// <summary>
    /// Arguments of Tags.DeleteTag as the callers fill them.
    /// </summary>
    internal sealed class DeleteTagArgsEx {
        public string ClientUID { get; set; }
        public long ID { get; set; }
        public string User { get; set; }
        public int Version { get; set; }
        public string CommandKey { get; set; }
    }

    /// <summary>
    /// Arguments of Tags.HasTagChanged as the callers fill them.
    /// </summary>
    internal sealed class HasTagChangedArgsEx {
        public string ClientUID { get; set; }
        public long ID { get; set; }
        public string User { get; set; }
        public System.DateTime LastUsed { get; set; }
        public int Version { get; set; }
    }

    /// <summary>
    /// Arguments of Tags.GetRealTimeNotifications as the callers fill them.
    /// </summary>
    internal sealed class GetRealTimeNotificationsArgsEx {
        public string User { get; set; }
        public int Version { get; set; }
        public string Client { get; set; }
        public long CheckPoint { get; set; }
        public int Timeout { get; set; }
        public bool NewStation { get; set; }
    }
}
