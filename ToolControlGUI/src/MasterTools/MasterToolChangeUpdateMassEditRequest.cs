/*
 * Packages master tool field edit targets as a mass edit request by copying them into a new list
 * of base targets, and reports their count for logging.
 */
using System.Collections.Generic;
using System.Linq;
using ToolControlSystem.Interfaces;
using ToolControlSystem.MassEdit;

namespace ToolControlGUI.MasterTools
{
	///<inheritdoc/>
	public class MasterToolChangeUpdateMassEditRequest : IMassEditRequest, ILoggable
	{
		public MasterToolChangeUpdateMassEditRequest(List<MasterToolFieldMassEditTarget> editTargets)
		{
			EditTargets = editTargets.Cast<MassEditTarget>().ToList();
		}
		public List<MassEditTarget> EditTargets { get; set; }
		/// <summary>
		/// If EditTargets has been set to null, the count is logged as 0.
		/// </summary>
		public string LogInfo() => "EditTargets: count " + (EditTargets?.Count.ToString() ?? "0") + "; ";
	}
}
