/*
 * Imports a table of employee field changes and runs them as a mass update. The user maps columns
 * to the employee ID and eight text fields. Each row from the starting row on is looked up by ID,
 * and each mapped cell is compared with the stored value. Changed rows are validated and collected
 * as EmployeeFieldMassEditTarget objects. A ToolControlException on any row gets the row number
 * appended and is rethrown, so the whole import stops before anything is sent. Only after every
 * row has passed are the targets given to MassEmployeeFieldUpdaterVM, which is launched and then
 * executed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Database;
using Database.Getters;
using Database.Validators;
using ToolControlGUI.Shared.Importers;
using ToolControlSystem;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using ToolControlSystem.EventLog;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.MassEdit;

namespace ToolControlGUI.Employees
{
    class EmployeeFieldImporter : AbstractImporter
    {
        public EmployeeFieldImporter(IDisplayManagerInfo info) : base(info)
        {
            DisplayName = GUIStrings.EmployeeFieldUpdater;
            // These lines are the warning text shown to the user for this importer.
            WarningMessageLines = new List<string>() { GUIStrings.EmployeeFieldUpdateImporterWarning, GUIStrings.ImportUpdaterWarning };
            WarningContinueLines = new List<string> { GUIStrings.EmployeeFieldUpdater };
        }

        public override string DisplayName { get; }

        /// <summary>
        /// These permissions are checked at the root location returned by GetPermissionLocationId.
        /// </summary>
        protected override List<Permissions> GetImporterSpecificRequiredPermissions() => new List<Permissions>() { Permissions.ModifySite, Permissions.ManagePin, Permissions.EditOwnName };
        protected override int? GetPermissionLocationId() => EventLog.ROOT_LOCATION_ID;

        /// <summary>
        /// Each field Id is the enum value cast to int, so ExecuteImport can cast it back to key
        /// its column dictionary.
        /// </summary>
        protected override IEnumerable<NameId> PreLaunchProcessingAndProvideFields() => new List<NameId>()
        {
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.EmployeeId, GUIStrings.EmployeeId),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.LastName, GUIStrings.LastName),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.FirstName, GUIStrings.FirstName),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.MiddleInitial, GUIStrings.MInitial),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.Title, GUIStrings.Title),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.CustomerId, GUIStrings.CustomerId),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.UserName, GUIStrings.UserName),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.Email, GUIStrings.Email),
            new NameId((int)EmployeeFieldUpdaterImportMappableFields.Badge, GUIStrings.Badge)
        };

        public override ConditionLocations SelectHeaderRowCommandLocation => ConditionLocations.EmployeeFieldSelectHeaderRowCommand;
        public override ConditionLocations HeaderChoiceChangeCommandLocation => ConditionLocations.EmployeeFieldHeaderChoiceChangeCommand;
        public override ConditionLocations ImportExecuteLocation => ConditionLocations.EmployeeFieldImportExecuteCommand;

        protected override void ExecuteImport(DataTable table, int startingRow, NameId[] mappedColumns)
        {
            // Maps every offered field to its chosen column index; the checks below treat an index
            // below zero as an unmapped field.
            Dictionary<EmployeeFieldUpdaterImportMappableFields, int> mappedColumnsDict = Fields.ToDictionary
                (field => (EmployeeFieldUpdaterImportMappableFields)field.Id, field => FindMappedColumn(field.Id, mappedColumns));
            // A mapping with only the employee ID column has nothing to change and is refused
            // before any row is read.
            if (!mappedColumnsDict.Any(cId => cId.Key != EmployeeFieldUpdaterImportMappableFields.EmployeeId && cId.Value >= 0))
            {
                throw new ToolControlException(new ConditionInfo(ConditionCodes.ImportError, ImportExecuteLocation, "Import/Update must include at least one employee field column"));
            }

            // Load the import records into a list for easier access.
            var importRows = new List<DataRow>();
            // Rows before startingRow are skipped; startingRow is a zero-based index into the
            // table.
            for (int r = startingRow; r < table.Rows.Count; r++)
            {
                // Add the row to the list of records.
                importRows.Add(table.Rows[r]);
            }

            List<EmployeeFieldMassEditTarget> updateTargets = new List<EmployeeFieldMassEditTarget>();

            // One connection serves every lookup and validation in the loop and is disposed before
            // the mass update starts.
            using (var dbConnection = DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();
                var employeeGetter = new WcfEmployeeGetter(dbConnection);
                foreach (var r in importRows)
                {
                    try
                    {
                        // The ID column is read as a required integer, with the given message if
                        // it cannot be read.
                        int eId = GetRequiredIntField(r, mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.EmployeeId],
                            FieldTypes.EmployeeId, ImportExecuteLocation, "Employee ID is a required field.");
                        var employee = employeeGetter.GetByPrimaryKey(eId);
                        // An unknown ID is raised as a validation error, which the catch below
                        // tags with the row and rethrows.
                        if (employee == null)
                        {
                            throw new ToolControlValidationException(ImportExecuteLocation, new List<ValidationError>() { new ValidationError(eId,
                                ValidationErrorTypes.NotDefined, FieldTypes.EmployeeId, eId.ToString(), $"EmployeeId {eId} not found") });
                        }

                        var currentUpdate = new EmployeeFieldMassEditTarget(employee);
                        bool isChanged = false;
                        // Unmapped columns are ignored, and a cell that is blank when the stored
                        // value is also blank counts as no change. Any other difference, including
                        // case, records a FieldUpdate, e.g. a stored "Smith" with a blank cell
                        // records an update to the blank value.
                        void TrackUpdate(int columnIdx, string previousValue, Action<MassEditTarget.FieldUpdate<string>> updateAdder)
                        {
                            if (columnIdx >= 0)
                            {
                                var updatedValue = GetOptionalStringField(r, columnIdx);
                                if (!(string.IsNullOrWhiteSpace(updatedValue) && string.IsNullOrWhiteSpace(previousValue)))
                                {
                                    if (updatedValue != previousValue)
                                    {
                                        updateAdder(new MassEditTarget.FieldUpdate<string>(updatedValue));
                                        isChanged = true;
                                    }
                                }
                            }
                        }
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.LastName], employee.LastName, (x) => currentUpdate.LastNameUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.FirstName], employee.FirstName, (x) => currentUpdate.FirstNameUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.MiddleInitial], employee.MiddleInitial, (x) => currentUpdate.MiddleInitialUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.Title], employee.Title, (x) => currentUpdate.TitleUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.CustomerId], employee.CustomerId, (x) => currentUpdate.CustomerIdUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.UserName], employee.UserName, (x) => currentUpdate.UserNameUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.Email], employee.Email, (x) => currentUpdate.EmailUpdate = x);
                        TrackUpdate(mappedColumnsDict[EmployeeFieldUpdaterImportMappableFields.Badge], employee.Badge, (x) => currentUpdate.BadgeUpdate = x);

                        // Rows with no changed field are neither validated nor added.
                        if (!isChanged) continue;

                        // The merged employee (stored record plus changes) is validated, so an
                        // error fails the whole import, not just this row.
                        var employeeValidErrors = WcfEmployeeValidator.Validate(currentUpdate.GetEmployeeUpdate().Employee, dbConnection, false);
                        if (employeeValidErrors.Count > 0)
                        {
                            throw new ToolControlValidationException(ImportExecuteLocation, employeeValidErrors);
                        }
                        updateTargets.Add(currentUpdate);
                    }
                    catch (ToolControlException tce)
                    {
                        // The number is the row's 1-based position in the whole table, including
                        // rows before startingRow, e.g. table index 3 appends "(Row: 4)" with the
                        // localized label; throw; keeps the original stack.
                        tce.Condition.Details += string.Format("({0}: {1})", GUIStrings.Row, table.Rows.IndexOf(r) + 1);
                        throw;
                    }

                }
            }

            // The target list may be empty if no row changed; Launch must come before Execute.
            var massUpdater = new MassEmployeeFieldUpdaterVM(updateTargets, mInfo);
            massUpdater.Launch();
            massUpdater.Execute();
        }
    }
}
