/*
 * Startup order matters here: the schema is applied to the configured database before any screen
 * reads it, the window is shown before the licence check runs, and the check is handed
 * window.ShowEditor and Shutdown as its callbacks. The settings give only ids for the employee and
 * the location, and later screens read just those ids.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using Common.EventAggregator;
using Database;
using Stubs;
using ToolControlGUI.Licensing;
using ToolControlSystem;
using ToolControlSystem.Wcf;

namespace ToolControlGUI
{
    /// <summary>
    /// The start: reads appsettings.json, makes the display manager and the main window, and shows
    /// the editor only once the licence check passes.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The shape of appsettings.json; by default System.Text.Json matches these names to the
        /// JSON keys with case.
        /// </summary>
        private class Settings
        {
            public string ConnectionString { get; set; }
            public int EmployeeId { get; set; }
            public int LocationId { get; set; }
            public GuiTypes GuiType { get; set; }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The string enum converter lets GuiType be written by its name in the file. A missing
            // or malformed file throws here, before any window exists.
            var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };
            Settings settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json")), options);
            DalFactory.ApplySchema(settings.ConnectionString);

            var info = new DisplayManager(settings.ConnectionString, settings.GuiType,
                new WcfEmployee { Id = settings.EmployeeId }, new WcfLocation { Id = settings.LocationId },
                new ServiceStandIn(settings.ConnectionString), new DefaultEventAggregator());
            var window = new MainWindow(info);
            window.Show();

            LicenseCheck.Check(info, window.ShowEditor, Shutdown);
        }
    }
}
