using Common.EventAggregator;
using ToolControlSystem;
using ToolControlSystem.Interfaces;

namespace GuiShared
{
    /// <summary>
    /// What the shared GUI code needs of the program that runs it.
    /// </summary>
    public interface IDisplayManagerBase
    {
        IEventAggregator EventManager { get; }

        string DbConnectionString { get; }

        GuiTypes GuiType { get; }

        IToolControlService ServiceInterface { get; }

        /// <summary>
        /// Shows the overlay view model in the program's overlay area, above what is open.
        /// </summary>
        void LaunchOverlay(object overlay);

        /// <summary>
        /// Takes the overlay out of the overlay area.
        /// </summary>
        void CloseOverlay(object overlay);
    }
}
