using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// One usage count (how often a command ran in a session) sent to the server.
    /// </summary>
    [Serializable]
    public sealed class StatisticRecord
    {
        public string Client { get; set; }
        public string User { get; set; }
        public string Session { get; set; }
        public long Command { get; set; }
        public int Count { get; set; }
    }
}
