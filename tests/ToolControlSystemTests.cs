/*
 * Checks builders and formatters from the system library without a database. It covers the event
 * log builders for battery and master tool certification entries, and the split of hot link
 * targets into tabs and overlays. It also covers the line-by-line log text of WcfLockerHubInfo.
 */
using System;
using System.Linq;
using ToolControlSystem.Enums;
using ToolControlSystem.EventLog.DbChange;
using ToolControlSystem.Wcf;
using Xunit;

namespace ToolControl.Tests
{
    public class EventLogBuilderTests
    {
        [Fact]
        public void BatteryAddedWithoutEmployeeOrTimeGetsUtcNow()
        {
            // Taking the time before the call lets InRange bound the generated time on both sides.
            DateTime before = DateTime.UtcNow;
            // Passing no time and no employee makes the builder fill in the current UTC time and
            // leave the employee null.
            WcfEventLog log = BatteryLogBuilder.Added(null, null, "SN-1", 5, 2);

            Assert.Equal(LogActions.BatteryAdded, log.Action);
            Assert.Null(log.EmployeeId);
            Assert.Equal(DateTimeKind.Utc, log.EventTime.Kind);
            Assert.InRange(log.EventTime, before, DateTime.UtcNow);
            // The serial goes to Data, and the last two arguments become the location and parent
            // source ids.
            Assert.Equal(("SN-1", 5, 2), (log.Data, log.LocationSourceID, log.ParentSourceID));
        }

        [Fact]
        public void BatteryDeletedKeepsTheGivenTimeAndEmployee()
        {
            // An explicit UTC time is kept exactly as given.
            DateTime time = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            WcfEventLog log = BatteryLogBuilder.Deleted(time, 7, "SN-2", 5, 2);

            Assert.Equal(LogActions.BatteryDeleted, log.Action);
            Assert.Equal(time, log.EventTime);
            Assert.Equal(7, log.EmployeeId);
        }

        [Fact]
        public void MasterToolCertificationEntriesPointAtTheRootAndTheMasterTool()
        {
            // Both builders get the same arguments, so only Action differs between the two
            // entries.
            WcfEventLog added = MasterToolCertificationLogBuilder.Added(null, 3, 44, "ISO cert");
            WcfEventLog deleted = MasterToolCertificationLogBuilder.Deleted(null, 3, 44, "ISO cert");

            Assert.Equal(LogActions.MasterToolCertificationAdded, added.Action);
            Assert.Equal(LogActions.MasterToolCertificationDeleted, deleted.Action);
            foreach (WcfEventLog log in new[] { added, deleted })
            {
                // The parent is always the root constant, so the second argument does not become
                // the parent id.
                Assert.Equal(ToolControlSystem.EventLog.EventLog.ROOT_LOCATION_ID, log.ParentSourceID);
                Assert.Equal(EventLogDataTypes.MasterTools, log.DataType);
                Assert.Equal(44, log.DataIDIs);
                Assert.Equal("ISO cert", log.Data);
            }
        }
    }

    public class HotLinkTargetTypesTests
    {
        [Fact]
        public void TabsAndOverlaysAreSortedAndAnUnclassifiedValueThrowsNamingIt()
        {
            Assert.True(HotLinkTargetTypes.GroupsTab.IsTabTarget());
            Assert.False(HotLinkTargetTypes.ToolsOverlay.IsTabTarget());

            // An unclassified value throws, with its numeric value as the message.
            var ex = Assert.Throws<NotImplementedException>(() => ((HotLinkTargetTypes)99).IsTabTarget());
            Assert.Equal("99", ex.Message);
        }
    }

    public class WcfLockerHubInfoTests
    {
        /// <summary>
        /// This splits on the platform newline and drops the piece after the final newline.
        /// </summary>
        private static string[] Lines(string text) => text.Split(Environment.NewLine).SkipLast(1).ToArray();

        [Fact]
        public void NullMembersPrintEmptyAndEachStatusEntryAddsALine()
        {
            // One default status entry and one null entry.
            var info = new WcfLockerHubInfo { StatusTypes = new[] { new WcfStatusType(), null } };

            string[] lines = Lines(info.LogInfo());

            // A null DeviceLocation prints as an empty value.
            Assert.Equal("DeviceLocation = ; ", lines[0]);
            Assert.Equal("IssuedToolsPastDueTimeMinutes = 0; ", lines[6]);
            // Seven base lines plus one per status entry, null entries included, give nine.
            Assert.Equal(9, lines.Length);
            // The null status entry prints as an empty line.
            Assert.Equal("", lines[8]);
        }

        [Fact]
        public void NoStatusArrayAddsNoLines()
        {
            var info = new WcfLockerHubInfo { DeviceLocation = new WcfLocation { Id = 4, Name = "Crib" } };

            string[] lines = Lines(info.LogInfo());

            // Without a status array only the seven base lines appear.
            Assert.Equal(7, lines.Length);
            // The location's own fields are printed on the first line.
            Assert.Contains("Id = 4;", lines[0]);
        }
    }
}
