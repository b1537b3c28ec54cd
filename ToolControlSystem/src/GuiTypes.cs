namespace ToolControlSystem
{
    /// <summary>
    /// The kinds of program that run against the service; each needs its licence (see LicenseInfo).
    /// </summary>
    public enum GuiTypes
    {
        Service,
        Admin,
        AdminClient,
        Reports,
        Report,
        ReportClient,
        ReportsClient,
        Instance
    }
}
