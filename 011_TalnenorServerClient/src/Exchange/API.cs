/*
 * Enumerations naming what a synchronization does to a record and which phase it is in.
 */
namespace Talnenor.Server.Client.Exchange
{
    public enum SynchronizeAction
    {
        Undefined,

        Insert,

        Modify,

        Delete
    }

    public enum SynchronizeStage
    {
        Idle,

        Exchange,

        ClientToServer,

        ServerToClient
    }
}
