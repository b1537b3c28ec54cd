using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using Database.DisplayClasses;
using Database.Getters;

namespace Database.Update
{
    /// <summary>
    /// The profiles a group holds, one per location.
    /// </summary>
    public class GroupsLocationsProfilesDb
    {
        private readonly DbConnection mConn;

        public GroupsLocationsProfilesDb(DbConnection conn)
        {
            mConn = conn;
        }

        /// <summary>
        /// One picker per location, flat, with the group's profile there picked. A location offers the
        /// profiles the current employee may give there (and the group's own); where the employee may
        /// give none, its picker is disabled.
        /// </summary>
        public List<LocationTreeProfilePicker> GetLocationsTreeProfilePickerForGroup(int groupId, int currentEmployeeId, Action onSelectionChanged)
        {
            Dictionary<int, int> held = mConn.Query<(int LocationId, int ProfileId)>(
                "SELECT LocationId, ProfileId FROM GroupsLocationsProfiles WHERE GroupId = @groupId", new { groupId })
                .ToDictionary(h => h.LocationId, h => h.ProfileId);
            List<ProfileDisplay> profiles = mConn.Query<ProfileDisplay>("SELECT Id, Name FROM Profiles ORDER BY Name").ToList();
            var locationTree = new LocationTreeDb(mConn);

            return new WcfLocationGetter(mConn).GetAll().Select(location =>
            {
                List<int> grantable = locationTree.GetGrantableProfiles(currentEmployeeId, location.Id);
                int selected = held.TryGetValue(location.Id, out int profileId) ? profileId : -1;
                List<ProfileDisplay> offered = profiles.Where(p => grantable.Contains(p.Id) || p.Id == selected)
                    .Prepend(new ProfileDisplay { Id = -1, Name = "" }).ToList();
                return new LocationTreeProfilePicker(location, offered, selected, onSelectionChanged) { IsEnabled = grantable.Count > 0 };
            }).ToList();
        }
    }
}
