/*
 * Sends a group update through the service, then publishes GroupUpdateEvent with the id the
 * service returns rather than the update's own Group.Id.
 */
using GuiShared.Events;
using ToolControlSystem.Wcf;

namespace GuiShared.GuiUpdaters
{
    public class GroupGuiUpdater : IGuiUpdaterManager
    {
        private readonly WcfGroupUpdate mUpdate;

        public GroupGuiUpdater(WcfGroupUpdate update)
        {
            mUpdate = update;
        }

        public void SendUpdateToService(IDisplayManagerBase info)
        {
            int groupId = info.ServiceInterface.UpdateGroup(mUpdate);
            // Runs only when UpdateGroup does not throw, so screens refresh only after a stored
            // change.
            info.EventManager.GetEvent<GroupUpdateEvent>().Publish(groupId);
        }
    }
}
