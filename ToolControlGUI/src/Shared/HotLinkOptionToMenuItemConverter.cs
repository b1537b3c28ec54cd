/*
 * Builds the hot-link context menu for a set of selected objects. Each HotLinkOption names an
 * object, the menu group it belongs to and, if known, its home location. Convert works in two
 * passes. The first fills in missing home locations from the database or the service, loads the
 * current employee's combined permissions for each home location, and keeps only the options those
 * permissions allow. The second groups the kept options by menu group type and turns each group
 * into menu items, reading names and state through short-lived database connections and, for
 * personal tools, the service. Status types loaded in the first pass are reused in the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Database;
using Database.Getters;
using Database.Update;
using GuiShared;
using GuiShared.DataAccess.Dapper.Extensions;
using ToolControlGUI.Printer;
using ToolControlGUI.Profiles;
using ToolControlGUI.Tools.History;
using ToolControlGUI.Tools.IssueCheckin;
using ToolControlGUI.Tools.Location.History;
using ToolControlGUI.Tools.MasterTool;
using ToolControlGUI.Tools.MassEdit;
using ToolControlSystem;
using ToolControlSystem.DataClasses;
using ToolControlSystem.Database;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.MassEdit;
using ToolControlSystem.Results;
using ToolControlSystem.Wcf;
using ToolControlSystem.WpfClasses;

namespace ToolControlGUI.Shared;

/// <summary>
/// Stateless. Each call to Convert opens and disposes its own connections. The only thing it leaves
/// behind is the HomeLocationId it writes onto the options passed in.
/// </summary>
public static class HotLinkOptionToMenuItemConverter
{
    /// <summary>
    /// Returns top-level items in this order. Jump To comes first and Forensics second, because
    /// both are inserted at index 0. The selected-count header follows when selectedItemsCount is
    /// above 1. The remaining group items come after that, in the order each group type first
    /// appears among the authorized options. The list is never empty. It falls back to a single No
    /// Options placeholder with no children. Options whose HomeLocationId is -1 get it overwritten
    /// in place.
    /// </summary>
    public static List<HotLinkMenuItemVM> Convert(List<HotLinkOption> options,
        int selectedItemsCount,
        IDisplayManagerInfo info)
    {
        var menu = new List<HotLinkMenuItemVM>();
        // A GUI type without hot-link support gets only the placeholder, and no database
        // connection is opened.
        if (!info.GuiType.SupportsHotLinks())
        {
            menu.Add(new HotLinkMenuItemVM($"({GUIStrings.NoOptions})",
                new List<HotLinkMenuItemVM>(0)));
            return menu;
        }

        var authorizedOptions = new List<HotLinkOption>();
        // Loaded once below and reused in the second pass for ClearStatus labels and every
        // WcfToolDisplayGetter. It stays null only on the early return above.
        List<WcfStatusType> statusTypes = null;

        // This connection serves home-location resolution and authorization only. It is disposed
        // before any menu item is built, and each later section opens its own.
        using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
        {
            conn.Open();
            statusTypes = new WcfStatusTypeGetter(conn).GetAll();
            // Used only for the per-location permission lookup further down.
            var pdb = new ProfileDb(conn, false);
            // -1 marks an unknown home location. ToList fixes the set of options to resolve before
            // any of them is changed. The updates land on the same option objects held by options,
            // and so in the caller's list. That is why the grouping below sees the resolved ids.
            // Object types not listed in this switch, such as MasterTool and PocketLayoutArea,
            // keep -1.
            foreach (var needsHomeLocationOption in options.Where(o => o.HomeLocationId == -1).ToList())
            {
                switch (needsHomeLocationOption.ObjectType)
                {
                    case HotLinkObjectTypes.Employee:
                        // When the getter returns null for the id, the option keeps -1 and is
                        // dropped later.
                        needsHomeLocationOption.HomeLocationId = new WcfEmployeeGetter(conn).GetByPrimaryKey(needsHomeLocationOption.Id)?.HomeLocationId ?? -1;
                        break;
                    case HotLinkObjectTypes.Group:
                        needsHomeLocationOption.HomeLocationId = new WcfGroupGetter(conn).GetByPrimaryKey(needsHomeLocationOption.Id)?.HomeLocationId ?? -1;
                        break;
                    case HotLinkObjectTypes.Location:
                        // A location is its own home location, so its Id is used with no lookup.
                        needsHomeLocationOption.HomeLocationId = needsHomeLocationOption.Id;
                        break;
                    case HotLinkObjectTypes.Tool:
                        needsHomeLocationOption.HomeLocationId = new WcfToolGetter(conn).GetByPrimaryKey(needsHomeLocationOption.Id)?.HomeLocationID ?? -1;
                        break;
                    case HotLinkObjectTypes.PersonalTool:
                        // Personal tools are read through the service rather than the database.
                        // Their home location is taken from their owner's employee record.
                        WcfPersonalTool personalTool = null;
                        try
                        {
                            info.ServiceWrapper.TryServiceOp_Exception(ConditionLocations.HotLinkOptionToMenuItemConverter_TryGetPersonalToolHomeLocation, () =>
                            {
                                personalTool = info.ServiceInterface.GetPersonalTool(needsHomeLocationOption.Id);
                            });
                        }
                        catch (Exception ex)
                        {
                            // A failed service call is only logged. personalTool stays null and
                            // the owner id becomes -1. Unless the employee lookup with -1 returns
                            // a record, the option keeps -1 and is left out of the menu, as the
                            // log text says.
                            Log.Write(Log.Type.ERROR, $"Error pulling personal tool from service ... assume insufficient permission to exclude from list: {ex}");
                        }

                        var ownerId = personalTool?.OwnerId ?? -1;
                        // A service result with no matching owner employee also leaves -1.
                        needsHomeLocationOption.HomeLocationId = new WcfEmployeeGetter(conn).GetByPrimaryKey(ownerId)?.HomeLocationId ?? -1;
                        break;
                    case HotLinkObjectTypes.AdHoc:
                        // Ad hoc options are always checked against the root location.
                        needsHomeLocationOption.HomeLocationId = ToolControlSystem.EventLog.EventLog.ROOT_LOCATION_ID;
                        break;
                }
            }

            // Grouping by home location loads the permission set once per location, not once per
            // option. For example, five tools at location 12 and one employee at location 30 cause
            // two permission lookups.
            var locGrps = options.GroupBy(o => o.HomeLocationId);

            // Options whose home location is still -1 are skipped here and never reach
            // authorizedOptions, whatever their group type. This includes every option of a type
            // the resolution above leaves alone, when it arrived with -1.
            foreach (var locGrp in locGrps.Where(g => g.Key != -1))
            {
                // The result is indexed by (int)Permissions values and read as booleans. Every
                // option in this location group is checked against the same set.
                var employeePermissions = pdb.GetEmployeeCombinedPermissions(info.CurrentEmployee.Id, locGrp.Key);

                foreach (var option in locGrp)
                {
                    // Group types not handled in this switch add nothing, so their options are
                    // dropped.
                    switch (option.GroupMenuType)
                    {
                        case HotLinkMenuGroupTypes.ClearStatus:
                            // Per-status clear permissions sit in consecutive slots starting at
                            // Permissions.ClearStatus. SubId is the status type id, and the second
                            // pass matches it against status type Ids. SubId 1 reads the
                            // ClearStatus slot itself, and SubId 3 reads the slot two after it.
                            if (employeePermissions[(int) Permissions.ClearStatus + option.SubId - 1])
                            {
                                authorizedOptions.Add(option);
                            }

                            break;
                        case HotLinkMenuGroupTypes.MassEdit:
                        case HotLinkMenuGroupTypes.Deliver:
                        case HotLinkMenuGroupTypes.CompleteProcess:
                            // Only Employee, MasterTool, Tool and PersonalTool options can pass
                            // for these group types. Any other object type is silently dropped
                            // here.
                            switch (option.ObjectType)
                            {
                                case HotLinkObjectTypes.Employee:
                                    if (employeePermissions[(int) Permissions.EditEmployees])
                                    {
                                        authorizedOptions.Add(option);
                                    }

                                    break;
                                case HotLinkObjectTypes.MasterTool:
                                    if (employeePermissions[(int) Permissions.MasterTools])
                                    {
                                        authorizedOptions.Add(option);
                                    }

                                    break;
                                case HotLinkObjectTypes.Tool:
                                case HotLinkObjectTypes.PersonalTool:
                                    if (employeePermissions[(int) Permissions.EditTools])
                                    {
                                        authorizedOptions.Add(option);
                                    }

                                    break;
                            }

                            break;
                        // Alert options need no permission at their home location.
                        case HotLinkMenuGroupTypes.Alert:
                            authorizedOptions.Add(option);
                            break;
                        case HotLinkMenuGroupTypes.HomeLocation:
                            // Changing a home location requires ChangeToolHomeLocation at the
                            // option's current home location.
                            if (employeePermissions[(int) Permissions.ChangeToolHomeLocation])
                            {
                                authorizedOptions.Add(option);
                            }

                            break;
                        // Label printing needs no permission here; printer support is checked in
                        // the second pass.
                        case HotLinkMenuGroupTypes.PrintLabels:
                            authorizedOptions.Add(option);
                            break;
                        case HotLinkMenuGroupTypes.JumpTo:
                            // CustomizationMasterTools is the permission required for any object
                            // type the switch below does not list.
                            var requiredPermission = Permissions.CustomizationMasterTools;
                            var permissionNotRequired = false;
                            switch (option.ObjectType)
                            {
                                case HotLinkObjectTypes.Employee:
                                    requiredPermission = Permissions.Employees;
                                    break;
                                case HotLinkObjectTypes.Group:
                                    requiredPermission = Permissions.Groups;
                                    break;
                                case HotLinkObjectTypes.Location:
                                    requiredPermission = Permissions.Locations;
                                    break;
                                case HotLinkObjectTypes.Tool:
                                    requiredPermission = Permissions.Tools;
                                    break;
                                case HotLinkObjectTypes.PersonalTool:
                                    requiredPermission = Permissions.Tools;
                                    break;
                                case HotLinkObjectTypes.AdHoc:
                                    permissionNotRequired = true;
                                    break;
                                case HotLinkObjectTypes.PocketLayoutArea:
                                    // A pocket layout area passes with LocationTreeCustomization
                                    // at the option's home location. Failing that, the location
                                    // tree is asked for the same permission at HomeLocationId2 and
                                    // then at SubId, and the first success lets the option
                                    // through.
                                    if (employeePermissions[(int) Permissions.LocationTreeCustomization])
                                    {
                                        permissionNotRequired = true;
                                    }
                                    else
                                    {
                                        // The SubId check runs only when the HomeLocationId2 check
                                        // fails, so at most two tree lookups are made per option.
                                        permissionNotRequired = new LocationTreeDb(conn).PermissionCheck(
                                            info.CurrentEmployee.Id, forSite: option.HomeLocationId2, Permissions.LocationTreeCustomization);
                                        if (!permissionNotRequired)
                                        {
                                            permissionNotRequired = new LocationTreeDb(conn).PermissionCheck(
                                                info.CurrentEmployee.Id, forSite: option.SubId, Permissions.LocationTreeCustomization);
                                        }
                                    }

                                    break;
                                // MasterTool jump options need no permission. They only get here
                                // if the caller set HomeLocationId, because the resolution pass
                                // leaves MasterTool at -1.
                                case HotLinkObjectTypes.MasterTool:
                                    permissionNotRequired = true;
                                    break;
                            }

                            // The permission flag short-circuits the lookup, so requiredPermission
                            // is never read for AdHoc, MasterTool or an allowed pocket layout
                            // area.
                            if (permissionNotRequired || employeePermissions[(int) requiredPermission])
                            {
                                authorizedOptions.Add(option);
                            }

                            break;
                    }
                }
            }
        }

        // The header is added before any group, so the Jump To and Forensics submenus, inserted at
        // index 0, end up above it. Because it makes the menu non-empty, the closing No Options
        // placeholder never appears when more than one item is selected, even if nothing was
        // authorized.
        if (selectedItemsCount > 1)
        {
            menu.Add(new HotLinkMenuItemVM($"({selectedItemsCount} {GUIStrings.SelectedItems})",
                new List<HotLinkMenuItemVM>(0)));
        }

        // GroupBy keeps the order in which each group type first appears in authorizedOptions, so
        // that order decides where appended items land.
        foreach (var typeGroup in authorizedOptions.GroupBy(o => o.GroupMenuType))
        {
            switch (typeGroup.Key)
            {
                case HotLinkMenuGroupTypes.JumpTo:
                    // Jump To and Forensics targets are collected separately, then each list
                    // becomes its own submenu. A target whose record is not found is skipped
                    // without a message, so either list can stay empty.
                    var jumpToItems = new List<HotLinkMenuItemVM>();
                    var forensicAuditItems = new List<HotLinkMenuItemVM>();
                    // A fresh connection is needed because the first one was disposed after
                    // authorization.
                    using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                    {
                        conn.Open();
                        foreach (var jumpTarget in typeGroup)
                        {
                            switch (jumpTarget.ObjectType)
                            {
                                case HotLinkObjectTypes.Employee:
                                    // Employees, groups and locations each add both a jump item
                                    // and a forensic search item under the same display name.
                                    var emp = new WcfEmployeeGetter(conn).GetByPrimaryKey(jumpTarget.Id);
                                    if (emp is not null)
                                    {
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            emp.DisplayName,
                                            HotLinkTargetTypes.JumpToEmployee,
                                            jumpTarget.Id));
                                        forensicAuditItems.Add(new HotLinkMenuItemVM(
                                            emp.DisplayName,
                                            HotLinkTargetTypes.ForensicSearch,
                                            jumpTarget.Id,
                                            targetObjectType: EventLogDataTypes.Employee));
                                    }

                                    break;
                                case HotLinkObjectTypes.PocketLayoutArea:
                                    // Pocket layout items get a null label and are identified only
                                    // by the option's Id and SubId.
                                    jumpToItems.Add(new HotLinkMenuItemVM(null,
                                        HotLinkTargetTypes.JumpToPocketLayout_PrimaryKey,
                                        jumpTarget.Id,
                                        subId: jumpTarget.SubId));
                                    break;
                                case HotLinkObjectTypes.Group:
                                    var group = new WcfGroupGetter(conn).GetByPrimaryKey(jumpTarget.Id);
                                    if (group is not null)
                                    {
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            group.DisplayName,
                                            HotLinkTargetTypes.JumpToGroup,
                                            jumpTarget.Id));
                                        forensicAuditItems.Add(new HotLinkMenuItemVM(
                                            group.DisplayName,
                                            HotLinkTargetTypes.ForensicSearch,
                                            jumpTarget.Id,
                                            targetObjectType: EventLogDataTypes.Group));
                                    }

                                    break;
                                case HotLinkObjectTypes.Location:
                                    // The forensic search for a location uses the
                                    // Inventory_Location event log type.
                                    var location = new WcfLocationGetter(conn).GetByPrimaryKey(jumpTarget.Id);
                                    if (location is not null)
                                    {
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            location.DisplayName,
                                            HotLinkTargetTypes.JumpToLocation,
                                            jumpTarget.Id));
                                        forensicAuditItems.Add(new HotLinkMenuItemVM(
                                            location.DisplayName,
                                            HotLinkTargetTypes.ForensicSearch,
                                            jumpTarget.Id,
                                            targetObjectType: EventLogDataTypes.Inventory_Location));
                                        // For a device location, up to three more Jump To items
                                        // follow: the device itself, its master tool, and its
                                        // issued tools.
                                        if (location.LocationType.IsDevice())
                                        {
                                            var wcfInventoryDevice = new WcfDeviceGetter(conn).GetByInventoryLocationId(jumpTarget.Id);
                                            //We resolve not just the InventoryLocationId but also the Inventory_Device's ToolId
                                            //because the user naturally would expect to land on the domain object
                                            //which is the device whose domain primary key is ToolId  
                                            var idToJumpTo = wcfInventoryDevice?.ToolId;
                                            // A device location with no inventory device record,
                                            // or with no ToolId, adds nothing beyond the plain
                                            // location items.
                                            if (idToJumpTo is not null)
                                            {
                                                //Add the Jump-To-Device for the devices that are in the inventory
                                                jumpToItems.Add(new HotLinkMenuItemVM(
                                                    location.DisplayName,
                                                    HotLinkTargetTypes.JumpToDevice,
                                                    (int) idToJumpTo));

                                                //Also add the Jump-To-MasterTool for devices that are in the inventory
                                                var masterTool = new WcfMasterToolGetter(conn,
                                                        info.UserDefinedFieldCache)
                                                    .GetByToolId((int) idToJumpTo);
                                                // The master tool is looked up by the device's
                                                // ToolId, and its part number labels this item.
                                                jumpToItems.Add(new HotLinkMenuItemVM(
                                                    masterTool.PartNumber,
                                                    HotLinkTargetTypes.JumpToMasterTool_PrimaryKey,
                                                    masterTool.Id));
                                                
                                                // The issued-tools item appears only when at least
                                                // one tool is issued or managed out from this
                                                // device. It carries the location id, not the tool
                                                // id.
                                                var issueCount = new IssuedToolDb(conn).GetCountOfIssuedAndManagedOutFromDevice(jumpTarget.Id);
                                                if (issueCount > 0)
                                                {
                                                    jumpToItems.Add(new HotLinkMenuItemVM(location.DisplayName,
                                                        HotLinkTargetTypes.JumpToDevice_IssuedTools,
                                                        jumpTarget.Id));
                                                }
                                            }
                                        }
                                    }

                                    break;
                                case HotLinkObjectTypes.Tool:

                                    // A tool adds jump items for itself, as JumpToDevice with the
                                    // tool's ID, and for its master tool. It also adds a forensic
                                    // search scoped to the tool's device location.
                                    var toolDetails = new WcfToolDisplayGetter(conn, info.UserDefinedFieldCache, statusTypes)
                                        .GetByPrimaryKey(jumpTarget.Id);
                                    if (toolDetails is not null)
                                    {
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            toolDetails.MasterTool.PartNumber,
                                            HotLinkTargetTypes.JumpToDevice,
                                            toolDetails.Tool.ID));

                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            toolDetails.MasterTool.PartNumber,
                                            HotLinkTargetTypes.JumpToMasterTool_PrimaryKey,
                                            toolDetails.MasterTool.Id));


                                        // If the device location is not found, the container type
                                        // falls back to Undefined. If the tool has no pocket, the
                                        // drawer falls back to -1.
                                        var toolHomeLocationType = new WcfLocationGetter(conn)
                                                .GetByPrimaryKey(toolDetails.Tool.DeviceLocationID)
                                                ?.LocationType ??
                                            LocationTypes.Undefined;
                                        forensicAuditItems.Add(new HotLinkMenuItemVM(
                                            toolDetails.MasterTool.PartNumber,
                                            HotLinkTargetTypes.ForensicSearch,
                                            toolDetails.Tool.ID,
                                            targetObjectType: EventLogDataTypes.Inventory_Tool,
                                            containerId: toolDetails.Tool.DeviceLocationID,
                                            containerType: toolHomeLocationType,
                                            drawerNumber: toolDetails.Pocket?.Drawer ?? -1));

                                        // An issued tool adds jump items for the employee and the
                                        // location it is issued to, whichever are set. These items
                                        // are added regardless of permission. The result of the
                                        // location-tree check is passed along with each item
                                        // instead of filtering it out.
                                        if (toolDetails.IssuedTool is not null)
                                        {
                                            var locDB = new LocationTreeDb(conn);

                                            if (toolDetails.IssuedTool.Employee is not null)
                                            {
                                                // The employee check is made against the issued
                                                // employee's home location, not the tool's.
                                                var hasEmployeePermission = locDB.PermissionCheck(
                                                    info.CurrentEmployee.Id,
                                                    toolDetails.IssuedTool.Employee.HomeLocationId,
                                                    Permissions.Employees);

                                                jumpToItems.Add(new HotLinkMenuItemVM(
                                                    toolDetails.IssuedTool.Employee.DisplayName,
                                                    HotLinkTargetTypes.JumpToEmployee,
                                                    toolDetails.IssuedTool.Employee.Id,
                                                    hasEmployeePermission));
                                            }

                                            if (toolDetails.IssuedTool.Location is not null)
                                            {
                                                var hasLocationPermission = locDB.PermissionCheck(
                                                    info.CurrentEmployee.Id,
                                                    toolDetails.IssuedTool.Location.Id,
                                                    Permissions.Locations);

                                                jumpToItems.Add(new HotLinkMenuItemVM(
                                                    toolDetails.IssuedTool.Location.DisplayName,
                                                    HotLinkTargetTypes.JumpToLocation,
                                                    toolDetails.IssuedTool.Location.Id,
                                                    hasLocationPermission));
                                            }
                                        }
                                        else
                                        {
                                            // A tool that is not issued, and whose master tool is
                                            // not durable, gets an item for adding dispensable
                                            // tools to an advanced tool. It goes straight into the
                                            // top-level menu, not the Jump To list, so the
                                            // tab-navigation filter and the index-0 insertions
                                            // below do not touch it.
                                            if (!toolDetails.MasterTool.IssueBehavior.IsDurable())
                                            {
                                                var hasAdvancedToolPermission =
                                                    new LocationTreeDb(conn).PermissionCheck(
                                                        info.CurrentEmployee.Id,
                                                        toolDetails.HomeLocation.Id,
                                                        Permissions.EditTools);
                                                menu.Add(new HotLinkMenuItemVM(
                                                    toolDetails.MasterTool.PartNumber,
                                                    HotLinkTargetTypes.AddDispenseableToolsToAdvancedTool,
                                                    toolDetails.Tool.ID,
                                                    hasAdvancedToolPermission));
                                            }
                                        }
                                    }

                                    break;
                                case HotLinkObjectTypes.MasterTool:
                                    // Master tool jump items use the option's own Id as the
                                    // target.
                                    var wcfMasterTool = new WcfMasterToolGetter(conn, info.UserDefinedFieldCache)
                                        .GetByPrimaryKey(jumpTarget.Id);
                                    if (wcfMasterTool is not null)
                                    {
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            wcfMasterTool.PartNumber,
                                            HotLinkTargetTypes.JumpToMasterTool_PrimaryKey,
                                            jumpTarget.Id));
                                    }

                                    break;
                                case HotLinkObjectTypes.PersonalTool:
                                    // The personal tool is read through the service. A failure is
                                    // logged and the item is skipped.
                                    WcfPersonalTool personalTool = null;
                                    try
                                    {
                                        info.ServiceWrapper.TryServiceOp_Exception(
                                            ConditionLocations
                                                .HotLinkOptionToMenuItemConverter_TryGetPersonalToolDetails,
                                            () =>
                                            {
                                                personalTool = info.ServiceInterface.GetPersonalTool(jumpTarget.Id);
                                            });
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Write(Log.Type.ERROR,
                                            $"Error pulling personal tool from service: {ex}");
                                    }

                                    if (personalTool is not null)
                                    {
                                        // The label combines the personal tool's description with
                                        // its owner's display name.
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            $"{personalTool.Description} - {personalTool.OwnerDisplayName}",
                                            HotLinkTargetTypes.JumpToPersonalTool,
                                            personalTool.Id));
                                    }

                                    break;
                                case HotLinkObjectTypes.AdHoc:
                                    // An AdHoc jump option holds a master tool id. The item is
                                    // labelled with that master tool's part number.
                                    var adHocTool = new WcfMasterToolGetter(conn, info.UserDefinedFieldCache)
                                        .GetByPrimaryKey(jumpTarget.Id);
                                    if (adHocTool is not null)
                                    {
                                        jumpToItems.Add(new HotLinkMenuItemVM(
                                            adHocTool.PartNumber,
                                            HotLinkTargetTypes.JumpToAdHocTool,
                                            adHocTool.Id));
                                    }

                                    break;
                            }
                        }
                    }

                    // When the GUI cannot navigate between tabs, each item whose navigation
                    // operation is a tab target is removed. Items without command data or a
                    // navigation operation stay.
                    if (!info.GuiType.SupportsHotLinkTabNavigation())
                    {
                        jumpToItems.RemoveAll(j => j.CommandData?.NavigationOperation?.Type.IsTabTarget() == true);
                        forensicAuditItems.RemoveAll(j => j.CommandData?.NavigationOperation?.Type.IsTabTarget() == true);
                    }

                    // Forensics is inserted at index 0 first and Jump To after it, so Jump To ends
                    // at index 0 and Forensics at index 1. An empty list adds no submenu.
                    if (forensicAuditItems.Count > 0)
                    {
                        menu.Insert(0, new HotLinkMenuItemVM(GUIStrings.Forensics, forensicAuditItems));
                    }

                    if (jumpToItems.Count > 0)
                    {
                        menu.Insert(0, new HotLinkMenuItemVM(GUIStrings.JumpTo, jumpToItems));
                    }

                    break;
                
                case HotLinkMenuGroupTypes.ClearStatus:
                    // Produces one child per status type. Its label is the status type's display
                    // name followed by the number of options with that status, and it carries all
                    // of those options as targets. Three options with SubId 4 and one with SubId 7
                    // give two children, labelled with counts 3 and 1. Each SubId has to match the
                    // Id of a loaded status type for First to find one.
                    var reportOptions = new List<HotLinkMenuItemVM>();

                    foreach (var statusTypeGroup in typeGroup.GroupBy(tg => tg.SubId))
                    {
                        reportOptions.Add(new HotLinkMenuItemVM(
                            $"{statusTypes.First(st => st.Id == statusTypeGroup.Key).DisplayName} ({statusTypeGroup.Count().ToString()})",
                            HotLinkMenuGroupTypes.ClearStatus,
                            statusTypeGroup.Key,
                            statusTypeGroup.Select(stg => new MassEditTarget(stg.Id, stg.HomeLocationId, stg.HomeLocationId2)).ToList(), 
                            true));
                    }
                    
                    // The parent is always added here, because a ClearStatus group holds at least
                    // one option and so at least one child.
                    menu.Add(new HotLinkMenuItemVM(GUIStrings.Clear  +" " + GUIStrings.Status + ":", reportOptions));
                    break;
                case HotLinkMenuGroupTypes.Alert:
                    // The preset-profile item is offered only when exactly one Alert option was
                    // authorized, and its Id is read as an employee id. Two or more Alert options
                    // add nothing.
                    if (typeGroup.Count() == 1)
                    {
                        var employeeId = typeGroup.First().Id;
                        using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                        {
                            conn.Open();

                            var employee = new WcfEmployeeGetter(conn)
                                .GetByPrimaryKey(employeeId);
                            if (employee is not null)
                            {                            
                                menu.Add(new HotLinkMenuItemVM(
                                    employee.DisplayName,
                                    HotLinkTargetTypes.CreatePresetProfile,
                                    employee.Id));
                            }
                        }
                    }

                    break;
                case HotLinkMenuGroupTypes.MassEdit:
                {
                    // Tools, master tools and employees each get their own deactivate item, in
                    // that order. Other object types in this group are ignored.
                    var objectTypeGroups = typeGroup.GroupBy(hl => hl.ObjectType);
                    var toolGroup = objectTypeGroups.FirstOrDefault(g => g.Key == HotLinkObjectTypes.Tool);
                    var masterToolGroup = objectTypeGroups.FirstOrDefault(g => g.Key == HotLinkObjectTypes.MasterTool);
                    var employeeGroup = objectTypeGroups.FirstOrDefault(g => g.Key == HotLinkObjectTypes.Employee);

                    string message;
                    // toolCnt is a nullable int. With no tool group it is null, the comparison
                    // below is false, and the tool block is skipped.
                    var toolCnt = toolGroup?.Count();
                    if (toolCnt > 0)
                    {
                        if (toolCnt == 1)
                        {
                            WcfToolDisplay toolToDeactivate;
                            using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                            {
                                conn.Open();
                                toolToDeactivate = new WcfToolDisplayGetter(conn,
                                        info.UserDefinedFieldCache,
                                        statusTypes)
                                    .GetByPrimaryKey(toolGroup.First().Id);
                            }

                            // A single tool is offered for deactivation only if it exists, is
                            // still active, is not in a pocket, and is not ad hoc. With several
                            // tools, none of these checks are run. A tool not offered leaves the
                            // message null, and the master tools and employees are still offered.
                            if (toolToDeactivate is null || toolToDeactivate.Tool.Deactivated ||
                                toolToDeactivate.Pocket is not null ||
                                toolToDeactivate.MasterTool.IssueBehavior == IssueBehavior.AdHoc)
                            {
                                message = null;
                            }
                            else
                            {
                                message =
                                    $"{GUIStrings.Deactivate} {toolToDeactivate.MasterTool.PartNumber}";
                            }
                        }
                        else
                        {
                            // With several tools, the count message is used without loading or
                            // checking any of them.
                            message =
                                $"{GUIStrings.Deactivate}: ({toolCnt} {GUIStrings.Tools})";
                        }

                        if (message is not null)
                        {
                            // Tool targets carry each option's Id and resolved home location.
                            menu.Add(new HotLinkMenuItemVM(message,
                                HotLinkMenuGroupTypes.MassEdit,
                                -1,
                                toolGroup.Select(tg => new MassEditTarget(tg.Id, tg.HomeLocationId, -1)).ToList(),
                                true));
                        }
                    }

                    // Master tools follow the same pattern as tools, minus the pocket check.
                    var masterToolCnt = masterToolGroup?.Count() ?? 0;
                    if (masterToolCnt > 0)
                    {
                        if (masterToolCnt == 1)
                        {
                            WcfMasterTool masterToolToDeactivate;
                            using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                            {
                                conn.Open();
                                masterToolToDeactivate = new WcfMasterToolGetter(conn, info.UserDefinedFieldCache)
                                    .GetByPrimaryKey(masterToolGroup.First().Id);
                            }

                            if (masterToolToDeactivate is null || masterToolToDeactivate.Deactivated ||
                                masterToolToDeactivate.IssueBehavior == IssueBehavior.AdHoc)
                            {
                                message = null;
                            }
                            else
                            {
                                message =
                                    $"{GUIStrings.Deactivate} {masterToolToDeactivate.PartNumber}";
                            }
                        }
                        else
                        {
                            message =
                                $"{GUIStrings.Deactivate}: ({masterToolCnt} {GUIStrings.MasterTools})";
                        }

                        if (message is not null)
                        {
                            // Master tool and employee targets are MultiUseMassEditTarget
                            // instances tagged with their object type, then cast to the base type
                            // the item takes.
                            menu.Add(new HotLinkMenuItemVM(message,
                                HotLinkMenuGroupTypes.MassEdit,
                                -1,
                                masterToolGroup.Select(tg =>
                                        new MultiUseMassEditTarget(tg.Id, tg.HomeLocationId, -1, HotLinkObjectTypes.MasterTool))
                                    .Cast<MassEditTarget>().ToList(),
                                true));
                        }
                    }

                    // Employees are handled last in this group.
                    var employeeCnt = employeeGroup?.Count() ?? 0;
                    if (employeeCnt > 0)
                    {
                        if (employeeCnt == 1)
                        {
                            WcfEmployee employeeToDeactivate;
                            using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                            {
                                conn.Open();
                                employeeToDeactivate = new WcfEmployeeGetter(conn)
                                    .GetByPrimaryKey(employeeGroup.First().Id);
                            }

                            if (employeeToDeactivate is null || employeeToDeactivate.Deactivated)
                            {
                                // This break leaves the whole MassEdit case, not just the employee
                                // block. It only works because employees are handled last. Any
                                // block added after this one would be skipped whenever a single
                                // employee is missing or already deactivated.
                                break;
                            }

                            message =
                                $"{GUIStrings.Deactivate} {employeeToDeactivate.DisplayName}";
                        }
                        else
                        {
                            message =
                                $"{GUIStrings.Deactivate}: ({employeeCnt} {GUIStrings.Employees})";
                        }

                        // Several employees are offered as a count, without checking whether any
                        // of them is already deactivated.
                        menu.Add(new HotLinkMenuItemVM(message,
                            HotLinkMenuGroupTypes.MassEdit,
                            -1,
                            employeeGroup.Select(tg =>
                                    new MultiUseMassEditTarget(tg.Id, tg.HomeLocationId, -1, HotLinkObjectTypes.Employee))
                                .Cast<MassEditTarget>().ToList(),
                            true));
                    }

                    break;
                }
                case HotLinkMenuGroupTypes.Deliver:
                {
                    // Tools and personal tools share one Deliver item. Other object types in the
                    // group are not added as targets, but they still count toward the total below.
                    var tools = typeGroup.Where(t => t.ObjectType == HotLinkObjectTypes.Tool)
                        .ToList();
                    var personalTools = typeGroup.Where(pt => pt.ObjectType == HotLinkObjectTypes.PersonalTool)
                        .ToList();

                    WcfToolDisplay toolToLoadForMessaging = null;
                    using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                    {
                        conn.Open();
                        // With no active Device location type nothing can be delivered. The break
                        // leaves the Deliver case entirely, and the using block disposes the
                        // connection on the way out.
                        var liveLocationExists = new LocationDb(conn).HasActiveLocationType(LocationTypes.Device);
                        if (!liveLocationExists)
                        {
                            break;
                        }

                        // Only the first tool is loaded, and only the single-item message uses it.
                        var firstToolHotLinkOption = tools.FirstOrDefault();
                        if (firstToolHotLinkOption is not null)
                        {
                            toolToLoadForMessaging = new WcfToolDisplayGetter(conn,
                                    info.UserDefinedFieldCache,
                                    statusTypes)
                                .GetByPrimaryKey(firstToolHotLinkOption.Id);
                        }
                    }

                    string message;
                    // The count covers every option in the group, tools and personal tools alike,
                    // and is labelled as tools.
                    var toolCnt = typeGroup.Count();
                    if (toolCnt == 1)
                    {
                        // A single option that is not a Tool is looked up as a personal tool
                        // through the service.
                        if (tools.Count == 1)
                        {
                            if (toolToLoadForMessaging is null || toolToLoadForMessaging.Tool.Deactivated ||
                                toolToLoadForMessaging.MasterTool.IssueBehavior == IssueBehavior.AdHoc)
                            {
                                // A missing, deactivated or ad hoc single tool adds no Deliver
                                // item.
                                break;
                            }

                            message =
                                $"{GUIStrings.Deliver} {toolToLoadForMessaging.MasterTool.PartNumber}";
                        }
                        else
                        {
                            WcfPersonalTool personalTool = null;
                            try
                            {
                                info.ServiceWrapper.TryServiceOp_Exception(
                                    ConditionLocations
                                        .HotLinkOptionToMenuItemConverter_TryGetPersonalToolDetails,
                                    () =>
                                    {
                                        personalTool = info.ServiceInterface.GetPersonalTool(typeGroup.First().Id);
                                    });
                            }
                            catch (Exception ex)
                            {
                                Log.Write(Log.Type.ERROR,
                                    $"Error pulling personal tool from service: {ex}");
                            }

                            if (personalTool is null)
                            {
                                // If the service call fails or returns nothing, no Deliver item is
                                // added.
                                break;
                            }

                            message =
                                $"{GUIStrings.DeliverPersonalTool} {personalTool.PartNumber}";
                        }
                    }
                    else
                    {
                        message =
                            $"{GUIStrings.Deliver}: ({toolCnt} {GUIStrings.Tools})";
                    }

                    // Plain tools become MassEditTarget and personal tools become
                    // PersonalToolMassEditTarget, with tools listed first.
                    var deliverList = new List<MassEditTarget>();
                    deliverList.AddRange(tools.Select(tg =>
                        new MassEditTarget(tg.Id, tg.HomeLocationId, -1)).ToList());
                    deliverList.AddRange(personalTools.Select(ptg =>
                        new PersonalToolMassEditTarget(ptg.Id, ptg.HomeLocationId, -1)).ToList());
                    // Without a service interface the item is still added, labelled Offline, and
                    // gets false as its last argument. With a service it gets true.
                    if (info.ServiceInterface is null)
                    {
                        message = $"{message} ({GUIStrings.Offline})";
                    }

                    menu.Add(new HotLinkMenuItemVM(message,
                        HotLinkMenuGroupTypes.Deliver,
                        -1,
                        deliverList,
                        info.ServiceInterface is not null));
                    break;
                }
                case HotLinkMenuGroupTypes.CompleteProcess:
                {
                    // Same pattern as Deliver, with three differences. There is no check for an
                    // active device location. Ad hoc tools are not excluded. A single tool must
                    // carry a process status.
                    var tools = typeGroup.Where(t => t.ObjectType == HotLinkObjectTypes.Tool)
                        .ToList();
                    var personalTools = typeGroup.Where(pt => pt.ObjectType == HotLinkObjectTypes.PersonalTool)
                        .ToList();

                    WcfToolDisplay toolToLoadForMessaging = null;
                    List<WcfToolStatus> toolStatuses = null;
                    using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                    {
                        conn.Open();
                        var firstToolHotLinkOption = tools.FirstOrDefault();
                        if (firstToolHotLinkOption is not null)
                        {
                            toolToLoadForMessaging = new WcfToolDisplayGetter(conn,
                                    info.UserDefinedFieldCache,
                                    statusTypes)
                                .GetByPrimaryKey(firstToolHotLinkOption.Id);
                            // Statuses are loaded only for the first tool. A lone Tool option is
                            // that first tool, so toolStatuses is non-null whenever it is read
                            // below.
                            toolStatuses = new WcfToolStatusGetter(conn).FilterByToolId(firstToolHotLinkOption.Id);
                        }
                    }

                    string message;
                    var toolCnt = typeGroup.Count();
                    if (toolCnt == 1)
                    {
                        if (tools.Count == 1)
                        {
                            if (toolToLoadForMessaging is null || toolToLoadForMessaging.Tool.Deactivated)
                            {
                                break;
                            }

                            // The tool needs at least one status whose id, cast to ToolStatuses,
                            // is a process status. Otherwise there is nothing to complete and no
                            // item is added.
                            if (toolStatuses.FirstOrDefault(ts => ((ToolStatuses) ts.StatusID).IsToolProcessStatus()) is null)
                            {
                                break;
                            }

                            message =
                                $"{GUIStrings.Complete}: {GUIStrings.Process} {toolToLoadForMessaging.MasterTool.PartNumber}";
                        }
                        else
                        {
                            WcfPersonalTool personalTool = null;
                            try
                            {
                                info.ServiceWrapper.TryServiceOp_Exception(
                                    ConditionLocations
                                        .HotLinkOptionToMenuItemConverter_TryGetPersonalToolDetails,
                                    () =>
                                    {
                                        personalTool = info.ServiceInterface.GetPersonalTool(typeGroup.First().Id);
                                    });
                            }
                            catch (Exception ex)
                            {
                                Log.Write(Log.Type.ERROR,
                                    $"Error pulling personal tool from service: {ex}");
                            }

                            if (personalTool is null)
                            {
                                break;
                            }

                            message =
                                $"{GUIStrings.Complete}: {GUIStrings.Process} {personalTool.PartNumber}";
                        }
                    }
                    else
                    {
                        message =
                            $"{GUIStrings.Complete}: {GUIStrings.Process} ({toolCnt} {GUIStrings.Tools})";
                    }

                    var completeList = new List<MassEditTarget>();
                    completeList.AddRange(tools.Select(tg =>
                        new MassEditTarget(tg.Id, tg.HomeLocationId, -1)).ToList());
                    completeList.AddRange(personalTools.Select(ptg =>
                        new PersonalToolMassEditTarget(ptg.Id, ptg.HomeLocationId, -1)).ToList());
                    // As with Deliver, a missing service only relabels the item and flips its last
                    // argument.
                    if (info.ServiceInterface is null)
                    {
                        message = $"{message} ({GUIStrings.Offline})";
                    }

                    menu.Add(new HotLinkMenuItemVM(message,
                        HotLinkMenuGroupTypes.CompleteProcess,
                        -1,
                        completeList,
                        info.ServiceInterface is not null));
                    break;
                }
                case HotLinkMenuGroupTypes.HomeLocation:
                {
                    string message;
                    // Home-location options are treated as tools. A single option is loaded and
                    // checked; several are offered as a count without any lookup.
                    var toolCnt = typeGroup.Count();
                    if (toolCnt == 1)
                    {
                        WcfToolDisplay toolDetails;
                        using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                        {
                            conn.Open();
                            toolDetails = new WcfToolDisplayGetter(conn, info.UserDefinedFieldCache,
                                    statusTypes)
                                .GetByPrimaryKey(typeGroup.First().Id);
                        }

                        // A single tool is skipped if it is missing, if it is a child tool
                        // (ParentToolID set), or if it is ad hoc.
                        if (toolDetails is null || toolDetails.Tool.ParentToolID is not null ||
                            toolDetails.MasterTool.IssueBehavior == IssueBehavior.AdHoc)
                        {
                            break;
                        }

                        message =
                            $"{GUIStrings.ChangeHomeLocation} {toolDetails.MasterTool.PartNumber}";
                    }
                    else
                    {
                        message =
                            $"{GUIStrings.ChangeHomeLocation}: ({toolCnt} {GUIStrings.Tools})";
                    }

                    // Each target carries the option's Id and the home location resolved in the
                    // first pass.
                    menu.Add(new HotLinkMenuItemVM(message,
                        HotLinkMenuGroupTypes.HomeLocation,
                        -1,
                        typeGroup.Select(tg => new MassEditTarget(tg.Id, tg.HomeLocationId, -1)).ToList(),
                        true));
                    break;
                }
                case HotLinkMenuGroupTypes.PrintLabels:
                    // No label item is added unless printing is supported for the configured
                    // printers. The returned statusIndicator is not used here.
                    if (BarcodeLabelMaker.IsPrintSupported(info.Printers, out string statusIndicator))
                    {
                        var toolCount = typeGroup.Count();
                        if (toolCount == 1)
                        {
                            using (var conn = DalFactory.GetDbConnection(info.DbConnectionString))
                            {
                                conn.Open();
                                var toolDetails = new WcfToolDisplayGetter(conn, info.UserDefinedFieldCache,
                                        statusTypes)
                                    .GetByPrimaryKey(typeGroup.First().Id);
                                // A single tool adds nothing if its display record is missing or
                                // no print item is produced for it.
                                var item = toolDetails is null ? null : MassToolPrintTagsVM.GetHotLinkMenuItem(toolDetails.Tool,
                                    toolDetails.MasterTool);
                                if (item is not null)
                                {
                                    menu.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // Several tools pass all their options at once, and the resulting item
                            // is added as returned.
                            menu.Add(MassToolPrintTagsVM.GetHotLinkMenuItem(typeGroup.ToList()));
                        }
                    }

                    break;
            }
        }

        // Guarantees a non-empty result. If no group produced an item, the same placeholder as the
        // unsupported-GUI case is returned.
        if (menu.Count == 0)
        {
            menu.Add(new HotLinkMenuItemVM($"({GUIStrings.NoOptions})",
                new List<HotLinkMenuItemVM>(0)));
        }

        return menu;
    }
}
