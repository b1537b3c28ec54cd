/*
 * Deactivates a set of employees named in a HotLinkEditInfo request. Each target is reloaded from
 * the database and becomes either an update with Deactivated set to true or a prohibited item. An
 * item is prohibited when the employee is already deactivated, or when validating the current
 * record returns any error. The confirmation prompt uses the Deactivate label.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Database.Getters;
using Database.Validators;
using ToolControlGUI.Shared;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.MassEdit;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Employees
{
    public class MassEmployeeDeactivateVM : AbstractMassEmployeeEditVM<HotLinkEditInfo>
    {
        protected override string UpdateTypeLabel { get; } = GUIStrings.Deactivate;

        public MassEmployeeDeactivateVM(HotLinkEditInfo editRequest, IDisplayManagerInfo info) : base(editRequest, info) { }

        protected override List<IMassEditItem> MassEditItemsGetter(DbConnection dbConnection)
        {
            // The local function below is declared after the return and builds a new getter for
            // each target.
            return mEditRequest.EditTargets.Select(et => MakeMassEditItem(et)).ToList();
            IMassEditItem MakeMassEditItem(MassEditTarget target)
            {
                var getter = new WcfEmployeeGetter(dbConnection);
                var employee = getter.GetByPrimaryKey(target.Id);
                if (!employee.Deactivated)
                {
                    // Validation runs on the record as stored, before the flag is changed.
                    if (WcfEmployeeValidator.Validate(employee, dbConnection, false).Any())
                    {
                        return new MassEditItem<WcfEmployeeUpdate>(ChangeProhibitedReasons.DeactivationNotAllowed);
                    }
                    employee.Deactivated = true;
                    // Unlike the base item creator, the item is placed at the employee's home
                    // location.
                    return new MassEditItem<WcfEmployeeUpdate>(employee.HomeLocationId, new WcfEmployeeUpdate() { Employee = employee });
                }
                else
                {
                    return new MassEditItem<WcfEmployeeUpdate>(ChangeProhibitedReasons.AlreadyDeactivated);
                }
            }
        }
    }
}
