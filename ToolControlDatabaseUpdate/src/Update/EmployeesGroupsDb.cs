/*
 * Builds the membership grid rows for one group from a single query over every employee. Rows are
 * loaded without firing the change callback, so only later user edits call it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using Database.DisplayClasses;

namespace Database.Update
{
    /// <summary>
    /// A group's members: every employee, ticked where a member. Only a permittedByLevel employee may
    /// change them; deactivated employees are not shown.
    /// </summary>
    public class EmployeesGroupsDb
    {
        private readonly DbConnection mConn;

        public EmployeesGroupsDb(DbConnection conn)
        {
            mConn = conn;
        }

        public List<ObjectIsMemberDisplay> GetEmployeeMembersWithDisplayForGroup(int groupId, int currentEmployeeId, bool permittedByLevel, Action onSelectionChanged)
        {
            // The group id sits in the LEFT JOIN condition, not in a WHERE, so every employee
            // stays in the result and only a link to this group makes IsMember true.
            const string sql = @"SELECT e.Id, e.Name, e.Deactivated, eg.GroupId IS NOT NULL AS IsMember FROM Employees e
LEFT JOIN EmployeesGroups eg ON eg.EmployeeId = e.Id AND eg.GroupId = @groupId ORDER BY e.Name";
            return mConn.Query<(int Id, string Name, bool Deactivated, bool IsMember)>(sql, new { groupId }).Select(e =>
            {
                // IsVisible and IsEnabled are set once here; the grid rows do not recompute them
                // later.
                var row = new ObjectIsMemberDisplay(onSelectionChanged) { ObjectId = e.Id, ObjectName = e.Name, IsVisible = !e.Deactivated, IsEnabled = permittedByLevel };
                // Load sets the stored state without the IsMember setter, so building the list
                // fires no onSelectionChanged.
                row.Load(e.IsMember);
                return row;
            }).ToList();
        }
    }
}
