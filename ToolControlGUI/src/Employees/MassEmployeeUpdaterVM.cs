/*
 * Runs a mass update over employee updates that are already built; each one is wrapped in an
 * EmployeeUpdateMassEditTarget, and the confirmation prompt uses the Update label.
 */
using System.Collections.Generic;
using System.Linq;
using ToolControlGUI.Shared;
using ToolControlGUI.Shared.Importers;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.MassEdit;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Employees
{
    internal class MassEmployeeUpdaterVM : AbstractMassEmployeeEditVM<BaseMassEditRequest<EmployeeUpdateMassEditTarget>>
    {
        /// <summary>
        /// Each target takes its Id and home location from update.Employee, so every update needs a
        /// non-null Employee.
        /// </summary>
        public MassEmployeeUpdaterVM(List<WcfEmployeeUpdate> updates, IDisplayManagerInfo info) :
            base(new BaseMassEditRequest<EmployeeUpdateMassEditTarget>(updates.Select(update => new EmployeeUpdateMassEditTarget(update)).ToList()), info) { }

        protected override string UpdateTypeLabel => GUIStrings.Update;
    }
}
