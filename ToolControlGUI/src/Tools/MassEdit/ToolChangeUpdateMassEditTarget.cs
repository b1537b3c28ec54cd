using ToolControlSystem.MassEdit;

namespace ToolControlGUI.Tools.MassEdit
{
	/// <summary>
	/// One tool of a mass tool change.
	/// </summary>
	public class ToolChangeUpdateMassEditTarget : MassEditTarget
	{
		public ToolChangeUpdateMassEditTarget(int id, int homeLocationId, int subId) : base(id, homeLocationId, subId)
		{
		}
	}
}
