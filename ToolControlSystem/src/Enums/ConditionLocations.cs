namespace ToolControlSystem.Enums
{
    /// <summary>
    /// Where in the program a condition arose.
    /// </summary>
    public enum ConditionLocations
    {
        ToolOut,
        ToolDeleted,
        ToolLoaned,
        ToolUnaccountedFor,
        NotificationsVMAddNotificationOverlayOpen,
        NotificationsVMEditNotificationOverlayOpen,
        NotificationsVMOnEditNotificationConfirm,
        NotificationsVMDeleteNotificationCommandExecute,
        NotificationsVMOnEditNotificationConfirmGroups,
        NotificationsVMDeleteNotificationCommandExecuteGroups,
        MainEditorVMSave,
        MainEditorVMNew,
        MainEditorVMDeleteOrRestore
    }

    /// <summary>
    /// What kind of condition arose.
    /// </summary>
    public enum ConditionCodes
    {
        ValidationFailed
    }

    /// <summary>
    /// How a field failed validation.
    /// </summary>
    public enum ValidationErrorTypes
    {
        Required,
        NotFound
    }

    /// <summary>
    /// The fields validation reports on.
    /// </summary>
    public enum FieldTypes
    {
        SourceLocation,
        Destination,
        Events
    }
}
