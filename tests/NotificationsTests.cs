/*
 * Drives the notification screens for an employee and for a group against a seeded database, then
 * reads the stored rows back through NotificationsDb. Each test gets its own TestProgram with the
 * seed data and a display manager started as employee 2 at location 2. The helpers open the add
 * flow through the location picker, write notifications through the service interface, and read
 * every stored row. Building the list view throws without WPF. The tests therefore either go
 * through Select, which expects that throw, or set SelectedNotification by hand.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using Database.Update;
using GuiShared.ViewModels;
using ToolControlGUI;
using ToolControlGUI.Employees.Groups;
using ToolControlGUI.Locations;
using ToolControlGUI.Subscriptions.Notifications;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using Xunit;

namespace ToolControl.Tests
{
    /// <summary>
    /// Runs as Dana (2) at Plant A (2): she may edit notifications at Plant A and Locker A1, not at
    /// Plant B. The list refresh (a WPF CollectionViewSource, run through ThreadHelper) is not run.
    /// </summary>
    public sealed class NotificationsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets a fresh database folder.
        /// </summary>
        private readonly TestProgram mProgram = new TestProgram();
        private readonly DisplayManager mInfo;

        public NotificationsTests()
        {
            // The seed runs before Start, so employee 2 and location 2 already exist when the
            // display manager is made.
            mProgram.Execute(TestProgram.SEED);
            mInfo = mProgram.Start(employeeId: 2, locationId: 2);
        }

        public void Dispose() => mProgram.Dispose();

        /// <summary>
        /// ChangeSelection sets the selection, loads the rows, then builds the WPF list view: that last
        /// step throws here, as the tests carry no WPF.
        /// </summary>
        private static void Select(AbstractNotificationsVM vm, int id)
        {
            // The missing WindowsBase assembly is expected. Checking SelectedId afterwards shows
            // the selection was set before the throw.
            var missingWpf = Assert.Throws<FileNotFoundException>(() => vm.ChangeSelection(id, new bool[5]));
            Assert.Contains("WindowsBase", missingWpf.Message);
            Assert.Equal(id, vm.SelectedId);
        }

        private T Overlay<T>() => Assert.IsType<T>(mInfo.CurrentOverlay);

        private EditNotificationVM AddAndPick(AbstractNotificationsVM vm, int sourceLocationId)
        {
            Assert.True(vm.AddNotificationCommand.CanExecute(null));
            vm.AddNotificationCommand.Execute(null);
            var picker = Overlay<LocationTreePickerOverlayVM>();
            // The picker opens on the session's location, 2. That node is deselected first, so
            // only the wanted source ends up selected.
            Assert.Equal(2, picker.Selected.Location.Id);
            picker.Selected.IsSelected = false;
            TreeBuilder.AllNodes(picker.Locations).Single(n => n.Location.Id == sourceLocationId).IsSelected = true;
            Assert.True(picker.PickCommand.CanExecute(null));
            picker.PickCommand.Execute(null);
            // This returns null when the pick leads to another overlay instead of the editor, as
            // when an existing pair triggers a question.
            return mInfo.CurrentOverlay as EditNotificationVM;
        }

        private WcfNotificationUpdate Store(int source, int employee, ToolStatuses[] email, ToolStatuses[] text)
        {
            var n = new WcfNotificationUpdate { SourceLocationId = source, DestEmployeeId = employee, EmailEvents = email, TextEvents = text };
            // The notification is written through the service interface, so the row exists before
            // any screen is built.
            mInfo.ServiceInterface.UpdateNotification(n);
            return n;
        }

        private WcfNotificationUpdate[] Stored()
        {
            using (DbConnection conn = mProgram.Open())
            {
                // Every stored notification is read back, whatever its source or destination.
                return new NotificationsDb(conn, false).GetListOfAll().ToArray();
            }
        }

        [Fact]
        public void AddingForAnEmployeeStoresTheNotificationAndSaysSo()
        {
            var vm = new EmployeeNotificationsVM(mInfo);
            // Employee 3 is the destination. Source 4 is the locker under location 2, where
            // employee 2 holds the create-or-edit right.
            Select(vm, 3);

            EditNotificationVM edit = AddAndPick(vm, 4);
            edit.Events.Single(e => e.Status == ToolStatuses.Loaned).Email = true;
            edit.ConfirmCommand.Execute(null);

            Assert.Equal(GUIStrings.NotificationAddedSuccessfully, Overlay<MessageOverlayVM>().Message);
            WcfNotificationUpdate stored = Assert.Single(Stored());
            // An employee notification stores no destination group.
            Assert.Equal((4, 3, null), (stored.SourceLocationId, stored.DestEmployeeId, stored.DestGroupId));
            Assert.Equal(new[] { ToolStatuses.Loaned }, stored.EmailEvents);
            // NotificationUpdateEvent reached the list, whose refresh waits for the UI thread.
            Assert.Single(mProgram.UiThread.Posted);
        }

        [Fact]
        public void AddingForAGroupStoresItWithTheGroupAsDestination()
        {
            var vm = new GroupSubscriptionsVM(mInfo);
            Select(vm, 1);

            EditNotificationVM edit = AddAndPick(vm, 2);
            // One event is enabled, because a notification without events is refused.
            edit.Events[0].Email = true;
            edit.ConfirmCommand.Execute(null);

            WcfNotificationUpdate stored = Assert.Single(Stored());
            // A group notification stores the group as its destination and leaves the employee
            // empty.
            Assert.Equal((2, null, 1), (stored.SourceLocationId, stored.DestEmployeeId, stored.DestGroupId));
        }

        [Fact]
        public void ThePickerOnlyPicksWhereTheEmployeeHoldsThePermissionAndCancelAddsNothing()
        {
            var vm = new EmployeeNotificationsVM(mInfo);
            vm.AddNotificationCommand.Execute(null);
            var picker = Overlay<LocationTreePickerOverlayVM>();

            picker.Selected.IsSelected = false;
            // Location 3 is a sibling of location 2, not below it, so employee 2 lacks the right
            // there and the pick stays disabled.
            TreeBuilder.AllNodes(picker.Locations).Single(n => n.Location.Id == 3).IsSelected = true;
            Assert.False(picker.PickCommand.CanExecute(null));
            // Cancelling closes the picker without storing anything.
            picker.CancelCommand.Execute(null);

            Assert.Null(mInfo.CurrentOverlay);
            Assert.Empty(Stored());
        }

        [Fact]
        public void AddingAnExistingPairAsksAndYesEditsTheStoredOne()
        {
            // This stores the same source and destination pair that the add below picks, with Out
            // sent by email.
            Store(4, 3, new[] { ToolStatuses.Out }, new ToolStatuses[0]);
            var vm = new EmployeeNotificationsVM(mInfo);
            Select(vm, 3);

            // Picking an existing pair shows a question instead of the editor.
            Assert.Null(AddAndPick(vm, 4));
            var question = Overlay<DialogOverlayVM>();
            Assert.Equal(GUIStrings.ExistingNotification, question.Message);
            question.Answer(true);
            // Answering yes opens the editor loaded with the stored events.
            var edit = Overlay<EditNotificationVM>();
            Assert.True(edit.Events.Single(e => e.Status == ToolStatuses.Out).Email);
            edit.Events.Single(e => e.Status == ToolStatuses.UnaccountedFor).Email = true;
            edit.ConfirmCommand.Execute(null);

            WcfNotificationUpdate stored = Assert.Single(Stored());
            // Out is kept and UnaccountedFor is added, in that order, on the single stored row.
            Assert.Equal(new[] { ToolStatuses.Out, ToolStatuses.UnaccountedFor }, stored.EmailEvents);
        }

        [Fact]
        public void ANotificationWithoutEventsComesBackAsAValidationMessageAndIsNotStored()
        {
            var vm = new EmployeeNotificationsVM(mInfo);
            Select(vm, 3);

            // This confirms without any event selected.
            AddAndPick(vm, 4).ConfirmCommand.Execute(null);

            // The validation text names the Events member and the rule it broke.
            Assert.Equal("Events: Required", Overlay<MessageOverlayVM>().Message);
            Assert.Empty(Stored());
        }

        [Fact]
        public void DeletingWhileATextNotificationExistsWarnsFirstThenRemovesIt()
        {
            // Only a text event is stored, which is what triggers the sunset warning on delete.
            WcfNotificationUpdate stored = Store(4, 3, new ToolStatuses[0], new[] { ToolStatuses.Out });
            var vm = new EmployeeNotificationsVM(mInfo);
            // The flag is false, yet the delete below still shows the text-notification warning.
            Assert.False(vm.SunsetTextNotifications);
            using (DbConnection conn = mProgram.Open())
            {
                // Setting the selection by hand skips the WPF list step. CanEdit comes from the
                // same permission check the screen depends on.
                vm.SelectedNotification = new NotificationDisplay(stored, conn)
                {
                    CanEdit = new LocationTreeDb(conn).PermissionCheck(2, stored.SourceLocationId, Permissions.NotificationCreateOrEdit)
                };
            }

            Assert.True(vm.DeleteNotificationCommand.CanExecute(null));
            vm.DeleteNotificationCommand.Execute(null);
            var warning = Overlay<DialogOverlayVM>();
            Assert.Equal(GUIStrings.TextNotificationSunsetWarning, warning.Message);
            // Nothing is removed while the warning is still open.
            Assert.Single(Stored());
            vm.SelectedNotification = null; // a list refresh while the warning is open
            // The delete still happens although the selection was cleared, so it acts on the row
            // chosen when the command ran.
            warning.Answer(true);

            Assert.Equal(GUIStrings.SubscriptionDeleted, Overlay<MessageOverlayVM>().Message);
            Assert.Empty(Stored());
        }

        [Fact]
        public void ANotificationFromALocationWithoutTheRightCannotBeEditedOrDeleted()
        {
            // Source 3 lies outside location 2, so employee 2 lacks the create-or-edit right
            // there.
            WcfNotificationUpdate stored = Store(3, 3, new[] { ToolStatuses.Out }, new ToolStatuses[0]);
            var vm = new EmployeeNotificationsVM(mInfo);
            using (DbConnection conn = mProgram.Open())
            {
                var row = new NotificationDisplay(stored, conn)
                {
                    CanEdit = new LocationTreeDb(conn).PermissionCheck(2, stored.SourceLocationId, Permissions.NotificationCreateOrEdit)
                };
                vm.SelectedNotification = row;
                // Both names are resolved from the stored ids over the open connection.
                Assert.Equal(("Plant B", "Eli"), (row.SourceName, row.DestinationName));
            }

            Assert.False(vm.SelectedNotification.CanEdit);
            Assert.False(vm.EditNotificationCommand.CanExecute(null));
            // Without CanEdit, both the edit and the delete commands are disabled.
            Assert.False(vm.DeleteNotificationCommand.CanExecute(null));
        }
    }

    public sealed class PermissionTests : IDisposable
    {
        private readonly TestProgram mProgram = new TestProgram();

        public PermissionTests() => mProgram.Execute(TestProgram.SEED);

        public void Dispose() => mProgram.Dispose();

        [Fact]
        public void RightsHoldBelowWhereTheProfileIsHeldDirectlyOrThroughAnActiveGroup()
        {
            using (DbConnection conn = mProgram.Open())
            {
                var tree = new LocationTreeDb(conn);
                // Location 4 lies below location 2, where employee 2 holds the profile, so the
                // right carries down. Location 1 is above it and gives nothing.
                Assert.True(tree.PermissionCheck(2, 4, Permissions.NotificationCreateOrEdit));
                Assert.False(tree.PermissionCheck(2, 1, Permissions.NotificationCreateOrEdit));
                // Employee 2's profile holds only the notification right, so Modify is refused.
                Assert.False(tree.PermissionCheck(2, 2, Permissions.Modify));
                // Employee 3 holds MoveChild only through group 1's profile at location 3.
                Assert.True(tree.PermissionCheck(3, 3, Permissions.MoveChild));
                // The overload without a location is true for Modify, held through the group, and
                // false for a right employee 3 holds nowhere.
                Assert.True(tree.PermissionCheck(3, Permissions.Modify));
                Assert.False(tree.PermissionCheck(3, Permissions.NotificationCreateOrEdit));

                // Deactivating every group removes the rights held through groups.
                mProgram.Execute("UPDATE Groups SET Deactivated = 1");
                Assert.False(tree.PermissionCheck(3, 3, Permissions.MoveChild));
            }
        }
    }
}
