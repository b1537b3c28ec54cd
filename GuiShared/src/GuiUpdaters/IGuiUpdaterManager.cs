namespace GuiShared.GuiUpdaters
{
    /// <summary>
    /// One update of the program's data: sends it through the service, then publishes the matching
    /// event so that the screens showing that data refresh.
    /// </summary>
    public interface IGuiUpdaterManager
    {
        void SendUpdateToService(IDisplayManagerBase info);
    }
}
