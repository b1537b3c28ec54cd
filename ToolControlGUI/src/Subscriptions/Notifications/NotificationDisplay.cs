using System.Data.Common;
using Database.Getters;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Subscriptions.Notifications
{
    /// <summary>
    /// A row of the notifications grid: the notification with the names of its source and destination.
    /// </summary>
    public class NotificationDisplay
    {
        public NotificationDisplay(WcfNotificationUpdate notification, DbConnection conn)
        {
            OriginalNotification = notification;
            SourceName = new WcfLocationGetter(conn).GetByPrimaryKey(notification.SourceLocationId)?.Name;
            DestinationName = notification.DestGroupId is int groupId
                ? new WcfGroupGetter(conn).GetByPrimaryKey(groupId)?.Name
                : new WcfEmployeeGetter(conn).GetByPrimaryKey(notification.DestEmployeeId ?? -1)?.Name;
        }

        public WcfNotificationUpdate OriginalNotification { get; }

        /// <summary>
        /// Whether the current employee may edit or delete it.
        /// </summary>
        public bool CanEdit { get; set; }

        public string SourceName { get; }

        public string DestinationName { get; }

        public string EmailEvents => string.Join(", ", OriginalNotification.EmailEvents);

        public string TextEvents => string.Join(", ", OriginalNotification.TextEvents);
    }
}
