/*
 * A view model base class that lists notification subscriptions, offers add, edit and delete
 * commands for them, and keeps the list in step with service events. Subclasses pick the rows
 * through GetNotificationUpdates and supply the add action and error locations. Each load reads
 * the rows on the calling thread, marks each row editable from the employee's permission on its
 * source location, and then builds a new filtered view on the UI thread. Edits and deletes go to
 * the service through NotificationGuiUpdater, and the list reloads when the resulting update event
 * arrives. SunsetTextNotifications is true when no stored notification sends text; while it is
 * false, deleting first shows a warning dialog.
 */
using Database.Update;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using ToolControlGUI.AdminClient;
using ToolControlGUI.Shared;
using ToolControlSystem;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Subscriptions.Notifications
{
    public abstract class AbstractNotificationsVM : AbstractFilteredDataGridColumns, IObjectEditorSubUI
    {
        /// <summary>
        /// Replaced on every reload; Notifications is this source's view.
        /// </summary>
        protected CollectionViewSource mNotificationsCollection;
        private NotificationDisplay mSelectedNotification;
        private SmtpParameters mEmailParameters;
        /// <summary>
        /// Backing field for SunsetTextNotifications.
        /// </summary>
        private bool mSunsetTextNotifications;
        /// <summary>
        /// Error locations are supplied by the subclass so errors are reported against the right
        /// screen.
        /// </summary>
        protected abstract ConditionLocations ConditionLocation_OnEditNotificationConfirm { get; }
        protected abstract ConditionLocations ConditionLocation_DeleteNotificationCommandExecute { get; }
        protected abstract void AddNotificationCommandExecute();
        protected abstract List<WcfNotificationUpdate> GetNotificationUpdates(NotificationsDb notificationsDb);

        /// <summary>
        /// Id of the selected employee or location, set only through ChangeSelection.
        /// </summary>
        public int SelectedId { get; private set; }
        public ICommand AddNotificationCommand { get; }
        public ICommand EditNotificationCommand { get; }
        public ICommand DeleteNotificationCommand { get; }
        public ICollectionView Notifications { get; private set; }
        public NotificationDisplay SelectedNotification
        {
            get => mSelectedNotification;
            set
            {
                mSelectedNotification = value;
                OnPropertyChanged(nameof(SelectedNotification));
            }
        }
        public SmtpParameters EmailParameters
        {
            get => mEmailParameters;
            set
            {
                // Raises the change only for a different reference, so setting the same parameters
                // object again does nothing.
                if (value != mEmailParameters)
                {
                    mEmailParameters = value;
                    OnPropertyChanged(nameof(EmailParameters));
                }
            }
        }
        public bool SunsetTextNotifications
        {
            get => mSunsetTextNotifications;
            set
            {
                mSunsetTextNotifications = value;
                OnPropertyChanged(nameof(SunsetTextNotifications));
            }
        }
        public WcfLocation NotificationLocation { get; set; }

        public AbstractNotificationsVM(IDisplayManagerInfo info)
            : base(info)
        {
            // Both handlers run on the UI thread; Dispose must unsubscribe them.
            mInfo.EventManager.GetEvent<GuiShared.Events.ServiceParametersUpdateEvent>().Subscribe(OnServiceParametersUpdated, Common.EventAggregator.Events.ThreadOption.UIThread, true);
            mInfo.EventManager.GetEvent<GuiShared.Events.NotificationUpdateEvent>().Subscribe(OnNotificationUpdated, Common.EventAggregator.Events.ThreadOption.UIThread, true);

            AddNotificationCommand = new AdvancedCommand(info.ErrorHandlerFactory, ConditionLocations.NotificationsVMAddNotificationOverlayOpen)
            {
                CanExecuteDelegate = x => CanAddNotificationCommandExecute(),
                ExecuteDelegate = x => AddNotificationCommandExecute()
            };

            EditNotificationCommand = new AdvancedCommand(info.ErrorHandlerFactory, ConditionLocations.NotificationsVMEditNotificationOverlayOpen)
            {
                CanExecuteDelegate = x => CanEditNotificationCommandExecute(),
                ExecuteDelegate = x => EditNotificationCommandExecute((NotificationDisplay)x)
            };

            // Reads the subclass's abstract property from inside the base constructor.
            DeleteNotificationCommand = new AdvancedCommand(info.ErrorHandlerFactory, ConditionLocation_DeleteNotificationCommandExecute)
            {
                CanExecuteDelegate = x => CanDeleteNotificationCommandExecute(),
                ExecuteDelegate = x => DeleteNotificationCommandExecute()
            };

            // Reads every stored notification once, at construction.
            SunsetTextNotifications = GetSunsetTextNotificationValue();
        }

        public override void Dispose()
        {
            mInfo.EventManager.GetEvent<GuiShared.Events.ServiceParametersUpdateEvent>().Unsubscribe(OnServiceParametersUpdated);
            mInfo.EventManager.GetEvent<GuiShared.Events.NotificationUpdateEvent>().Unsubscribe(OnNotificationUpdated);

            base.Dispose();
        }

        protected override void OnFilterRefresh()
        {
            // The view is null until the first reload, so filter changes before that are ignored.
            if (Notifications is null)
                return;
            ToolControlOperations.BaseThreadHelper.RefreshOnUIThread(Notifications, true, null);
        }

        /// <summary>
        /// Opens a database connection every time the command is asked whether it can run. This
        /// version checks the permission without a location; the locations subclass checks it for
        /// the selected location.
        /// </summary>
        protected virtual bool CanAddNotificationCommandExecute()
        {
            bool hasPermission;

            using (DbConnection dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                hasPermission = new LocationTreeDb(dbConnection).PermissionCheck(mInfo.CurrentEmployee.Id, Permissions.NotificationCreateOrEdit);
            }

            return hasPermission;
        }

        private bool CanEditNotificationCommandExecute()
        {
            if (SelectedNotification is null)
            {
                return false;
            }

            // CanEdit is set during each reload from the source location permission.
            return SelectedNotification.CanEdit;
        }

        private void EditNotificationCommandExecute(NotificationDisplay notification)
        {
            new EditNotificationVM(mInfo, OnEditNotificationConfirm, notification.OriginalNotification, SunsetTextNotifications).Launch();
        }

        private bool CanDeleteNotificationCommandExecute()
        {
            if (SelectedNotification is null)
            {
                return false;
            }

            return SelectedNotification.CanEdit;
        }

        public void DeleteNotificationCommandExecute()
        {
            // The notification selected now is the one deleted, even if a list refresh changes the
            // selection while the dialog is open. Its edit right is checked again when the action runs.
            var selectedNotification = SelectedNotification;
            // Runs only when the user confirms, or directly when no warning is needed.
            void OnConfirmDeleteNotification(bool confirmDelete)
            {
                if (confirmDelete == true)
                {
                    GuiShared.ExceptionHelper.ExceptionDisplayHandler(ConditionLocation_DeleteNotificationCommandExecute, mInfo, () =>
                    {
                        if (!selectedNotification.CanEdit)
                        {
                            return;
                        }

                        var notification = selectedNotification.OriginalNotification;
                        // The row's own update object is marked for deletion and sent as a normal
                        // update.
                        notification.Delete = true;

                        new GuiShared.GuiUpdaters.NotificationGuiUpdater(notification).SendUpdateToService(mInfo);

                        new GuiShared.ViewModels.MessageOverlayVM(GUIStrings.SubscriptionDeleted, mInfo).Launch();
                    });
                }
            }

            // False means some notification still sends text, so the user must confirm the warning
            // first.
            if (!SunsetTextNotifications)
            {
                new GuiShared.ViewModels.DialogOverlayVM(GUIStrings.TextNotificationSunsetWarning, mInfo, OnConfirmDeleteNotification, 10).Launch();
            }
            else
            {
                OnConfirmDeleteNotification(true);
            }
        }

        /// <summary>
        /// A null update means the add dialog was cancelled.
        /// </summary>
        protected void OnAddNotificationConfirm(WcfNotificationUpdate update)
        {
            if (update != null) 
            {
                ContinueAddNotification(update);
            }
        }

        /// <summary>
        /// If a notification with the same source and destination already exists, the user is asked
        /// before anything else happens. A yes opens the editor on the stored one, not on the new
        /// draft.
        /// </summary>
        protected void ContinueAddNotification(WcfNotificationUpdate update)
        {
            WcfNotificationUpdate old;

            using (DbConnection dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                NotificationsDb notificationsDb = new NotificationsDb(dbConnection, false);
                // The lookup uses the update's source and destination; a null result means no
                // existing subscription.
                old = notificationsDb.GetForSourceAndDestination(update);

                if (old == null)
                {
                    new EditNotificationVM(mInfo, OnEditNotificationConfirm, update, SunsetTextNotifications).Launch();
                    return;
                }

                // The dialog callback runs later and does not use this connection, so the
                // connection may close first.
                new GuiShared.ViewModels.DialogOverlayVM(GUIStrings.ExistingNotification, mInfo, x => UpdateOnTrue(x, old)).Launch();
            }
        }

        private void UpdateOnTrue(bool answer, WcfNotificationUpdate update)
        {
            if (answer)
            {
                new EditNotificationVM(mInfo, OnEditNotificationConfirm, update, SunsetTextNotifications).Launch();
            }
        }

        protected void OnEditNotificationConfirm(WcfNotificationUpdate update)
        {
            // Validation errors and service failures are shown by the handler rather than thrown
            // to the caller.
            GuiShared.ExceptionHelper.ExceptionDisplayHandler(ConditionLocation_OnEditNotificationConfirm, mInfo, () =>
            {
                List <ValidationError> errors;

                using (DbConnection dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
                {
                    dbConnection.Open();
                    errors = Database.Validators.WcfNotificationUpdateValidator.Validate(update, dbConnection, false);
                }

                // Any validation error stops the save before anything is sent to the service.
                if (errors.Count > 0)
                {
                    throw new ToolControlValidationException(ConditionLocation_OnEditNotificationConfirm, errors);
                }

                // The list is not reloaded here; it reloads when the service's notification update
                // event arrives.
                new GuiShared.GuiUpdaters.NotificationGuiUpdater(update).SendUpdateToService(mInfo);

                new GuiShared.ViewModels.MessageOverlayVM(GUIStrings.NotificationAddedSuccessfully, mInfo).Launch();
            });
        }

        protected void OnNotificationUpdated(WcfNotificationUpdate update)
        {
            // Only a false value is recomputed, so once it becomes true, for example after the
            // last text notification is gone, these updates never set it back to false.
            if (!SunsetTextNotifications)
            {
                SunsetTextNotifications = GetSunsetTextNotificationValue();
            }
            RefreshNotificationDisplay();
        }

        private void OnServiceParametersUpdated(WcfServiceParameters parameters)
        {
            EmailParameters = parameters.SmtpParams;
        }

        private void RefreshNotificationDisplay()
        {
            UpdateNotificationCollectionView();
        }

        /// <summary>
        /// Database work stays on the calling thread; only building the view is marshalled to the
        /// UI thread.
        /// </summary>
        private void UpdateNotificationCollectionView()
        {
            List<NotificationDisplay> notificationObjects;

            using (DbConnection dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();

                List<WcfNotificationUpdate> notificationUpdates = GetNotificationUpdates(new NotificationsDb(dbConnection, false));
                // The connection stays open while every display row is built from it.
                notificationObjects = notificationUpdates.Select(x => new NotificationDisplay(x, dbConnection)).ToList();

                LocationTreeDb locationDb = new LocationTreeDb(dbConnection);
                foreach (NotificationDisplay notification in notificationObjects)
                {
                    // Edit rights depend on the source location of each notification, not on the
                    // selected item.
                    notification.CanEdit = locationDb.PermissionCheck(mInfo.CurrentEmployee.Id, notification.OriginalNotification.SourceLocationId, Permissions.NotificationCreateOrEdit);
                }

                // Email settings are refreshed from the database on every reload.
                EmailParameters = new Database.Update.ServiceParametersDb(dbConnection).GetServiceParameters().SmtpParams;
            }

            ThreadHelper.LaunchOnUIThreadWithExceptionsOnCallingThread(() =>
            {
                // A new source is built each time instead of the old collection being changed, so
                // the filter must be attached again.
                mNotificationsCollection = new CollectionViewSource { Source = notificationObjects };
                Notifications = mNotificationsCollection.View;
                Notifications.Filter = FilterPredicate;
                OnPropertyChanged(nameof(Notifications));
            });
        }

        private bool GetSunsetTextNotificationValue()
        {
            using (DbConnection dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                var notifications = new NotificationsDb(dbConnection, false).GetListOfAll();
                // True when no notification has SendText set, including when there are none at
                // all.
                return !notifications.Any(n => n.SendText);
            }
        }

        public event Action Changed;

        public event Action ConflictingUpdate;

        public virtual void ChangeSelection(int id, bool[] permissions)
        {
            // A null permissions array ignores the change, leaving SelectedId and the list as they
            // were.
            if (permissions is null)
            {
                return;
            }
            SelectedId = id;
            RefreshNotificationDisplay();
        }

        /// <summary>
        /// Both arguments are ignored; this only reloads the list for the current selection.
        /// </summary>
        public void CreateNew(int locationId, bool[] permissions)
        {
            RefreshNotificationDisplay();
        }
    }
}
