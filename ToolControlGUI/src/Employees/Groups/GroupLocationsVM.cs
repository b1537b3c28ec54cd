/*
 * Shows a tree of locations in which a profile can be chosen per location for the group, and
 * returns the chosen location and profile pairs. Selecting or creating loads picker rows from the
 * database, builds the enabled-node tree, and then copies each node's children into its picker's
 * Children. Location, profile and profile-granting updates all reload the tree, first warning when
 * unsaved choices will be lost. The three subscriptions made in the constructor are removed in
 * Dispose.
 */
using Common;
using Common.EventAggregator.Events;
using Database.Update;
using GuiShared;
using GuiShared.Events;
using GuiShared.GuiUpdaters;
using GuiShared.ViewModels;
using ToolControlGUI.Locations;
using ToolControlOperations;
using ToolControlSystem.Enums;
using ToolControlSystem.Interfaces;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Media;
using System.Windows;
using ToolControlGUI.Shared;
using Database.DisplayClasses;
using Database;
using Database.Getters;
using System.Diagnostics;
using ToolControlSystem;
using ToolControlGUI.AdminClient;
using System;

namespace ToolControlGUI.Employees.Groups
{
  public class GroupLocationsVM : NotifyPropertyChangedBase, IObjectEditorSubUI
  {
    public GroupLocationsVM(IDisplayManagerInfo info)
    {
      mInfo = info;
      mInfo.EventManager.GetEvent<LocationUpdateEvent>().Subscribe(OnLocationUpdated, ThreadOption.UIThread, true);
      mInfo.EventManager.GetEvent<ProfileUpdateEvent>().Subscribe(OnProfileUpdated, ThreadOption.UIThread, true);
      mInfo.EventManager.GetEvent<ProfilesGrantingUpdateEvent>().Subscribe(OnProfilesGrantingUpdated, ThreadOption.UIThread, true);
    }

    public void Dispose()
    {
      mInfo.EventManager.GetEvent<LocationUpdateEvent>().Unsubscribe(OnLocationUpdated);
      mInfo.EventManager.GetEvent<ProfileUpdateEvent>().Unsubscribe(OnProfileUpdated);
      mInfo.EventManager.GetEvent<ProfilesGrantingUpdateEvent>().Unsubscribe(OnProfilesGrantingUpdated);
    }

    public ObservableCollectionRange<LocationTreeNode> TreeView { get; private set; }

    public event Action Changed;
    public event Action ConflictingUpdate;

    private int mSelectedId;
    public bool IsChanged { get; set; }

    private readonly IDisplayManagerInfo mInfo;
    readonly private Stopwatch mStopWatch = new Stopwatch();

    public void ChangeSelection(int id, bool[] permissions)
    {
      RefreshDisplay(id);
    }

    public void CreateNew(int locationId, bool[] permissions)
    {
      RefreshDisplay(-1);
    }

    /// <summary>
    /// Null means no edits since the last load. Every root picker is traversed, and locations whose
    /// selected profile has Id -1 are skipped. For example, location 4 with profile 7 and location
    /// 9 with profile -1 give one relation {TargetID 4, ProfileID 7}.
    /// </summary>
    public List<WcfProfileRelation> GetUpdateData()
    {
      if (!this.IsChanged)
      {
        return null;
      }
      return this.TreeView.SelectMany(v => (v.Location as LocationTreeProfilePicker).Traverse().Where(loc => loc.SelectedProfile.Id != -1).Select(loc => new WcfProfileRelation { TargetID = loc.Id, ProfileID = loc.SelectedProfile.Id })).ToList();
    }

    private void RefreshDisplay(int groupId)
    {
      mSelectedId = groupId;
      // The flag is cleared before loading, so the first row edit after the rebuild raises
      // Changed.
      this.IsChanged = false;
      BuildTree(groupId);
    }

    private void OnSelectionChangedCallback()
    {
      if (!this.IsChanged)
      {
        this.IsChanged = true;
        Changed?.Invoke();
      }
    }

    /// <summary>
    /// Each row gets OnSelectionChangedCallback, so edits in the tree set IsChanged. The stopwatch
    /// times the whole rebuild for the log line.
    /// </summary>
    private void BuildTree(int selectedGroupId)
    {
      mStopWatch.Restart();
      List<LocationTreeProfilePicker> pickersList;
      using (DbConnection conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
      {
        conn.Open();
        pickersList = new GroupsLocationsProfilesDb(conn).GetLocationsTreeProfilePickerForGroup(selectedGroupId, mInfo.CurrentEmployee.Id, OnSelectionChangedCallback);
      }
      // The tree is replaced wholesale, and the property change is raised only after the picker
      // children are wired.
      TreeView = TreeBuilder.BuildEnabledNodeTree(pickersList);
			foreach(var node in TreeView)
      {
        AssignTreeNodeChildrenToPickerChildren(node);
      }

      OnPropertyChanged(nameof(TreeView));
      mStopWatch.Stop();
      Log.Write($"Build G-L tree took {mStopWatch.ElapsedMilliseconds} msecs");
    }

    /// <summary>
    /// Recurses depth-first, making each picker's Children list match its tree node's children in
    /// the same order.
    /// </summary>
    private void AssignTreeNodeChildrenToPickerChildren(LocationTreeNode node)
    {
      ((LocationTreeProfilePicker)node.Location).Children = node.Children.Select(c => c.Location as LocationTreeProfilePicker).ToList();
      foreach (var child in node.Children)
      {
        AssignTreeNodeChildrenToPickerChildren(child);
      }
    }

		private void OnLocationUpdated(int updatedId)
    {
      UpdatedLoseChanges();
    }

    private void OnProfileUpdated(int id)
    {
      UpdatedLoseChanges();
    }

    private void OnProfilesGrantingUpdated(int id)
    {
			UpdatedLoseChanges();
		}

		/// <summary>
		/// Unlike GroupEmployeesVM, pending edits are not kept: the user is told, and the display
		/// is reloaded for the same group regardless.
		/// </summary>
		private void UpdatedLoseChanges()
    {
      if (IsChanged)
      {
        new MessageOverlayVM(GUIStrings.UpdateWhileEditingLoseChanges, mInfo, null).Launch();
      }
      RefreshDisplay(mSelectedId);
    }

  }
}
