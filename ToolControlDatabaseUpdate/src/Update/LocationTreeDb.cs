using System;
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
        /// Ids of the profiles the employee holds at @locationId or above it (anywhere when it is null).
        /// </summary>
        private const string HELD_PROFILES = @"
WITH RECURSIVE Ancestors (Id) AS (
    SELECT @locationId
    UNION SELECT l.ParentId FROM Locations l JOIN Ancestors a ON l.Id = a.Id WHERE l.ParentId IS NOT NULL),
Held (ProfileId, LocationId) AS (
    SELECT ProfileId, LocationId FROM EmployeesLocationsProfiles WHERE EmployeeId = @employeeId
    UNION
    SELECT glp.ProfileId, glp.LocationId FROM EmployeesGroups eg
    JOIN Groups g ON g.Id = eg.GroupId AND g.Deactivated = 0
    JOIN GroupsLocationsProfiles glp ON glp.GroupId = eg.GroupId
    WHERE eg.EmployeeId = @employeeId),
HeldProfiles (Id) AS (
    SELECT ProfileId FROM Held WHERE @locationId IS NULL OR LocationId IN (SELECT Id FROM Ancestors))
";

        /// <summary>
        /// The permissions the employee holds at the location; with no location, those held anywhere.
        /// </summary>
        public List<Permissions> GetPermissions(int employeeId, int? locationId) => mConn.Query<long>(
            HELD_PROFILES + "SELECT DISTINCT Permission FROM ProfilePermissions WHERE ProfileId IN (SELECT Id FROM HeldProfiles)",
            new { employeeId, locationId }).Select(p => (Permissions)p).ToList();

        /// <summary>
        /// The permissions at the location as an array indexed by Permissions.
        /// </summary>
        public bool[] GetPermissionsArray(int employeeId, int locationId)
        {
            var permissions = new bool[Enum.GetValues<Permissions>().Length];
            foreach (Permissions p in GetPermissions(employeeId, locationId))
            {
                permissions[(int)p] = true;
            }
            return permissions;
        }

        /// <summary>
        /// Ids of the profiles the employee may give to others at the location.
        /// </summary>
        public List<int> GetGrantableProfiles(int employeeId, int locationId) => mConn.Query<int>(
            HELD_PROFILES + "SELECT DISTINCT GrantableProfileId FROM ProfilesGranting WHERE ProfileId IN (SELECT Id FROM HeldProfiles)",
            new { employeeId, locationId = (int?)locationId }).ToList();

        public bool PermissionCheck(int employeeId, int forSite, Permissions permission) => GetPermissions(employeeId, forSite).Contains(permission);

        /// <summary>
        /// Whether the employee holds the permission at any location.
        /// </summary>
        public bool PermissionCheck(int employeeId, Permissions permission) => GetPermissions(employeeId, null).Contains(permission);
    }
}
