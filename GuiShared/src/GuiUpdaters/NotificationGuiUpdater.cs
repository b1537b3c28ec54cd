/*
 * Sends a notification update through the service and then publishes the same update object as
 * NotificationUpdateEvent's payload.
 */
using GuiShared.Events;
using ToolControlSystem.Wcf;

namespace GuiShared.GuiUpdaters
{
    public class NotificationGuiUpdater : IGuiUpdaterManager
    {
        private readonly WcfNotificationUpdate mUpdate;

        public NotificationGuiUpdater(WcfNotificationUpdate update)
        {
            mUpdate = update;
        }

        public void SendUpdateToService(IDisplayManagerBase info)
        {
            // If this call throws, the event is not published.
            info.ServiceInterface.UpdateNotification(mUpdate);
            info.EventManager.GetEvent<NotificationUpdateEvent>().Publish(mUpdate);
        }
    }
}
