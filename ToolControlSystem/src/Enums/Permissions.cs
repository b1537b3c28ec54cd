namespace ToolControlSystem.Enums
{
    /// <summary>
    /// The rights a profile grants; each value is also the index of that right in a permissions array.
    /// </summary>
    public enum Permissions
    {
        Grant = 0,
        Modify = 1,
        Delete = 2,
        MoveChild = 3,
        NotificationCreateOrEdit = 4
    }
}
