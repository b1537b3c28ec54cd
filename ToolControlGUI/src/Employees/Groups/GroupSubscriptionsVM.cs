/*
 * This tab fills the base notifications list with the selected group's notifications. To add one,
 * it opens a location picker that enables only locations where the current employee holds
 * NotificationCreateOrEdit, starting at the program's location. A picked location becomes the
 * source of a new notification aimed at the group and is passed to ContinueAddNotification.
 */
using System.Collections.Generic;
using Database.Update;
using ToolControlGUI.Locations;
using ToolControlGUI.Subscriptions.Notifications;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Employees.Groups
{
  /// <summary>
  /// Subscriptions tab of the group editor: notifications whose destination is the selected group;
  /// adding one starts by picking the source location to watch.
  /// </summary>
  public class GroupSubscriptionsVM : AbstractNotificationsVM
  {
    /// <summary>
    /// Tags the base class's confirm and delete work with group-specific condition locations.
    /// </summary>
    protected override ConditionLocations ConditionLocation_OnEditNotificationConfirm { get; } = ConditionLocations.NotificationsVMOnEditNotificationConfirmGroups;
    protected override ConditionLocations ConditionLocation_DeleteNotificationCommandExecute { get; } = ConditionLocations.NotificationsVMDeleteNotificationCommandExecuteGroups;

    public GroupSubscriptionsVM(IDisplayManagerInfo info) : base(info)
    {
    }

    protected override List<WcfNotificationUpdate> GetNotificationUpdates(NotificationsDb notificationsDb) => notificationsDb.GetForGroup(SelectedId);

    protected override void AddNotificationCommandExecute() => new LocationTreePickerOverlayVM(mInfo, Permissions.NotificationCreateOrEdit, GUIStrings.LocationSource, mInfo.CurrentLocation.Id, SourceLocationSelected).Launch();

    private void SourceLocationSelected(LocationTreeDisplay treeDisplay)
    {
      // Null means the picker was cancelled or timed out, and nothing is added.
      if (treeDisplay != null)
      {
        // DestEmployeeId stays null so the group is the only destination, since the validator
        // requires exactly one existing employee or group. The empty event arrays fail its
        // at-least-one-event rule until the user adds events.
        ContinueAddNotification(new WcfNotificationUpdate { SourceLocationId = treeDisplay.Id,
          DestEmployeeId = null, DestGroupId = SelectedId, EmailEvents = new ToolStatuses[0], TextEvents = new ToolStatuses[0] });
      }
    }
  }
}
