namespace ToolControlSystem.LocalizedText {
    using System;
    
    
    public partial class GUIStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to https://&lt;service-path&gt;.
        /// </summary>
        public static string HttpsServicePathOverride {
            get {
                return ResourceManager.GetString("HttpsServicePathOverride", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to streaming/&lt;installation-id&gt;/.
        /// </summary>
        public static string HttpsStreamingPath {
            get {
                return ResourceManager.GetString("HttpsStreamingPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to https://&lt;streaming-path&gt;.
        /// </summary>
        public static string HttpsStreamingPathOverride {
            get {
                return ResourceManager.GetString("HttpsStreamingPathOverride", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hub tools must be in compartments or kits.
        /// </summary>
        public static string HubToolMustBeInCompartmentOrKit {
            get {
                return ResourceManager.GetString("HubToolMustBeInCompartmentOrKit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hue.
        /// </summary>
        public static string HueHistogram {
            get {
                return ResourceManager.GetString("HueHistogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HW Info.
        /// </summary>
        public static string HwInfo {
            get {
                return ResourceManager.GetString("HwInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I accept.
        /// </summary>
        public static string IAccept {
            get {
                return ResourceManager.GetString("IAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        public static string IdentificationAbbreviation {
            get {
                return ResourceManager.GetString("IdentificationAbbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Idle Time.
        /// </summary>
        public static string IdleTime {
            get {
                return ResourceManager.GetString("IdleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string Ignore {
            get {
                return ResourceManager.GetString("Ignore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brightness.
        /// </summary>
        public static string ImageBrightness {
            get {
                return ResourceManager.GetString("ImageBrightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To perform Image Diagnostics...
        ///Open the drawer(s)
        ///Verify no product is in the compartments
        ///Indicate the drawer(s) that are opened.
        ///Click start
        ///(Note: rescanning individual images within the test is possible)..
        /// </summary>
        public static string ImageDiagnosticsLockedInstructions {
            get {
                return ResourceManager.GetString("ImageDiagnosticsLockedInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To perform Image Diagnostics....
        ///Pull the drawer out
        ///Insert an ILW
        ///Insert pinnacle ring with the pit side up
        ///Select Read Serial Number, once the number and type have been identified...Accept the Serial Number...
        ///Select “Start” to test...all images.
        ///(Note: rescanning individual images within the test is also possible).
        /// </summary>
        public static string ImageDiagnosticsUnlockedInstructions {
            get {
                return ResourceManager.GetString("ImageDiagnosticsUnlockedInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image processing error: {0}
        ///Unexpected compartments on lockboard image: {1}.
        /// </summary>
        public static string ImageFileFormatErrorMessage {
            get {
                return ResourceManager.GetString("ImageFileFormatErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image not associated with an event.
        /// </summary>
        public static string ImageNotAssociatedWithEvent {
            get {
                return ResourceManager.GetString("ImageNotAssociatedWithEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the ROI in the image.
        /// </summary>
        public static string ImageViewRoiSelectPrompt {
            get {
                return ResourceManager.GetString("ImageViewRoiSelectPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: Some units are in Hz. Your database will be permanently updated to be consistent with the other units in Us Recommended system...Do you want to continue?.
        /// </summary>
        public static string ImportedUnitsWarning {
            get {
                return ResourceManager.GetString("ImportedUnitsWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected file is too large to import. Select a different file or select another import method..
        /// </summary>
        public static string ImportFileTooLargeForRemote {
            get {
                return ResourceManager.GetString("ImportFileTooLargeForRemote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing.
        /// </summary>
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Legacy Database.
        /// </summary>
        public static string ImportLegacyDatabase {
            get {
                return ResourceManager.GetString("ImportLegacyDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import License.
        /// </summary>
        public static string ImportLicenseFile {
            get {
                return ResourceManager.GetString("ImportLicenseFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wait for kit updates to fully load on the touch panel before pressing the select button.
        ///.
        /// </summary>
        public static string ImportSelectorNote {
            get {
                return ResourceManager.GetString("ImportSelectorNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: This will overwrite any locally identified file. Continue?
        ///.
        /// </summary>
        public static string ImportUpdaterWarning {
            get {
                return ResourceManager.GetString("ImportUpdaterWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Improper insertion of storage drawer may cause requirement for software reset. Insert storage drawers as directed..
        /// </summary>
        public static string ImproperUseWillAffectSystemOperation {
            get {
                return ResourceManager.GetString("ImproperUseWillAffectSystemOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactivity Timeout.
        /// </summary>
        public static string InactivityTimeoutLabel {
            get {
                return ResourceManager.GetString("InactivityTimeoutLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include.
        /// </summary>
        public static string Include {
            get {
                return ResourceManager.GetString("Include", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Includes deactivated tools at sub-locations.
        /// </summary>
        public static string IncludesDeactivatedToolsAtSubLocation {
            get {
                return ResourceManager.GetString("IncludesDeactivatedToolsAtSubLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete.
        /// </summary>
        public static string Incomplete {
            get {
                return ResourceManager.GetString("Incomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column is incomplete.
        /// </summary>
        public static string IncompleteColumn {
            get {
                return ResourceManager.GetString("IncompleteColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete drawer scan.
        /// </summary>
        public static string IncompleteDrawerScan {
            get {
                return ResourceManager.GetString("IncompleteDrawerScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect.
        /// </summary>
        public static string Incorrect {
            get {
                return ResourceManager.GetString("Incorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect PIN Code.
        /// </summary>
        public static string IncorrectPinCode {
            get {
                return ResourceManager.GetString("IncorrectPinCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect tool scanned. Try again..
        /// </summary>
        public static string IncorrectToolScanned {
            get {
                return ResourceManager.GetString("IncorrectToolScanned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase.
        /// </summary>
        public static string Increase {
            get {
                return ResourceManager.GetString("Increase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increasing.
        /// </summary>
        public static string Increasing {
            get {
                return ResourceManager.GetString("Increasing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increment Current Quantity.
        /// </summary>
        public static string IncrementCurrentQuantity {
            get {
                return ResourceManager.GetString("IncrementCurrentQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Individual.
        /// </summary>
        public static string Individual {
            get {
                return ResourceManager.GetString("Individual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inherited from parent.
        /// </summary>
        public static string InheritedFromParent {
            get {
                return ResourceManager.GetString("InheritedFromParent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inherit Options From:.
        /// </summary>
        public static string InheritOptionsFrom {
            get {
                return ResourceManager.GetString("InheritOptionsFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing.
        /// </summary>
        public static string Initializing {
            get {
                return ResourceManager.GetString("Initializing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the maintenance period start date to . This ensures that the tool maintenance due date is calculated from the starting point of this new maintenance period..
        /// </summary>
        public static string InitialMaintenancePeriodExplanation {
            get {
                return ResourceManager.GetString("InitialMaintenancePeriodExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial Maintenance Period.
        /// </summary>
        public static string InitialMaintenancePeriodTitle {
            get {
                return ResourceManager.GetString("InitialMaintenancePeriodTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (In Kit).
        /// </summary>
        public static string InKitAbbrev {
            get {
                return ResourceManager.GetString("InKitAbbrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inline.
        /// </summary>
        public static string Inline {
            get {
                return ResourceManager.GetString("Inline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Process.
        /// </summary>
        public static string InProcess {
            get {
                return ResourceManager.GetString("InProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inspect.
        /// </summary>
        public static string Inspect {
            get {
                return ResourceManager.GetString("Inspect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installation ID.
        /// </summary>
        public static string InstallationId {
            get {
                return ResourceManager.GetString("InstallationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install Shelves.
        /// </summary>
        public static string InstallShelves {
            get {
                return ResourceManager.GetString("InstallShelves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1. Insert long leg of shelf support (lip) through back hole, then down the slot until fully seated.
        ///2. Press down until the shelf fits securely in the area between the two animated holes at the top.
        ///3. Repeat steps 1 and 2 for the 2nd shelf support..
        /// </summary>
        public static string InstallShelvesInstructions {
            get {
                return ResourceManager.GetString("InstallShelvesInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Middle wall divider must be installed.
        /// </summary>
        public static string InstallTambourMiddleDividerLegend {
            get {
                return ResourceManager.GetString("InstallTambourMiddleDividerLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Another instance is already running. Only one instance can run.
        /// </summary>
        public static string InstanceAlreadyRunning {
            get {
                return ResourceManager.GetString("InstanceAlreadyRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instances.
        /// </summary>
        public static string Instances {
            get {
                return ResourceManager.GetString("Instances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instructions.
        /// </summary>
        public static string Instructions {
            get {
                return ResourceManager.GetString("Instructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient read/write/delete permissions..
        /// </summary>
        public static string InsufficientPermissions {
            get {
                return ResourceManager.GetString("InsufficientPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal Network.
        /// </summary>
        public static string InternalNetwork {
            get {
                return ResourceManager.GetString("InternalNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid.
        /// </summary>
        public static string Invalid {
            get {
                return ResourceManager.GetString("Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking this box will invalidate any confirmations previously made during inventory audits..
        /// </summary>
        public static string InvalidatesAuditConfirmations {
            get {
                return ResourceManager.GetString("InvalidatesAuditConfirmations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid parameter entry.
        /// </summary>
        public static string InvalidParameter {
            get {
                return ResourceManager.GetString("InvalidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid report type.
        /// </summary>
        public static string InvalidReportType {
            get {
                return ResourceManager.GetString("InvalidReportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Scan.
        /// </summary>
        public static string InvalidScan {
            get {
                return ResourceManager.GetString("InvalidScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid barcode for selected work location.
        /// </summary>
        public static string InvalidScanForWorkLocation {
            get {
                return ResourceManager.GetString("InvalidScanForWorkLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory.
        /// </summary>
        public static string Inventory {
            get {
                return ResourceManager.GetString("Inventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Member.
        /// </summary>
        public static string IsMember {
            get {
                return ResourceManager.GetString("IsMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to isolated.
        /// </summary>
        public static string IsolatedColumn {
            get {
                return ResourceManager.GetString("IsolatedColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is isolated..
        /// </summary>
        public static string IsolatedDot {
            get {
                return ResourceManager.GetString("IsolatedDot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 
        ///is isolated.
        ///.
        /// </summary>
        public static string IsolatedRow {
            get {
                return ResourceManager.GetString("IsolatedRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Behavior.
        /// </summary>
        public static string IssueBehavior {
            get {
                return ResourceManager.GetString("IssueBehavior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued.
        /// </summary>
        public static string Issued {
            get {
                return ResourceManager.GetString("Issued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to issued at.
        /// </summary>
        public static string IssuedAt {
            get {
                return ResourceManager.GetString("IssuedAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Devices.
        /// </summary>
        public static string IssuedDevices {
            get {
                return ResourceManager.GetString("IssuedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued state overrides are not supported for this type of tool.
        /// </summary>
        public static string IssuedStateOverrideNotSupported {
            get {
                return ResourceManager.GetString("IssuedStateOverrideNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Tool Is Locked Out.
        /// </summary>
        public static string IssuedToolLockOut {
            get {
                return ResourceManager.GetString("IssuedToolLockOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Tool Lockout.
        /// </summary>
        public static string IssuedToolLockOutConfiguration {
            get {
                return ResourceManager.GetString("IssuedToolLockOutConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Tool Past Due.
        /// </summary>
        public static string IssuedToolPastDue {
            get {
                return ResourceManager.GetString("IssuedToolPastDue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Tool Past Due Note.
        /// </summary>
        public static string IssuedToolPastDueNote {
            get {
                return ResourceManager.GetString("IssuedToolPastDueNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Tools.
        /// </summary>
        public static string IssuedTools {
            get {
                return ResourceManager.GetString("IssuedTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allows this setting to be read by devices (i.e. lockboards).
        /// </summary>
        public static string IssuedToolStatusLockOutAppliesToDevices {
            get {
                return ResourceManager.GetString("IssuedToolStatusLockOutAppliesToDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued tool is locked out.
        /// </summary>
        public static string IssuedToolStatusLockoutForbiddenWarning {
            get {
                return ResourceManager.GetString("IssuedToolStatusLockoutForbiddenWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued tool status prevents issue.
        /// </summary>
        public static string IssuedToolStatusLockoutIssueWarning {
            get {
                return ResourceManager.GetString("IssuedToolStatusLockoutIssueWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued tool status is locked out. Unable to set issued tool status.
        /// </summary>
        public static string IssuedToolStatusLockoutSetStatusWarning {
            get {
                return ResourceManager.GetString("IssuedToolStatusLockoutSetStatusWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issued Users.
        /// </summary>
        public static string IssuedUsers {
            get {
                return ResourceManager.GetString("IssuedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the maintenance period start date to . This ensures that the tool maintenance due date is calculated from the starting point of this new maintenance period. The tool maintenance due date is also calculated based on the Initial Due Date rule. If the issued tool&apos;s calibration is due within , tools can be added to this kit, but the entire kit cannot be issued until calibration is completed..
        /// </summary>
        public static string IssueMaintenancePeriodExplanation {
            get {
                return ResourceManager.GetString("IssueMaintenancePeriodExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Pending.
        /// </summary>
        public static string IssuePending {
            get {
                return ResourceManager.GetString("IssuePending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Resolved.
        /// </summary>
        public static string IssueResolved {
            get {
                return ResourceManager.GetString("IssueResolved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Rules.
        /// </summary>
        public static string IssueRules {
            get {
                return ResourceManager.GetString("IssueRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Rules are used to evaluate the issued tool&apos;s current status. Use the Issue Rule Updater to test changes to Issue Rules..
        /// </summary>
        public static string IssueRulesDiagnosticReportDescription {
            get {
                return ResourceManager.GetString("IssueRulesDiagnosticReportDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Rule Updater.
        /// </summary>
        public static string IssueRuleUpdater {
            get {
                return ResourceManager.GetString("IssueRuleUpdater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue State Override.
        /// </summary>
        public static string IssueStateOverride {
            get {
                return ResourceManager.GetString("IssueStateOverride", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Tools Filtered.
        /// </summary>
        public static string IssueToolsFiltered {
            get {
                return ResourceManager.GetString("IssueToolsFiltered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuing Previous Inventory.
        /// </summary>
        public static string IssuingPreviousInventory {
            get {
                return ResourceManager.GetString("IssuingPreviousInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Another item is already assigned to this compartment. Enter a different compartment number..
        /// </summary>
        public static string ItemAlreadyAssignedToCompartment {
            get {
                return ResourceManager.GetString("ItemAlreadyAssignedToCompartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item currently issued and cannot be returned.
        ///.
        /// </summary>
        public static string ItemCurrentlyIssuedAndCannotBeReturnedWarning {
            get {
                return ResourceManager.GetString("ItemCurrentlyIssuedAndCannotBeReturnedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Not Found.
        /// </summary>
        public static string ItemNotFound {
            get {
                return ResourceManager.GetString("ItemNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Number.
        /// </summary>
        public static string ItemNumber {
            get {
                return ResourceManager.GetString("ItemNumber", resourceCulture);
            }
        }
        
        public static string ItemRemovedByUpdate {
            get {
                return ResourceManager.GetString("ItemRemovedByUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items.
        /// </summary>
        public static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items Behind Closed Doors.
        /// </summary>
        public static string ItemsBehindClosedDoors {
            get {
                return ResourceManager.GetString("ItemsBehindClosedDoors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items to Leave.
        /// </summary>
        public static string ItemsToLeave {
            get {
                return ResourceManager.GetString("ItemsToLeave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items to Take.
        /// </summary>
        public static string ItemsToTake {
            get {
                return ResourceManager.GetString("ItemsToTake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items with Attached Tags.
        /// </summary>
        public static string ItemsWithAttachedTags {
            get {
                return ResourceManager.GetString("ItemsWithAttachedTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items with Missing Tags.
        /// </summary>
        public static string ItemsWithMissingTags {
            get {
                return ResourceManager.GetString("ItemsWithMissingTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Will Be Issued To You.
        /// </summary>
        public static string ItemWillBeIssuedToYou {
            get {
                return ResourceManager.GetString("ItemWillBeIssuedToYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IT Menu.
        /// </summary>
        public static string ITMenu {
            get {
                return ResourceManager.GetString("ITMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Join Request.
        /// </summary>
        public static string JoinRequest {
            get {
                return ResourceManager.GetString("JoinRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jump To.
        /// </summary>
        public static string JumpTo {
            get {
                return ResourceManager.GetString("JumpTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jump to Process Start Screen.
        /// </summary>
        public static string JumpToProcessStartScreen {
            get {
                return ResourceManager.GetString("JumpToProcessStartScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key.
        /// </summary>
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keyboard.
        /// </summary>
        public static string Keyboard {
            get {
                return ResourceManager.GetString("Keyboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower case ABC keyboard.
        /// </summary>
        public static string KeyboardLowerCaseSymbol {
            get {
                return ResourceManager.GetString("KeyboardLowerCaseSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back to main keyboard.
        /// </summary>
        public static string KeyboardSymbolsSymbol {
            get {
                return ResourceManager.GetString("KeyboardSymbolsSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper case ABC keyboard.
        /// </summary>
        public static string KeyboardUpperCaseSymbol {
            get {
                return ResourceManager.GetString("KeyboardUpperCaseSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QWERTY.
        /// </summary>
        public static string KeypadRow1 {
            get {
                return ResourceManager.GetString("KeypadRow1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1234567890.
        /// </summary>
        public static string KeypadRow1Alt {
            get {
                return ResourceManager.GetString("KeypadRow1Alt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASDFGHJKLL.
        /// </summary>
        public static string KeypadRow2 {
            get {
                return ResourceManager.GetString("KeypadRow2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to !@#$%^&amp;*()&apos;.
        /// </summary>
        public static string KeypadRow2Alt {
            get {
                return ResourceManager.GetString("KeypadRow2Alt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZXCVBNM.-.
        /// </summary>
        public static string KeypadRow3 {
            get {
                return ResourceManager.GetString("KeypadRow3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to -_+={}|\:;&apos;&lt;&gt;?&quot;.
        /// </summary>
        public static string KeypadRow3Alt {
            get {
                return ResourceManager.GetString("KeypadRow3Alt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ABC.
        /// </summary>
        public static string KeypadRow4 {
            get {
                return ResourceManager.GetString("KeypadRow4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to !@#$.
        /// </summary>
        public static string KeypadRow4Alt {
            get {
                return ResourceManager.GetString("KeypadRow4Alt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REQ&apos;D.
        /// </summary>
        public static string KeyRequiredWarning {
            get {
                return ResourceManager.GetString("KeyRequiredWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kit.
        /// </summary>
        public static string Kit {
            get {
                return ResourceManager.GetString("Kit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inspect kit will be scheduled at next scheduled audit regardless of location.
        /// </summary>
        public static string KitInspectAllLocations {
            get {
                return ResourceManager.GetString("KitInspectAllLocations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No items.
        /// </summary>
        public static string KitIsEmpty {
            get {
                return ResourceManager.GetString("KitIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to **Low Qty**.
        /// </summary>
        public static string KitLowQuantity {
            get {
                return ResourceManager.GetString("KitLowQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add a tool to the kit before saving options..
        /// </summary>
        public static string KitMustBeSavedFirst {
            get {
                return ResourceManager.GetString("KitMustBeSavedFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to **Kit Needs Instance**.
        /// </summary>
        public static string KitNeedsInstance {
            get {
                return ResourceManager.GetString("KitNeedsInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IN KIT (**ORPHAN**).
        /// </summary>
        public static string KitOrphan {
            get {
                return ResourceManager.GetString("KitOrphan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kits.
        /// </summary>
        public static string Kits {
            get {
                return ResourceManager.GetString("Kits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kit Template Tool.
        /// </summary>
        public static string KitTemplateTool {
            get {
                return ResourceManager.GetString("KitTemplateTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tools can only be placed in pocketless kit layouts..
        /// </summary>
        public static string KitToolHasPocket {
            get {
                return ResourceManager.GetString("KitToolHasPocket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label Count.
        /// </summary>
        public static string LabelCount {
            get {
                return ResourceManager.GetString("LabelCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zebra Label Printer.
        /// </summary>
        public static string LabelPrinterZebra {
            get {
                return ResourceManager.GetString("LabelPrinterZebra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a Language:.
        /// </summary>
        public static string LanguageSelectPrompt {
            get {
                return ResourceManager.GetString("LanguageSelectPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Updated.
        /// </summary>
        public static string LastUpdated {
            get {
                return ResourceManager.GetString("LastUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Latch.
        /// </summary>
        public static string Latch {
            get {
                return ResourceManager.GetString("Latch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave Active.
        /// </summary>
        public static string LeaveActive {
            get {
                return ResourceManager.GetString("LeaveActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave bin empty to return tool to inventory, or go back..
        /// </summary>
        public static string LeaveBinEmptyOrGoBackInstructions {
            get {
                return ResourceManager.GetString("LeaveBinEmptyOrGoBackInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave Empty.
        /// </summary>
        public static string LeaveEmpty {
            get {
                return ResourceManager.GetString("LeaveEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave empty to remove compartment..
        /// </summary>
        public static string LeaveEmptyCompartment {
            get {
                return ResourceManager.GetString("LeaveEmptyCompartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave Tools That Are Issued.
        /// </summary>
        public static string LeaveToolsIssued {
            get {
                return ResourceManager.GetString("LeaveToolsIssued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave Unconfirmed Tools in Bag.
        /// </summary>
        public static string LeaveUnconfirmedToolsInBag {
            get {
                return ResourceManager.GetString("LeaveUnconfirmedToolsInBag", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to import legacy database?.
        /// </summary>
        public static string LegacyImport_AreYouSure {
            get {
                return ResourceManager.GetString("LegacyImport_AreYouSure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: Legacy import was unable to run because part of camera calibration files are missing. User needs to import legacy camera calibration file before continue with the rest legacy import..
        /// </summary>
        public static string LegacyImportCameraCalError {
            get {
                return ResourceManager.GetString("LegacyImportCameraCalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legacy import failed due to a hardware error. Please contact Support for assistance before proceeding with legacy import..
        /// </summary>
        public static string LegacyImportHardwareErrorPrompt {
            get {
                return ResourceManager.GetString("LegacyImportHardwareErrorPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combine Identical Templates.
        /// </summary>
        public static string LegacyOptions_CombineIdenticalTemplates {
            get {
                return ResourceManager.GetString("LegacyOptions_CombineIdenticalTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Employee Images.
        /// </summary>
        public static string LegacyOptions_ImportEmployeeImages {
            get {
                return ResourceManager.GetString("LegacyOptions_ImportEmployeeImages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Status Types.
        /// </summary>
        public static string LegacyOptions_ImportStatusTypes {
            get {
                return ResourceManager.GetString("LegacyOptions_ImportStatusTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Zones Table.
        /// </summary>
        public static string LegacyOptions_ImportZones {
            get {
                return ResourceManager.GetString("LegacyOptions_ImportZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only checked elements will be imported. Do not uncheck elements to accelerate import process..
        /// </summary>
        public static string LegacyOptions_Select {
            get {
                return ResourceManager.GetString("LegacyOptions_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split Profile Groups into New Legacy Groups.
        /// </summary>
        public static string LegacyOptions_SplitGroupsByProfiles {
            get {
                return ResourceManager.GetString("LegacyOptions_SplitGroupsByProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your license will expire in {0} days..
        /// </summary>
        public static string LicenseExpirationWarning {
            get {
                return ResourceManager.GetString("LicenseExpirationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your license has expired..
        /// </summary>
        public static string LicenseExpired {
            get {
                return ResourceManager.GetString("LicenseExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensing.
        /// </summary>
        public static string Licensing {
            get {
                return ResourceManager.GetString("Licensing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Designate the selected bin as a fast issue bin. This bin will always be lit..
        /// </summary>
        public static string LightLedsForSelectedBinOptionText {
            get {
                return ResourceManager.GetString("LightLedsForSelectedBinOptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit.
        /// </summary>
        public static string Limit {
            get {
                return ResourceManager.GetString("Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link URL.
        /// </summary>
        public static string LinkUrl {
            get {
                return ResourceManager.GetString("LinkUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Live View.
        /// </summary>
        public static string LiveView {
            get {
                return ResourceManager.GetString("LiveView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1) Open compartment(s). 
        ///2) Load compartment(s) with tool(s) inside of individual case, weigh tubes or delos cases..
        /// </summary>
        public static string LoadCompartmentInventoryInstructions {
            get {
                return ResourceManager.GetString("LoadCompartmentInventoryInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading New Inventory....
        /// </summary>
        public static string LoadingNewInventory {
            get {
                return ResourceManager.GetString("LoadingNewInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local File Servers.
        /// </summary>
        public static string LocalFileServers {
            get {
                return ResourceManager.GetString("LocalFileServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Installation ID.
        /// </summary>
        public static string LocalInstallationId {
            get {
                return ResourceManager.GetString("LocalInstallationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Settings.
        /// </summary>
        public static string LocalSettings {
            get {
                return ResourceManager.GetString("LocalSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work location selection required..
        /// </summary>
        public static string LocalWorkLocationSelectionRequired {
            get {
                return ResourceManager.GetString("LocalWorkLocationSelectionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locating.
        /// </summary>
        public static string Locating {
            get {
                return ResourceManager.GetString("Locating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Destination.
        /// </summary>
        public static string LocationDestination {
            get {
                return ResourceManager.GetString("LocationDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Locations assigned to this badge will be included in the user&apos;s location favorites..
        /// </summary>
        public static string LocationFavoritesExplanation {
            get {
                return ResourceManager.GetString("LocationFavoritesExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location filter excludes this item. Override location filter?.
        /// </summary>
        public static string LocationFilterExcludesItem {
            get {
                return ResourceManager.GetString("LocationFilterExcludesItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Source.
        /// </summary>
        public static string LocationSource {
            get {
                return ResourceManager.GetString("LocationSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Tree.
        /// </summary>
        public static string LocationTree {
            get {
                return ResourceManager.GetString("LocationTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location type does not support audit assignments.
        /// </summary>
        public static string LocationTypeDoesNotSupportAuditAssignments {
            get {
                return ResourceManager.GetString("LocationTypeDoesNotSupportAuditAssignments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock.
        /// </summary>
        public static string Lock {
            get {
                return ResourceManager.GetString("Lock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock Board.
        /// </summary>
        public static string LockBoard {
            get {
                return ResourceManager.GetString("LockBoard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After you press Accept on this screen, press the button on the back of the Raspberry Pi labeled &quot;ARE YOU SURE?&quot; the unit will reset. It will be configured in that state, then automatically log in..
        /// </summary>
        public static string LockboardNetworkSetupActivationFinalInstructions {
            get {
                return ResourceManager.GetString("LockboardNetworkSetupActivationFinalInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WARNING: After you press Accept on this screen, press the button on the back of the Raspberry Pi labeled &quot;ARE YOU SURE?&quot; the unit will reset. It will be configured in that state, then automatically log in..
        /// </summary>
        public static string LockboardNetworkSetupActivationWarning {
            get {
                return ResourceManager.GetString("LockboardNetworkSetupActivationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A lockboard network setup is already active. The LAN IP Addresses have been setup and can be viewed in the Settings Network Addresses list. Please view or Deactivate the current setup before trying to activate a new one..
        /// </summary>
        public static string LockboardNetworkSetupAlreadyActive {
            get {
                return ResourceManager.GetString("LockboardNetworkSetupAlreadyActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lockboard Pi.
        /// </summary>
        public static string LockBoardPi {
            get {
                return ResourceManager.GetString("LockBoardPi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locked.
        /// </summary>
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hub.
        /// </summary>
        public static string LockerHub {
            get {
                return ResourceManager.GetString("LockerHub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow multi-select return.
        /// </summary>
        public static string LockerHubAllowMultiSelectReturn {
            get {
                return ResourceManager.GetString("LockerHubAllowMultiSelectReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open the compartment and confirm the kit or tool is present..
        /// </summary>
        public static string LockerHubAuditDropOffCompartmentMessage {
            get {
                return ResourceManager.GetString("LockerHubAuditDropOffCompartmentMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm the tool tag is visible. Tap the drawer the tool was found in..
        /// </summary>
        public static string LockerHubAuditTagConfirmPromptExplanation {
            get {
                return ResourceManager.GetString("LockerHubAuditTagConfirmPromptExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tap the drawer the tool has been moved to..
        /// </summary>
        public static string LockerHubAuditTapCompartmentToOpen {
            get {
                return ResourceManager.GetString("LockerHubAuditTapCompartmentToOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open the compartment and remove the tool tag from the tool. Click the remove tag button to add the tool to the Unassigned Inventory folder..
        /// </summary>
        public static string LockerHubAuditUnassignedInventoryMessage {
            get {
                return ResourceManager.GetString("LockerHubAuditUnassignedInventoryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If all tools are found ensure the audit closer is in place before logging out..
        /// </summary>
        public static string LockerHubAuditVerificationPromptExplanation {
            get {
                return ResourceManager.GetString("LockerHubAuditVerificationPromptExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drop-off Only.
        /// </summary>
        public static string LockerHubConfigAllDropOff {
            get {
                return ResourceManager.GetString("LockerHubConfigAllDropOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Only.
        /// </summary>
        public static string LockerHubConfigAllInventory {
            get {
                return ResourceManager.GetString("LockerHubConfigAllInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mixed Use.
        /// </summary>
        public static string LockerHubConfigMixedUse {
            get {
                return ResourceManager.GetString("LockerHubConfigMixedUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem attempting to issue a tool. Please contact Customer Support..
        /// </summary>
        public static string LockerHubIssueHardwareError {
            get {
                return ResourceManager.GetString("LockerHubIssueHardwareError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single|Multi.
        /// </summary>
        public static string LockerHubModeSelectToggle {
            get {
                return ResourceManager.GetString("LockerHubModeSelectToggle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No action required. The reported state of each drawer matches the latch state..
        /// </summary>
        public static string LockerHubReportedLatchesAlreadyMatch {
            get {
                return ResourceManager.GetString("LockerHubReportedLatchesAlreadyMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System is not authorized for RotaryTambour..
        /// </summary>
        public static string LockerHubRotaryTambour {
            get {
                return ResourceManager.GetString("LockerHubRotaryTambour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please tap desired item(s) to remove from the selection area..
        /// </summary>
        public static string LockerHubSelectIssuedToolsPrompt {
            get {
                return ResourceManager.GetString("LockerHubSelectIssuedToolsPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please tap returned tool(s) or use the close door button to continue..
        /// </summary>
        public static string LockerHubSelectReturnedToolsPrompt {
            get {
                return ResourceManager.GetString("LockerHubSelectReturnedToolsPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For your safety, unexpected open drawers were detected. Failure to close them may cause unwanted system operations and decrease safety..
        /// </summary>
        public static string LockerHubUnexpectedDoorsOpenDetectedErrorMsg {
            get {
                return ResourceManager.GetString("LockerHubUnexpectedDoorsOpenDetectedErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locking.
        /// </summary>
        public static string Locking {
            get {
                return ResourceManager.GetString("Locking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock with Key.
        /// </summary>
        public static string LockWithKeyPrompt {
            get {
                return ResourceManager.GetString("LockWithKeyPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log File View.
        /// </summary>
        public static string LogFileView {
            get {
                return ResourceManager.GetString("LogFileView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log In.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log In Failed.
        /// </summary>
        public static string LoginFailed {
            get {
                return ResourceManager.GetString("LoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log In Attempts Exceeded..
        /// </summary>
        public static string LoginLocked {
            get {
                return ResourceManager.GetString("LoginLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to reach system hardware. Please contact administrator..
        /// </summary>
        public static string LogInNoHardwareAccess {
            get {
                return ResourceManager.GetString("LogInNoHardwareAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot log in with door open.
        /// </summary>
        public static string LoginNotAllowWithOpenDoor {
            get {
                return ResourceManager.GetString("LoginNotAllowWithOpenDoor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attendant Badge LOGIN.
        /// </summary>
        public static string LoginScanAttendantBadge {
            get {
                return ResourceManager.GetString("LoginScanAttendantBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee Badge LOGIN.
        /// </summary>
        public static string LoginScanEmployeeBadge {
            get {
                return ResourceManager.GetString("LoginScanEmployeeBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log In With Error.
        /// </summary>
        public static string LogInWithErrorPrompt {
            get {
                return ResourceManager.GetString("LogInWithErrorPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log Out.
        /// </summary>
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LOG OUT.
        /// </summary>
        public static string LOGOUT_ALL_CAPS {
            get {
                return ResourceManager.GetString("LOGOUT_ALL_CAPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issue Alert!.
        /// </summary>
        public static string LogoutAlertWarningHeader {
            get {
                return ResourceManager.GetString("LogoutAlertWarningHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to log out.
        /// </summary>
        public static string LogoutClick {
            get {
                return ResourceManager.GetString("LogoutClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot log out with door open..
        /// </summary>
        public static string LogoutCloseDoor {
            get {
                return ResourceManager.GetString("LogoutCloseDoor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log Out With Error.
        /// </summary>
        public static string LogoutErrorPrompt {
            get {
                return ResourceManager.GetString("LogoutErrorPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LOG OUT FOR ACCESS.
        /// </summary>
        public static string LogoutForAccess {
            get {
                return ResourceManager.GetString("LogoutForAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to force log out?.
        /// </summary>
        public static string LongTaskProceedConfirmation {
            get {
                return ResourceManager.GetString("LongTaskProceedConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main Menu.
        /// </summary>
        public static string MainMenu {
            get {
                return ResourceManager.GetString("MainMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration.
        /// </summary>
        public static string MaintenanceCalibration {
            get {
                return ResourceManager.GetString("MaintenanceCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycles (tool use).
        /// </summary>
        public static string MaintenanceCycles {
            get {
                return ResourceManager.GetString("MaintenanceCycles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maintenance Info.
        /// </summary>
        public static string MaintenanceInfo {
            get {
                return ResourceManager.GetString("MaintenanceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inspection.
        /// </summary>
        public static string MaintenanceInspection {
            get {
                return ResourceManager.GetString("MaintenanceInspection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issues.
        /// </summary>
        public static string MaintenanceIssues {
            get {
                return ResourceManager.GetString("MaintenanceIssues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Date.
        /// </summary>
        public static string MaintenanceLastDate {
            get {
                return ResourceManager.GetString("MaintenanceLastDate", resourceCulture);
            }
        }
    }
}
