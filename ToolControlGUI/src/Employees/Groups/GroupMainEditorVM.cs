/*
 * Builds a group editor from six child editors, each registered with AddChildEditor, and assembles
 * the save and delete updates. Saving combines the info editor's group with the location-profile
 * and membership lists. A new group goes into the current location when the user holds MoveChild
 * there and its type is a valid general home location; otherwise a location picker asks for one.
 * Cancelling that picker clears IsChanged and reports failure through the callback.
 */
using GuiShared.GuiUpdaters;
using GuiShared.ViewModels;
using System;
using System.Data.Common;
using Common;
using Database;
using Database.DisplayClasses;
using Database.Getters;
using Database.Update;
using GuiShared;
using ToolControlGUI.AdminClient;
using ToolControlGUI.Locations;
using ToolControlGUI.Shared;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using ToolControlSystem.Interfaces;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using ToolControlGUI.Shared.FileManagement.Attachments;

namespace ToolControlGUI.Employees.Groups
{
  public class GroupMainEditorVM : AbstractMainEditorVM
  {
    public GroupInfoEditorVM InfoEditor { get; }
    public GroupIdCardVM IdCard { get; }
    public GroupEmployeesVM EmployeesEditor { get; }
    public GroupLocationsVM LocationsEditor { get; }
    public GroupSubscriptionsVM SubscriptionsEditor { get; }
		public AttachmentsVM AttachmentsVM { get; }

		public GroupMainEditorVM(IDisplayManagerInfo info) : base(info, 0, true)
    {
      IdCard = new GroupIdCardVM(info);
      AddChildEditor(IdCard);
      
      InfoEditor = new GroupInfoEditorVM(info);
      AddChildEditor(InfoEditor);

      LocationsEditor = new GroupLocationsVM(info);
      AddChildEditor(LocationsEditor);

      EmployeesEditor = new GroupEmployeesVM(info);
      AddChildEditor(EmployeesEditor);

      SubscriptionsEditor = new GroupSubscriptionsVM(info);
      AddChildEditor(SubscriptionsEditor);

      AttachmentsVM = new AttachmentsVM(info, WcfAttachmentInfoTransferRequest.ObjectTypes.Group);
      AddChildEditor(AttachmentsVM);
    }

    public override void GetUpdate(Action<IGuiUpdaterManager> callback)
		{
      // Each child GetUpdateData returns null when it has no edits, so unchanged profiles or
      // memberships are sent as null. Subscriptions and attachments are not part of this update.
      var group = new WcfGroupUpdate
      {
        Group = InfoEditor.Group,
        LocationProfiles = LocationsEditor?.GetUpdateData(),
        Employees = EmployeesEditor?.GetUpdateData()
      };
			
			callback(new GroupGuiUpdater(group));
		}

    public override IGuiUpdaterManager GetUpdateForDeleteOrRestore(bool restore)
		{
      // Deleting or restoring sends only the group itself, with null lists. A restore of true
      // clears Deactivated; false sets it.
      var group = new WcfGroupUpdate();
      group.Group = this.InfoEditor.Group;
      group.LocationProfiles = null;
      group.Employees = null;

      //update
      group.Group.Deactivated = !restore;

      return new GroupGuiUpdater(group);
		}

    /// <summary>
    /// Anything that is not a WcfGroup maps to location -1.
    /// </summary>
    protected override int GetLocationIdForNewSelection(IScreenObject newSelection)
    {
      WcfGroup group = newSelection as WcfGroup;
      if (group == null)
      {
        return -1;
      }
      return group.HomeLocationId;
    }

    /// <summary>
    /// Both checks must pass to skip the prompt. On that path OnCreateNewResult runs at once;
    /// otherwise it runs later, from the picker's callback.
    /// </summary>
    public override void CreateNewItem(Action<bool> OnCreateNewResult, int? previouslySelectedItemId)
    {
      using (DbConnection conn = DalFactory.GetDbConnection(Info.DbConnectionString))
      {
        conn.Open();

        //first check if current is good home location; if so, use it
        var locOperator = new LocationTreeDb(conn);
        var locGetter = new WcfLocationGetter(conn);
        WcfLocation loc = locGetter.GetByPrimaryKey(Info.CurrentLocation.Id);

        bool permCheck = locOperator.PermissionCheck(Info.CurrentEmployee.Id, Info.CurrentLocation.Id, Permissions.MoveChild);
        if (permCheck && loc.LocationType.IsValidGeneralHomeLocation())
        {
          this.CreateNewItem(Info.CurrentLocation.Id);
          OnCreateNewResult(true);
          return;
        }

        //otherwise prompt for a good home location
        new LocationTreePickerOverlayVM(Info, Permissions.MoveChild, GUIStrings.SelectHomeLocation, default, (x) => OnHomeLocationPicked(x, OnCreateNewResult)).Launch();
      }
		}

    /// <summary>
    /// Without a permissions array, adding and removing are refused.
    /// </summary>
    public override bool CanAddRemoveSelectedItem()
    {
      return this.mPermissions?[(int)Permissions.MoveChild] ?? false;
		}

    /// <summary>
    /// A null selection means the user cancelled, so no new item is created and the caller is told
    /// false.
    /// </summary>
    private void OnHomeLocationPicked(LocationTreeDisplay selection, Action<bool> OnCreateNewResult)
    {
      if (selection != null)
      {
        this.CreateNewItem(selection.Id);
        OnCreateNewResult(true);
      }
      else
      {
        IsChanged = false;
        OnCreateNewResult(false);
      }
    }
  }
}
