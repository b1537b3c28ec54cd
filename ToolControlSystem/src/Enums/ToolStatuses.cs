namespace ToolControlSystem.Enums
{
    /// <summary>
    /// Tool events a notification can report.
    /// </summary>
    public enum ToolStatuses
    {
        Out,
        Loaned,
        UnaccountedFor
    }
}
