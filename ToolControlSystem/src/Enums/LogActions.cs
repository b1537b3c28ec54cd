namespace ToolControlSystem.Enums
{
    /// <summary>
    /// What an event log entry records.
    /// </summary>
    public enum LogActions
    {
        BatteryAdded,
        BatteryDeleted,
        MasterToolCertificationAdded,
        MasterToolCertificationDeleted
    }
}
