using System.Collections.Generic;

namespace ToolControlSystem.MassEdit
{
    /// <summary>
    /// A change applied to many items at once.
    /// </summary>
    public interface IMassEditRequest
    {
        /// <summary>
        /// The items the change is applied to.
        /// </summary>
        List<MassEditTarget> EditTargets { get; }
    }
}
