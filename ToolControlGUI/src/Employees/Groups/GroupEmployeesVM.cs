/*
 * Shows one group's candidate employees as a filterable, sortable list with a membership flag on
 * each row, and reports the chosen member ids. Selecting or creating a group stores its id, clears
 * IsChanged and rebuilds the list from the database. The loader gets the result of a permission
 * check on the group's home location. Each row calls back into this view model when it changes;
 * the first change sets IsChanged and raises Changed. An employee update reloads the list, unless
 * unsaved edits exist, in which case ConflictingUpdate is raised instead.
 */
using Common;
using Common.EventAggregator.Events;
using Database.Update;
using GuiShared.Events;
using ToolControlSystem.Interfaces;
using ToolControlSystem.LocalizedText;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using ToolControlGUI.Shared;
using Database;
using Database.Getters;
using Database.DisplayClasses;
using ToolControlGUI.AdminClient;
using ToolControlOperations;
using System.Windows.Data;
using ToolControlSystem.Enums;

namespace ToolControlGUI.Employees.Groups
{
  public class GroupEmployeesVM : AbstractFilteredDataGridColumns, IObjectEditorSubUI
  {
    public GroupEmployeesVM(IDisplayManagerInfo info) : base(info)
    {
      // Handlers run on the UI thread; Dispose removes this subscription, so the two must stay
      // paired.
      mInfo.EventManager.GetEvent<EmployeeUpdateEvent>().Subscribe(OnEmployeeUpdated, ThreadOption.UIThread, true);
    }

    public override void Dispose()
    {
      mInfo.EventManager.GetEvent<EmployeeUpdateEvent>().Unsubscribe(OnEmployeeUpdated);
      base.Dispose();
    }

    /// <summary>
    /// ProfilePickerView is null until the first group has been loaded, so a filter change before
    /// then does nothing.
    /// </summary>
    protected override void OnFilterRefresh()
    {
      ICollectionView view = this.ProfilePickerView;
      if (view == null)
      {
        return;
      }
      BaseThreadHelper.RefreshOnUIThread(view);
    }

    public string HeaderText { get { return GUIStrings.Employee; } }

    public ICollectionView ProfilePickerView { get; private set; }

    private CollectionViewSource mProfilePickerCollection;

    public event Action Changed;
    public event Action ConflictingUpdate;

    private int mSelectedId;

    public bool IsChanged { get; set; }

    /// <summary>
    /// The permissions argument is not used here; what the list may edit comes from the database
    /// check in UpdateCollectionView.
    /// </summary>
    public void ChangeSelection(int id, bool[] permissions)
    {
      RefreshDisplay(id);
    }

    public void CreateNew(int locationId, bool[] permissions)
    {
      // -1 stands for a group not yet saved; UpdateCollectionView turns a missing group into home
      // location -1.
      RefreshDisplay(-1);
    }

    private void RefreshDisplay(int groupId)
    {
      mSelectedId = groupId;
      IsChanged = false;
      UpdateCollectionView(groupId);
    }

    /// <summary>
    /// Returning null lets the caller tell "no edits" apart from "no members", which is an empty
    /// list. Source is read on the UI thread, where the CollectionViewSource was built. The result
    /// is taken from the whole source list, so rows hidden by the filter still count. For example,
    /// rows 3 (member), 5 (not a member) and 8 (member) give [3, 8].
    /// </summary>
    public List<int> GetUpdateData()
    {
      if (!IsChanged)
      {
        return null;
      }

      return ThreadHelper.LaunchOnUIThreadWithExceptionsOnCallingThread<List<ObjectIsMemberDisplay>>(() =>
      {
        return mProfilePickerCollection.Source as List<ObjectIsMemberDisplay>;
      })
      .Where(obj => obj.IsMember)
      .Select(obj => obj.ObjectId)
      .ToList();
    }

    private void UpdateCollectionView(int groupId)
    {
      List<ObjectIsMemberDisplay> items;
      using (DbConnection conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
      {
        conn.Open();

        //check permissions to see if we can add employees to this group
        var group = new WcfGroupGetter(conn).GetByPrimaryKey(groupId);
        // A missing group, such as one from CreateNew with id -1, falls back to location id -1 for
        // the permission check.
        int homeLocationId = group?.HomeLocationId ?? -1;

        // All three flags are combined into one mask for a single PermissionCheck call, and the
        // result is handed to the loader.
        bool permittedByLevel =
          new LocationTreeDb(conn).PermissionCheck(mInfo.CurrentEmployee.Id, homeLocationId,
                                                    Permissions.Grant | Permissions.Modify | Permissions.Delete);
						
				EmployeesGroupsDb db = new EmployeesGroupsDb(conn);
        //gather list of employees who might be members of the group
        items = db.GetEmployeeMembersWithDisplayForGroup(groupId, mInfo.CurrentEmployee.Id, permittedByLevel,
                                                                            OnSelectionChangedCallback);
      }

      //now update the ui
      ThreadHelper.LaunchOnUIThreadWithExceptionsOnCallingThread(() =>
      {
        SortDescription? sort = this.ProfilePickerView?.SortDescriptions.FirstOrDefault();
        mProfilePickerCollection = new CollectionViewSource { Source = items };
        this.ProfilePickerView = mProfilePickerCollection.View;
        this.ProfilePickerView.Filter = ListViewFilter;
        this.OnPropertyChanged(nameof(this.ProfilePickerView));
        if (sort.HasValue)
        {
          this.ProfilePickerView.SortDescriptions.Add(sort.Value);
        }
        else
        {
          this.ProfilePickerView.SortDescriptions.Add(new SortDescription(nameof(ObjectIsMemberDisplay.ObjectName), ListSortDirection.Ascending));
        }
      });
    }
		
    /// <summary>
    /// Rows whose IsVisible is false are dropped before the shared FilterPredicate from the base
    /// class is consulted.
    /// </summary>
    private bool ListViewFilter(object item)
    {
      ObjectIsMemberDisplay display = item as ObjectIsMemberDisplay;
      if (display == null || !display.IsVisible) { return false; }
      return FilterPredicate(item);
    }
		
    /// <summary>
    /// Only the first edit after a load raises Changed; later edits leave IsChanged set and raise
    /// nothing until RefreshDisplay clears it.
    /// </summary>
    private void OnSelectionChangedCallback()
    {
      if (!IsChanged)
      {
        IsChanged = true;
        Changed?.Invoke();
      }
    }

    /// <summary>
    /// Any employee update triggers this, whichever id changed. With pending edits nothing is
    /// reloaded, and the decision is left to ConflictingUpdate listeners.
    /// </summary>
    private void OnEmployeeUpdated(int updatedId)
    {
      if (IsChanged)
      {
        ConflictingUpdate?.Invoke();
        return;
      }

      RefreshDisplay(mSelectedId);
    }
  }
}
