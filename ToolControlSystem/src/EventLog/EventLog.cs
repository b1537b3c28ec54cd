namespace ToolControlSystem.EventLog
{
    public static class EventLog
    {
        /// <summary>
        /// Id of the root of the location tree.
        /// </summary>
        public const int ROOT_LOCATION_ID = 1;
    }
}
