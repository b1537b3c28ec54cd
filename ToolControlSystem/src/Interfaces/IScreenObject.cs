namespace ToolControlSystem.Interfaces
{
    /// <summary>
    /// An object a main editor selects.
    /// </summary>
    public interface IScreenObject
    {
        int Id { get; }
    }
}
