using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using ToolControlSystem.Enums;

namespace Database.Update
{
    /// <summary>
    /// Rights over the location tree. An employee holds a profile's permissions at the location where
    /// the profile is held, directly or through an active group, and at every location below it.
    /// </summary>
    public class LocationTreeDb
    {
        private readonly DbConnection mConn;

        public LocationTreeDb(DbConnection conn)
        {
            mConn = conn;
        }

        /// <summary>
        /// The permissions the employee holds at the location; with no location, those held anywhere.
        /// </summary>
        public List<Permissions> GetPermissions(int employeeId, int? locationId)
        {
            const string sql = @"
WITH RECURSIVE Ancestors (Id) AS (
    SELECT @locationId
    UNION SELECT l.ParentId FROM Locations l JOIN Ancestors a ON l.Id = a.Id WHERE l.ParentId IS NOT NULL),
Held (ProfileId, LocationId) AS (
    SELECT ProfileId, LocationId FROM EmployeesLocationsProfiles WHERE EmployeeId = @employeeId
    UNION
    SELECT glp.ProfileId, glp.LocationId FROM EmployeesGroups eg
    JOIN Groups g ON g.Id = eg.GroupId AND g.Deactivated = 0
    JOIN GroupsLocationsProfiles glp ON glp.GroupId = eg.GroupId
    WHERE eg.EmployeeId = @employeeId)
SELECT DISTINCT pp.Permission FROM Held h JOIN ProfilePermissions pp ON pp.ProfileId = h.ProfileId
WHERE @locationId IS NULL OR h.LocationId IN (SELECT Id FROM Ancestors)";
            return mConn.Query<long>(sql, new { employeeId, locationId }).Select(p => (Permissions)p).ToList();
        }

        public bool PermissionCheck(int employeeId, int forSite, Permissions permission) => GetPermissions(employeeId, forSite).Contains(permission);

        /// <summary>
        /// Whether the employee holds the permission at any location.
        /// </summary>
        public bool PermissionCheck(int employeeId, Permissions permission) => GetPermissions(employeeId, null).Contains(permission);
    }
}
