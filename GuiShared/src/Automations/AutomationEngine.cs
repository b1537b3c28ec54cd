/*
 * Runs configured automations against pending event logs. Automations are loaded from the database
 * into a lookup keyed by trigger action and refreshed on update events. ProcessPendingEventLogs
 * pulls event logs in batches until an empty batch comes back. For each log it resets the per-log
 * caches and keeps the automations whose conditional tree ConditionalEvaluator reports true.
 * ExecuteActionLists folds their actions into one WcfToolChangeUpdate for the log's tool and
 * applies it through ToolChangeLocalUpdater. Two locks guard the automation lookup and the
 * tool-to-master-tool map, since event handlers subscribed with ThreadOption.BackgroundThread
 * rebuild them while processing may be reading them.
 */
namespace GuiShared.Automations
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Common;
    using Common.EventAggregator.Events;
    using Database;
    using Database.Getters;
    using Database.Update;
    using Events;
    using GuiUpdaters;
    using ToolControlSystem.Enums;
    using ToolControlSystem.Wcf;

    public class AutomationEngine : IDisposable
    {
        private readonly object mAutomationsLock = new object();
        private readonly object mToolIdToMasterToolIdDictionaryLock = new object();
        private readonly IDeviceInfoBase mInfo;
        private readonly Dictionary<int, int> mToolIdToMasterToolIdDictionary = new Dictionary<int, int>();
        /// <summary>
        /// Grouped by TriggerAction; indexing with an action that has no automations yields an
        /// empty sequence, so ProcessPendingEventLogs needs no key check. It is replaced as a whole
        /// under mAutomationsLock rather than mutated.
        /// </summary>
        private ILookup<LogActions, WcfAutomation> mAutomations;
        /// <summary>
        /// The log currently being processed; the three cache properties and the master tool lookup
        /// read its ToolId, so they only make sense after ProcessPendingEventLogs has assigned it.
        /// </summary>
        private WcfEventLog mCurrentEventLog;
        /// <summary>
        /// Null means not yet loaded for the current log; ProcessPendingEventLogs nulls it, along
        /// with the two lists below, before each log.
        /// </summary>
        private List<(WcfToolMaintenance, WcfMasterMaintenance)> mToolMaintenanceOverdueCache;

        // The following fields are reset anytime a new EventLog is to be processed (i.e. lazy evaluation)
        private List<int> mStatusIdCache;
        private List<int> mAssignedEmpIdCache;

        /// <summary>
        /// Loads both the automations and the tool map before subscribing to their update events;
        /// those handlers are delivered with ThreadOption.BackgroundThread, which is why each
        /// collection has its own lock.
        /// </summary>
        public AutomationEngine(IDeviceInfoBase info)
        {
            mInfo = info;
            LoadAutomations();
            mInfo.EventManager.GetEvent<AutomationUpdateEvent>().Subscribe(LoadAutomation, ThreadOption.BackgroundThread, true);
            LoadToolIdToMasterToolIdDictionary();
            mInfo.EventManager.GetEvent<MasterToolUpdateEvent>().Subscribe(OnMasterToolUpdateEvent, ThreadOption.BackgroundThread, true);
        }

        public bool AutomationsPresent { get; private set; }

        /// <summary>
        /// Overdue maintenances for the current log's tool, each paired with its master maintenance
        /// record, fetched once per log on first read. Overdue is judged against local
        /// DateTime.Now, and ToolId.Value throws if the log has no tool, unlike the two lists below
        /// which fall back to -1.
        /// </summary>
        public List<(WcfToolMaintenance, WcfMasterMaintenance)> ToolMaintenanceOverdueCache
        {
            get
            {
                if (mToolMaintenanceOverdueCache == null)
                {
                    using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                    {
                        conn.Open();
                        var toolMaintenanceGetter = new WcfToolMaintenanceGetter(conn, null, null);
                        var toolMaintenancesFiltered = toolMaintenanceGetter.FilterByOverdueMaintenances(DateTime.Now);
                        var masterMaintenanceGetter = new WcfMasterMaintenanceGetter(conn, null, null);
                        // Filtering to the tool happens in memory after
                        // FilterByOverdueMaintenances, and GetByPrimaryKey runs once per remaining
                        // row; ToList forces all of it while the connection is still open.
                        mToolMaintenanceOverdueCache = toolMaintenancesFiltered
                            .Where(tm => tm.ToolId == mCurrentEventLog.ToolId.Value)
                            .Select(tm => (tm, masterMaintenanceGetter.GetByPrimaryKey(tm.MasterMaintenanceId))).ToList();
                    }
                }

                return mToolMaintenanceOverdueCache;
            }
        }

        /// <summary>
        /// Status IDs currently on the current log's tool, read once per log; a null ToolId queries
        /// with -1.
        /// </summary>
        public List<int> StatusIdCache
        {
            get
            {
                if (mStatusIdCache == null)
                {
                    using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                    {
                        conn.Open();
                        mStatusIdCache = new WcfToolStatusGetter(conn, null, null)
                            .FilterByToolId(mCurrentEventLog.ToolId.GetValueOrDefault(-1)).Select(ts => ts.StatusID).ToList();
                    }
                }

                return mStatusIdCache;
            }
        }

        /// <summary>
        /// Id2 values of the AssignedToolsGetter rows for the current log's tool, read once per log
        /// and used by the EmployeeNone check.
        /// </summary>
        public List<int> AssignedEmpIdCache
        {
            get
            {
                if (mAssignedEmpIdCache == null)
                {
                    using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                    {
                        conn.Open();
                        mAssignedEmpIdCache = new AssignedToolsGetter(conn, null, null)
                            .FilterByToolId(mCurrentEventLog.ToolId.GetValueOrDefault(-1)).Select(te => te.Id2).ToList();
                    }
                }

                return mAssignedEmpIdCache;
            }
        }

        /// <summary>
        /// Only detaches the two subscriptions made in the constructor; no connection is held
        /// between calls, since every database access opens and disposes its own.
        /// </summary>
        public void Dispose()
        {
            mInfo.EventManager.GetEvent<AutomationUpdateEvent>().Unsubscribe(LoadAutomation);
            mInfo.EventManager.GetEvent<MasterToolUpdateEvent>().Unsubscribe(OnMasterToolUpdateEvent);
        }

        /// <summary>
        /// Full reload, used from the constructor; the lookup and AutomationsPresent are both
        /// replaced inside the lock.
        /// </summary>
        private void LoadAutomations()
        {
            lock (mAutomationsLock)
            {
                List<WcfAutomation> allAutomations;

                using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                {
                    conn.Open();
                    allAutomations = new WcfAutomationGetter(conn).GetAll();
                }

                AutomationsPresent = allAutomations.Any();
                mAutomations = allAutomations.ToLookup(a => a.TriggerAction);
            }
        }

        /// <summary>
        /// Handler for AutomationUpdateEvent that refreshes the single automation with this id. An
        /// id no longer in the database is dropped, a new id is added, and an existing one is
        /// replaced. The lookup is rebuilt so its TriggerAction grouping follows a changed trigger.
        /// </summary>
        private void LoadAutomation(int id)
        {
            lock (mAutomationsLock)
            {
                // If just one, replace the one. If any action is edited then this will need to be more sophisticated.

                var allAutomations = mAutomations?.SelectMany(a => a).ToList() ?? new List<WcfAutomation>();
                WcfAutomation foundAutomation = null;

                using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                {
                    conn.Open();
                    foundAutomation = new WcfAutomationGetter(conn).GetByPrimaryKey(id);
                }

                // Removing before adding keeps at most one copy per id, even when the event
                // repeats for the same automation.
                allAutomations.RemoveAll(auto => auto.Id == id);
                if (foundAutomation != null)
                {
                    allAutomations.Add(foundAutomation);
                }

                AutomationsPresent = allAutomations.Any();
                mAutomations = allAutomations.ToLookup(a => a.TriggerAction);
            }
        }

        /// <summary>
        /// The payload is ignored; any master tool update rebuilds the whole map.
        /// </summary>
        private void OnMasterToolUpdateEvent((List<int>, List<int>) update)
        {
            LoadToolIdToMasterToolIdDictionary();
        }

        /// <summary>
        /// Clearing and refilling under the lock makes ConditionalEvaluator wait rather than read a
        /// half-filled map. Dictionary.Add throws on a repeated tool ID, which would leave the map
        /// partly filled.
        /// </summary>
        private void LoadToolIdToMasterToolIdDictionary()
        {
            lock (mToolIdToMasterToolIdDictionaryLock)
            {
                mToolIdToMasterToolIdDictionary.Clear();

                using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                {
                    conn.Open();

                    foreach (var tool in new WcfToolGetter(conn).GetAll())
                    {
                        mToolIdToMasterToolIdDictionary.Add(tool.ID, tool.MasterToolID);
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once when no automations are loaded, so pending logs are not marked complete
        /// in that case. Otherwise it keeps asking for the next batch until an empty one is
        /// returned; the null start value only forces the first fetch.
        /// </summary>
        public void ProcessPendingEventLogs()
        {
            if (!AutomationsPresent)
            {
                return;
            }

            List<WcfEventLog> eventLogs = null;

            while (eventLogs == null || eventLogs.Any())
            {
                using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                {
                    conn.Open();
                    eventLogs = new EventLogDb(conn).GetNextAutomationBatch();
                }

                foreach (var eventLog in eventLogs)
                {
                    try
                    {
                        // Must be set before ConditionalEvaluator runs, because the cache
                        // properties and the master tool lookup read this field rather than the
                        // parameter.
                        mCurrentEventLog = eventLog;

                        // For an optimized execution for each log, only have each data calculated once and cache as needed.
                        mStatusIdCache = null;
                        mAssignedEmpIdCache = null;
                        mToolMaintenanceOverdueCache = null;

                        List<AutomationAction> automationExecutors;
                        lock (mAutomationsLock)
                        {
                            // Only automations whose trigger matches the log's action are
                            // evaluated. The lock keeps LoadAutomation from swapping the lookup
                            // mid-enumeration, and ToList finishes the query before the lock is
                            // released. An empty result still reaches ExecuteActionLists.
                            automationExecutors = mAutomations[eventLog.Action]
                                .Where(item => ConditionalEvaluator(item.AutomationConditional, eventLog))
                                .Select(item => item.AutomationAction)
                                .ToList();
                        }

                        ExecuteActionLists(mInfo, eventLog, automationExecutors);
                    }
                    catch (Exception ex)
                    {
                        // A failure in one log is logged, and processing moves on to the next log.
                        Log.Write(Log.Type.ERROR, $"{eventLog.LogInfo()}: {ex}");
                    }
                    finally
                    {
                        // Runs even after an exception, so a failing log is still marked complete.
                        using (var conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
                        {
                            conn.Open();
                            new EventLogDb(conn).SetAutomationComplete(eventLog.ID);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Evaluates the Conditional tree.
        ///     Pre-filters that the log matches the current action in list of automations aren't false.
        ///     Logs reporting with a NULL ToolID are automatically disallowed regardless of what conditionals may be configured.
        /// </summary>
        /// <param name="conditional"></param>
        /// <param name="eventLog"></param>
        /// <returns></returns>
        private bool ConditionalEvaluator(AutomationConditional conditional, WcfEventLog eventLog)
        {
            if (eventLog.ToolId == null)
            {
                Common.Log.Write(Common.Log.Type.ERROR, $"Tool ID unexpectedly NULL ... Conditional will return FALSE: {eventLog.LogInfo()}");
                return false;
            }

            // Tool IDs below 100000 are logged as local and rejected before any conditional is
            // evaluated.
            if (eventLog.ToolId < 100000)
            {
                Common.Log.Write(Common.Log.Type.INFO, $"Local Tool ID detected ... Conditional will return FALSE: {eventLog.LogInfo()}");
                return false;
            }

            var flatList = conditional.GetFlattenedListOfConditionals(); // returns a list containing self plus child list for all children recursively.

            foreach (var flatConditional in flatList)
            {
                // The same AutomationConditional objects are reused for every log, so without this
                // reset a value from the previous log would survive on nodes whose type is not
                // evaluated this time.
                flatConditional.IsTrue = null; // not evaluated by default
            }

            var conditionalTypeLookup = flatList.ToLookup(c => c.ConditionalType);

            // Sets IsTrue on every node of the given type; for a type with no node in this tree
            // the isTrueFunction, and any cache it reads, is never invoked.
            void EvaluateConditionals(AutomationConditionalType conditionalType, Func<AutomationConditional, bool> isTrueFunction)
            {
                foreach (var item in conditionalTypeLookup[conditionalType])
                {
                    item.IsTrue = isTrueFunction(item);
                }
            }

            // generic per event conditions
            {
                // EventLog nodes are true only for employee-typed logs whose DataIDIs is among the
                // node's values. For example, DataIDIs 12 with values {5,12} is true, and a null
                // DataIDIs is false.
                EvaluateConditionals(
                    AutomationConditionalType.EventLog,
                    item => eventLog.DataIDIs != null &&
                            eventLog.DataType == EventLogDataTypes.Employee &&
                            item.ValuesInt.Contains(eventLog.DataIDIs.Value));

                int masterToolId = 0;
                lock (mToolIdToMasterToolIdDictionaryLock)
                {
                    // The indexer throws KeyNotFoundException when the tool is missing from the
                    // map; the exception reaches ProcessPendingEventLogs, which logs it and marks
                    // the log complete.
                    masterToolId = mToolIdToMasterToolIdDictionary[mCurrentEventLog.ToolId.GetValueOrDefault(-1)];
                }

                EvaluateConditionals(AutomationConditionalType.MasterTool, item => item.ValuesInt.Any(v => v == masterToolId));

                // Checking the root after only these in-memory evaluations lets a result already
                // decided here skip the database-backed caches below.
                if (conditional.IsTrue != null)
                {
                    // at this point the only thing that still needs evaluation is the _All types (Empl, Status, Maint)
                    // if one item failed then the whole thing cannot be true and the conditional is false
                    return conditional.IsTrue.Value;
                }
            }

            // True when the cache holds any of the item's values (or the item has no values but the cache is not empty)
            void EvaluateContainsList(AutomationConditionalType conditionalType, Func<List<int>> getCache)
            {
                // Example: with cache {3,7}, values {7,9} give true, values {9} give false, and
                // empty or null values give true; an empty cache always gives false.
                EvaluateConditionals(conditionalType, item =>
                {
                    var cache = getCache();
                    if (cache.Any())
                    {
                        return !(item.ValuesInt?.Count > 0) || item.ValuesInt.Any(value => cache.Contains(value));
                    }

                    return false;
                });
            }

            // True when the cache is empty or misses any of the item's values
            void EvaluateMissingList(AutomationConditionalType conditionalType, Func<List<int>> getCache)
            {
                // Example: with cache {3,7}, values {3,9} give true because 9 is missing, values
                // {3} give false, and empty or null values give false; an empty cache always gives
                // true.
                EvaluateConditionals(conditionalType, item =>
                {
                    var cache = getCache();
                    if (cache.Any())
                    {
                        return item.ValuesInt?.Count > 0 && item.ValuesInt.Any(value => !cache.Contains(value));
                    }

                    return true;
                });
            }

            // Employee
            EvaluateMissingList(AutomationConditionalType.EmployeeNone, () => AssignedEmpIdCache);

            // Status
            EvaluateContainsList(AutomationConditionalType.StatusAll, () => StatusIdCache);
            // StatusAll and StatusNone share StatusIdCache, so statuses are queried at most once
            // per log however many nodes use them. If the root's IsTrue is still null at the final
            // return, .Value throws and the log is handled as a failure.
            EvaluateMissingList(AutomationConditionalType.StatusNone, () => StatusIdCache);

            // Maintenance
            EvaluateContainsList(
                AutomationConditionalType.MaintenanceAll,
                () => ToolMaintenanceOverdueCache.Select(tm => tm.Item2.MaintenanceTypeId).Distinct().ToList());

            // Final result
            return conditional.IsTrue.Value;
        }

        /// <summary>
        /// Collects the actions of every passed automation into one WcfToolChangeUpdate for the
        /// log's tool, then applies it through ToolChangeLocalUpdater. Actions of the same type
        /// from different automations are merged, so each type is handled once per log.
        /// </summary>
        private void ExecuteActionLists(IDeviceInfoBase info, WcfEventLog eventLog, List<AutomationAction> automationExecutors)
        {
            if (eventLog.ToolId == null)
            {
                Common.Log.Write(Common.Log.Type.ERROR, $"ToolId unexpectedly NULL: {eventLog.LogInfo()}");
                return;
            }

            // Only the tool ID is set here; each action type below fills its own part, and parts
            // no action sets stay null.
            var toolChange = new WcfToolChangeUpdate(eventLog.ToolId.Value, null, null, null, null, null, null, null);

            // Groups every action by ActionType, keeping each action's ValuesInt list, possibly
            // null, as a group element.
            var automationGroups = automationExecutors
                .SelectMany(exec => exec.ActionList)
                .GroupBy(a => a.ActionType, a => a.ValuesInt);

            foreach (var actionGroup in automationGroups)
            {
                var actionType = actionGroup.Key;
                // Example: two SetStatus actions with values [4,5] and [5] give idList {4,5}; a
                // null values list counts as empty.
                var idList =
                    actionGroup
                        .SelectMany(valuesInt => valuesInt ?? new List<int>(0))
                        .Distinct()
                        .ToArray(); // Distinct to handle case when the same id is added twice.

                switch (actionType)
                {
                    case AutomationActionType.AssignAffectedEmployee:
                        // This action ignores idList and assigns only the log's affected employee.
                        if (eventLog.AffectedEmployeeId != null)
                        {
                            toolChange.AssignedEmployeeAdds = new[] { eventLog.AffectedEmployeeId.Value };
                        }
                        else
                        {
                            Common.Log.Write(Common.Log.Type.ERROR, $"Affected Employee ID unexpectedly NULL: {eventLog.LogInfo()}");
                        }

                        break;

                    case AutomationActionType.UnassignAllEmployees:
                        // One action with no values outweighs the rest. [2] and [] give an empty
                        // removal array, which the code marks as remove all; [2] and [3] give
                        // {2,3}.
                        if (actionGroup.Any(valuesInt => valuesInt == null || valuesInt.Count == 0))
                        {
                            toolChange.AssignedEmployeeRemoves = new int[0]; // Remove all;
                        }
                        else
                        {
                            toolChange.AssignedEmployeeRemoves = idList;
                        }

                        break;

                    case AutomationActionType.SetStatus:
                    // SetStatus and ClearStatus form separate groups, so this case can run twice
                    // per log; removeOnly is true only for ClearStatus.
                    case AutomationActionType.ClearStatus:
                        var statusUpdates = idList.Select(
                            sid => new WcfToolStatusUpdate(
                                new WcfToolStatus()
                                {
                                    ToolID = eventLog.ToolId.GetValueOrDefault(-1),
                                    StatusID = sid,
                                    DateApplied = DateTime.UtcNow
                                },
                                oldDateApplied: null,
                                reason: StatusLogReasons.Unknown,
                                removeOnly: (actionType == AutomationActionType.ClearStatus)));

                        // Appending instead of assigning keeps the updates from whichever of the
                        // two groups ran first.
                        if (toolChange.ToolStatusChanges != null)
                        {
                            toolChange.ToolStatusChanges = toolChange.ToolStatusChanges.Concat(statusUpdates).ToArray();
                        }
                        else
                        {
                            toolChange.ToolStatusChanges = statusUpdates.ToArray();
                        }

                        break;

                    case AutomationActionType.MaintenanceNow:
                        var toolsToUpdate = new List<WcfToolMaintenance>();

                        using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                        {
                            conn.Open();
                            var toolMaintenanceGetter = new WcfToolMaintenanceGetter(conn);
                            var toolMaintenances = toolMaintenanceGetter.FilterByToolId(eventLog.ToolId.Value);
                            var masterMaintenanceGetter = new WcfMasterMaintenanceGetter(conn);
                            foreach (var toolMaintenance in toolMaintenances)
                            {
                                var masterMaintenance = masterMaintenanceGetter.GetByPrimaryKey(toolMaintenance.MasterMaintenanceId);
                                // Only maintenances whose master record's MaintenanceTypeId is in
                                // idList are performed; the others are left as loaded.
                                if (idList.Contains(masterMaintenance.MaintenanceTypeId))
                                {
                                    toolMaintenance.MaintenanceNow(masterMaintenance);
                                    toolsToUpdate.Add(toolMaintenance); // Update as we go so next change doesn't clobber the first change within the list
                                }
                            }
                        } // using conn

                        if (toolsToUpdate.Any())
                        {
                            toolChange.ToolMaintenanceChanges = toolsToUpdate.ToArray();
                        }
                        else
                        {
                            // No match is only logged; the other changes in toolChange still go
                            // ahead.
                            Log.Write($"ToolID {eventLog.ToolId} doesn't have maintenance types {string.Join(",", idList)}");
                        }

                        break;
                } // end switch
            }

            // Runs even when no action set anything, sending the tool change with only its tool
            // ID.
            var uploader = new ToolChangeLocalUpdater(new List<WcfToolChangeUpdate> { toolChange }, info.DeviceLocation.Id, info.UserDefinedFieldCache);
            uploader.Execute(-1, info.EventManager, info.DbConnectionString);
        }
    }
}
