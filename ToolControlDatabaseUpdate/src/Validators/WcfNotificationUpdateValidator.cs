using System.Collections.Generic;
using System.Data.Common;
using Dapper;
using ToolControlSystem;
using ToolControlSystem.Enums;
using ToolControlSystem.Wcf;

namespace Database.Validators
{
    public static class WcfNotificationUpdateValidator
    {
        /// <summary>
        /// The rules a notification must meet before it is stored: its source location exists, it goes
        /// to exactly one existing employee or group, and it reports at least one event. Empty when it
        /// meets them all. useServiceDb: see NotificationsDb.
        /// </summary>
        public static List<ValidationError> Validate(WcfNotificationUpdate n, DbConnection conn, bool useServiceDb)
        {
            var errors = new List<ValidationError>();

            if (conn.ExecuteScalar<long>("SELECT COUNT(*) FROM Locations WHERE Id = @SourceLocationId", new { n.SourceLocationId }) == 0)
            {
                errors.Add(new ValidationError(FieldTypes.SourceLocation, ValidationErrorTypes.NotFound));
            }

            long destinations = conn.ExecuteScalar<long>(
                "SELECT (SELECT COUNT(*) FROM Employees WHERE Id = @DestEmployeeId) + (SELECT COUNT(*) FROM Groups WHERE Id = @DestGroupId)",
                new { n.DestEmployeeId, n.DestGroupId });
            if (destinations != 1)
            {
                errors.Add(new ValidationError(FieldTypes.Destination, ValidationErrorTypes.NotFound));
            }

            if ((n.EmailEvents?.Length ?? 0) + (n.TextEvents?.Length ?? 0) == 0)
            {
                errors.Add(new ValidationError(FieldTypes.Events, ValidationErrorTypes.Required));
            }

            return errors;
        }
    }
}
