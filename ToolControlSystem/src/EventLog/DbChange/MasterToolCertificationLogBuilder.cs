/*
 * Builds event log entries recording that a certification was added to or removed from a master
 * tool. Both static factories set the same fields and differ only in the action value. Each stores
 * the master tool id as the record id and the certificate name as the data text. Each places the
 * entry under the root location.
 */
using System;
using Common;
using ToolControlSystem.Enums;
using ToolControlSystem.Wcf;

namespace ToolControlSystem.EventLog.DbChange
{
    public class MasterToolCertificationLogBuilder
    {
        /// <summary>
        /// A null eventTime becomes the current UTC time, so the caller must pass the real time
        /// when logging a past event.
        /// </summary>
        public static WcfEventLog Added(DateTime? eventTime, int employeeId, int masterToolId, string toolcertificateName)
        {
            return new WcfEventLog
            {
                Action = LogActions.MasterToolCertificationAdded,
                EventTime = eventTime ?? DateTime.UtcNow,
                EmployeeId = employeeId,
                ParentSourceID = EventLog.ROOT_LOCATION_ID,
                DataType = EventLogDataTypes.MasterTools,
                DataIDIs = masterToolId,
                Data = toolcertificateName
            };
        }

        public static WcfEventLog Deleted(DateTime? eventTime, int employeeId, int masterToolId, string toolcertificateName)
        {
            return new WcfEventLog
            {
                Action = LogActions.MasterToolCertificationDeleted,
                EventTime = eventTime ?? DateTime.UtcNow,
                EmployeeId = employeeId,
                ParentSourceID = EventLog.ROOT_LOCATION_ID,
                DataType = EventLogDataTypes.MasterTools,
                DataIDIs = masterToolId,
                Data = toolcertificateName
            };
        }
    }
}
