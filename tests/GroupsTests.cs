/*
 * Each test gets a freshly seeded program, starts a display manager for an employee at a location,
 * and drives group view models or Db classes directly. It then checks the result in the database
 * with single-row queries. PermissionsAt and Query each open and close their own connection.
 * Picker finds one location's profile picker in a locations tree. Tests that publish events or
 * send updates call RunUiThread before asserting on what the subscribers did.
 */
using System;
using System.Data.Common;
using System.Linq;
using Dapper;
using Database.DisplayClasses;
using Database.Update;
using GuiShared.Events;
using GuiShared.GuiUpdaters;
using GuiShared.ViewModels;
using ToolControlGUI;
using ToolControlGUI.AdminClient;
using ToolControlGUI.Employees.Groups;
using ToolControlGUI.Locations;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using Xunit;

namespace ToolControl.Tests
{
    /// <summary>
    /// The group editor as the program joins it. Selecting a group and New under an allowed location
    /// walk every child editor, the member grid among them, whose CollectionViewSource needs WPF: those
    /// walks are not run here; the other children are driven one by one.
    /// </summary>
    public sealed class GroupsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class per test and disposes it afterwards, so no
        /// test sees another's writes.
        /// </summary>
        private readonly TestProgram mProgram = new TestProgram();

        public GroupsTests() => mProgram.Execute(TestProgram.SEED);

        public void Dispose() => mProgram.Dispose();

        /// <summary>
        /// Tests pass this array to the editors; its slots follow the Permissions enum.
        /// </summary>
        private bool[] PermissionsAt(int employeeId, int locationId)
        {
            using (DbConnection conn = mProgram.Open())
            {
                return new LocationTreeDb(conn).GetPermissionsArray(employeeId, locationId);
            }
        }

        /// <summary>
        /// Dapper's QuerySingle throws unless exactly one row comes back, so each assert also
        /// proves that no second row exists.
        /// </summary>
        private T Query<T>(string sql)
        {
            using (DbConnection conn = mProgram.Open())
            {
                return conn.QuerySingle<T>(sql);
            }
        }

        /// <summary>
        /// Single throws if no node, or more than one node, has that id. The cast assumes every
        /// node in a group locations tree holds a LocationTreeProfilePicker.
        /// </summary>
        private static LocationTreeProfilePicker Picker(GroupLocationsVM locations, int locationId) =>
            TreeBuilder.AllNodes(locations.TreeView).Select(n => (LocationTreeProfilePicker)n.Location).Single(p => p.Id == locationId);

        [Fact]
        public void NewWhereTheCurrentLocationIsNoHomeAsksAndCancellingReportsFalse()
        {
            DisplayManager info = mProgram.Start(locationId: 4);
            var editor = new GroupMainEditorVM(info);

            // New marks the editor changed and opens the home picker with nothing selected.
            // Cancelling must undo all three effects: IsChanged, the selection and the overlay.
            editor.NewCommand.Execute(null);
            Assert.True(editor.IsChanged);
            var picker = Assert.IsType<LocationTreePickerOverlayVM>(info.CurrentOverlay);
            Assert.Equal(GUIStrings.SelectHomeLocation, picker.Prompt);
            Assert.Null(picker.Selected);
            picker.CancelCommand.Execute(null);

            Assert.False(editor.IsChanged);
            Assert.Null(editor.SelectedId);
            Assert.Null(info.CurrentOverlay);
        }

        [Fact]
        public void ANewGroupWithAPickedProfileIsStoredOnSave()
        {
            DisplayManager info = mProgram.Start(locationId: 2);
            var editor = new GroupMainEditorVM(info);
            // One permissions array, for employee 1 at location 2, serves both children, which are
            // set up for home location 2 one after the other.
            bool[] permissions = PermissionsAt(1, 2);
            editor.InfoEditor.CreateNew(2, permissions);
            editor.LocationsEditor.CreateNew(2, permissions);

            editor.InfoEditor.Group.Name = "Day shift";
            // Picks profile 3 at location 3. The save must then leave exactly one profile row (3,
            // 3) for group 2, the id that follows the seeded group 1.
            Picker(editor.LocationsEditor, 3).SelectedProfile = Picker(editor.LocationsEditor, 3).Profiles.Single(p => p.Id == 3);
            Assert.True(editor.IsChanged);
            Assert.True(editor.SaveCommand.CanExecute(null));
            editor.SaveCommand.Execute(null);

            Assert.Null(info.CurrentOverlay);
            Assert.False(editor.IsChanged);
            // Integer columns are read back as long, hence 2L and the (long, long) tuples.
            Assert.Equal(("Day shift", 2L), Query<(string, long)>("SELECT Name, HomeLocationId FROM Groups WHERE Id = 2"));
            Assert.Equal((3L, 3L), Query<(long, long)>("SELECT LocationId, ProfileId FROM GroupsLocationsProfiles WHERE GroupId = 2"));
        }

        [Fact]
        public void ARenamedGroupIsStoredAndItsProfilesStay()
        {
            DisplayManager info = mProgram.Start();
            var editor = new GroupMainEditorVM(info);
            bool[] permissions = PermissionsAt(1, 2);
            ((IObjectEditorSubUI)editor.IdCard).ChangeSelection(1, permissions);
            // IdCard, InfoEditor and LocationsEditor are each moved to group 1 in turn; group 1's
            // home is location 2.
            editor.InfoEditor.ChangeSelection(1, permissions);
            editor.LocationsEditor.ChangeSelection(1, permissions);
            Assert.Equal("Night shift", editor.IdCard.DisplayName);
            Assert.Equal("Plant A", editor.InfoEditor.HomeLocation.Name);

            editor.InfoEditor.Group.Name = "Late shift";
            editor.SaveCommand.Execute(null);

            Assert.Equal("Late shift", Query<string>("SELECT Name FROM Groups WHERE Id = 1"));
            // The locations child had no edits, so its update is null, which leaves the stored
            // profile pair (3, 3) in place.
            Assert.Equal((3L, 3L), Query<(long, long)>("SELECT LocationId, ProfileId FROM GroupsLocationsProfiles WHERE GroupId = 1"));
        }

        [Fact]
        public void DeleteThenRestoreFlipsTheDeactivatedFlag()
        {
            DisplayManager info = mProgram.Start();
            var editor = new GroupMainEditorVM(info);
            editor.InfoEditor.ChangeSelection(1, PermissionsAt(1, 2));

            // The flag decides direction: false deactivates the group and true restores it. The
            // update goes straight to the service without SaveCommand.
            editor.GetUpdateForDeleteOrRestore(false).SendUpdateToService(info);
            Assert.True(Query<bool>("SELECT Deactivated FROM Groups WHERE Id = 1"));
            editor.GetUpdateForDeleteOrRestore(true).SendUpdateToService(info);
            Assert.False(Query<bool>("SELECT Deactivated FROM Groups WHERE Id = 1"));
        }

        [Fact]
        public void AGroupUpdateReplacesTheMembersAndIsPublished()
        {
            DisplayManager info = mProgram.Start();
            int published = 0;
            // The handler keeps the published id. UIThread delivery means published stays 0 until
            // RunUiThread has run.
            info.EventManager.GetEvent<GroupUpdateEvent>().Subscribe(id => published = id, Common.EventAggregator.Events.ThreadOption.UIThread, true);
            var group = new WcfGroup { Id = 1, Name = "Night shift", HomeLocationId = 2 };

            // Employees is the whole new member set. The ordered group_concat turns it into "1,2"
            // for comparison.
            new GroupGuiUpdater(new WcfGroupUpdate { Group = group, Employees = new() { 1, 2 } }).SendUpdateToService(info);
            mProgram.RunUiThread();

            Assert.Equal(1, published);
            Assert.Equal("1,2", Query<string>("SELECT group_concat(EmployeeId) FROM (SELECT EmployeeId FROM EmployeesGroups WHERE GroupId = 1 ORDER BY EmployeeId)"));
        }

        [Fact]
        public void InfoRightsFollowThePermissionsAndChangedFiresOncePerSelection()
        {
            var info = new GroupInfoEditorVM(mProgram.Start());
            int changed = 0;
            info.Changed += () => changed++;
            // Five slots, one per Permissions value; only Modify is granted, so info is editable
            // but the home location is not.
            var permissions = new bool[5];
            permissions[(int)Permissions.Modify] = true;

            info.ChangeSelection(1, permissions);
            Assert.Equal((true, false), (info.CanEditInfo, info.CanChangeHomeLocation));
            Assert.False(info.ChangeHomeLocationCommand.CanExecute(null));
            info.Group.Name = "A";
            // Two edits within one selection raise Changed only once.
            info.Group.Name = "B";
            Assert.Equal(1, changed);

            // Null permissions make nothing editable. The new selection lets the next edit raise
            // Changed again, so the count reaches 2.
            info.ChangeSelection(1, null);
            Assert.Equal((false, false), (info.CanEditInfo, info.CanChangeHomeLocation));
            info.Group.Name = "C";
            Assert.Equal(2, changed);

            Assert.NotNull(info.HomeLocation);
            info.CreateNew(99, permissions); // a home location that is not stored
            Assert.Null(info.HomeLocation);
        }

        [Fact]
        public void TheLocationsUpdateHoldsOnlyPickedProfilesAndNullWhenUnchanged()
        {
            var locations = new GroupLocationsVM(mProgram.Start());
            locations.ChangeSelection(1, new bool[5]);
            // Nothing was picked, so GetUpdateData returns null rather than an empty list.
            Assert.Null(locations.GetUpdateData());

            Picker(locations, 2).SelectedProfile = Picker(locations, 2).Profiles.Single(p => p.Id == 2);

            // The update holds the full set, both the new pair (2, 2) and the seeded (3, 3). It is
            // sorted here because its order is not asserted.
            var update = locations.GetUpdateData();
            Assert.Equal(new[] { (2, 2), (3, 3) }, update.Select(r => (r.TargetID, r.ProfileID)).OrderBy(r => r).ToArray());
        }

        [Fact]
        public void AnEmployeeWhoMayGiveNoProfileGetsDisabledPickers()
        {
            // Employee 2 at location 2 may give no profile, so every node is disabled, yet the
            // stored pick at location 3 is still shown.
            var locations = new GroupLocationsVM(mProgram.Start(employeeId: 2, locationId: 2));
            locations.ChangeSelection(1, new bool[5]);

            Assert.All(TreeBuilder.AllNodes(locations.TreeView), n => Assert.False(n.IsEnabled));
            Assert.Equal(3, Picker(locations, 3).SelectedProfile.Id);
        }

        [Fact]
        public void AnOutsideUpdateWhileEditingDiscardsTheProfileEditsAndSaysSo()
        {
            DisplayManager info = mProgram.Start();
            var locations = new GroupLocationsVM(info);
            locations.ChangeSelection(1, new bool[5]);
            Picker(locations, 2).SelectedProfile = Picker(locations, 2).Profiles.Single(p => p.Id == 2);

            // An outside update for location 2 arrives while a pick is pending. Once it is
            // handled, the pick falls back to profile id -1, IsChanged clears, and a message
            // overlay explains the loss.
            info.EventManager.GetEvent<LocationUpdateEvent>().Publish(2);
            mProgram.RunUiThread();

            Assert.Equal(GUIStrings.UpdateWhileEditingLoseChanges, Assert.IsType<MessageOverlayVM>(info.CurrentOverlay).Message);
            Assert.False(locations.IsChanged);
            Assert.Equal(-1, Picker(locations, 2).SelectedProfile.Id);
        }

        [Fact]
        public void AnOutsideEmployeeUpdateWhileEditingMembersReportsAConflict()
        {
            DisplayManager info = mProgram.Start();
            // IsChanged is set directly to stand for unsaved member edits. Unlike the locations
            // case, an employee update only raises ConflictingUpdate once and keeps the edits.
            var members = new GroupEmployeesVM(info) { IsChanged = true };
            int conflicts = 0;
            members.ConflictingUpdate += () => conflicts++;

            info.EventManager.GetEvent<EmployeeUpdateEvent>().Publish(3);
            mProgram.RunUiThread();

            Assert.Equal(1, conflicts);
            Assert.True(members.IsChanged);
        }

        [Fact]
        public void MembersAreEveryEmployeeWithTheGroupsTickedAndTickingCallsBack()
        {
            // One employee is deactivated first. The rows still list every employee, and the
            // deactivated one is the row whose IsVisible is false.
            mProgram.Execute("UPDATE Employees SET Deactivated = 1 WHERE Id = 2");
            int ticks = 0;
            using (DbConnection conn = mProgram.Open())
            {
                var rows = new EmployeesGroupsDb(conn).GetEmployeeMembersWithDisplayForGroup(1, 1, true, () => ticks++);

                Assert.Equal(new[] { ("Administrator", false, true), ("Dana", false, false), ("Eli", true, true) },
                    rows.Select(r => (r.ObjectName, r.IsMember, r.IsVisible)).ToArray());
                // Ticking a row calls the callback given to the getter, once per change.
                rows[0].IsMember = true;
                Assert.Equal(1, ticks);
            }
        }

        [Fact]
        public void TheAttachmentsTabListsTheSelectedGroupsFilesAndANewGroupHasNone()
        {
            // ObjectType 0 is ObjectTypes.Group. Two groups get one file each, so the list must
            // filter by the selected group's id.
            mProgram.Execute("INSERT INTO Attachments (ObjectType, ObjectId, Name, Size, Added) VALUES (0, 1, 'rota.pdf', 2048, '2026-05-01'), (0, 2, 'other.pdf', 1, '2026-05-01')");
            var editor = new GroupMainEditorVM(mProgram.Start());

            editor.AttachmentsVM.ChangeSelection(1, new bool[5]);
            WcfAttachmentInfo file = Assert.Single(editor.AttachmentsVM.Attachments);
            Assert.Equal(("rota.pdf", 2048L, new DateTime(2026, 5, 1)), (file.Name, file.Size, file.Added));

            // A new group shows no files, even though an attachment row with ObjectId 2, the
            // number passed here, exists.
            editor.AttachmentsVM.CreateNew(2, new bool[5]);
            Assert.Empty(editor.AttachmentsVM.Attachments);
        }
    }
}
