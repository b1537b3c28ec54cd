/*
 * Builds employee mass-edit view models by overriding the hooks of AbstractMassEditVM. Each
 * MassEditTarget in the request becomes a MassEditItem carrying a WcfEmployeeUpdate, or a
 * prohibited item when the target is not an employee target. Updates are sent to the service as
 * groups, and the error list that comes back is kept in mErrorList for the failure report.
 * Employee targets come in two forms. Field targets overlay only the fields that carry a
 * FieldUpdate onto a clone of the previous employee, while update targets wrap a WcfEmployeeUpdate
 * that is already built.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using ToolControlGUI.Shared;
using ToolControlGUI.Shared.Reports;
using ToolControlSystem.EventLog;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.MassEdit;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Employees
{
    public abstract class AbstractMassEmployeeEditVM<T_REQUEST> : AbstractMassEditVM<T_REQUEST> where T_REQUEST : IMassEditRequest
    {
        protected abstract string UpdateTypeLabel { get; }
        /// <summary>
        /// Written only by SendUpdateGroupToService and read by ReportFailureExplanation, so the
        /// report depends on a group having been sent first; until then it is null.
        /// </summary>
        private List<(int taskIndex, int subtaskIndex, ToolControlSystem.ConditionInfo condition)> mErrorList;

        protected AbstractMassEmployeeEditVM(T_REQUEST editRequest, IDisplayManagerInfo info) :
            base(editRequest, GUIStrings.Editing + ": " + GUIStrings.Employees, info) { }

        /// <summary>
        /// The database connection is not used here; each target is converted by
        /// EmployeeMassEditItemCreator alone.
        /// </summary>
        protected override List<IMassEditItem> MassEditItemsGetter(DbConnection dbConnection) => mEditRequest.EditTargets.Select(et => EmployeeMassEditItemCreator(et)).ToList();

        /// <summary>
        /// Produces the subclass label, a colon, the item count and the localized employees word,
        /// followed by a question mark, e.g. label "Update" with 5 items gives "Update: 5 …?".
        /// </summary>
        protected override string GetUserPromptToConfirm(int itemCount) => $"{UpdateTypeLabel}: {itemCount} {GUIStrings.Employees}?";

        protected override bool SendUpdateGroupToService(IEnumerable<IMassEditItem> massUpdates)
        {
            // The service call is given the whole group plus a callback that refreshes the
            // employee GUI items from the updates.
            mErrorList = SendMassUpdatesToService(massUpdates.ToList(), (updates) => UpdateEmployeeGuiItems(updates));
            // Returns true when the service reported any errors for this group.
            return mErrorList.Count() > 0;
        }

        protected override List<string> ReportFailureExplanation() => FormatFailureExplanation(mErrorList, GUIStrings.Employees).ToList();

        internal static IMassEditItem EmployeeMassEditItemCreator(MassEditTarget target)
        {
            // A target of another type is not an error here; it becomes an item marked
            // NotFoundInDatabase.
            if (!(target is AbstractEmployeeMassEditTarget))
            {
                return new MassEditItem<WcfEmployeeUpdate>(ChangeProhibitedReasons.NotFoundInDatabase);
            }
            // The item is placed at the root location rather than at the employee's home location.
            return new MassEditItem<WcfEmployeeUpdate>(EventLog.ROOT_LOCATION_ID, ((AbstractEmployeeMassEditTarget)target).GetEmployeeUpdate());
        }

        private void ApplyGuiUpdates(List<IMassEditItem> updates) => UpdateEmployeeGuiItems(updates);

        private void UpdateEmployeeGuiItems(List<IMassEditItem> updates)
        {
            // The cast relies on every item being a MassEditItem<WcfEmployeeUpdate>, which is what
            // EmployeeMassEditItemCreator produces; any other item type throws an invalid cast.
            var updater = new GuiShared.GuiUpdaters.EmployeeGuiUpdates(updates.Select(u => ((MassEditItem<WcfEmployeeUpdate>)u).Update).ToList());
            updater.SendUpdateToService(Info);
        }
    }

    public class EmployeeFieldMassEditTarget : AbstractEmployeeMassEditTarget
    {
        /// <summary>
        /// The base gets the employee's Id and HomeLocationId, and PreviousEmployee keeps the
        /// record the field updates are applied to.
        /// </summary>
        public EmployeeFieldMassEditTarget(WcfEmployee previousEmployee) : base(previousEmployee) => PreviousEmployee = previousEmployee;

        public WcfEmployee PreviousEmployee { get; }
        public int EmployeeId => PreviousEmployee.Id;
        public override WcfEmployeeUpdate GetEmployeeUpdate()
        {
            // A FieldUpdate left null keeps the previous value; a set one overwrites the field
            // with its UpdateValue, even when that value is blank.
            var eUpdate = PreviousEmployee.Clone();
            if (LastNameUpdate != null) eUpdate.LastName = LastNameUpdate.UpdateValue;
            if (FirstNameUpdate != null) eUpdate.FirstName = FirstNameUpdate.UpdateValue;
            if (MiddleInitialUpdate != null) eUpdate.MiddleInitial = MiddleInitialUpdate.UpdateValue;
            if (TitleUpdate != null) eUpdate.Title = TitleUpdate.UpdateValue;
            if (CustomerIdUpdate != null) eUpdate.CustomerId = CustomerIdUpdate.UpdateValue;
            if (UserNameUpdate != null) eUpdate.UserName = UserNameUpdate.UpdateValue;
            if (EmailUpdate != null) eUpdate.Email = EmailUpdate.UpdateValue;
            if (BadgeUpdate != null) eUpdate.Badge = BadgeUpdate.UpdateValue;
            return new WcfEmployeeUpdate() { Employee = eUpdate };
        }

        public FieldUpdate<string> LastNameUpdate { get; set; }
        public FieldUpdate<string> FirstNameUpdate { get; set; }
        public FieldUpdate<string> MiddleInitialUpdate { get; set; }
        public FieldUpdate<string> TitleUpdate { get; set; }
        public FieldUpdate<string> CustomerIdUpdate { get; set; }
        public FieldUpdate<string> UserNameUpdate { get; set; }
        public FieldUpdate<string> EmailUpdate { get; set; }
        public FieldUpdate<string> BadgeUpdate { get; set; }
    }

    public class EmployeeUpdateMassEditTarget : AbstractEmployeeMassEditTarget
    {
        /// <summary>
        /// Identity and location come from update.Employee, and the update is handed back unchanged
        /// by GetEmployeeUpdate.
        /// </summary>
        public EmployeeUpdateMassEditTarget(WcfEmployeeUpdate update) : base(update.Employee) => Update = update;

        public WcfEmployeeUpdate Update { get; }
        public override WcfEmployeeUpdate GetEmployeeUpdate() => Update;
    }

    public abstract class AbstractEmployeeMassEditTarget : MassEditTarget
    {
        /// <summary>
        /// Each subclass decides how its update is built; EmployeeMassEditItemCreator calls this
        /// once per target.
        /// </summary>
        public abstract WcfEmployeeUpdate GetEmployeeUpdate();
        public AbstractEmployeeMassEditTarget(WcfEmployee employee) : base(employee.Id, employee.HomeLocationId) { }
    }
}
