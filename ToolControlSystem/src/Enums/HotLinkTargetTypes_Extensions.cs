/*
 * Sorts each hotlink target type into targets that open a tab and targets that don't, so callers
 * can branch on what following a hotlink does.
 */
#region

using System;

#endregion

namespace ToolControlSystem.Enums {
    public static class HotLinkTargetTypes_Extensions {
        /// <summary>
        ///     Returns whether or not hotlinks of this type will target opening a tab.
        /// </summary>
        public static bool IsTabTarget( this HotLinkTargetTypes type ) {
            switch ( type ) {
                case HotLinkTargetTypes.DashboardTab:
                case HotLinkTargetTypes.LocationsTab:
                case HotLinkTargetTypes.GroupsTab:
                case HotLinkTargetTypes.EmployeesTab:
                case HotLinkTargetTypes.ToolsTab:
                case HotLinkTargetTypes.ToolsTabMaintenanceSubTab:
                case HotLinkTargetTypes.HistoryTabForensics:
                // Every case from DashboardTab down to here falls through to this single true
                // result.
                case HotLinkTargetTypes.ToolStatesIssuedSubTabMgdOut:
                    return true;
                case HotLinkTargetTypes.ToolsOverlay:
                case HotLinkTargetTypes.PersonalToolsOverlay:
                case HotLinkTargetTypes.EmployeeSignature:
                case HotLinkTargetTypes.IssuedToolCustodyTransferFromEmployee:
                case HotLinkTargetTypes.ToolQuantityUpdate:
                    // Overlays, the signature, custody transfer and quantity update don't open a
                    // tab.
                    return false;
                default:
                    // Any value not listed above throws with the value's name, so each new
                    // HotLinkTargetTypes member must be added to one of these groups.
                    throw new NotImplementedException( type.ToString() );
            }
        }
    }
}
