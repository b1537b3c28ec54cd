namespace ToolControlSystem.Interfaces
{
    public interface ILoggable
    {
        /// <summary>
        /// The object's content as text for the log.
        /// </summary>
        string LogInfo();
    }
}
