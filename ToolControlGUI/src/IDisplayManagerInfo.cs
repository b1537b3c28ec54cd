using GuiShared;
using ToolControlGUI.Shared;
using ToolControlSystem.Wcf;

namespace ToolControlGUI
{
    /// <summary>
    /// What the program's screens need of it, beside what the shared GUI code needs.
    /// </summary>
    public interface IDisplayManagerInfo : IDisplayManagerBase
    {
        /// <summary>
        /// The employee the program runs as.
        /// </summary>
        WcfEmployee CurrentEmployee { get; }

        /// <summary>
        /// The location the program runs at.
        /// </summary>
        WcfLocation CurrentLocation { get; }

        ErrorHandlerFactory ErrorHandlerFactory { get; }
    }
}
