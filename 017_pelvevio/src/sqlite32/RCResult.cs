namespace pelvevio.sqlite32
{
    /// <summary>
    /// SQLite result codes (sqlite3.h) as the SQlite server returns them.
    /// </summary>
    public enum RCResult : uint
    {
        RC_OK = 0,
        RC_ERROR = 1,
        RC_DONE = 101,
    }
}
