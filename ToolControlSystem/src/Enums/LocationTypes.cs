namespace ToolControlSystem.Enums
{
    public enum LocationTypes
    {
        Site,
        Device
    }

    public static class LocationTypes_Extensions
    {
        /// <summary>
        /// Whether a group may have a location of this type as its home: a site may, a device may not.
        /// </summary>
        public static bool IsValidGeneralHomeLocation(this LocationTypes type) => type == LocationTypes.Site;
    }
}
