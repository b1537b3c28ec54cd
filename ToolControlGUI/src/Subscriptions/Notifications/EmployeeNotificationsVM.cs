/*
 * Lists the notifications sent to the selected employee. Adding one starts with a pick of the
 * source location, which becomes a draft with no events and is passed to the shared duplicate
 * check and editor.
 */
using Database.Update;
using System.Collections.Generic;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Subscriptions.Notifications
{
    public class EmployeeNotificationsVM : AbstractNotificationsVM
    {
        protected override ConditionLocations ConditionLocation_OnEditNotificationConfirm { get; } = ConditionLocations.NotificationsVMOnEditNotificationConfirm;
        protected override ConditionLocations ConditionLocation_DeleteNotificationCommandExecute { get; } = ConditionLocations.NotificationsVMDeleteNotificationCommandExecute;

        public EmployeeNotificationsVM(IDisplayManagerInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// SelectedId here is an employee id.
        /// </summary>
        protected override List<WcfNotificationUpdate> GetNotificationUpdates(NotificationsDb notificationsDb) => notificationsDb.GetForEmployee(SelectedId);

        /// <summary>
        /// The picker opens at the current location and offers only locations where notifications
        /// may be created or edited.
        /// </summary>
        protected override void AddNotificationCommandExecute() => new Locations.LocationTreePickerOverlayVM(mInfo, Permissions.NotificationCreateOrEdit, GUIStrings.LocationSource, mInfo.CurrentLocation.Id, SourceLocationSelected).Launch();

        private void SourceLocationSelected(ToolControlSystem.DisplayClasses.LocationTreeDisplay treeDisplay)
        {
            if (treeDisplay != null)
            {
                // The draft targets the selected employee rather than a group, and starts with
                // empty email and text event lists.
                WcfNotificationUpdate notification = new WcfNotificationUpdate() { SourceLocationId = treeDisplay.Id,
                    DestEmployeeId = SelectedId, DestGroupId = null, EmailEvents = new ToolStatuses[0], TextEvents = new ToolStatuses[0]};

                ContinueAddNotification(notification);
            }
        }
    }
}
