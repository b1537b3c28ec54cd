/*
 * Every screen shares this fixed context and an ordered list of open overlays. LaunchOverlay and
 * CloseOverlay edit that list, and each raises PropertyChanged for CurrentOverlay so the window
 * rebinds to whichever overlay is now last.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.EventAggregator;
using ToolControlGUI.Shared;
using ToolControlSystem;
using ToolControlSystem.Interfaces;
using ToolControlSystem.Wcf;

namespace ToolControlGUI
{
    /// <summary>
    /// The program's IDisplayManagerInfo. The main window shows CurrentOverlay, the newest overlay
    /// still open, above everything else.
    /// </summary>
    public class DisplayManager : IDisplayManagerInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Ordered by launch, and the last entry is the one shown; closing an older overlay leaves
        /// the newer one on top.
        /// </summary>
        private readonly List<object> mOverlays = new List<object>();

        public DisplayManager(string dbConnectionString, GuiTypes guiType, WcfEmployee currentEmployee, WcfLocation currentLocation,
            IToolControlService serviceInterface, IEventAggregator eventManager)
        {
            DbConnectionString = dbConnectionString;
            GuiType = guiType;
            CurrentEmployee = currentEmployee;
            CurrentLocation = currentLocation;
            ServiceInterface = serviceInterface;
            EventManager = eventManager;
            // The factory is given this instance, so the handlers it builds show errors through
            // this manager.
            ErrorHandlerFactory = new ErrorHandlerFactory(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DbConnectionString { get; }
        public GuiTypes GuiType { get; }
        public WcfEmployee CurrentEmployee { get; }
        public WcfLocation CurrentLocation { get; }
        public IToolControlService ServiceInterface { get; }
        public IEventAggregator EventManager { get; }
        public ErrorHandlerFactory ErrorHandlerFactory { get; }

        /// <summary>
        /// Null when no overlay is open.
        /// </summary>
        public object CurrentOverlay => mOverlays.LastOrDefault();

        public void LaunchOverlay(object overlay)
        {
            // The same object launched twice is listed twice. For example, launching A, B, A gives
            // [A, B, A], and CloseOverlay(A) leaves [B, A], so A stays current until it is closed
            // again.
            mOverlays.Add(overlay);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentOverlay)));
        }

        public void CloseOverlay(object overlay)
        {
            // List.Remove takes only the first match; an overlay that is not in the list leaves
            // the list unchanged but still raises the notification.
            mOverlays.Remove(overlay);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentOverlay)));
        }
    }
}
