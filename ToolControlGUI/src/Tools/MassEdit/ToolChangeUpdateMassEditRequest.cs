/*
 * Packages tool change edit targets as a mass edit request by copying them into a new list of base
 * targets, and reports their count for logging.
 */
using System.Collections.Generic;
using System.Linq;

using ToolControlSystem.Interfaces;
using ToolControlSystem.MassEdit;

namespace ToolControlGUI.Tools.MassEdit
{

	///<inheritdoc/>
	public class ToolChangeUpdateMassEditRequest : IMassEditRequest, ILoggable
	{
		/// <summary>
		/// A null argument makes Cast throw.
		/// </summary>
		public ToolChangeUpdateMassEditRequest(List<ToolChangeUpdateMassEditTarget> editTargets) => EditTargets = editTargets.Cast<MassEditTarget>().ToList();

		public List<MassEditTarget> EditTargets { get; set; }

		public string LogInfo() => "EditTargets: count " + (EditTargets?.Count.ToString() ?? "0") + "; ";
	}
}
