/*
 * Stores each notification as one row keyed by its source location, destination employee and
 * destination group. The email and text event lists are kept as comma-separated integers. Update
 * replaces a row by deleting the matching key and inserting the new values, and reads turn each
 * row back into a WcfNotificationUpdate.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using ToolControlSystem.Enums;
using ToolControlSystem.Wcf;

namespace Database.Update
{
    /// <summary>
    /// Reads and writes notifications; there is one per source location and destination.
    /// </summary>
    public class NotificationsDb
    {
        private const string SELECT = "SELECT SourceLocationId, DestEmployeeId, DestGroupId, EmailEvents, TextEvents FROM Notifications ";
        /// <summary>
        /// IS instead of = lets NULL match NULL. For example, an employee destination with
        /// DestGroupId null matches only rows whose DestGroupId is NULL.
        /// </summary>
        private const string SAME_PAIR = "WHERE SourceLocationId = @SourceLocationId AND DestEmployeeId IS @DestEmployeeId AND DestGroupId IS @DestGroupId";

        private readonly DbConnection mConn;

        /// <summary>
        /// Dapper fills this row by column name; the two event columns stay text until Query parses
        /// them.
        /// </summary>
        private class Row
        {
            public int SourceLocationId { get; set; }
            public int? DestEmployeeId { get; set; }
            public int? DestGroupId { get; set; }
            public string EmailEvents { get; set; }
            public string TextEvents { get; set; }
        }

        /// <summary>
        /// useServiceDb tells the service's side from the program's; here both work on one database.
        /// </summary>
        public NotificationsDb(DbConnection conn, bool useServiceDb)
        {
            mConn = conn;
        }

        /// <summary>
        /// Only rows whose destination is this employee are returned, not those of the employee's
        /// groups.
        /// </summary>
        public List<WcfNotificationUpdate> GetForEmployee(int employeeId) => Query("WHERE DestEmployeeId = @employeeId", new { employeeId });

        public List<WcfNotificationUpdate> GetForGroup(int groupId) => Query("WHERE DestGroupId = @groupId", new { groupId });

        /// <summary>
        /// An empty condition selects every row.
        /// </summary>
        public IEnumerable<WcfNotificationUpdate> GetListOfAll() => Query("", null);

        /// <summary>
        /// The stored notification with the same source and destination, or null.
        /// </summary>
        public WcfNotificationUpdate GetForSourceAndDestination(WcfNotificationUpdate n) => Query(SAME_PAIR, Pair(n)).FirstOrDefault();

        /// <summary>
        /// Replaces the stored notification for the same source and destination; with Delete set,
        /// only removes it.
        /// </summary>
        public void Update(WcfNotificationUpdate n)
        {
            using (DbTransaction transaction = mConn.BeginTransaction())
            {
                // Deleting first makes the insert a replacement, so at most one row exists for
                // each source and destination.
                mConn.Execute("DELETE FROM Notifications " + SAME_PAIR, Pair(n), transaction);
                // With Delete set, the transaction commits after the delete alone.
                if (!n.Delete)
                {
                    mConn.Execute("INSERT INTO Notifications (SourceLocationId, DestEmployeeId, DestGroupId, EmailEvents, TextEvents) " +
                        "VALUES (@SourceLocationId, @DestEmployeeId, @DestGroupId, @EmailEvents, @TextEvents)",
                        new { n.SourceLocationId, n.DestEmployeeId, n.DestGroupId, EmailEvents = ToText(n.EmailEvents), TextEvents = ToText(n.TextEvents) },
                        transaction);
                }
                transaction.Commit();
            }
        }

        private static object Pair(WcfNotificationUpdate n) => new { n.SourceLocationId, n.DestEmployeeId, n.DestGroupId };

        private List<WcfNotificationUpdate> Query(string where, object args) =>
            mConn.Query<Row>(SELECT + where, args).Select(r => new WcfNotificationUpdate
            {
                SourceLocationId = r.SourceLocationId,
                DestEmployeeId = r.DestEmployeeId,
                DestGroupId = r.DestGroupId,
                EmailEvents = ToStatuses(r.EmailEvents),
                TextEvents = ToStatuses(r.TextEvents)
            }).ToList();

        /// <summary>
        /// "3,5" becomes statuses 3 and 5; RemoveEmptyEntries turns empty text into an empty array
        /// instead of failing to parse.
        /// </summary>
        private static ToolStatuses[] ToStatuses(string text) =>
            text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => (ToolStatuses)int.Parse(s)).ToArray();

        /// <summary>
        /// A null array is stored as empty text, which ToStatuses reads back as an empty array;
        /// [2,7] is stored as "2,7".
        /// </summary>
        private static string ToText(ToolStatuses[] statuses) => string.Join(",", (statuses ?? new ToolStatuses[0]).Select(s => (int)s));
    }
}
