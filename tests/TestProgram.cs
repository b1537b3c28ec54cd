using System;
using System.IO;
using Common.EventAggregator;
using Database;
using Stubs;
using ToolControlGUI;
using ToolControlSystem;
using ToolControlSystem.Wcf;

namespace ToolControl.Tests
{
    /// <summary>
    /// The program as its start joins it: a fresh database file with the schema, the stand-in
    /// service over it, and the display manager, running as the given employee and location.
    /// </summary>
    public sealed class TestProgram : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "tc-" + Guid.NewGuid().ToString("N"));

        public string ConnectionString { get; }

        public TestProgram()
        {
            Directory.CreateDirectory(mFolder);
            ConnectionString = $"Data Source={Path.Combine(mFolder, "test.db")};Pooling=False";
            DalFactory.ApplySchema(ConnectionString);
        }

        public DisplayManager Start(GuiTypes guiType = GuiTypes.Admin, int employeeId = 1, int locationId = 1) =>
            new DisplayManager(ConnectionString, guiType, new WcfEmployee { Id = employeeId }, new WcfLocation { Id = locationId },
                new ServiceStandIn(ConnectionString), new DefaultEventAggregator());

        public void Dispose() => Directory.Delete(mFolder, true);
    }
}
