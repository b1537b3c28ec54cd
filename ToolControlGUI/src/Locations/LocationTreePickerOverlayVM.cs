/*
 * Every location is loaded once, at construction, on a single connection, and each one is enabled
 * only when LocationTreeDb's permission check passes for the current employee. The flat list is
 * then built into a tree, and the initial location is preselected if it is found. Pick, Cancel and
 * a timeout all go through Close, each passing an action that invokes the callback.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows.Input;
using Database;
using Database.Getters;
using Database.Update;
using GuiShared.ViewModels;
using ToolControlGUI.Shared;
using ToolControlOperations;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;

namespace ToolControlGUI.Locations
{
    /// <summary>
    /// Asks for a location: the location tree, where only the locations at which the current employee
    /// holds the required permission can be picked. Calls back with the pick, or null when cancelled.
    /// </summary>
    public class LocationTreePickerOverlayVM : AbstractOverlayVM
    {
        /// <summary>
        /// Receives the picked location, or null for a cancel or a timeout.
        /// </summary>
        private readonly Action<LocationTreeDisplay> mOnPicked;

        public LocationTreePickerOverlayVM(IDisplayManagerInfo info, Permissions requiredPermission, string prompt, int? initialLocationId, Action<LocationTreeDisplay> onPicked)
            : base(info, 0)
        {
            Prompt = prompt;
            mOnPicked = onPicked;

            List<LocationTreeDisplay> items;
            using (DbConnection conn = DalFactory.GetDbConnection(info.DbConnectionString))
            {
                conn.Open();
                var locationTree = new LocationTreeDb(conn);
                // This runs one permission query per location. A location that fails the check
                // still appears in the tree, so the hierarchy stays whole, but it cannot be
                // picked.
                items = new WcfLocationGetter(conn).GetAll()
                    .Select(l => new LocationTreeDisplay(l, -1) { IsEnabled = locationTree.PermissionCheck(info.CurrentEmployee.Id, l.Id, requiredPermission) })
                    .ToList();
            }
            Locations = TreeBuilder.BuildEnabledNodeTree(items);

            // The tree opens with the initial location selected.
            LocationTreeNode initial = TreeBuilder.AllNodes(Locations).FirstOrDefault(n => n.Location.Id == initialLocationId);
            // When nothing matches (a null initialLocationId or an unknown id), nothing is
            // selected and Pick stays disabled until the user selects a node.
            if (initial != null)
            {
                initial.IsSelected = true;
            }

            // When nothing is selected, Selected is null and the null-conditional check makes
            // CanExecute false; a selected but disabled node is refused too.
            PickCommand = new SimpleCommand
            {
                CanExecuteDelegate = x => Selected?.IsEnabled == true,
                ExecuteDelegate = x => Close(() => mOnPicked(Selected.Location))
            };
            CancelCommand = new SimpleCommand { ExecuteDelegate = x => OnTimeout() };
        }

        public string Prompt { get; }

        public ObservableCollectionRange<LocationTreeNode> Locations { get; }

        /// <summary>
        /// The whole tree is walked on each read, parents before children, so if several nodes are
        /// marked, the first in that order wins.
        /// </summary>
        public LocationTreeNode Selected => TreeBuilder.AllNodes(Locations).FirstOrDefault(n => n.IsSelected);

        public ICommand PickCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// CancelCommand reuses this method, so a cancel and a timeout both report null to the
        /// caller.
        /// </summary>
        protected override void OnTimeout() => Close(() => mOnPicked(null));
    }
}
