using System.Collections.Generic;
using ToolControlSystem.Wcf;

namespace ToolControlSystem.Interfaces
{
    /// <summary>
    /// The program's service: each call is one request to it.
    /// </summary>
    public interface IToolControlService
    {
        /// <summary>
        /// The licence for this kind of program; null when the service grants none.
        /// </summary>
        LicenseInfo GetLicense(GuiTypes guiType);

        /// <summary>
        /// Stores the notification in place of the one for the same source and destination, or
        /// removes that one when Delete is set.
        /// </summary>
        void UpdateNotification(WcfNotificationUpdate update);

        /// <summary>
        /// Stores the group (a new one when its Id is -1) with the location profiles and members the
        /// update carries; returns the group's id.
        /// </summary>
        int UpdateGroup(WcfGroupUpdate update);

        List<WcfAttachmentInfo> GetAttachmentList(WcfAttachmentInfoTransferRequest request);
    }
}
