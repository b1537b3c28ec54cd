using ToolControlSystem.MassEdit;

namespace ToolControlGUI.MasterTools
{
	/// <summary>
	/// One master tool of a mass field change.
	/// </summary>
	public class MasterToolFieldMassEditTarget : MassEditTarget
	{
		public MasterToolFieldMassEditTarget(int id, int homeLocationId, int subId) : base(id, homeLocationId, subId)
		{
		}
	}
}
