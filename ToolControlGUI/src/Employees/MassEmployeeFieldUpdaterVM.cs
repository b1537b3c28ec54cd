/*
 * Runs a mass update over field-level employee targets, such as those built by the field importer,
 * and uses the Update label in its confirmation prompt.
 */
using System.Collections.Generic;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.MassEdit;

namespace ToolControlGUI.Employees
{
    public class MassEmployeeFieldUpdaterVM : AbstractMassEmployeeEditVM<BaseMassEditRequest<EmployeeFieldMassEditTarget>>
    {
        protected override string UpdateTypeLabel { get; } = GUIStrings.Update;

        /// <summary>
        /// The target list is wrapped as-is in a request.
        /// </summary>
        public MassEmployeeFieldUpdaterVM(List<EmployeeFieldMassEditTarget> updateTargets, IDisplayManagerInfo info) :
            base(new BaseMassEditRequest<EmployeeFieldMassEditTarget>(updateTargets), info) { }
    }
}
