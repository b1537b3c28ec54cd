namespace ToolControlSystem.Enums
{
    /// <summary>
    /// Where a hotlink leads: a tab or an overlay (see HotLinkTargetTypes_Extensions).
    /// </summary>
    public enum HotLinkTargetTypes
    {
        DashboardTab,
        LocationsTab,
        GroupsTab,
        EmployeesTab,
        ToolsTab,
        ToolsTabMaintenanceSubTab,
        HistoryTabForensics,
        ToolStatesIssuedSubTabMgdOut,
        ToolsOverlay,
        PersonalToolsOverlay,
        EmployeeSignature,
        IssuedToolCustodyTransferFromEmployee,
        ToolQuantityUpdate
    }
}
