/*
 * Copies a service's database onto this device's local database, and also fetches single records
 * or lists on demand without storing them. SyncWithService binds the service, connection and a new
 * StreamReceiver, then calls a fixed chain of per-table steps. Most steps raise a status event,
 * download one DbStreamDataTypes list through DeserializeStreamRequest and hand it to a Db writer,
 * either in bulk or item by item. All steps share mLog and mStopWatch and append their timing text
 * to them in turn, so steps must run one at a time. The public Stream and Sync methods go through
 * StreamDbItems, which first binds the stream interface and receiver from mInfo.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Database.DisplayClasses;
using Database.Getters;
using Database.Update;
using Database.UserDefinedFields;
using ToolControlSystem;
using ToolControlSystem.Enums;
using ToolControlSystem.Interfaces;
using ToolControlSystem.LocalizedEnums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.ServiceInterface.StreamHelpers;
using ToolControlSystem.Wcf;

namespace GuiShared.ServiceInterface
{
    /// <summary>
    /// Virtual steps are hooks for derived syncers. The empty ones add nothing to the chain here.
    /// The filled ones can be replaced while keeping their place in SyncWithService's order.
    /// </summary>
    public class DbSyncer
    {
        /// <summary>
        /// Turns a downloaded stream into typed data. SyncWithService replaces it with one built
        /// from the serviceInfo it receives. StreamDbItems builds one from mInfo.ServiceInfo only
        /// when none exists yet, so a receiver left by an earlier sync is reused by later on-demand
        /// calls.
        /// </summary>
        private StreamReceiver mStreamReceiver;

        /// <summary>
        /// Builds up timing and error text for the current sync, which is written out at the end of
        /// SyncWithService. Each sync clears it first.
        /// </summary>
        protected StringBuilder mLog = new StringBuilder();
        /// <summary>
        /// Passed as an argument to each Db writer whose constructor takes it.
        /// </summary>
        protected readonly bool mUseServiceDb;
        /// <summary>
        /// One timer shared by the download and write helpers. Each helper restarts it, stops it
        /// and appends the elapsed milliseconds to mLog, so two steps running at once would mix up
        /// each other's timings.
        /// </summary>
        private readonly Stopwatch mStopWatch = new Stopwatch();

        /// <summary>
        /// Set from the argument in SyncWithService and overwritten from mInfo.StreamInterface each
        /// time StreamDbItems runs. DeserializeStreamRequest calls DbStream on whichever value it
        /// holds at that moment.
        /// </summary>
        private IFileStreamService mService;
        /// <summary>
        /// Set only by SyncWithService. The per-table writers are built on it, while the public
        /// streaming methods never read it.
        /// </summary>
        protected DbConnection mDbConnection;
        /// <summary>
        /// Supplies the stream interface, ServiceInfo, stream token, ServiceWrapper, user defined
        /// field cache and GuiType that the rest of the class reads.
        /// </summary>
        protected IDisplayManagerBase mInfo;

        //********
        //For db item synchronization types - define a primary-key match predicate here            
        private static readonly Lazy<Dictionary<Type, DbStreamDataTypes>> mDataTypesSupportingPrimaryKeyDict = new Lazy<Dictionary<Type, DbStreamDataTypes>>(() => new Dictionary<Type, DbStreamDataTypes>{{typeof(WcfPersonalTool), DbStreamDataTypes.PersonalToolByPrimaryKey},
            { typeof(WcfToolDisplay), DbStreamDataTypes.ToolDisplayByPrimaryKey},
            { typeof(WcfToolProcessHistory), DbStreamDataTypes.ToolProcessHistoryByPrimaryKey}});


        //********
        public DbSyncer(IDisplayManagerBase info)
        {
            // Only keeps the display manager. The service, connection and receiver are bound
            // later, by SyncWithService or by StreamDbItems.
            mInfo = info;
        }

        /// <summary>
        /// Entry point for pulling all db info from service to replicate service db at this device
        /// </summary>
        public void SyncWithService(IFileStreamService service, DbConnection dbConnection, WcfServiceInfo serviceInfo)
        {
            //Set up other params
            mService = service;
            // Every per-table writer built during this sync uses this connection.
            mDbConnection = dbConnection;
            mLog.Clear();
            // A new receiver for each sync, built from the serviceInfo passed in, so a receiver
            // from an earlier call is not carried over here.
            mStreamReceiver = new StreamReceiver(serviceInfo);
                        
            // The steps run strictly in this order, and each one downloads and writes before the
            // next starts. The first exception stops the chain, so the tables listed after the
            // failing step are not synced in this call.
            try
            {
                CustomTextSync();

                // The user defined field rows are written first. UpdateUserDefinedColumns then
                // reads them back, from the database or the refreshed cache, and adds the matching
                // columns. These two calls must therefore stay in this order and ahead of the
                // entity syncs that follow.
                UserDefinedFieldsSync();
                UpdateUserDefinedColumns();
                
                LocalFileServersSync();
                LocationGenericsSync();
                LocationTemplatesSync();
                LocationTemplatesGenericsSync();
                ProfilesSync();
                ProfilesGrantingSync();
                ShiftsSync();
                MaintenanceTypesSync();
                StatusTypesSync();
                CertificationsSync();
                UnitsSync();
                VerificationsSync();
                LocationsSync();
                ConfigurationsSync();
                GroupsSync();
                LocationsTreeSync();
                LocationsFavoritesSync();
                // MasterToolsSync hands mInfo.UserDefinedFieldCache to its writer, and that cache,
                // when present, was already refreshed inside UpdateUserDefinedColumns earlier in
                // this call.
                MasterToolsSync();
                MasterToolsDataSync();
                MasterToolParentChildsSync();
                MasterToolsCertificationsSync();
                DefaultToolsSync();
                MasterMaintenancesSync();
                EmployeesSync();
                EmployeeCertificationsSync();
                EmployeePinsSync();
                BatteriesSync();
                // ROIsSync, PocketSignaturesSync, DrawerDataSync, DeviceParameterSync and
                // CustomizationSync have empty bodies in this class. They only hold their slots in
                // the order for derived syncers.
                ROIsSync();

                //No Skin depth messages
                PocketsSync();
                PocketSignaturesSync();
                DrawerDataSync();
                PalletsSync();
                
                // ToolsSync, ToolParentChildsSync and ToolStatusSync are virtual, so a derived
                // syncer can change how tools are written without moving them in the order.
                ToolsSync();
                ToolParentChildsSync();
                ToolStatusSync();
                
                //This is what sets the EmployeeInterface current_employee_1_2
                IssuedToolsSync();
                // NotificationsSync and ScheduledReportsSync use the item-by-item writer, so a
                // failing row is named in the log.
                NotificationsSync();
                ReportsSync();
                ScheduledReportsSync();
                ToolMaintenancesSync();
                
                //This one is special just pull the one time config to write to local database
                ServiceParametersSync();

                DevicesSync();
                EmployeeLocationProfilesSync();
                EmployeesGroupsSync();
                EmployeeLocationContactsSync();
                GroupsLocationsProfilesSync();

                AuditTypesSync();
                AuditTypesLocationsSync();
                AuditTypesMaintenanceTypesSync();
                AuditTypesStatusTypesSync();

                DeviceParameterSync();

                CustomizationSync();
                CompartmentsSync();

                WorkOrderWhiteListSync();

                AssignedToolsSync();

                CategoriesSync();
                Categories_MasterToolsSync();

                AutomationsSync();

                IssueRulesSync();
                
                //Refresh the ufd cache to the newly refreshed user defined fields (if not a null cache)
                mInfo.UserDefinedFieldCache?.RefreshCache(mDbConnection);
            }
            catch (Exception e)
            {
                // On failure the partial log is written first, showing each finished step plus the
                // one that was running, and then the exception. The bare throw keeps the original
                // stack trace and lets the caller see that the sync failed.
                Common.Log.Write(mLog.ToString());
                Common.Log.Write(e);
                throw;
            }

            // Reached only on success, since the catch rethrows, so the log is written once per
            // call.
            Common.Log.Write(mLog.ToString());
        }

        /// <summary>
        /// Prefixes the step's label with the localized synchronization text and a colon before
        /// raising StatusUpdated. With no subscribers, nothing is raised.
        /// </summary>
        protected void SynchronizationStatusUpdated(string update)
        {
            StatusUpdated?.Invoke(GUIStrings.Synchronization + $": {update}");
        }

        /// <summary>
        /// Raised synchronously, on the thread running the sync, at the start of each step that
        /// calls SynchronizationStatusUpdated.
        /// </summary>
        public event Action<string> StatusUpdated;

        //Single Items
        private T StreamDbItems<T>(WcfDbStreamRequest request, ConditionLocations location)
        {            
            // Takes a prebuilt request, for callers whose request carries more than a type and
            // key, such as event-log or filter data.
            return StreamDbItems<T>(() => DeserializeStreamRequest<T>(request), location);
        }
        private T StreamDbItems<T>(DbStreamDataTypes requestType, ConditionLocations location, int? dataKey = null)
        {
            // Builds the request from a type and optional key only when the func runs, which is
            // after StreamDbItems has bound the service.
            return StreamDbItems<T>(() => DeserializeStreamRequest<T>(requestType, dataKey), location);
        }
        /// <summary>
        /// Note: This assumes DbStream will return a value for a single item (i.e. WcfDbStreamRequest.DataKey specifies which) In that case use this T_ITEM shortcut version
        /// </summary>
        public T_ITEM StreamItem<T_ITEM>(int key)
        {
            // The type is looked up from T_ITEM and the key is sent as DataKey. For an unmapped
            // type, GetDataType throws NotImplementedException before any download, and the catch
            // below does not handle that exception.
            try
            {
                return StreamDbItems<T_ITEM>(GetDataType<T_ITEM>(), ConditionLocations.GenericSyncError, key);
            }
            catch (ToolControlException e)
            {
                //A condition error code 13 - control not found means the item is not there, leave it at its initialized value
                if (e.Condition.Condition == ConditionCodes.ControlNotFound)
                {
                    return default;
                }
                // Any other condition code is passed on to the caller unchanged.
                throw;
            }
        }

        public List<T_ITEM> StreamItems<T_ITEM>()
        {
            // Uses the same primary-key data type as StreamItem but sends no DataKey, and reads
            // the result back as a list.
            return StreamDbItems<List<T_ITEM>>(GetDataType<T_ITEM>(), ConditionLocations.GenericSyncListError);
        }

        private DbStreamDataTypes GetDataType<T_ITEM>()
        {
            // Looks the type up in the static map, which the Lazy builds on first use and every
            // instance then shares. Only WcfPersonalTool, WcfToolDisplay and WcfToolProcessHistory
            // are mapped, so StreamItem<WcfTool>(5), for example, ends in the throw below.
            if (!mDataTypesSupportingPrimaryKeyDict.Value.TryGetValue(typeof(T_ITEM), out var result))
            {
                throw new NotImplementedException($"Item type {typeof(T_ITEM)} is not implemented");
            }
            return result;
        }

        //Lists
        private T StreamDbItems<T>(Func<object> streamFunc, ConditionLocations location)
        {
            //The stream interface would be NULL if this sync was requested on a custom device
            if((mService = mInfo.StreamInterface) == null) throw new ToolControlException(new ConditionInfo(ConditionCodes.ModuleNotEnabled, location, GUIStrings.ServiceConnectionRequired));

            // A receiver left by SyncWithService is reused. Otherwise one is built from
            // mInfo.ServiceInfo, which must then be set, or an InvalidOperation condition is
            // thrown with the caller's location.
            if (mStreamReceiver == null)
            {
                if (mInfo.ServiceInfo == null) throw new ToolControlException(new ConditionInfo(ConditionCodes.InvalidOperation, location, $"ServiceInfo unexpectedly NULL"));
                mStreamReceiver = new StreamReceiver(mInfo.ServiceInfo);
            }

            // The func runs only after both checks, so DeserializeStreamRequest sees the newly
            // bound mService. Both callers pass a func that returns DeserializeStreamRequest<T>,
            // so the cast only unboxes that same T.
            return (T)streamFunc();
        }        

        //---------------PRIVATE
        protected T DeserializeStreamRequest<T>(DbStreamDataTypes type, int? dataKey = null)
        {
            // Wraps the type and key in a plain request. A null key is sent as a null DataKey,
            // which is the form every per-table step uses.
            return DeserializeStreamRequest<T>(new WcfDbStreamRequest { DataType = type, DataKey = dataKey });
        }
        protected T DeserializeStreamRequest<T>(WcfDbStreamRequest request)
        {
            // Appends to the step name already in mLog, so a step's log reads like "ShiftsSync
            // Downloading took 120 msec. " before the write timing follows.
            mLog.Append("Downloading ");
            mStopWatch.Restart();

            // Declared outside the lambda so the extracted value can be returned once the wrapped
            // call finishes.
            T data = default;
            // The service call runs through the ServiceWrapper with the GenericWcfRequest
            // location, whatever location the caller of StreamDbItems named. The using block
            // disposes the stream as soon as ExtractData has read it.
            mInfo.ServiceWrapper.TryServiceOp_Exception(ConditionLocations.GenericWcfRequest, () =>
            {
                using (Stream s = mService.DbStream(request, mInfo.StreamToken))
                {
                    data = mStreamReceiver.ExtractData<T>(s);
                }
            });

            // The time measured covers the service call, the transfer and the extraction together.
            mStopWatch.Stop();
            mLog.Append($"took {mStopWatch.ElapsedMilliseconds} msec. ");
            return data;
        }
        
        /// <summary>
        /// Hands items to the writer one at a time so that a failure can be tied to a single item.
        /// ProfilesSync, NotificationsSync and ScheduledReportsSync use this path.
        /// </summary>
        private void WriteItemsToDb<T>(List<T> itemList, IDbUpdater<T> db) where T : class, ILoggable
        {
            // With a null list the interpolated count is empty, giving "Writing  items to db ",
            // and nothing is written. An empty list logs 0.
            mLog.Append($"Writing {itemList?.Count} items to db ");
            mStopWatch.Restart();

            if (itemList != null)
            {
                foreach (T item in itemList)
                {
                    try
                    {
                        // Items already handed to Add before a failing one are not rolled back
                        // here.
                        db.Add(item);
                    }
                    catch (Exception)
                    {
                        mStopWatch.Stop();
                        mLog.Append($"failed at {mStopWatch.ElapsedMilliseconds} msec. ");
                        // Logs the failing item's LogInfo and rethrows, so SyncWithService's catch
                        // writes this line out. A null item leaves the text after the colon empty.
                        mLog.AppendLine("ERROR: failed to add: " + item?.LogInfo());
                        throw;
                    }
                }
            }
            mStopWatch.Stop();
            // Example: 30 items taking 5 ms append "Writing 30 items to db took 5 msec." and a
            // newline, which ends this step's log line.
            mLog.Append($"took {mStopWatch.ElapsedMilliseconds} msec.\n");
        }

        /// <summary>
        /// Passes the whole list to the writer in one Add call, so the log cannot name which item
        /// failed. It is protected so derived syncers can reuse it for their own steps.
        /// </summary>
        protected void WriteItemsToDbBulk<T>(List<T> itemList, IDbUpdaterBulk<T> db)
        {
            mLog.Append($"Writing {itemList?.Count} items to db ");
            mStopWatch.Restart();

            if (itemList != null)
            {
                try
                {
                    db.Add(itemList);
                }
                catch (Exception)
                {
                    mStopWatch.Stop();
                    mLog.Append($"failed at {mStopWatch.ElapsedMilliseconds} msec. ");
                    mLog.AppendLine("ERROR: failed to bulk add");
                    throw;
                }
            }
            mStopWatch.Stop();
            mLog.Append($"took {mStopWatch.ElapsedMilliseconds} msec.\n");
        }








        //Specific db syncers
        private void LocalFileServersSync()
        {
            // Each table step follows one pattern: a status event, the step name into mLog, one
            // download, then one write. Here the whole list goes to a bulk writer.
            SynchronizationStatusUpdated(GUIStrings.LocalFileServers);
            mLog.Append("LocalFileServersSync ");
            List<WcfLocalFileServer> sList = DeserializeStreamRequest<List<WcfLocalFileServer>>(DbStreamDataTypes.LocalFileServers);
            WriteItemsToDbBulk(sList, new LocalFileServerDb(mDbConnection, mUseServiceDb));
        }
        private void ConfigurationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.SystemConfiguration);
            mLog.Append("ConfigurationsSync ");
            List<WcfConfig> csList = DeserializeStreamRequest<List<WcfConfig>>(DbStreamDataTypes.Configurations);
            WriteItemsToDbBulk(csList, new ConfigDb(mDbConnection));
        }
        private void LocationGenericsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.SubLocations);
            mLog.Append("LocationGenericsSync ");
            List<WcfLocationGeneric> lList = DeserializeStreamRequest<List<WcfLocationGeneric>>(DbStreamDataTypes.LocationGenerics);
            WriteItemsToDbBulk(lList, new LocationGenericDb(mDbConnection, mUseServiceDb));
        }
        private void LocationTemplatesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Template);
            mLog.Append("LocationTemplatesSync ");
            List<WcfTemplate> list = DeserializeStreamRequest<List<WcfTemplate>>(DbStreamDataTypes.LocationTemplates);
            WriteItemsToDbBulk(list, new LocationTemplateDb(mDbConnection, mUseServiceDb));
        }
        private void LocationTemplatesGenericsSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_LocationsTab + " - " + GUIStrings.Template);
            mLog.Append("LocationTemplatesGenericsSync ");
            List<WcfTemplate_Generic> list = DeserializeStreamRequest<List<WcfTemplate_Generic>>(DbStreamDataTypes.LocationTemplatesGenerics);
            WriteItemsToDbBulk(list, new LocationTemplateDb(mDbConnection, mUseServiceDb));
        }
        private void ProfilesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Profiles);
            mLog.Append("ProfilesSync ");
            List<WcfProfile> pList = DeserializeStreamRequest<List<WcfProfile>>(DbStreamDataTypes.Profiles);
            // Profiles go through the item-by-item writer, so a failing profile is named in the
            // log.
            WriteItemsToDb(pList, new ProfileDb(mDbConnection, mUseServiceDb));
        }
        private void ShiftsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Shifts);
            mLog.Append("ShiftsSync ");
            List<WcfShift> pList = DeserializeStreamRequest<List<WcfShift>>(DbStreamDataTypes.Shifts);
            WriteItemsToDbBulk(pList, new ShiftsDb(mDbConnection, mUseServiceDb));
        }
        private void CustomTextSync()
        {
            SynchronizationStatusUpdated(GUIStrings.CustomText);
            mLog.Append("CustomTextSync ");
            List<WcfCustomText> ctList = DeserializeStreamRequest<List<WcfCustomText>>(DbStreamDataTypes.CustomText);
            WriteItemsToDbBulk(ctList, new CustomTextDb(mDbConnection, mUseServiceDb));
        }
        private void MaintenanceTypesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.MaintenanceTypes);
            mLog.Append("MaintenanceTypesSync ");
            List<WcfMaintenanceType> mtList = DeserializeStreamRequest<List<WcfMaintenanceType>>(DbStreamDataTypes.MaintenanceTypes);
            WriteItemsToDbBulk(mtList, new MaintenanceTypeDb(mDbConnection, mUseServiceDb));
        }
        private void StatusTypesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.StatusTypes);
            mLog.Append("StatusTypesSync ");
            List<WcfStatusType> stList = DeserializeStreamRequest<List<WcfStatusType>>(DbStreamDataTypes.StatusTypes);
            WriteItemsToDbBulk(stList, new StatusTypeDb(mDbConnection, mUseServiceDb));
        }
        private void CertificationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Certifications);
            mLog.Append("CertificationsSync ");
            List<WcfCertification> cList = DeserializeStreamRequest<List<WcfCertification>>(DbStreamDataTypes.Certifications);
            WriteItemsToDbBulk(cList, new CertificationDb(mDbConnection, mUseServiceDb));
        }
        private void UnitsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Units);
            mLog.Append("UnitsSync ");
            List<WcfUnit> uList = DeserializeStreamRequest<List<WcfUnit>>(DbStreamDataTypes.Units);
            WriteItemsToDbBulk(uList, new UnitDb(mDbConnection, mUseServiceDb));
        }
        private void VerificationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Verifications);
            mLog.Append("VerificationsSync ");
            List<WcfVerification> vList = DeserializeStreamRequest<List<WcfVerification>>(DbStreamDataTypes.Verifications);
            WriteItemsToDbBulk(vList, new VerificationDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void LocationsSync()
        {
            // Virtual so a derived syncer can replace how locations are pulled or written while
            // keeping this slot in the order.
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_LocationsTab);
            mLog.Append("LocationsSync ");
            List<WcfLocation> lList = DeserializeStreamRequest<List<WcfLocation>>(DbStreamDataTypes.Locations);
            WriteItemsToDbBulk(lList, new LocationDb(mDbConnection, mUseServiceDb));
        }
        private void GroupsSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_GroupsTab);
            mLog.Append("GroupsSync ");
            List<WcfGroup> wgList = DeserializeStreamRequest<List<WcfGroup>>(DbStreamDataTypes.Groups);
            WriteItemsToDbBulk(wgList, new GroupDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void BatteriesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Batteries);
            mLog.Append("BatteriesSync ");
            List<WcfBattery> wbList = DeserializeStreamRequest<List<WcfBattery>>(DbStreamDataTypes.Battery);
            WriteItemsToDbBulk(wbList, new BatteryDb(mDbConnection));
        }
        private void LocationsFavoritesSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_LocationsTab + ": " + GUIStrings.Favorites);
            mLog.Append("LocationsFavoritesSync ");
            List<WcfIdRelation> lList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.LocationFavorites);
            WriteItemsToDbBulk(lList, new LocationsFavoritesDb(mDbConnection));
        }
        private void LocationsTreeSync()
        {
            SynchronizationStatusUpdated(GUIStrings.LocationTree);
            mLog.Append("LocationsTreeSync ");
            List<WcfLocationClosure> ltList = DeserializeStreamRequest<List<WcfLocationClosure>>(DbStreamDataTypes.LocationsTree);
            WriteItemsToDbBulk(ltList, new LocationTreeDb(mDbConnection));
        }
        private void MasterToolsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.MasterTool);
            mLog.Append("MasterToolsSync ");
            List<WcfMasterTool> mtList = DeserializeStreamRequest<List<WcfMasterTool>>(DbStreamDataTypes.MasterTools);
            // The writer also receives the user defined field cache, which may be null. When
            // present, UpdateUserDefinedColumns has already refreshed it earlier in the same sync.
            WriteItemsToDbBulk(mtList, new MasterToolDb(mDbConnection, mUseServiceDb, mInfo.UserDefinedFieldCache));
        }
        private void MasterToolsDataSync()
        {
            // Skipped entirely for GuiTypes.All, with no status event, log entry or download.
            // StreamMasterToolData can still fetch one tool's data on demand.
            if (mInfo.GuiType != GuiTypes.All)
            {
                SynchronizationStatusUpdated(GUIStrings.MasterTool + ": " + GUIStrings.Data);
                mLog.Append("MasterToolsDataSync ");
                List<WcfMasterToolData> mtList = DeserializeStreamRequest<List<WcfMasterToolData>>(DbStreamDataTypes.MasterToolsData);
                WriteItemsToDbBulk(mtList, new MasterToolsDataDb(mDbConnection));
            }
        }
        private void MasterToolParentChildsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.MasterToolKitTemplates);
            mLog.Append("MasterToolParentChildsSync ");
            List<WcfMasterToolParentChild> wmtList = DeserializeStreamRequest<List<WcfMasterToolParentChild>>(DbStreamDataTypes.MasterToolParentChilds);
            WriteItemsToDbBulk(wmtList, new MasterToolsParentChildDb(mDbConnection));
        }
        private void MasterToolsCertificationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.MasterTool + "-" + GUIStrings.Certifications);
            mLog.Append("MasterToolsCertificationsSync ");
            List<WcfIdRelation> mtList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.MasterToolsCertifications);
            WriteItemsToDbBulk(mtList, new MasterTools_CertificationsDb(mDbConnection));
        }
        private void DefaultToolsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.DefaultPartNumberDescription);
            mLog.Append("DefaultToolsSync ");
            List<WcfDefaultTool> dt = DeserializeStreamRequest<List<WcfDefaultTool>>(DbStreamDataTypes.DefaultTools);
            WriteItemsToDbBulk(dt, new DefaultToolDb(mDbConnection, mUseServiceDb));
        }
        private void MasterMaintenancesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.MasterMaintenance);
            mLog.Append("MasterMaintenancesSync ");
            List<WcfMasterMaintenance> mmList = DeserializeStreamRequest<List<WcfMasterMaintenance>>(DbStreamDataTypes.MasterMaintenances);
            WriteItemsToDbBulk(mmList, new MasterMaintenanceDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void EmployeesSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_EmployeesTab);
            mLog.Append("EmployeesSync ");
            List<WcfEmployee> eList = DeserializeStreamRequest<List<WcfEmployee>>(DbStreamDataTypes.Employees);
            WriteItemsToDbBulk(eList, new EmployeeDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void EmployeeCertificationsSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_EmployeesTab + "-" + GUIStrings.Certifications);
            mLog.Append("EmployeeCertificationsSync ");
            List<WcfIdRelation> ecList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.EmployeeCertifications);
            WriteItemsToDbBulk(ecList, new EmployeeCertificationsDb(mDbConnection));
        }
        protected virtual void EmployeePinsSync()
        {
            // The status text is the employees tab label with a plus sign appended.
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_EmployeesTab + "+");
            mLog.Append("EmployeePinsSync ");
            List<WcfEmployeePin> epList = DeserializeStreamRequest<List<WcfEmployeePin>>(DbStreamDataTypes.EmployeePins);
            WriteItemsToDbBulk(epList, new EmployeePinsDb(mDbConnection));
        }
        protected virtual void ToolsSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_ToolsTab);
            mLog.Append("ToolsSync ");
            List<WcfTool> wtList = DeserializeStreamRequest<List<WcfTool>>(DbStreamDataTypes.Tools);
            WriteItemsToDbBulk(wtList, new ToolsDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void ToolParentChildsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Kits);
            mLog.Append("ToolParentChildsSync ");
            List<WcfToolsParentChild> wtpList = DeserializeStreamRequest<List<WcfToolsParentChild>>(DbStreamDataTypes.ToolParentChilds);
            WriteItemsToDbBulk(wtpList, new ToolsParentChildDb(mDbConnection));
        }
        protected virtual void DevicesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Devices);
            mLog.Append("DevicesSync ");
            List<WcfDevice> dList = DeserializeStreamRequest<List<WcfDevice>>(DbStreamDataTypes.Devices);
            WriteItemsToDbBulk(dList, new DeviceDb(mDbConnection));
        }
        private void EmployeeLocationProfilesSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_EmployeesTab + " - " + EnumStrings.HotLinkTargetTypes_LocationsTab);
            mLog.Append("EmployeeLocationProfilesSync ");
            List<WcfProfileToLocation> pList = DeserializeStreamRequest<List<WcfProfileToLocation>>(DbStreamDataTypes.EmployeeLocationProfiles);
            WriteItemsToDbBulk(pList, new EmployeeLocationProfilesDb(mDbConnection));
        }
        private void EmployeesGroupsSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_EmployeesTab + " - " + EnumStrings.HotLinkTargetTypes_GroupsTab);
            mLog.Append("EmployeesGroupsSync ");
            List<WcfIdRelation> eList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.EmployeesGroups);
            WriteItemsToDbBulk(eList, new EmployeesGroupsDb(mDbConnection));
        }

        protected virtual void IssuedToolsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.ToolsIssued);
            mLog.Append("IssuedToolsSync ");
            List<WcfIssuedTool> itList = DeserializeStreamRequest<List<WcfIssuedTool>>(DbStreamDataTypes.IssuedTools);
            WriteItemsToDbBulk(itList, new IssuedToolDb(mDbConnection));
        }
        private void EmployeeLocationContactsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.ResponsibleEmployee);
            mLog.Append("EmployeeLocationContactsSync ");
            List<WcfIdRelation> eList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.EmployeeLocationContacts);
            WriteItemsToDbBulk(eList, new LocationsContactsDb(mDbConnection));
        }
        private void GroupsLocationsProfilesSync()
        {
            SynchronizationStatusUpdated(EnumStrings.HotLinkTargetTypes_GroupsTab + " - " + EnumStrings.HotLinkTargetTypes_LocationsTab);
            mLog.Append("GroupsLocationsProfilesSync ");
            List<WcfProfileToLocation> pList = DeserializeStreamRequest<List<WcfProfileToLocation>>(DbStreamDataTypes.GroupsLocationsProfiles);
            WriteItemsToDbBulk(pList, new GroupsLocationsProfilesDb(mDbConnection));
        }

        protected virtual void ToolStatusSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Status);
            mLog.Append("ToolStatusSync ");
            List<WcfToolStatus> tList = DeserializeStreamRequest<List<WcfToolStatus>>(DbStreamDataTypes.ToolStatus);
            WriteItemsToDbBulk(tList, new ToolStatusDb(mDbConnection));
        }
        protected virtual void NotificationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Notifications);
            mLog.Append("NotificationsSync ");
            List<WcfNotification> nList = DeserializeStreamRequest<List<WcfNotification>>(DbStreamDataTypes.Notifications);
            // Item-by-item writer, so a failing notification is identified in the log by its
            // LogInfo.
            WriteItemsToDb(nList, new NotificationsDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void ScheduledReportsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.ScheduledReports);
            mLog.Append("ScheduledReportsSync ");
            List<WcfScheduledReport> nList = DeserializeStreamRequest<List<WcfScheduledReport>>(DbStreamDataTypes.ScheduledReports);
            // Also item by item, so a failing scheduled report is named in the log.
            WriteItemsToDb(nList, new ScheduledReportDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void ToolMaintenancesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.ToolMaintenance);
            mLog.Append("ToolMaintenancesSync ");
            List<WcfToolMaintenance> tmList = DeserializeStreamRequest<List<WcfToolMaintenance>>(DbStreamDataTypes.ToolMaintenances);
            WriteItemsToDbBulk(tmList, new ToolMaintenanceDb(mDbConnection, false));
        }
        protected virtual void ServiceParametersSync()
        {
            SynchronizationStatusUpdated(GUIStrings.ServiceConfiguration);
            mLog.Append("ServiceParametersSync ");
            // The writer is built before the download. The single parameters object is applied by
            // UpdateServiceParameters rather than by the list writers.
            var spd = new ServiceParametersDb(mDbConnection);
            WcfServiceParameters spList = DeserializeStreamRequest<WcfServiceParameters>(DbStreamDataTypes.ServiceParameters);
            // The stored parameters are validated first and then updated from the download, and
            // each phase is timed and logged on its own.
            mStopWatch.Restart();
            spd.ValidateServiceParameters();
            mStopWatch.Stop();
            mLog.Append($"Validation took {mStopWatch.ElapsedMilliseconds} msec. ");
            mStopWatch.Restart();
            spd.UpdateServiceParameters(spList);
            mStopWatch.Stop();
            mLog.Append($"Update took {mStopWatch.ElapsedMilliseconds} msec.\n");
        }
        private void ProfilesGrantingSync()
        {
            SynchronizationStatusUpdated(GUIStrings.ProfileGranting);
            mLog.Append("ProfilesGrantingSync ");
            List<WcfProfileGranting> pgList = DeserializeStreamRequest<List<WcfProfileGranting>>(DbStreamDataTypes.ProfilesGranting);
            WriteItemsToDbBulk(pgList, new ProfilesGrantingDb(mDbConnection));
        }

        protected virtual void ReportsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Reports);
            mLog.Append("ReportsSync ");
            List<WcfReport> rList = DeserializeStreamRequest<List<WcfReport>>(DbStreamDataTypes.Reports);
            WriteItemsToDbBulk(rList, new ReportDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void PalletsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Pallets);
            mLog.Append("PalletsSync ");
            List<WcfPallet> pList = DeserializeStreamRequest<List<WcfPallet>>(DbStreamDataTypes.Pallets);
            WriteItemsToDbBulk(pList, new PalletsDb(mDbConnection));
        }
        /// <summary>
        /// Does nothing here. A derived syncer can override it to add a step at this slot in the
        /// order.
        /// </summary>
        protected virtual void ROIsSync()
        {
        }
        protected virtual void CompartmentsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Compartments);
            mLog.Append("CompartmentsSync ");
            List<WcfCompartment> cList = DeserializeStreamRequest<List<WcfCompartment>>(DbStreamDataTypes.Compartments);
            WriteItemsToDbBulk(cList, new CompartmentDb(mDbConnection, mUseServiceDb, false));
        }
        protected virtual void PocketsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Pockets);
            mLog.Append("PocketsSync ");
            List<WcfPocket> pList = DeserializeStreamRequest<List<WcfPocket>>(DbStreamDataTypes.Pockets);
            WriteItemsToDbBulk(pList, new PocketsDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void PocketSignaturesSync()
        {
        }
        protected virtual void DrawerDataSync()
        {
        }
        private void AuditTypesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.AuditTypes);
            mLog.Append("AuditTypesSync ");
            List<WcfAuditType> atList = DeserializeStreamRequest<List<WcfAuditType>>(DbStreamDataTypes.AuditTypes);
            WriteItemsToDbBulk(atList, new AuditTypeDb(mDbConnection, mUseServiceDb));
        }
        private void AuditTypesLocationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.AuditTypes + " - " + GUIStrings.Location);
            mLog.Append("AuditTypesLocationsSync ");
            List<WcfIdRelation> atList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.AuditTypesLocations);
            WriteItemsToDbBulk(atList, new AuditTypesLocationsDb(mDbConnection));
        }
        private void AuditTypesMaintenanceTypesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.AuditTypes + " - " + GUIStrings.MaintenanceTypes);
            mLog.Append("AuditTypesMaintenanceTypesSync ");
            List<WcfIdRelation> atList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.AuditMaintenanceTypes);
            WriteItemsToDbBulk(atList, new AuditTypesMaintenanceTypesDb(mDbConnection));
        }
        private void AuditTypesStatusTypesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.AuditTypes + " - " + GUIStrings.StatusTypes);
            mLog.Append("AuditTypesStatusTypesSync ");
            List<WcfIdRelation> atList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.AuditTypesStatusTypes);
            WriteItemsToDbBulk(atList, new AuditTypesStatusTypesDb(mDbConnection));
        }
        /// <summary>
        /// Empty in this class, like CustomizationSync below. Overrides run between the audit type
        /// steps and the compartments step.
        /// </summary>
        protected virtual void DeviceParameterSync()
        {
        }
        protected virtual void CustomizationSync()
        {
        }
        protected virtual void UserDefinedFieldsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.UserDefinedFields);
            mLog.Append("UserDefinedFieldsSync ");
            List<WcfUserDefinedField> udfList = DeserializeStreamRequest<List<WcfUserDefinedField>>(DbStreamDataTypes.UserDefinedFields);
            WriteItemsToDbBulk(udfList, new UserDefinedFieldDb(mDbConnection, mUseServiceDb));
        }
        protected virtual void UpdateUserDefinedColumns()
        {
            SynchronizationStatusUpdated(GUIStrings.UserDefinedFields + $": {GUIStrings.Database}");
            mLog.Append("UpdateUserDefinedColumns ");
            // One timing covers both reading the field list and adding all the columns.
            mStopWatch.Restart();
                        
            List<WcfUserDefinedField> userDefinedFields;
            // With no cache, the list is read straight from the local database, which at this
            // point already holds the rows UserDefinedFieldsSync just wrote.
            if (mInfo.UserDefinedFieldCache == null)
            {
                /*The local db is newly added or this is happening in a silo context that does not wish to track in memory ufd cache
                * so pull the current set of user defined columns from scratch from the local database and use that to update the necessary tables*/
                userDefinedFields = new WcfUserDefinedFieldGetter(mDbConnection).GetAll();
            }
            else
            {
                //Update if needed
                mInfo.UserDefinedFieldCache.RefreshCache(mDbConnection);
                //Retrieve the user defined fields which we may need to add to the databases
                userDefinedFields = mInfo.UserDefinedFieldCache.GetAllUserDefinedFields(mDbConnection);
            }
            
            // Example: three fields log "Updating db to add 3 user defined columns " followed by
            // the timing.
            mLog.Append($"Updating db to add {userDefinedFields.Count} user defined columns ");
            //Update user defined columns
            new UserDefinedFieldDb(mDbConnection, mUseServiceDb);
            foreach (WcfUserDefinedField udfField in userDefinedFields)
            {
                // Runs for every field in the list, not only for those that changed in this sync.
                udfField.AddColumn(mDbConnection);
            }
            mStopWatch.Stop();
            mLog.Append($"took {mStopWatch.ElapsedMilliseconds} msec.\n");
        }
        protected virtual void WorkOrderWhiteListSync()
        {
            SynchronizationStatusUpdated(GUIStrings.WorkOrderWhiteList);
            mLog.Append("WorkOrderWhiteListSync ");
            List<string> sList = DeserializeStreamRequest<List<string>>(DbStreamDataTypes.WorkOrderWhiteList);
            // The white list is a list of plain strings, written in bulk like the typed records.
            WriteItemsToDbBulk(sList, new WorkOrderWhiteListDb(mDbConnection));
        }
        public List<string> PullWorkOrderWhiteList()
        {
            // Returns the current white list without writing it locally, unlike
            // WorkOrderWhiteListSync.
            return StreamDbItems<List<string>>(DbStreamDataTypes.WorkOrderWhiteList, ConditionLocations.SingleItemWorkOrderWhiteListService);
        }
        protected virtual void AssignedToolsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.AssignedTools);
            mLog.Append("AssignedToolsSync ");
            List<WcfIdRelation> rList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.AssignedTools);
            WriteItemsToDbBulk(rList, new AssignedToolsDb(mDbConnection));
        }
        /// <summary>
        /// Protected but not virtual, like AutomationsSync and IssueRulesSync, so derived syncers
        /// can call it but not replace it.
        /// </summary>
        protected void CategoriesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Categories);
            mLog.Append("CategoriesSync ");
            List<WcfCategory> cList = DeserializeStreamRequest<List<WcfCategory>>(DbStreamDataTypes.Categories);
            WriteItemsToDbBulk(cList, new CategoryDb(mDbConnection, mUseServiceDb));
        }
        private void Categories_MasterToolsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Categories + " - " + GUIStrings.MasterTools);
            mLog.Append("Categories_MasterToolsSync ");
            List<WcfIdRelation> cList = DeserializeStreamRequest<List<WcfIdRelation>>(DbStreamDataTypes.CategoriesMasterTools);
            WriteItemsToDbBulk(cList, new CategoryMasterToolsDb(mDbConnection));
        }
        protected void AutomationsSync()
        {
            SynchronizationStatusUpdated(GUIStrings.Automations);
            mLog.Append("AutomationsSync ");
            List<WcfAutomation> cList = DeserializeStreamRequest<List<WcfAutomation>>(DbStreamDataTypes.Automations);
            WriteItemsToDbBulk(cList, new AutomationDb(mDbConnection, mUseServiceDb));
        }
        protected void IssueRulesSync()
        {
            SynchronizationStatusUpdated(GUIStrings.IssueRules);
            mLog.Append("IssueRulesSync ");
            List<WcfIssueRule> cList = DeserializeStreamRequest<List<WcfIssueRule>>(DbStreamDataTypes.IssueRules);
            WriteItemsToDbBulk(cList, new IssueRuleDb(mDbConnection));
        }
        //---------------PUBLIC        
        public List<EventDisplay> SyncDisplayEventLogs(WcfDbEventStreamRequest request)
        {
            // The event-log filter travels inside a general request as EventData, with DataType
            // set to EventLog. Like the other public stream methods, the result goes back to the
            // caller and nothing is written to the local database.
            WcfDbStreamRequest streamRequest = new WcfDbStreamRequest { DataType = DbStreamDataTypes.EventLog, EventData = request };
            return StreamDbItems<List<EventDisplay>>(streamRequest, ConditionLocations.SingleItemEventLogService);
        }
        public List<WcfEmployeeToken> SyncEmployeeTokens()
        {
            // The Tokens type is sent with no key, and the list comes back through the same
            // receiver and service binding.
            return StreamDbItems<List<WcfEmployeeToken>>(DbStreamDataTypes.Tokens, ConditionLocations.SingleItemWcfEmployeeTokensService);
        }
        public List<WcfToolQuantityMonitor> SyncToolQuantityMonitors(int locationId, int? masterToolId)
        {
            // Uses a request subtype that carries the location and an optional master tool id. A
            // null masterToolId is sent as null.
            WcfDbToolQuantityMonitorStreamRequest streamRequest = new WcfDbToolQuantityMonitorStreamRequest
            {
                DataType = DbStreamDataTypes.ToolQuantityMonitors,
                LocationId = locationId,
                MasterToolId = masterToolId
            };
            return StreamDbItems<List<WcfToolQuantityMonitor>>(streamRequest, ConditionLocations.SingleItemToolQuantityService);
        }
        public List<WcfTrackingBag> StreamTrackingBags()
        {
            return StreamDbItems<List<WcfTrackingBag>>(DbStreamDataTypes.StreamTrackingBags, ConditionLocations.SingleItemTrackingBagService);
        }
        public WcfServiceParameters StreamParameters()
        {
            // Fetches the same ServiceParameters record that ServiceParametersSync applies, but
            // only returns it.
            return StreamDbItems<WcfServiceParameters>(DbStreamDataTypes.ServiceParameters, ConditionLocations.SingleItemServiceParameterService);
        }
        public List<WcfToolDisplay> StreamWcfToolDisplay_DropOffCandidates(int filterByEmployeeId, int requestingEmployeeId)
        {
            // Both employee ids are passed through the request's constructor.
            return StreamDbItems<List<WcfToolDisplay>>(new WcfToolDisplay_DropOffCandidate_StreamRequest(filterByEmployeeId, requestingEmployeeId), ConditionLocations.SingleItemWcfToolDisplay_DropOffCandidateService);
        }
        public List<WcfToolDisplay> StreamWcfToolDisplay_IssuedToolLockOut(int filterByEmployeeId)
        {
            return StreamDbItems<List<WcfToolDisplay>>(new WcfToolDisplay_IssuedToolLockOut_StreamRequest(filterByEmployeeId), ConditionLocations.SingleItemWcfToolDisplay_IssuedToolLockOutService);
        }
        public List<WcfCustomization> StreamCustomizations(int? employeeId = null, int? locationId = null, int? customId = null)
        {
            // Every filter is optional, and an omitted one is sent as null.
            WcfCustomizationStreamRequest streamRequest = new WcfCustomizationStreamRequest { DataType = DbStreamDataTypes.Customizations, LocationId = locationId , EmployeeId = employeeId, CustomizationId = customId};
            return StreamDbItems<List<WcfCustomization>>(streamRequest, ConditionLocations.SingleItemCustomizationService);
        }
        public WcfMasterToolData StreamMasterToolData(int masterToolId)
        {
            // The master tool id is sent as DataKey on the same MasterToolsData type that
            // MasterToolsDataSync pulls with no key, so one tool's data can be fetched even when
            // that sync step is skipped.
            WcfDbStreamRequest streamRequest = new WcfDbStreamRequest { DataType = DbStreamDataTypes.MasterToolsData, DataKey = masterToolId };
            //This stream is set up to support returning 1 to many items in a db stream, but we know there should just be 1 - this returns that first one or a default if there is none
            return StreamDbItems<List<WcfMasterToolData>>(streamRequest, ConditionLocations.SingleMasterToolDataItemService).FirstOrDefault();
        }
    }
}
