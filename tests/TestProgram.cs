using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Threading;
using Dapper;
using Common.EventAggregator;
using Database;
using Stubs;
using ToolControlGUI;
using ToolControlSystem;
using ToolControlSystem.Wcf;

namespace ToolControl.Tests
{
    /// <summary>
    /// Stands for the program's UI thread, which the tests lack (no WPF): UIThread event handlers are
    /// queued here and not run, since they refresh WPF collection views.
    /// </summary>
    public sealed class UiThreadQueue : SynchronizationContext
    {
        public List<SendOrPostCallback> Posted { get; } = new List<SendOrPostCallback>();

        public override void Post(SendOrPostCallback d, object state) => Posted.Add(d);
    }

    /// <summary>
    /// The program as its start joins it: a fresh database file with the schema, the stand-in
    /// service over it, and the display manager, running as the given employee and location, with
    /// its event aggregator made on UiThread.
    /// </summary>
    public sealed class TestProgram : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "tc-" + Guid.NewGuid().ToString("N"));

        public string ConnectionString { get; }

        public UiThreadQueue UiThread { get; } = new UiThreadQueue();

        /// <summary>
        /// Test data beside the schema's root (1), administrator (1) and administrator profile (1):
        /// Plant A (2) and Plant B (3) under the root, locker A1 (4, a device) under Plant A; Dana (2)
        /// holds Notifier (2: NotificationCreateOrEdit) at Plant A, Eli (3) is in Night shift (1, home
        /// Plant A), which holds Supervisor (3: Modify, MoveChild) at Plant B. The administrator's
        /// profile may give all three.
        /// </summary>
        public const string SEED = @"
INSERT INTO Locations (Id, ParentId, Name, LocationType) VALUES (2, 1, 'Plant A', 0), (3, 1, 'Plant B', 0), (4, 2, 'Locker A1', 1);
INSERT INTO Employees (Id, Name) VALUES (2, 'Dana'), (3, 'Eli');
INSERT INTO Profiles (Id, Name) VALUES (2, 'Notifier'), (3, 'Supervisor');
INSERT INTO ProfilePermissions (ProfileId, Permission) VALUES (2, 4), (3, 1), (3, 3);
INSERT INTO EmployeesLocationsProfiles (EmployeeId, LocationId, ProfileId) VALUES (2, 2, 2);
INSERT INTO Groups (Id, Name, HomeLocationId, Deactivated) VALUES (1, 'Night shift', 2, 0);
INSERT INTO EmployeesGroups (EmployeeId, GroupId) VALUES (3, 1);
INSERT INTO GroupsLocationsProfiles (GroupId, LocationId, ProfileId) VALUES (1, 3, 3);
INSERT INTO ProfilesGranting (ProfileId, GrantableProfileId) VALUES (1, 2), (1, 3);";

        public TestProgram()
        {
            Directory.CreateDirectory(mFolder);
            ConnectionString = $"Data Source={Path.Combine(mFolder, "test.db")};Pooling=False";
            DalFactory.ApplySchema(ConnectionString);
        }

        public DisplayManager Start(GuiTypes guiType = GuiTypes.Admin, int employeeId = 1, int locationId = 1)
        {
            SynchronizationContext testThread = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(UiThread);
            try
            {
                return new DisplayManager(ConnectionString, guiType, new WcfEmployee { Id = employeeId }, new WcfLocation { Id = locationId },
                    new ServiceStandIn(ConnectionString), new DefaultEventAggregator());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testThread);
            }
        }

        /// <summary>
        /// Runs what the UI thread has been handed, as the program's dispatcher would.
        /// </summary>
        public void RunUiThread()
        {
            var posted = new List<SendOrPostCallback>(UiThread.Posted);
            UiThread.Posted.Clear();
            posted.ForEach(d => d(null));
        }

        public void Execute(string sql, object args = null)
        {
            using (DbConnection conn = Open())
            {
                conn.Execute(sql, args);
            }
        }

        public DbConnection Open()
        {
            DbConnection conn = DalFactory.GetDbConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        public void Dispose() => Directory.Delete(mFolder, true);
    }
}
