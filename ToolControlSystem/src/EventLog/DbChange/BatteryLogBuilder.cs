/*
 * Builds event-log records for battery additions and deletions; each static factory fills one
 * WcfEventLog with its action, the serial number as Data, and the location and parent location
 * ids, falling back to the current UTC time when no event time is given.
 */
using ToolControlSystem.Enums;
using ToolControlSystem.Wcf;
using System;

namespace ToolControlSystem.EventLog.DbChange
{
    public class BatteryLogBuilder
    {
        /// <summary>
        /// The employee id may be null here, so the record can be left without an employee.
        /// </summary>
        public static WcfEventLog Added(DateTime? eventTime, int? employeeId, string serialnumber,
            int locationId, int parentLocationId)
        {
            return new WcfEventLog()
            {
                Action = LogActions.BatteryAdded,
                EventTime = eventTime ?? DateTime.UtcNow,
                EmployeeId = employeeId,
                Data = serialnumber,
                LocationSourceID = locationId,
                ParentSourceID = parentLocationId

            };
        }

        /// <summary>
        /// Unlike Added, this takes a non-nullable employee id, so every deletion record carries
        /// one.
        /// </summary>
        public static WcfEventLog Deleted(DateTime? eventTime, int employeeId, string serialnumber,
            int locationId, int parentLocationId)
        {
            return new WcfEventLog()
            {
                Action = LogActions.BatteryDeleted,
                EventTime = eventTime ?? DateTime.UtcNow,
                EmployeeId = employeeId,
                Data = serialnumber,
                LocationSourceID = locationId,
                ParentSourceID = parentLocationId

            };
        }
    }
}
