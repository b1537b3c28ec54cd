/*
 * Writes a group update in one transaction: the Groups row first, then the lists linked to the
 * group's id.
 */
using System.Data.Common;
using System.Linq;
using Dapper;
using ToolControlSystem.Wcf;

namespace Database.Update
{
    /// <summary>
    /// The service's side of a group update.
    /// </summary>
    public class GroupsDb
    {
        private readonly DbConnection mConn;

        public GroupsDb(DbConnection conn)
        {
            mConn = conn;
        }

        /// <summary>
        /// Writes the group row (a new one for Id -1), then replaces its location profiles and its
        /// members where the update carries them. Returns the group's id.
        /// </summary>
        public int Update(WcfGroupUpdate update)
        {
            // The connection must already be open. If any step throws, disposing the transaction
            // without Commit rolls back every write.
            using (DbTransaction transaction = mConn.BeginTransaction())
            {
                WcfGroup group = update.Group;
                int id = group.Id;
                if (id == -1)
                {
                    // last_insert_rowid() runs in the same command, so the new group's id comes
                    // back with the insert.
                    id = mConn.ExecuteScalar<int>("INSERT INTO Groups (Name, HomeLocationId, Deactivated) VALUES (@Name, @HomeLocationId, @Deactivated); SELECT last_insert_rowid();",
                        new { group.Name, group.HomeLocationId, group.Deactivated }, transaction);
                }
                else
                {
                    mConn.Execute("UPDATE Groups SET Name = @Name, HomeLocationId = @HomeLocationId, Deactivated = @Deactivated WHERE Id = @Id",
                        new { group.Id, group.Name, group.HomeLocationId, group.Deactivated }, transaction);
                }

                // Null leaves the stored location profiles as they are, while an empty list
                // deletes them all.
                if (update.LocationProfiles != null)
                {
                    mConn.Execute("DELETE FROM GroupsLocationsProfiles WHERE GroupId = @id", new { id }, transaction);
                    // Dapper runs the INSERT once per element, so two location profiles give two
                    // rows, each with the group's id.
                    mConn.Execute("INSERT INTO GroupsLocationsProfiles (GroupId, LocationId, ProfileId) VALUES (@id, @TargetID, @ProfileID)",
                        update.LocationProfiles.Select(p => new { id, p.TargetID, p.ProfileID }), transaction);
                }
                // Members follow the same rule as location profiles: null keeps them, and any list
                // replaces them whole.
                if (update.Employees != null)
                {
                    mConn.Execute("DELETE FROM EmployeesGroups WHERE GroupId = @id", new { id }, transaction);
                    mConn.Execute("INSERT INTO EmployeesGroups (EmployeeId, GroupId) VALUES (@employeeId, @id)",
                        update.Employees.Select(employeeId => new { employeeId, id }), transaction);
                }
                transaction.Commit();
                // For a new group this is the id just assigned, not the update's -1.
                return id;
            }
        }
    }
}
