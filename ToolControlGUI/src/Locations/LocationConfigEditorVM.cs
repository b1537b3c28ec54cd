/*
 * View model behind a location's configuration editor. ChangeSelection and the type-taking
 * CreateNew each open a short-lived database connection and pass the location to RefreshDisplay.
 * RefreshDisplay works out edit permissions, finds the config in effect (the location's own or an
 * ancestor's) plus a parent config to fall back to, and RefreshProperties copies its values into
 * the backing fields with one all-properties notification. Bound setters then update the fields,
 * call SetChanged and raise notifications, and ValidateProperty parses the text fields.
 * GetUpdateData turns the final state into nothing, a delete request or a full WcfConfig.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Database;
using Database.Validators;
using GuiShared;
using ToolControlGUI.AdminClient;
using ToolControlGUI.Shared;
using ToolControlSystem;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using DisplayClasses = ToolControlSystem.DisplayClasses;

namespace ToolControlGUI.Locations
{
    public class LocationConfigEditorVM : AbstractDataErrorInfoProvider, IObjectEditorSubUI, IDisposable, ILocationChildEditor
    {
        /// <summary>
        /// Supplies the connection string that every ChangeSelection and CreateNew call uses to
        /// open its own connection, which is disposed before the call returns.
        /// </summary>
        private readonly IDisplayManagerInfo mInfo;
        /// <summary>
        /// Stays -1 until a location is loaded, and is also -1 for a new unsaved location from
        /// CreateNew. It becomes the LocationId of the update and is the id attached to every
        /// ValidationError.
        /// </summary>
        private int mSelectedLocationId = -1;
        private WcfConfig mInitialConfig; // We need this to revert deletion.
        /// <summary>
        /// Config of the nearest ancestor that has one. RefreshProperties loads it when
        /// ConfigIsInherited is switched on.
        /// </summary>
        private WcfConfig mInheritedConfig;
        /// <summary>
        /// True when the config in effect belongs to a different location than the selected one.
        /// GetUpdateData then sends only a delete request instead of the field values.
        /// </summary>
        private bool mConfigIsInherited;
        private bool mHasEditPermissions;
        private bool mCanRemoveConfig;
        private Languages mDefaultLanguage;
        private AudioAlertLevel mSelectedAudioAlertLevel;
        /// <summary>
        /// Timeout and quality fields are kept as the raw text the user typed. They are parsed with
        /// TryParse in ValidateProperty and with int.Parse only in GetUpdateData.
        /// </summary>
        private string mInactivityTimeoutText;
        private string mKeylessEntryInactivityTimeoutText;
        private bool mInactivityTimeoutEnabled;
        /// <summary>
        /// Text restored when the inactivity timeout is re-enabled. It starts at the validator's
        /// minimum, so re-enabling a timeout that was loaded as 0 yields that minimum rather than
        /// 0.
        /// </summary>
        private string mPreviousInactivityTimeoutText = Database.Validators.WcfConfigValidator.MIN_INACTIVITY_TIMEOUT_SECONDS.ToString();
        private bool mKeylessEntryInactivityTimeoutEnabled;
        /// <summary>
        /// Same role as mPreviousInactivityTimeoutText, for the keyless entry timeout.
        /// </summary>
        private string mPreviousKeylessEntryInactivityTimeoutText = Database.Validators.WcfConfigValidator.MIN_INACTIVITY_TIMEOUT_SECONDS.ToString();
        private string mDrawerOpenTimeoutText;
        private string mCribSessionTimeoutText;
        /// <summary>
        /// Held in whole minutes, unlike the other timeouts, which are in seconds. The conversion
        /// happens in RefreshProperties (floor) and GetUpdateData (times 60).
        /// </summary>
        private string mAdminSessionTimeoutText_Minutes;
        private string mPortalSessionTimeoutText;
        private string mArchiveImageQuality;
        private bool mReturnOthersToolPrompt;
        private bool mRequireEmployeeSignature;
        private bool mCompleteDrawerOpenForce;
        private bool mWorkOrderEntryEnabled;
        private bool mArchiveImageOpenSaved;
        private bool mArchiveImageCloseSaved;
        private bool mLogoutAlertWarning;
        private IssuedToolLockOutMode mSelectedIssuedToolLockOut;
        private bool mCompleteCribSessionOnBadgeScan;
        private bool mRequireKitLocationInspection;
        private WorkLocationPromptOptions mSelectedWorkLocationPromptOption;
        /// <summary>
        /// Id of the "(Off)" entry appended to RebootDayOptions. RefreshProperties also picks this
        /// entry when the stored reboot minutes decode to no day.
        /// </summary>
        private const int mRebootOffDayId = -1;
        private DisplayClasses.NameId mRebootDay;
        private TimeSpan mRebootTime;
        private bool mToolCribNoAttendantSessions;
        private bool mLockerHubAllowMultiSelectReturn;
        /// <summary>
        /// Flag sets that the ToolScanAction_ and ToolConfirmOptions_ properties edit bit by bit.
        /// </summary>
        private ToolScanActionOptions mToolScanActionOptions;
        private ToolConfirmOptions mToolConfirmOptions;
        private WorkOrderUiOptions mSelectedWorkOrderUiOption;
        private bool mZoomIdEnabled;
        /// <summary>
        /// Null means the device types have not been queried yet. ChangeSelection runs the query
        /// only while this is null, so it runs at most once per instance.
        /// </summary>
        private bool? mShowRotaryTambourOptions;
        private bool? mShowKeylessEntryOptions;
        private bool mRotaryTambourBeforeSingle;
        private bool mRotaryTambourAfterSingle;

        /// <summary>
        /// Reset to false by RefreshDisplay and set to true only through SetChanged. GetUpdateData
        /// returns null while it is false.
        /// </summary>
        public bool IsChanged { get; set; }
        public event Action Changed;
        public event Action ConflictingUpdate;

        /// <summary>
        /// Reboot day options are built once here, so they follow the culture that is current when
        /// the editor is created.
        /// </summary>
        public LocationConfigEditorVM(IDisplayManagerInfo info)
        {
            mInfo = info;

            RebootDayTimeSetup();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns updates if any changes have been made in this editor, null otherwise.
        /// </summary>
        public WcfConfig GetUpdateData()
        {
            // Unchanged editor: null tells the caller there is nothing to save.
            if (!IsChanged)
            {
                return null;
            }

            // Runs before any parsing, so the int.Parse calls below are reached only when no
            // validation errors are recorded.
            if (HasValidationErrors())
            {
                throw new ToolControlValidationException(ConditionLocations.Wpf_Admin_LocationDisplay, GetValidationErrors());
            }

            // An inherited state means the location should no longer have its own config. The
            // request carries only the location id and Delete, and none of the edited fields.
            if (mConfigIsInherited)
            {
                return new WcfConfig
                {
                    LocationId = mSelectedLocationId,
                    Delete = true,
                };
            }

            // Fields are copied as edited. The admin timeout is converted back from minutes, so
            // "15" becomes 900 seconds. LogoutAlertWarning becomes 1 or 0. LocalFileServerId,
            // LockAtDrawerOpenTimeout and VerifyRequires2ndBadge are written with fixed values
            // rather than values from the loaded config. The two rotary tambour flags are merged
            // into one TambourImage mode.
            var changedSetting = new WcfConfig
            {
                Delete = false,
                LocationId = mSelectedLocationId,
                Language = mDefaultLanguage,
                InactivityTimeoutSeconds = int.Parse(mInactivityTimeoutText),
                KeylessEntryInactivityTimeoutSeconds = int.Parse(mKeylessEntryInactivityTimeoutText),
                DrawerOpenTimeoutSeconds = int.Parse(mDrawerOpenTimeoutText),
                CribSessionTimeoutSeconds = int.Parse(mCribSessionTimeoutText),
                AdminSessionTimeoutSeconds = int.Parse(mAdminSessionTimeoutText_Minutes) * 60, // Timeout is minutes->seconds.
                PortalSessionTimeoutSeconds = int.Parse(mPortalSessionTimeoutText),
                ReturnOthersToolPrompt = mReturnOthersToolPrompt,
                CompleteDrawerOpenForce = mCompleteDrawerOpenForce,
                WorkOrderEntryEnabled = mWorkOrderEntryEnabled,
                ArchiveImageQuality = int.Parse(mArchiveImageQuality),
                ArchiveImageOpenSaved = mArchiveImageOpenSaved,
                ArchiveImageCloseSaved = mArchiveImageCloseSaved,
                AudioAlertLevel = SelectedAudioAlertLevel,
                LocalFileServerId = null,
                LockAtDrawerOpenTimeout = false,
                LogOutAlertWarning = LogoutAlertWarning ? 1 : 0,
                VerifyRequires2ndBadge = false,
                RequireEmployeeSignature = mRequireEmployeeSignature,
                IssuedToolLockOut = mSelectedIssuedToolLockOut,
                CompleteCribSessionOnBadgeScan = mCompleteCribSessionOnBadgeScan,
                RequireKitLocationInspection = mRequireKitLocationInspection,
                WorkLocationPromptOptions = mSelectedWorkLocationPromptOption,
                ToolCribNoAttendantSessions = mToolCribNoAttendantSessions,
                LockerHubAllowMultiSelectReturn = mLockerHubAllowMultiSelectReturn,
                ToolScanActions = mToolScanActionOptions,
                ToolConfirms = mToolConfirmOptions,
                RebootDayTimeMinutes = RebootDayTimeMinutes,
                WorkOrderUiOption = mSelectedWorkOrderUiOption,
                ZoomIdEnabled = mZoomIdEnabled,
                TambourImage = TambourImageModesHelpers.GenerateTambourImageMode(mRotaryTambourBeforeSingle, mRotaryTambourAfterSingle),
            };

            return changedSetting;
        }

        /// <summary>
        /// Updates the display to show the defaults of the selected location.
        /// </summary>
        public void ChangeSelection(int id, bool[] permissions)
        {
            // The connection is opened and disposed within this call, and RefreshDisplay uses it
            // before it closes.
            using (var dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();

                // Establish what options should or should not be shown based on the types of locks in this system.
                if (!mShowRotaryTambourOptions.HasValue)
                {
                    // Each device's type is decoded from its serial number, and the distinct types
                    // decide which option groups are visible. Setting ShowRotaryTambourOptions
                    // stores a value in mShowRotaryTambourOptions, so later selections skip this
                    // query.
                    var deviceTypes = new Database.Getters.WcfDeviceGetter(dbConnection).GetAll()
                    .Select(d => SerialNumberValidator.GetDeviceInfoFromSerialNumber(d.SerialNumber).Type)
                    .Distinct()
                    .ToList();
                    ShowRotaryTambourOptions = deviceTypes.Any(dt => dt == LocationTypes.Wireless_Drawer_DRW_RotaryTambourHH);
                    ShowKeylessEntryOptions = deviceTypes.Any(dt => dt == LocationTypes.Wireless_Drawer_DRW_KeylessEntryHH);
                }

                // If no location has this id, RefreshDisplay receives null and leaves the current
                // display as it was. An existing location looks up its own id, so the home
                // location argument is -1.
                var newSelection = new Database.Getters.WcfLocationGetter(dbConnection).GetByPrimaryKey(id);
                RefreshDisplay(newSelection, dbConnection, permissions, -1);
            }
        }

        /// <summary>
        /// The id-only overload required by the interface is not supported here. New configs are
        /// created through the overload that takes a LocationTypes.
        /// </summary>
        public void CreateNew(int homeLocationId, bool[] permissions)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sets data as changed and fires the changed event if necessary.
        /// </summary>
        private void SetChanged()
        {
            // Changed fires only on the transition from unchanged to changed, so a series of edits
            // raises it once until RefreshDisplay resets IsChanged.
            if (!IsChanged)
            {
                IsChanged = true;
                Changed?.Invoke();
            }
        }

        /// <summary>
        /// Allows creation of a new configuration for the given type.
        /// </summary>
        public void CreateNew(LocationTypes type, int homeLocationId, bool[] permissions)
        {
            // Nothing is saved here. The editor is only filled for a location that does not exist
            // yet.
            using (var dbConnection = Database.DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                dbConnection.Open();

                // Id -1 marks the location as unsaved. RefreshDisplay then looks up the config
                // applied to homeLocationId, and because that config carries a stored location's
                // id rather than -1, the editor opens in inherited mode.
                var newLocation = new WcfLocation(type) { Id = -1 };
                RefreshDisplay(newLocation, dbConnection, permissions, homeLocationId);
            }
        }

        /// <summary>
        /// Switching this swaps the values on screen. Turning it on loads the parent's config, and
        /// turning it off restores the location's own config as loaded. When the location was
        /// loaded as inherited, mInitialConfig is null, so turning it off keeps the inherited
        /// values as the starting point for a new own config.
        /// </summary>
        public bool ConfigIsInherited
        {
            get
            {
                return mConfigIsInherited;
            }
            set
            {
                if (mConfigIsInherited != value)
                {
                    mConfigIsInherited = value;
                    // Any switch, in either direction, counts as an edit, so GetUpdateData will
                    // produce a delete request or a full config.
                    SetChanged();

                    if (value)
                    {
                        // A null parent config leaves the current values on screen; only the flag
                        // changes.
                        if (mInheritedConfig != null)
                        {
                            RefreshProperties(mInheritedConfig);
                        }
                    }
                    else
                    {
                        if (mInitialConfig != null)
                        {
                            RefreshProperties(mInitialConfig);
                        }
                    }

                    // CanEditInfo depends on this flag, so both notifications are needed for the
                    // fields to lock or unlock.
                    OnPropertyChanged(nameof(ConfigIsInherited));
                    OnPropertyChanged(nameof(CanEditInfo));
                }
            }
        }

        /// <summary>
        /// Fields are editable only with the type's edit permission and while the location uses its
        /// own config.
        /// </summary>
        public bool CanEditInfo => mHasEditPermissions && !mConfigIsInherited;


        /// <summary>
        /// Set by SetPermissions on every load.
        /// </summary>
        public bool CanRemoveConfig
        {
            get
            {
                return mCanRemoveConfig;
            }
            set
            {
                mCanRemoveConfig = value;
                OnPropertyChanged(nameof(CanRemoveConfig));
            }
        }
        
        /// <summary>
        /// Maps a location type to the permission that governs editing it. Carts and both wireless
        /// drawer types share Carts_Edit. Any other type throws, which makes RefreshDisplay throw
        /// for such a location.
        /// </summary>
        public static Permissions GetHasEditPermissions(LocationTypes locType) {
            switch (locType)
            {
                case LocationTypes.Place:
                    return Permissions.Places_Edit;
                case LocationTypes.Cart_DC2:
                case LocationTypes.Cart_DC4:
                case LocationTypes.Cart_DC4_Led:
                case LocationTypes.Cart_DC8:
                case LocationTypes.Cart_DC2_2B3U:
                case LocationTypes.Cart_DC4_3B5U:
                case LocationTypes.Wireless_Drawer_DRW_KeylessEntryHH:
                case LocationTypes.Wireless_Drawer_DRW_RotaryTambourHH:
                    return Permissions.Carts_Edit;
                case LocationTypes.Crib:
                    return Permissions.Cribs_Edit;
                default: throw new NotImplementedException($"Location type {locType} not implemented");
            }
        }

        private void SetPermissions(WcfLocation location, bool[] permissions) {
            // The permissions array is indexed by the integer value of the Permissions enum, so it
            // must be long enough to hold that index.
            mHasEditPermissions = permissions[(int)GetHasEditPermissions(location.LocationType)];
            // The root location never gets CanRemoveConfig, even with edit rights.
            CanRemoveConfig = (location.Id != ToolControlSystem.EventLog.EventLog.ROOT_LOCATION_ID) && mHasEditPermissions;
        }

        /// <summary>
        /// Refresh the display.
        /// </summary>
        private void RefreshDisplay(WcfLocation location, System.Data.Common.DbConnection dbConnection, bool[] permissions, int homeLocationId)
        {
            // A null location, such as an id that was not found, leaves every field and flag
            // unchanged.
            if (location != null)
            {
                SetPermissions(location, permissions);
                var locationGetter = new Database.Getters.WcfLocationGetter(dbConnection);
                var configGetter = new Database.Getters.WcfConfigGetter(dbConnection);
                
                // A new location (Id -1) has no config of its own yet, so it borrows the config
                // applied to its home location.
                var lookUpLocationId = (location.Id == -1) ? homeLocationId : location.Id;
                // Reset before loading. RefreshProperties writes the backing fields directly, so
                // loading does not call SetChanged.
                IsChanged = false;
                mSelectedLocationId = location.Id;
                // Returns the config in effect for the location, whether its own or an ancestor's.
                // When there is none, a blank WcfConfig is used so that every field still receives
                // a value.
                var config = configGetter.GetAppliedConfigForLocationId(lookUpLocationId);
                if (config == null)
                {
                    config = new WcfConfig();
                }

                // Ownership is decided by comparing ids. For example, selected location 12 with an
                // applied config whose LocationId is 3 counts as inherited, and the name of
                // location 3 is shown.
                mConfigIsInherited = config.LocationId != location.Id;
                if (mConfigIsInherited)
                {
                    // This config is inherited from a parent.
                    InheritedFromLocationName = locationGetter.GetByPrimaryKey(config.LocationId)?.DisplayName;
                    // There is no own config to return to, so unchecking ConfigIsInherited keeps
                    // the values currently shown.
                    mInitialConfig = null;
                    mInheritedConfig = config;
                }
                else
                {
                    // Kept so that a later switch back from inherited mode restores exactly these
                    // values.
                    mInitialConfig = config;
                    // Only supports one inheritance layer above the selected display.
                    int parentId = locationGetter.GetByChildLocationId(config.LocationId)?.Id ?? -1;
                    // The parent's applied config is fetched only so that ConfigIsInherited can
                    // preview it. A parentId of -1 means no parent location was found.
                    mInheritedConfig = configGetter.GetAppliedConfigForLocationId(parentId);
                    if (mInheritedConfig != null)
                    {
                        // When the parent config's location cannot be found, the location's own
                        // name is shown instead.
                        InheritedFromLocationName = locationGetter.GetByPrimaryKey(mInheritedConfig.LocationId)?.DisplayName ?? location.DisplayName;
                    }
                    else
                    {
                        // No config exists (ex: device location).
                        InheritedFromLocationName = location.DisplayName;
                    }
                }
                
                // Validation errors from the previous selection are cleared after the new values
                // are in place.
                RefreshProperties(config);
                ClearValidationErrors();
            }
        }

        /// <summary>
        /// Updates the displayed settings with new values.
        /// </summary>
        private void RefreshProperties(WcfConfig newSelection)
        {
            // A null config is ignored, and the current field values stay as they are.
            if (newSelection != null)
            {
                mDefaultLanguage = newSelection.Language;
                mInactivityTimeoutText = newSelection.InactivityTimeoutSeconds.ToString();
                mKeylessEntryInactivityTimeoutText = newSelection.KeylessEntryInactivityTimeoutSeconds.ToString();
                // A stored timeout of 0 seconds means disabled, so the enabled check boxes are
                // derived from the numbers.
                mInactivityTimeoutEnabled = newSelection.InactivityTimeoutSeconds != 0;
                mKeylessEntryInactivityTimeoutEnabled = newSelection.KeylessEntryInactivityTimeoutSeconds != 0;
                mDrawerOpenTimeoutText = newSelection.DrawerOpenTimeoutSeconds.ToString();
                mCribSessionTimeoutText = newSelection.CribSessionTimeoutSeconds.ToString();
                // Floored to whole minutes. For example, 930 seconds gives 15.5 and is shown as
                // "15", and GetUpdateData writes that back as 900.
                mAdminSessionTimeoutText_Minutes = Math.Floor((decimal)newSelection.AdminSessionTimeoutSeconds / 60).ToString(); // From seconds to minutes.
                mPortalSessionTimeoutText = newSelection.PortalSessionTimeoutSeconds.ToString();
                mReturnOthersToolPrompt = newSelection.ReturnOthersToolPrompt;
                mCompleteDrawerOpenForce = newSelection.CompleteDrawerOpenForce;
                mWorkOrderEntryEnabled = newSelection.WorkOrderEntryEnabled;
                mArchiveImageQuality = newSelection.ArchiveImageQuality.ToString();
                mArchiveImageOpenSaved = newSelection.ArchiveImageOpenSaved;
                mArchiveImageCloseSaved = newSelection.ArchiveImageCloseSaved;
                // Stored as an integer; any nonzero value reads as true.
                mLogoutAlertWarning = newSelection.LogOutAlertWarning != 0;
                mSelectedAudioAlertLevel = newSelection.AudioAlertLevel;
                mRequireEmployeeSignature = newSelection.RequireEmployeeSignature;
                mSelectedIssuedToolLockOut = newSelection.IssuedToolLockOut;
                mCompleteCribSessionOnBadgeScan = newSelection.CompleteCribSessionOnBadgeScan;
                mRequireKitLocationInspection = newSelection.RequireKitLocationInspection;
                mSelectedWorkLocationPromptOption = newSelection.WorkLocationPromptOptions;
                mToolCribNoAttendantSessions = newSelection.ToolCribNoAttendantSessions;
                mLockerHubAllowMultiSelectReturn = newSelection.LockerHubAllowMultiSelectReturn;
                mToolScanActionOptions = newSelection.ToolScanActions;
                mToolConfirmOptions = newSelection.ToolConfirms;
                mSelectedWorkOrderUiOption = newSelection.WorkOrderUiOption;
                mZoomIdEnabled = newSelection.ZoomIdEnabled;
                // Reboot Day/Time.
                (var dayOfWeek, var timeOfDay) = WcfConfig.RebootMinutesToDayTime(newSelection.RebootDayTimeMinutes);
                mRebootDay = RebootDayOptions.First(d => d.Id == (dayOfWeek ?? mRebootOffDayId));
                mRebootTime = timeOfDay;

                (var beforeSingle, var afterSingle) = TambourImageModesHelpers.DeconstructTamboutImageMode(newSelection.TambourImage);
                mRotaryTambourBeforeSingle = beforeSingle;
                mRotaryTambourAfterSingle = afterSingle;

                // We set all properties at once, always send the name changed alert.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Has no change notification of its own. RefreshDisplay sets it before RefreshProperties,
        /// whose all-properties notification refreshes it on screen.
        /// </summary>
        public string InheritedFromLocationName { get; set; }

        /// <summary>
        /// Setters in this class compare first and ignore equal values. Otherwise they store the
        /// value, call SetChanged, then notify the UI.
        /// </summary>
        public Languages DefaultLanguage
        {
            get
            {
                return mDefaultLanguage;
            }
            set
            {
                if (mDefaultLanguage != value)
                {
                    mDefaultLanguage = value;
                    SetChanged();
                    OnPropertyChanged(nameof(DefaultLanguage));
                }
            }
        }

        public AudioAlertLevel SelectedAudioAlertLevel
        {
            get
            {
                return mSelectedAudioAlertLevel;
            }
            set
            {
                if (mSelectedAudioAlertLevel != value)
                {
                    mSelectedAudioAlertLevel = value;
                    SetChanged();
                    OnPropertyChanged(nameof(SelectedAudioAlertLevel));
                }
            }
        }
        /// <summary>
        /// Holds text so that invalid input can stay on screen and be reported. ValidateProperty
        /// checks it for this property name.
        /// </summary>
        public string InactivityTimeoutText
        {
            get
            {
                return mInactivityTimeoutText;
            }
            set
            {
                if (mInactivityTimeoutText != value)
                {
                    mInactivityTimeoutText = value;
                    SetChanged();
                    OnPropertyChanged(nameof(InactivityTimeoutText));
                }
            }
        }
        public string KeylessEntryInactivityTimeoutText
        {
            get
            {
                return mKeylessEntryInactivityTimeoutText;
            }
            set
            {
                if (mKeylessEntryInactivityTimeoutText != value)
                {
                    mKeylessEntryInactivityTimeoutText = value;
                    SetChanged();
                    OnPropertyChanged(nameof(KeylessEntryInactivityTimeoutText));
                }
            }
        }

        /// <summary>
        /// Disabling saves the current text and writes "0". Enabling puts the saved text back. For
        /// example, "300" unchecked gives "0", and checked again gives "300". The text changes
        /// through InactivityTimeoutText, so that setter also notifies and marks the editor
        /// changed.
        /// </summary>
        public bool InactivityTimeoutEnabled
        {
            get
            {
                return mInactivityTimeoutEnabled;
            }
            set
            {
                if (mInactivityTimeoutEnabled != value)
                {
                    mInactivityTimeoutEnabled = value;
                    if (value)
                    {
                        InactivityTimeoutText = mPreviousInactivityTimeoutText;
                    }
                    else
                    {
                        mPreviousInactivityTimeoutText = mInactivityTimeoutText;
                        InactivityTimeoutText = 0.ToString();
                    }
                    SetChanged();
                    OnPropertyChanged(nameof(InactivityTimeoutEnabled));
                }
            }
        }

        /// <summary>
        /// Same save-and-restore behaviour as InactivityTimeoutEnabled, applied to the keyless
        /// entry timeout.
        /// </summary>
        public bool KeylessEntryInactivityTimeoutEnabled
        {
            get
            {
                return mKeylessEntryInactivityTimeoutEnabled;
            }
            set
            {
                if (mKeylessEntryInactivityTimeoutEnabled != value)
                {
                    mKeylessEntryInactivityTimeoutEnabled = value;
                    if (value)
                    {
                        KeylessEntryInactivityTimeoutText = mPreviousKeylessEntryInactivityTimeoutText;
                    }
                    else
                    {
                        mPreviousKeylessEntryInactivityTimeoutText = mKeylessEntryInactivityTimeoutText;
                        KeylessEntryInactivityTimeoutText = 0.ToString();
                    }
                    SetChanged();
                    OnPropertyChanged(nameof(KeylessEntryInactivityTimeoutEnabled));
                }
            }
        }

        /// <summary>
        /// Seconds as text. ValidateDrawerOpenTimeout checks the range after parsing.
        /// </summary>
        public string DrawerOpenTimeoutText
        {
            get
            {
                return mDrawerOpenTimeoutText;
            }
            set
            {
                if (mDrawerOpenTimeoutText != value)
                {
                    mDrawerOpenTimeoutText = value;
                    SetChanged();
                    OnPropertyChanged(nameof(DrawerOpenTimeoutText));
                }
            }
        }

        /// <summary>
        /// Seconds as text, validated by ValidateCribSessionTimeout.
        /// </summary>
        public string CribSessionTimeoutText
        {
            get
            {
                return mCribSessionTimeoutText;
            }
            set
            {
                if (mCribSessionTimeoutText != value)
                {
                    mCribSessionTimeoutText = value;
                    SetChanged();
                    OnPropertyChanged(nameof(CribSessionTimeoutText));
                }
            }
        }

        /// <summary>
        /// Whole minutes as text. It is validated in minutes and converted to seconds only in
        /// GetUpdateData.
        /// </summary>
        public string AdminSessionTimeoutText_Minutes
        {
            get
            {
                return mAdminSessionTimeoutText_Minutes;
            }
            set
            {
                if (mAdminSessionTimeoutText_Minutes != value)
                {
                    mAdminSessionTimeoutText_Minutes = value;
                    SetChanged();
                    OnPropertyChanged(nameof(AdminSessionTimeoutText_Minutes));
                }
            }
        }

        /// <summary>
        /// Seconds as text, validated by ValidatePortalSessionTimeout.
        /// </summary>
        public string PortalSessionTimeoutText
        {
            get
            {
                return mPortalSessionTimeoutText;
            }
            set
            {
                if (mPortalSessionTimeoutText != value)
                {
                    mPortalSessionTimeoutText = value;
                    SetChanged();
                    OnPropertyChanged(nameof(PortalSessionTimeoutText));
                }
            }
        }

        /// <summary>
        /// Text that must parse as an integer. ValidateArchiveImageQuality checks its range.
        /// </summary>
        public string ArchiveImageQuality
        {
            get
            {
                return mArchiveImageQuality;
            }
            set
            {
                if (mArchiveImageQuality != value)
                {
                    mArchiveImageQuality = value;
                    SetChanged();
                    OnPropertyChanged(nameof(ArchiveImageQuality));
                }
            }
        }

        public bool ReturnOthersToolPrompt
        {
            get
            {
                return mReturnOthersToolPrompt;
            }
            set
            {
                if (mReturnOthersToolPrompt != value)
                {
                    mReturnOthersToolPrompt = value;
                    SetChanged();
                    OnPropertyChanged(nameof(ReturnOthersToolPrompt));
                }
            }
        }

        public bool RequireEmployeeSignature
        {
            get
            {
                return mRequireEmployeeSignature;
            }
            set
            {
                if (mRequireEmployeeSignature != value)
                {
                    mRequireEmployeeSignature = value;
                    SetChanged();
                    OnPropertyChanged(nameof(RequireEmployeeSignature));
                }
            }
        }

        public bool CompleteDrawerOpenForce
        {
            get
            {
                return mCompleteDrawerOpenForce;
            }
            set
            {
                if (mCompleteDrawerOpenForce != value)
                {
                    mCompleteDrawerOpenForce = value;
                    SetChanged();
                    OnPropertyChanged(nameof(CompleteDrawerOpenForce));
                }
            }
        }

        public bool WorkOrderEntryEnabled
        {
            get
            {
                return mWorkOrderEntryEnabled;
            }
            set
            {
                if (mWorkOrderEntryEnabled != value)
                {
                    mWorkOrderEntryEnabled = value;
                    SetChanged();
                    OnPropertyChanged(nameof(WorkOrderEntryEnabled));
                }
            }
        }
        
        public bool ArchiveImageOpenSaved
        {
            get
            {
                return mArchiveImageOpenSaved;
            }
            set
            {
                if (mArchiveImageOpenSaved != value)
                {
                    mArchiveImageOpenSaved = value;
                    SetChanged();
                    OnPropertyChanged(nameof(ArchiveImageOpenSaved));
                }
            }
        }

        public bool ArchiveImageCloseSaved
        {
            get
            {
                return mArchiveImageCloseSaved;
            }
            set
            {
                if (mArchiveImageCloseSaved != value)
                {
                    mArchiveImageCloseSaved = value;
                    SetChanged();
                    OnPropertyChanged(nameof(ArchiveImageCloseSaved));
                }
            }
        }

        /// <summary>
        /// Edited as a check box and saved as 1 or 0 in LogOutAlertWarning.
        /// </summary>
        public bool LogoutAlertWarning
        {
            get
            {
                return mLogoutAlertWarning;
            }
            set
            {
                if (mLogoutAlertWarning != value)
                {
                    mLogoutAlertWarning = value;
                    SetChanged();
                    OnPropertyChanged(nameof(LogoutAlertWarning));
                }
            }
        }

        /// <summary>
        /// Enum choice copied unchanged into IssuedToolLockOut on save.
        /// </summary>
        public IssuedToolLockOutMode SelectedIssuedToolLockOut
        {
            get
            {
                return mSelectedIssuedToolLockOut;
            }
            set
            {
                if (mSelectedIssuedToolLockOut != value)
                {
                    mSelectedIssuedToolLockOut = value;
                    SetChanged();
                    OnPropertyChanged(nameof(SelectedIssuedToolLockOut));
                }
            }
        }

        public bool CompleteCribSessionOnBadgeScan
        {
            get
            {
                return mCompleteCribSessionOnBadgeScan;
            }
            set
            {
                if (mCompleteCribSessionOnBadgeScan != value)
                {
                    mCompleteCribSessionOnBadgeScan = value;
                    SetChanged();
                    OnPropertyChanged(nameof(CompleteCribSessionOnBadgeScan));
                }
            }
        }

        public bool RequireKitLocationInspection
        {
            get
            {
                return mRequireKitLocationInspection;
            }
            set
            {
                if (mRequireKitLocationInspection != value)
                {
                    mRequireKitLocationInspection = value;
                    SetChanged();
                    OnPropertyChanged(nameof(RequireKitLocationInspection));
                }
            }
        }

        /// <summary>
        /// Enum choice saved into WorkLocationPromptOptions.
        /// </summary>
        public WorkLocationPromptOptions SelectedWorkLocationPromptOption
        {
            get
            {
                return mSelectedWorkLocationPromptOption;
            }
            set
            {
                if (mSelectedWorkLocationPromptOption != value)
                {
                    mSelectedWorkLocationPromptOption = value;
                    SetChanged();
                    OnPropertyChanged(nameof(SelectedWorkLocationPromptOption));
                }
            }
        }

        /// <summary>
        /// Orders the days from the culture's first day of week. With Monday first (1), x = 0..6
        /// maps to ids 1,2,3,4,5,6,0. Ids keep the DayOfWeek numbering and only the order changes.
        /// Names come from the culture's abbreviated day names, and the Off entry with id -1 is
        /// appended last.
        /// </summary>
        private void RebootDayTimeSetup()
        {
            var options = Enumerable.Range(0, 7) // All 7 days of the week.
                .Select(x => (x + (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7) // Apply first day of week from culture.
                .Select(d => new DisplayClasses.NameId(d, CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[d])) // Names from culture
                .ToList();
            options.Add(new DisplayClasses.NameId(mRebootOffDayId, $"({GUIStrings.Off})"));
            RebootDayOptions = options;
        }

        /// <summary>
        /// RefreshProperties sets RebootDay to an element of this list, found by Id.
        /// </summary>
        public List<DisplayClasses.NameId> RebootDayOptions { get; private set; }

        /// <summary>
        /// The setter has no equality check, so every assignment marks the editor changed.
        /// RebootDayTimeMinutes is derived from this value, so it is notified too.
        /// </summary>
        public DisplayClasses.NameId RebootDay {
            get
            {
                return mRebootDay;
            }

            set
            {
                mRebootDay = value;
                OnPropertyChanged(nameof(RebootDay));
                OnPropertyChanged(nameof(RebootDayTimeMinutes));
                SetChanged();
            }
        }

        /// <summary>
        /// Like RebootDay, every assignment marks the editor changed and also notifies the derived
        /// RebootDayTimeMinutes.
        /// </summary>
        public TimeSpan RebootTime
        {
            get
            {
                return mRebootTime;
            }

            set
            {
                mRebootTime = value;
                OnPropertyChanged(nameof(RebootTime));
                OnPropertyChanged(nameof(RebootDayTimeMinutes));
                SetChanged();
            }
        }

        /// <summary>
        /// Computed on each read from the selected day id (-1 for Off) and the time. It needs
        /// RebootDay to be set, which happens only once a configuration has been loaded.
        /// </summary>
        public int? RebootDayTimeMinutes
        {
            get
            {
                return WcfConfig.RebootDayTimeToMinutes(RebootDay.Id, RebootTime);
            }
        }

        public bool ToolCribNoAttendantSessions
        {
            get
            {
                return mToolCribNoAttendantSessions;
            }
            set
            {
                if (mToolCribNoAttendantSessions != value)
                {
                    mToolCribNoAttendantSessions = value;
                    SetChanged();
                    OnPropertyChanged(nameof(ToolCribNoAttendantSessions));
                }
            }
        }

        public bool LockerHubAllowMultiSelectReturn
        {
            get
            {
                return mLockerHubAllowMultiSelectReturn;
            }
            set
            {
                if (mLockerHubAllowMultiSelectReturn != value)
                {
                    mLockerHubAllowMultiSelectReturn = value;
                    SetChanged();
                    OnPropertyChanged(nameof(LockerHubAllowMultiSelectReturn));
                }
            }
        }

        /// <summary>
        /// Sets or clears a single bit and leaves the other ToolScanActionOptions bits untouched.
        /// For example, turning this off on TransferTool|ReturnTool leaves only ReturnTool. There
        /// is no equality check, so even a repeat value marks the editor changed.
        /// </summary>
        public bool ToolScanAction_ToolCrib_TransferTool
        {
            get
            {
                return mToolScanActionOptions.HasFlag(ToolScanActionOptions.ToolCrib_TransferTool);
            }
            set
            {
                if (value)
                {
                    mToolScanActionOptions |= ToolScanActionOptions.ToolCrib_TransferTool;
                }
                else
                {
                    mToolScanActionOptions &= ~ToolScanActionOptions.ToolCrib_TransferTool;
                }
                SetChanged();
                OnPropertyChanged(nameof(ToolScanAction_ToolCrib_TransferTool));
            }
        }

        /// <summary>
        /// Same bit toggling as ToolScanAction_ToolCrib_TransferTool, for the
        /// LockerHub_TransferTool flag.
        /// </summary>
        public bool ToolScanAction_LockerHub_TransferTool
        {
            get
            {
                return mToolScanActionOptions.HasFlag(ToolScanActionOptions.LockerHub_TransferTool);
            }
            set
            {
                if (value)
                {
                    mToolScanActionOptions |= ToolScanActionOptions.LockerHub_TransferTool;
                }
                else
                {
                    mToolScanActionOptions &= ~ToolScanActionOptions.LockerHub_TransferTool;
                }
                SetChanged();
                OnPropertyChanged(nameof(ToolScanAction_LockerHub_TransferTool));
            }
        }

        /// <summary>
        /// Toggles only the LockerHub_ReturnTool bit of mToolScanActionOptions.
        /// </summary>
        public bool ToolScanAction_LockerHub_ReturnTool
        {
            get
            {
                return mToolScanActionOptions.HasFlag(ToolScanActionOptions.LockerHub_ReturnTool);
            }
            set
            {
                if (value)
                {
                    mToolScanActionOptions |= ToolScanActionOptions.LockerHub_ReturnTool;
                }
                else
                {
                    mToolScanActionOptions &= ~ToolScanActionOptions.LockerHub_ReturnTool;
                }
                SetChanged();
                OnPropertyChanged(nameof(ToolScanAction_LockerHub_ReturnTool));
            }
        }

        /// <summary>
        /// Toggles only the LockerHub_IssueTool bit of mToolScanActionOptions.
        /// </summary>
        public bool ToolScanAction_LockerHub_IssueTool
        {
            get
            {
                return mToolScanActionOptions.HasFlag(ToolScanActionOptions.LockerHub_IssueTool);
            }
            set
            {
                if (value)
                {
                    mToolScanActionOptions |= ToolScanActionOptions.LockerHub_IssueTool;
                }
                else
                {
                    mToolScanActionOptions &= ~ToolScanActionOptions.LockerHub_IssueTool;
                }
                SetChanged();
                OnPropertyChanged(nameof(ToolScanAction_LockerHub_IssueTool));
            }
        }

        /// <summary>
        /// Toggles one bit of mToolConfirmOptions, which is saved as ToolConfirms, and leaves the
        /// other confirm flags alone.
        /// </summary>
        public bool ToolConfirmOptions_LockerHub_ReturnTagScan
        {
            get
            {
                return mToolConfirmOptions.HasFlag(ToolConfirmOptions.LockerHub_ReturnTagScan);
            }
            set
            {
                if (value)
                {
                    mToolConfirmOptions |= ToolConfirmOptions.LockerHub_ReturnTagScan;
                }
                else
                {
                    mToolConfirmOptions &= ~ToolConfirmOptions.LockerHub_ReturnTagScan;
                }
                SetChanged();
                OnPropertyChanged(nameof(ToolConfirmOptions_LockerHub_ReturnTagScan));
            }
        }

        /// <summary>
        /// Toggles only the LockerHub_IssueTagScan bit of mToolConfirmOptions.
        /// </summary>
        public bool ToolConfirmOptions_LockerHub_IssueTagScan
        {
            get
            {
                return mToolConfirmOptions.HasFlag(ToolConfirmOptions.LockerHub_IssueTagScan);
            }
            set
            {
                if (value)
                {
                    mToolConfirmOptions |= ToolConfirmOptions.LockerHub_IssueTagScan;
                }
                else
                {
                    mToolConfirmOptions &= ~ToolConfirmOptions.LockerHub_IssueTagScan;
                }
                SetChanged();
                OnPropertyChanged(nameof(ToolConfirmOptions_LockerHub_IssueTagScan));
            }
        }

        /// <summary>
        /// Enum choice saved into WorkOrderUiOption.
        /// </summary>
        public WorkOrderUiOptions SelectedWorkOrderUiOption
        {
            get
            {
                return mSelectedWorkOrderUiOption;
            }
            set
            {
                if (mSelectedWorkOrderUiOption != value)
                {
                    mSelectedWorkOrderUiOption = value;
                    SetChanged();
                    OnPropertyChanged(nameof(SelectedWorkOrderUiOption));
                }
            }
        }
        public bool ZoomIdEnabled
        {
            get
            {
                return mZoomIdEnabled;
            }
            set
            {
                if (mZoomIdEnabled != value)
                {
                    mZoomIdEnabled = value;
                    SetChanged();
                    OnPropertyChanged(nameof(ZoomIdEnabled));
                }
            }
        }
        /// <summary>
        /// Controls visibility only. It never calls SetChanged, so setting it does not count as an
        /// edit, and it reads false until ChangeSelection has queried the devices.
        /// </summary>
        public bool ShowRotaryTambourOptions
        {
            get
            {
                return mShowRotaryTambourOptions.GetValueOrDefault();
            }
            set
            {
                if (mShowRotaryTambourOptions != value)
                {
                    mShowRotaryTambourOptions = value;
                    OnPropertyChanged(nameof(ShowRotaryTambourOptions));
                }
            }
        }
        /// <summary>
        /// Visibility flag for the keyless entry options, set from the same device query and
        /// likewise never marking the config as edited.
        /// </summary>
        public bool ShowKeylessEntryOptions
        {
            get
            {
                return mShowKeylessEntryOptions.GetValueOrDefault();
            }
            set
            {
                if (mShowKeylessEntryOptions != value)
                {
                    mShowKeylessEntryOptions = value;
                    OnPropertyChanged(nameof(ShowKeylessEntryOptions));
                }
            }
        }

        /// <summary>
        /// Combined with RotaryTambourAfterSingle into one TambourImage mode when the update is
        /// built.
        /// </summary>
        public bool RotaryTambourBeforeSingle
        {
            get
            {
                return mRotaryTambourBeforeSingle;
            }
            set
            {
                if (mRotaryTambourBeforeSingle != value)
                {
                    mRotaryTambourBeforeSingle = value;
                    SetChanged();
                    OnPropertyChanged(nameof(RotaryTambourBeforeSingle));
                }
            }
        }

        public bool RotaryTambourAfterSingle
        {
            get
            {
                return mRotaryTambourAfterSingle;
            }
            set
            {
                if (mRotaryTambourAfterSingle != value)
                {
                    mRotaryTambourAfterSingle = value;
                    SetChanged();
                    OnPropertyChanged(nameof(RotaryTambourAfterSingle));
                }
            }
        }

        /// <summary>
        /// Returns null when the value is valid or the property is not checked here. Each text
        /// field first has to parse as an integer. Text that does not parse gives an InvalidEntry
        /// error that carries the raw text, and text that does parse is handed to the
        /// WcfConfigValidator check, which may fill error by reference.
        /// </summary>
        protected override ValidationError ValidateProperty(string propertyName)
        {
            ValidationError error = null;

            switch (propertyName)
            {
                case nameof(InactivityTimeoutText):
                    // Non-numeric text such as "abc" stops here, and the range check is skipped.
                    if (!int.TryParse(InactivityTimeoutText, out var inactivityTimeoutRawValue))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Timeout_Inactivity, InactivityTimeoutText);
                        break;
                    }
                    WcfConfigValidator.ValidateInactivityTimeout(inactivityTimeoutRawValue, mSelectedLocationId, ref error);
                    break;
                // The keyless entry timeout reuses the inactivity field type and the same range
                // check as the main inactivity timeout.
                case nameof(KeylessEntryInactivityTimeoutText):
                    if (!int.TryParse(KeylessEntryInactivityTimeoutText, out var keylessEntryInactivityTimeoutRawValue))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Timeout_Inactivity, KeylessEntryInactivityTimeoutText);
                        break;
                    }
                    WcfConfigValidator.ValidateInactivityTimeout(keylessEntryInactivityTimeoutRawValue, mSelectedLocationId, ref error);
                    break;
                case nameof(DrawerOpenTimeoutText):
                    if (!int.TryParse(DrawerOpenTimeoutText, out var drawerOpenRawValue))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Timeout_DrawerOpen, DrawerOpenTimeoutText);
                        break;
                    }
                    WcfConfigValidator.ValidateDrawerOpenTimeout(drawerOpenRawValue, mSelectedLocationId, ref error);
                    break;
                case nameof(CribSessionTimeoutText):
                    if (!int.TryParse(CribSessionTimeoutText, out var cribSessionTimeoutTextRawValue))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Timeout_CribSession, CribSessionTimeoutText);
                        break;
                    }
                    WcfConfigValidator.ValidateCribSessionTimeout(cribSessionTimeoutTextRawValue, mSelectedLocationId, ref error);
                    break;
                // The range check receives minutes, matching what the user typed, not the seconds
                // that are saved.
                case nameof(AdminSessionTimeoutText_Minutes):
                    if (!int.TryParse(AdminSessionTimeoutText_Minutes, out var adminSessionTimeoutTextRawValue))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Timeout_AdminSession, AdminSessionTimeoutText_Minutes);
                        break;
                    }
                    WcfConfigValidator.ValidateAdminSessionTimeout_Minutes(adminSessionTimeoutTextRawValue, mSelectedLocationId, ref error);
                    break;
                case nameof(PortalSessionTimeoutText):
                    if (!int.TryParse(PortalSessionTimeoutText, out var portalSessionTimeoutTextRawValue))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Timeout_PortalSession, PortalSessionTimeoutText);
                        break;
                    }
                    WcfConfigValidator.ValidatePortalSessionTimeout(portalSessionTimeoutTextRawValue, mSelectedLocationId, ref error);
                    break;
                case nameof(ArchiveImageQuality):
                    if (!int.TryParse(ArchiveImageQuality, out var quality))
                    {
                        error = new ValidationError(mSelectedLocationId, ValidationErrorTypes.InvalidEntry, FieldTypes.Archive, ArchiveImageQuality);
                        break;
                    }
                    WcfConfigValidator.ValidateArchiveImageQuality(quality, mSelectedLocationId, ref error);
                    break;
                // Properties without a case here have no validation and always yield null.
                default:
                    break;
            }

            return error;
        }
    }
}
