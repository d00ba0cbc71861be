namespace GardaRia.Web.Services.Client.SupportWebService {
    /// <summary>
    /// An error or diagnostic report sent through Support.SendIssue.
    /// </summary>
    internal sealed class IssueEx {
        public string Assembly { get; set; }
        public string Client { get; set; }
        public System.DateTime CreateDate { get; set; }
        public string Data { get; set; }
        public string Description { get; set; }
        public char Kind { get; set; }
        public string Machine { get; set; }
        public string Message { get; set; }
        public string Owner { get; set; }
        public int ProductVersion { get; set; }
        public string Type { get; set; }
        public string User { get; set; }
        public string Process { get; set; }
    }
}
