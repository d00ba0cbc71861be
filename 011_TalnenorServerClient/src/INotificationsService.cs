/*
 * Contract for polling real-time notifications, optionally from a local package, with availability
 * checks, abort and checkpoint control.
 */
using Talnenor.Server.API;
namespace Talnenor.Server.Client
{
    public interface INotificationsService
    {
        bool Enabled { get; }
        RealTimeNotificationCollection GetRealTimeNotifications(string localPackage = null);
        void Abort();
        bool IsAvailable { get; }
        void SetCheckPoint(long value);
    }
}
