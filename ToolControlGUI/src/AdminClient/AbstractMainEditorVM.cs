using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Input;
using Database;
using Database.Update;
using GuiShared.GuiUpdaters;
using ToolControlGUI.Shared;
using ToolControlSystem.Enums;
using ToolControlSystem.Interfaces;

namespace ToolControlGUI.AdminClient
{
    /// <summary>
    /// A main editor: its child editors show the selected object, with the current employee's
    /// permissions at the object's location, and report the user's changes (IsChanged). Save, New,
    /// Delete and Restore are the commands the main window binds.
    /// </summary>
    public abstract class AbstractMainEditorVM : INotifyPropertyChanged, IDisposable
    {
        private readonly List<IObjectEditorSubUI> mChildEditors = new List<IObjectEditorSubUI>();
        private readonly bool mCanRestore;
        private IScreenObject mSelectedItem;
        private bool mIsChanged;
        protected bool[] mPermissions;

        /// <summary>
        /// selectedTabIndex: the tab the editor opens on; canRestore: whether deleted objects can be
        /// restored.
        /// </summary>
        protected AbstractMainEditorVM(IDisplayManagerInfo info, int selectedTabIndex, bool canRestore)
        {
            Info = info;
            SelectedTabIndex = selectedTabIndex;
            mCanRestore = canRestore;

            SaveCommand = new AdvancedCommand(info.ErrorHandlerFactory, ConditionLocations.MainEditorVMSave)
            {
                CanExecuteDelegate = x => IsChanged,
                ExecuteDelegate = x => GetUpdate(updater =>
                {
                    updater.SendUpdateToService(Info);
                    IsChanged = false;
                })
            };
            NewCommand = new AdvancedCommand(info.ErrorHandlerFactory, ConditionLocations.MainEditorVMNew)
            {
                ExecuteDelegate = x =>
                {
                    IsChanged = true;
                    CreateNewItem(created => SelectedId = created ? -1 : SelectedId, SelectedId);
                }
            };
            DeleteCommand = DeleteOrRestoreCommand(false);
            RestoreCommand = DeleteOrRestoreCommand(true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IDisplayManagerInfo Info { get; }

        public int SelectedTabIndex { get; set; }

        /// <summary>
        /// Id of the object shown: -1 for a new one, null before the first selection.
        /// </summary>
        public int? SelectedId { get; private set; }

        public ICommand SaveCommand { get; }
        public ICommand NewCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand RestoreCommand { get; }

        public bool IsChanged
        {
            get => mIsChanged;
            set
            {
                mIsChanged = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChanged)));
            }
        }

        /// <summary>
        /// Selecting an object loads it into every child editor.
        /// </summary>
        public IScreenObject SelectedItem
        {
            get => mSelectedItem;
            set
            {
                mSelectedItem = value;
                if (value != null)
                {
                    mPermissions = GetPermissions(GetLocationIdForNewSelection(value));
                    foreach (IObjectEditorSubUI child in mChildEditors)
                    {
                        child.ChangeSelection(value.Id, mPermissions);
                    }
                    SelectedId = value.Id;
                    IsChanged = false;
                }
            }
        }

        public abstract void GetUpdate(Action<IGuiUpdaterManager> callback);

        public abstract IGuiUpdaterManager GetUpdateForDeleteOrRestore(bool restore);

        protected abstract int GetLocationIdForNewSelection(IScreenObject newSelection);

        /// <summary>
        /// Starts a new object; onCreateNewResult gets whether one was made.
        /// </summary>
        public abstract void CreateNewItem(Action<bool> onCreateNewResult, int? previouslySelectedItemId);

        public virtual bool CanAddRemoveSelectedItem() => true;

        /// <summary>
        /// Every child editor starts a new object at the home location.
        /// </summary>
        public void CreateNewItem(int homeLocationId)
        {
            mPermissions = GetPermissions(homeLocationId);
            foreach (IObjectEditorSubUI child in mChildEditors)
            {
                child.CreateNew(homeLocationId, mPermissions);
            }
        }

        protected void AddChildEditor(IObjectEditorSubUI child)
        {
            mChildEditors.Add(child);
            child.Changed += () => IsChanged = true;
        }

        public void Dispose()
        {
            foreach (IObjectEditorSubUI child in mChildEditors)
            {
                child.Dispose();
            }
        }

        private bool[] GetPermissions(int locationId)
        {
            using (DbConnection conn = DalFactory.GetDbConnection(Info.DbConnectionString))
            {
                conn.Open();
                return new LocationTreeDb(conn).GetPermissionsArray(Info.CurrentEmployee.Id, locationId);
            }
        }

        private ICommand DeleteOrRestoreCommand(bool restore) => new AdvancedCommand(Info.ErrorHandlerFactory, ConditionLocations.MainEditorVMDeleteOrRestore)
        {
            CanExecuteDelegate = x => SelectedId > 0 && (mCanRestore || !restore) && CanAddRemoveSelectedItem(),
            ExecuteDelegate = x => GetUpdateForDeleteOrRestore(restore).SendUpdateToService(Info)
        };
    }
}
