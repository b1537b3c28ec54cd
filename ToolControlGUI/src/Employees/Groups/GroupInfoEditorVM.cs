/*
 * Edits a group's basic fields and its home location. Selecting loads the group and its home
 * location; creating builds an unsaved group with Id -1 in the given location and then sets IsNew.
 * The permissions array sets CanEditInfo and CanChangeHomeLocation, and the latter gates the
 * change-home command. Assigning Group attaches a property-change handler that raises Changed once
 * per assigned group.
 */
using System;
using System.Data.Common;
using System.Windows.Input;
using Common;
using Database;
using Database.DisplayClasses;
using Database.Getters;
using Database.Update;
using GuiShared;
using GuiShared.GuiUpdaters;
using GuiShared.ViewModels;
using ToolControlGUI.AdminClient;
using ToolControlGUI.Shared;
using ToolControlGUI.Locations;
using ToolControlSystem;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using ToolControlSystem.Interfaces;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using static ToolControlOperations.BaseThreadHelper;


namespace ToolControlGUI.Employees.Groups
{
  public class GroupInfoEditorVM : NotifyPropertyChangedBase, IObjectEditorSubUI
  {
    public event Action Changed;
    public event Action ConflictingUpdate;

    #region ctor
    private readonly IDisplayManagerInfo mInfo;

    public GroupInfoEditorVM(IDisplayManagerInfo info)
    {
      mInfo = info;

      // The condition flags and handler type go to AdvancedCommand unchanged; enablement follows
      // CanChangeHomeLocation only.
      ChangeHomeLocationCommand = new AdvancedCommand(info.ErrorHandlerFactory,
                                                       ConditionLocations.ToolOut | ConditionLocations.ToolDeleted | ConditionLocations.ToolLoaned | ConditionLocations.ToolUnaccountedFor,
                                                       HandlerType.IsCriticalError)
      { CanExecuteDelegate = (x) => ChangeHomeLocationCanExecute(),
        ExecuteDelegate = (x) => ChangeHomeLocationExecute() };
    }

    
    /// <summary>
    /// Clearing Group runs its setter, which detaches the change handler from the last loaded
    /// group.
    /// </summary>
    public void Dispose()
    {
      this.Group = null;
    }
    #endregion

    #region Properties
    private bool mIsChanged = false;

    private bool mIsNew = false;
    public bool IsNew
    {
      get { return mIsNew; }
      set
      {
        if (mIsNew != value)
        {
          mIsNew = value;
          OnPropertyChanged(nameof(IsNew));
        }
      }
    }

    private WcfGroup mGroup;
    public WcfGroup Group
    {
      get { return mGroup; }
      private set
      {
        // The handler is detached from the old group first, so edits to a group no longer shown
        // cannot raise Changed.
        if (mGroup != null)
        {
          RemovePropertyChangeHandler(mGroup);
        }
        mGroup = value;
				
        // Each newly assigned group starts unchanged, so the first edit to it raises Changed once.
        mIsChanged = false;
        if (mGroup != null)
        {
          AddPropertyChangeHandler(mGroup, () =>
          {
            if (!mIsChanged)
            {
              mIsChanged = true;
              Changed?.Invoke();
            }
          });
        }
        // Raised after the handler is attached, so bound editors start working on an already
        // tracked group.
        this.OnPropertyChanged(nameof(this.Group));
      }
    }

    private LocationTreeDisplay mHomeLocation;
    public LocationTreeDisplay HomeLocation
    {
      get { return mHomeLocation; }
      set
      {
        mHomeLocation = value;
        this.OnPropertyChanged(nameof(this.HomeLocation));
      }
    }

		private bool mCanEditInfo;
		public bool CanEditInfo
    {
			get => mCanEditInfo;
			set
			{
				if (mCanEditInfo != value)
				{
					mCanEditInfo = value;
					OnPropertyChanged(nameof(CanEditInfo));
				}
			}
    }
		
		private bool mCanChangeHomeLocation;
		public bool CanChangeHomeLocation
    {
			get => mCanChangeHomeLocation;
			set
			{
				if (mCanChangeHomeLocation != value)
				{
					mCanChangeHomeLocation = value;
					OnPropertyChanged(nameof(CanChangeHomeLocation));
				}
			}
    }
    #endregion

    public void ChangeSelection(int id, bool[] permissions)
    {
			// Permissions are set before the group loads, so bindings never show the new group
			// with the previous group's rights.
			SetupPropertiesForNewSelection(permissions);
      this.IsNew = false;

      using (DbConnection conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
      {
        conn.Open();
        WcfGroup group = new WcfGroupGetter(conn).GetByPrimaryKey(id);
        this.Group = group;
        // HomeLocation is cleared first so that a group, or home location, that cannot be found
        // shows no location instead of the previous group's.
        this.HomeLocation = null;
        if (group != null)
        {
          var home = new WcfLocationGetter(conn).GetByPrimaryKey(group.HomeLocationId);
          if (home != null)
          {
            this.HomeLocation = new LocationTreeDisplay(home, -1);
          }
        }
      }
    }
		
    /// <summary>
    /// The array is indexed by the integer value of each Permissions member. A null array yields
    /// false for both, leaving the group read-only with a locked home location.
    /// </summary>
    private void SetupPropertiesForNewSelection(bool[] permissions)
    {
      CanEditInfo = permissions != null && permissions[(int)Permissions.Modify];
      CanChangeHomeLocation = permissions != null && permissions[(int)Permissions.MoveChild];
    }

    public void CreateNew(int homeLocationId, bool[] permissions)
    {
			SetupPropertiesForNewSelection(permissions);
      // Id -1 marks a group not yet stored, and it starts in the location the caller passed.
      WcfGroup group = new WcfGroup { Id = -1, HomeLocationId = homeLocationId, Name = string.Empty };
      this.Group = group;

      using (DbConnection conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
      {
        conn.Open();
        this.HomeLocation = null;
        var home = new WcfLocationGetter(conn).GetByPrimaryKey(group.HomeLocationId);
        if (home != null)
        {
          this.HomeLocation = new LocationTreeDisplay(home, -1);
        }
      }

      // IsNew is set only after the group and its home location are in place.
      IsNew = true;
    }

    #region ChangeHome Location

    public ICommand ChangeHomeLocationCommand { get; }

    private bool ChangeHomeLocationCanExecute()
    {
			return CanChangeHomeLocation;
		}

    /// <summary>
    /// The picker only offers locations where the user has MoveChild and starts at the group's
    /// current home location.
    /// </summary>
    private void ChangeHomeLocationExecute()
    {
      new LocationTreePickerOverlayVM(mInfo, Permissions.MoveChild, GUIStrings.SelectHomeLocation, this.Group.HomeLocationId, OnHomeLocationPicked).Launch();
    }

    private void OnHomeLocationPicked(LocationTreeDisplay selection)
    {
      // A null selection means the picker was cancelled, so the group and the displayed location
      // stay as they were.
      if (selection != null)
      {
        this.HomeLocation = selection;
        this.Group.HomeLocationId = selection.Id;
      }
    }
    #endregion
  }
}
