/*
 * Immutable holder of three integer identifiers, set once in the constructor and read through
 * get-only properties.
 */
namespace ToolControlSystem.MassEdit
{
    public class MassEditTarget
    {
        public int Id { get; }
        public int HomeLocationId { get; }
        public int SubId { get; }

        public MassEditTarget(int id, int homeLocationId, int subId)
        {
            Id = id;
            HomeLocationId = homeLocationId;
            SubId = subId;
        }
    }
}
