namespace ToolControlSystem.Interfaces
{
    /// <summary>
    /// The program's service: each call is one request to it.
    /// </summary>
    public interface IToolControlService
    {
        /// <summary>
        /// The licence for this kind of program; null when the service grants none.
        /// </summary>
        LicenseInfo GetLicense(GuiTypes guiType);
    }
}
