using ToolControlSystem.Wcf;

namespace ToolControlSystem.DisplayClasses
{
    /// <summary>
    /// A location as an item of the location tree.
    /// </summary>
    public class LocationTreeDisplay
    {
        public LocationTreeDisplay(WcfLocation location, int level)
        {
            Id = location.Id;
            ParentId = location.ParentId;
            Name = location.Name;
            Level = level;
        }

        public int Id { get; }

        public int? ParentId { get; }

        public string Name { get; }

        /// <summary>
        /// Depth in the tree; -1 when not known.
        /// </summary>
        public int Level { get; }

        /// <summary>
        /// Whether the item may be picked.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
    }
}
