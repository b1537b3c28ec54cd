/*
 * Lists the notifications whose source is the selected location and keeps that location loaded for
 * the add dialog. The add permission is checked against the selected location, and each selection
 * change reloads the location before the base class reloads the list.
 */
using Database.Getters;
using Database.Update;
using System.Collections.Generic;
using System.Data.Common;
using ToolControlSystem.Enums;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Subscriptions.Notifications
{
    public class LocationsNotificationsVM : AbstractNotificationsVM
    {
        protected override ConditionLocations ConditionLocation_OnEditNotificationConfirm { get; } = ConditionLocations.NotificationsVMOnEditNotificationConfirmLocations;
        protected override ConditionLocations ConditionLocation_DeleteNotificationCommandExecute { get; } = ConditionLocations.NotificationsVMDeleteNotificationCommandExecuteLocations;

        public LocationsNotificationsVM(IDisplayManagerInfo info)
            : base(info)
        {
            mInfo = info;

            using (var dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                // Uses SelectedId as it stands at construction, before any ChangeSelection call.
                NotificationLocation = new WcfLocationGetter(dbConnection).GetByPrimaryKey(SelectedId);
            }
        }

        /// <summary>
        /// SelectedId here is a location id.
        /// </summary>
        protected override List<WcfNotificationUpdate> GetNotificationUpdates(NotificationsDb notificationsDb) => notificationsDb.GetForSourceLocation(SelectedId);

        /// <summary>
        /// The add dialog gets the loaded location, and its result goes through the shared
        /// duplicate check.
        /// </summary>
        protected override void AddNotificationCommandExecute() => new AddNotificationVM(mInfo, OnAddNotificationConfirm, NotificationLocation).Launch();

        protected override bool CanAddNotificationCommandExecute()
        {
            bool hasPermission;

            using (DbConnection dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                LocationTreeDb locationTreeDb = new LocationTreeDb(dbConnection);
                // Unlike the base version, the permission is checked for the selected location.
                hasPermission = locationTreeDb.PermissionCheck(mInfo.CurrentEmployee.Id, SelectedId, Permissions.NotificationCreateOrEdit);
            }

            return hasPermission;
        }

        public override void ChangeSelection(int id, bool[] permissions)
        {
            using (var dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                // Runs before the base call, so NotificationLocation already matches the new id
                // when the list reloads and the add command runs.
                NotificationLocation = new WcfLocationGetter(dbConnection).GetByPrimaryKey(id);
            }

            base.ChangeSelection(id, permissions);
        }
    }
}
