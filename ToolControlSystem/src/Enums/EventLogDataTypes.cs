namespace ToolControlSystem.Enums
{
    /// <summary>
    /// The kind of object an event log entry's DataIDIs points at.
    /// </summary>
    public enum EventLogDataTypes
    {
        MasterTools
    }
}
