/*
 * Declares part of the RoyalApplicationSetting settings object: UI layout strings, per-grid
 * options, MRU lists, logging options and "don't show again" flags. Almost every property is a
 * thin wrapper. Its getter calls GetPropertyValue<T> and its setter calls SetPropertyValue, each
 * keyed by the matching underscore-prefixed member, so no values are held in fields here. No
 * property reads or writes another, so related values such as a list and its count stay
 * independent. The two auto-properties among the dialog flags are the exceptions and keep their
 * values in compiler-generated fields.
 */
using RoyalApps.Extensions;
using System.IO.Compression;

namespace TaltaBex
{
    public partial class RoyalApplicationSetting : RoyalBase
    {

        #region Properties

        /// <summary>
        /// Layout strings like this one pass straight through. The getter adds no parsing or
        /// validation on top of GetPropertyValue&lt;string&gt;, so callers get whatever text the
        /// store holds.
        /// </summary>
        public string ToolbarLayoutV7
        {
            // Each accessor names its own key. When adding a property by copying a neighbour, the
            // key must be changed in both the getter and the setter. Otherwise two properties
            // would read and write one stored value.
            get { return GetPropertyValue<string>(_ToolbarLayoutV7); }
            // The setter forwards value unchanged, so a null or empty string goes to
            // SetPropertyValue with no check in this code.
            set { SetPropertyValue(_ToolbarLayoutV7, value); }
        }

        /// <summary>
        /// Kept as a single opaque string. Nothing in this code interprets its contents.
        /// </summary>
        public string ChameleonConfiguration
        {
            // The type argument string must match the property type, just as the int and bool
            // properties below pass int and bool.
            get { return GetPropertyValue<string>(_ChameleonConfiguration); }
            set { SetPropertyValue(_ChameleonConfiguration, value); }
        }

        /// <summary>
        /// This is an int, while VersionToSkip further down is a long and
        /// ApplicationVersionFromLastWrite is a string. These version-like values use separate keys
        /// and are never compared in this code.
        /// </summary>
        public int SuperStartPageLastVersion
        {
            get { return GetPropertyValue<int>(_SuperStartPageLastVersion); }
            set { SetPropertyValue(_SuperStartPageLastVersion, value); }
        }

        /// <summary>
        /// Like SuperStartPageLastVersion, this stores a plain int. No minimum or maximum is
        /// enforced when it is set.
        /// </summary>
        public int WelcomeWindowLicenseAgreementVersion
        {
            get { return GetPropertyValue<int>(_WelcomeWindowLicenseAgreementVersion); }
            set { SetPropertyValue(_WelcomeWindowLicenseAgreementVersion, value); }
        }

        /// <summary>
        /// Independent of WelcomeWindowLicenseAgreementVersion. Setting one leaves the other as it
        /// was.
        /// </summary>
        public int WelcomeWindowUpdateCheckAndFeatureTrackingVersion
        {
            get { return GetPropertyValue<int>(_WelcomeWindowUpdateCheckAndFeatureTrackingVersion); }
            set { SetPropertyValue(_WelcomeWindowUpdateCheckAndFeatureTrackingVersion, value); }
        }

        /// <summary>
        /// This grid has only a layout string. It has none of the KeepFilter or best-fit companion
        /// flags that the other grids in this file carry.
        /// </summary>
        public string AzureBastionGatewayGridLayout
        {
            get { return GetPropertyValue<string>(_AzureBastionGatewayGridLayout); }
            set { SetPropertyValue(_AzureBastionGatewayGridLayout, value); }
        }

        /// <summary>
        /// Starts the pattern used by most grids below: a layout string plus two bool options. Each
        /// grid's group has its own keys, so changing one grid's settings here never alters another
        /// grid's.
        /// </summary>
        public string SecureGatewayGridLayout
        {
            get { return GetPropertyValue<string>(_SecureGatewayGridLayout); }
            set { SetPropertyValue(_SecureGatewayGridLayout, value); }
        }

        /// <summary>
        /// A bool wrapper with its own key. Setting SecureGatewayGridLayout does not reset or
        /// change this flag.
        /// </summary>
        public bool SecureGatewayGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_SecureGatewayGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_SecureGatewayGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool SecureGatewayGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_SecureGatewayGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_SecureGatewayGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Stored apart from ToolbarLayoutV7 and the dock layouts. The ResetRibbon flag below does
        /// not clear this string in this code.
        /// </summary>
        public string RibbonLayout
        {
            get { return GetPropertyValue<string>(_RibbonLayout); }
            set { SetPropertyValue(_RibbonLayout, value); }
        }

        /// <summary>
        /// First of five Reset flags. Each is a plain bool with its own key.
        /// </summary>
        public bool ResetRibbon
        {
            get { return GetPropertyValue<bool>(_ResetRibbon); }
            set { SetPropertyValue(_ResetRibbon, value); }
        }

        /// <summary>
        /// Set and read separately from ResetRibbon, even though both concern the same area of the
        /// UI.
        /// </summary>
        public bool ResetQAT
        {
            get { return GetPropertyValue<bool>(_ResetQAT); }
            set { SetPropertyValue(_ResetQAT, value); }
        }

        public bool ResetMRU
        {
            get { return GetPropertyValue<bool>(_ResetMRU); }
            set { SetPropertyValue(_ResetMRU, value); }
        }

        public bool ResetLayout
        {
            get { return GetPropertyValue<bool>(_ResetLayout); }
            set { SetPropertyValue(_ResetLayout, value); }
        }

        /// <summary>
        /// Setting ResetAll does not set ResetRibbon, ResetQAT, ResetMRU or ResetLayout here. Any
        /// combined effect must come from whatever reads these flags.
        /// </summary>
        public bool ResetAll
        {
            get { return GetPropertyValue<bool>(_ResetAll); }
            set { SetPropertyValue(_ResetAll, value); }
        }

        /// <summary>
        /// Only a bool is stored through this property. No password value passes through it.
        /// </summary>
        public bool LastRememberPasswordForSubsequentDocs
        {
            get { return GetPropertyValue<bool>(_LastRememberPasswordForSubsequentDocs); }
            set { SetPropertyValue(_LastRememberPasswordForSubsequentDocs, value); }
        }

        /// <summary>
        /// Independent of LastRememberPasswordForSubsequentDocs. The two flags can hold any
        /// combination of true and false.
        /// </summary>
        public bool LastStorePasswordInWindowsCredentialManager
        {
            get { return GetPropertyValue<bool>(_LastStorePasswordInWindowsCredentialManager); }
            set { SetPropertyValue(_LastStorePasswordInWindowsCredentialManager, value); }
        }

        /// <summary>
        /// Held as one string rather than a string[] like the MRU lists. Nothing here splits it
        /// into separate categories.
        /// </summary>
        public string PropertiesGridExpandedCategoryList
        {
            get { return GetPropertyValue<string>(_PropertiesGridExpandedCategoryList); }
            set { SetPropertyValue(_PropertiesGridExpandedCategoryList, value); }
        }

        /// <summary>
        /// The getter hands back whatever array GetPropertyValue returns. Editing that array's
        /// elements never runs this setter, so assign a new array when the change must go through
        /// SetPropertyValue.
        /// </summary>
        public string[] MRUFolders
        {
            get { return GetPropertyValue<string[]>(_MRUFolders); }
            set { SetPropertyValue(_MRUFolders, value); }
        }

        /// <summary>
        /// Kept separately from MRUFolders. Nothing here trims the array to this count or updates
        /// the count when the array changes. For example, setting MRUFolderCount to 5 while
        /// MRUFolders holds 8 entries leaves both values exactly as set.
        /// </summary>
        public int MRUFolderCount
        {
            get { return GetPropertyValue<int>(_MRUFolderCount); }
            set { SetPropertyValue(_MRUFolderCount, value); }
        }

        /// <summary>
        /// Uses the same list-and-count pairing as MRUFolders and MRUFolderCount, with the same
        /// independence between the array and MRUFileCount.
        /// </summary>
        public string[] MRUFiles
        {
            get { return GetPropertyValue<string[]>(_MRUFiles); }
            set { SetPropertyValue(_MRUFiles, value); }
        }

        public int MRUFileCount
        {
            get { return GetPropertyValue<int>(_MRUFileCount); }
            set { SetPropertyValue(_MRUFileCount, value); }
        }

        /// <summary>
        /// A third list-and-count pair, matched with MRUAdHocCount below. Neither value constrains
        /// the other in this code.
        /// </summary>
        public string[] MRUAdHoc
        {
            get { return GetPropertyValue<string[]>(_MRUAdHoc); }
            set { SetPropertyValue(_MRUAdHoc, value); }
        }

        public int MRUAdHocCount
        {
            get { return GetPropertyValue<int>(_MRUAdHocCount); }
            set { SetPropertyValue(_MRUAdHocCount, value); }
        }

        /// <summary>
        /// The same layout-plus-two-flags group as the secure gateway grid, stored under management
        /// endpoint keys.
        /// </summary>
        public string ManagementEndpointGridLayout
        {
            get { return GetPropertyValue<string>(_ManagementEndpointGridLayout); }
            set { SetPropertyValue(_ManagementEndpointGridLayout, value); }
        }

        public bool ManagementEndpointGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_ManagementEndpointGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_ManagementEndpointGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool ManagementEndpointGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_ManagementEndpointGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_ManagementEndpointGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Stored as free text rather than an enum. No check here ties it to a known set of values
        /// or to the entries in MRUAdHoc.
        /// </summary>
        public string LastUsedAdHocType
        {
            get { return GetPropertyValue<string>(_LastUsedAdHocType); }
            set { SetPropertyValue(_LastUsedAdHocType, value); }
        }

        /// <summary>
        /// The task grid and the task context grid below have separate groups. A layout saved for
        /// one is never applied to the other through these properties.
        /// </summary>
        public string KeySequenceTaskGridLayout
        {
            get { return GetPropertyValue<string>(_KeySequenceTaskGridLayout); }
            set { SetPropertyValue(_KeySequenceTaskGridLayout, value); }
        }

        public bool KeySequenceTaskGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_KeySequenceTaskGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_KeySequenceTaskGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool KeySequenceTaskGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_KeySequenceTaskGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_KeySequenceTaskGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Same group shape as KeySequenceTaskGridLayout, under its own context-grid keys.
        /// </summary>
        public string KeySequenceTaskContextGridLayout
        {
            get { return GetPropertyValue<string>(_KeySequenceTaskContextGridLayout); }
            set { SetPropertyValue(_KeySequenceTaskContextGridLayout, value); }
        }

        public bool KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool KeySequenceTaskContextGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_KeySequenceTaskContextGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_KeySequenceTaskContextGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// This array, DockLayoutV7 and DockLayout are three separate keys. Writing one leaves the
        /// other two untouched.
        /// </summary>
        public string[] DockLayoutV7Items
        {
            get { return GetPropertyValue<string[]>(_DockLayoutV7Items); }
            set { SetPropertyValue(_DockLayoutV7Items, value); }
        }

        public string DockLayoutV7
        {
            get { return GetPropertyValue<string>(_DockLayoutV7); }
            set { SetPropertyValue(_DockLayoutV7, value); }
        }

        /// <summary>
        /// This one has no V7 in its name, but it is read and written in exactly the same way as
        /// DockLayoutV7.
        /// </summary>
        public string DockLayout
        {
            get { return GetPropertyValue<string>(_DockLayout); }
            set { SetPropertyValue(_DockLayout, value); }
        }

        /// <summary>
        /// This grid has four properties instead of three. IncludeItemsFromAllSubfolders is added
        /// to the usual layout and two flags.
        /// </summary>
        public string DetailsGridLayout
        {
            get { return GetPropertyValue<string>(_DetailsGridLayout); }
            set { SetPropertyValue(_DetailsGridLayout, value); }
        }

        public bool DetailsGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_DetailsGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_DetailsGridKeepFilterAfterSelectionHasChanged, value); }
        }

        /// <summary>
        /// Only this grid carries a subfolder option. The other grid groups in this file have no
        /// matching property.
        /// </summary>
        public bool DetailsGridIncludeItemsFromAllSubfolders
        {
            get { return GetPropertyValue<bool>(_DetailsGridIncludeItemsFromAllSubfolders); }
            set { SetPropertyValue(_DetailsGridIncludeItemsFromAllSubfolders, value); }
        }

        public bool DetailsGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_DetailsGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_DetailsGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Another layout-plus-two-flags group, stored under credential grid keys.
        /// </summary>
        public string CredentialGridLayout
        {
            get { return GetPropertyValue<string>(_CredentialGridLayout); }
            set { SetPropertyValue(_CredentialGridLayout, value); }
        }

        public bool CredentialGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_CredentialGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_CredentialGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool CredentialGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_CredentialGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_CredentialGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Same three-property grid group, stored under remote desktop gateway keys.
        /// </summary>
        public string RemoteDesktopGatewayGridLayout
        {
            get { return GetPropertyValue<string>(_RemoteDesktopGatewayGridLayout); }
            set { SetPropertyValue(_RemoteDesktopGatewayGridLayout, value); }
        }

        public bool RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// A string[] like the MRU lists, but it has no companion count property.
        /// </summary>
        public string[] CommonFields
        {
            get { return GetPropertyValue<string[]>(_CommonFields); }
            set { SetPropertyValue(_CommonFields, value); }
        }

        /// <summary>
        /// The command task grid and the command task context grid below each have their own
        /// three-property group.
        /// </summary>
        public string CommandTaskGridLayout
        {
            get { return GetPropertyValue<string>(_CommandTaskGridLayout); }
            set { SetPropertyValue(_CommandTaskGridLayout, value); }
        }

        public bool CommandTaskGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_CommandTaskGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_CommandTaskGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool CommandTaskGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_CommandTaskGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_CommandTaskGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Separate from CommandTaskGridLayout, so the two grids can keep different column layouts.
        /// </summary>
        public string CommandTaskContextGridLayout
        {
            get { return GetPropertyValue<string>(_CommandTaskContextGridLayout); }
            set { SetPropertyValue(_CommandTaskContextGridLayout, value); }
        }

        public bool CommandTaskContextGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_CommandTaskContextGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_CommandTaskContextGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool CommandTaskContextGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_CommandTaskContextGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_CommandTaskContextGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Two independent bools. Direct mode and the scan-code flag are not checked against each
        /// other here.
        /// </summary>
        public bool TypeClipboardUseDirectMode
        {
            get { return GetPropertyValue<bool>(_TypeClipboardUseDirectMode); }
            set { SetPropertyValue(_TypeClipboardUseDirectMode, value); }
        }

        public bool TypeClipboardDoNotSendScanCodes
        {
            get { return GetPropertyValue<bool>(_TypeClipboardDoNotSendScanCodes); }
            set { SetPropertyValue(_TypeClipboardDoNotSendScanCodes, value); }
        }

        /// <summary>
        /// A string, not a number like the other version values. No parsing or comparison happens
        /// in this property.
        /// </summary>
        public string ApplicationVersionFromLastWrite
        {
            get { return GetPropertyValue<string>(_ApplicationVersionFromLastWrite); }
            set { SetPropertyValue(_ApplicationVersionFromLastWrite, value); }
        }

        /// <summary>
        /// The last grid group in the file. It has the same layout string and two bool options.
        /// </summary>
        public string ActiveTunnelsGridLayout
        {
            get { return GetPropertyValue<string>(_ActiveTunnelsGridLayout); }
            set { SetPropertyValue(_ActiveTunnelsGridLayout, value); }
        }

        public bool ActiveTunnelsGridKeepFilterAfterSelectionHasChanged
        {
            get { return GetPropertyValue<bool>(_ActiveTunnelsGridKeepFilterAfterSelectionHasChanged); }
            set { SetPropertyValue(_ActiveTunnelsGridKeepFilterAfterSelectionHasChanged, value); }
        }

        public bool ActiveTunnelsGridAutomaticallyBestFitAllColumns
        {
            get { return GetPropertyValue<bool>(_ActiveTunnelsGridAutomaticallyBestFitAllColumns); }
            set { SetPropertyValue(_ActiveTunnelsGridAutomaticallyBestFitAllColumns, value); }
        }

        /// <summary>
        /// Typed long, unlike the int version fields above. Callers and the stored value must both
        /// use long for the get and set to line up.
        /// </summary>
        public long VersionToSkip
        {
            get { return GetPropertyValue<long>(_VersionToSkip); }
            set { SetPropertyValue(_VersionToSkip, value); }
        }

        #region Logging


        /// <summary>
        /// Logging levels are stored as raw ints. Nothing here maps them to named levels or limits
        /// their range.
        /// </summary>
        public int LoggingLevel
        {
            get { return GetPropertyValue<int>(_LoggingLevel); }
            set { SetPropertyValue(_LoggingLevel, value); }
        }

        /// <summary>
        /// One of the bool switches. Console and trace-file logging below are switched by ints
        /// instead.
        /// </summary>
        public bool LoggingUseStandardLogging
        {
            get { return GetPropertyValue<bool>(_LoggingUseStandardLogging); }
            set { SetPropertyValue(_LoggingUseStandardLogging, value); }
        }

        /// <summary>
        /// Each output has its own level key, so file, event log, console and trace file can each
        /// hold a different level from LoggingLevel.
        /// </summary>
        public int LoggingLevelFile
        {
            get { return GetPropertyValue<int>(_LoggingLevelFile); }
            set { SetPropertyValue(_LoggingLevelFile, value); }
        }

        /// <summary>
        /// SaveToFile settings come as a Mode, Threshold and Unit triple of ints, mirrored by the
        /// CreateNewFile triple below. The three are stored separately and not checked against each
        /// other here.
        /// </summary>
        public int LoggingSaveToFileMode
        {
            get { return GetPropertyValue<int>(_LoggingSaveToFileMode); }
            set { SetPropertyValue(_LoggingSaveToFileMode, value); }
        }

        /// <summary>
        /// Any int, including zero or a negative number, is passed to SetPropertyValue unchanged.
        /// </summary>
        public int LoggingSaveToFileThreshold
        {
            get { return GetPropertyValue<int>(_LoggingSaveToFileThreshold); }
            set { SetPropertyValue(_LoggingSaveToFileThreshold, value); }
        }

        public int LoggingSaveToFileUnit
        {
            get { return GetPropertyValue<int>(_LoggingSaveToFileUnit); }
            set { SetPropertyValue(_LoggingSaveToFileUnit, value); }
        }

        /// <summary>
        /// Same three-int shape as the SaveToFile group, under CreateNewFile keys.
        /// </summary>
        public int LoggingCreateNewFileMode
        {
            get { return GetPropertyValue<int>(_LoggingCreateNewFileMode); }
            set { SetPropertyValue(_LoggingCreateNewFileMode, value); }
        }

        public int LoggingCreateNewFileThreshold
        {
            get { return GetPropertyValue<int>(_LoggingCreateNewFileThreshold); }
            set { SetPropertyValue(_LoggingCreateNewFileThreshold, value); }
        }

        public int LoggingCreateNewFileUnit
        {
            get { return GetPropertyValue<int>(_LoggingCreateNewFileUnit); }
            set { SetPropertyValue(_LoggingCreateNewFileUnit, value); }
        }

        /// <summary>
        /// The path and the file name are stored apart. Nothing here joins them or checks that the
        /// path exists.
        /// </summary>
        public string LoggingFilePath
        {
            get { return GetPropertyValue<string>(_LoggingFilePath); }
            set { SetPropertyValue(_LoggingFilePath, value); }
        }

        public string LoggingFileName
        {
            get { return GetPropertyValue<string>(_LoggingFileName); }
            set { SetPropertyValue(_LoggingFileName, value); }
        }

        /// <summary>
        /// A bool switch paired with its own int level on the next property.
        /// </summary>
        public bool LoggingUseWindowsEventLog
        {
            get { return GetPropertyValue<bool>(_LoggingUseWindowsEventLog); }
            set { SetPropertyValue(_LoggingUseWindowsEventLog, value); }
        }

        public int LoggingLevelWindowsEventLog
        {
            get { return GetPropertyValue<int>(_LoggingLevelWindowsEventLog); }
            set { SetPropertyValue(_LoggingLevelWindowsEventLog, value); }
        }

        /// <summary>
        /// Stored as one unparsed string. No placeholder inside it is expanded here.
        /// </summary>
        public string LoggingEventLogTemplate
        {
            get { return GetPropertyValue<string>(_LoggingEventLogTemplate); }
            set { SetPropertyValue(_LoggingEventLogTemplate, value); }
        }

        /// <summary>
        /// Typed int, unlike the bool LoggingUseStandardLogging and LoggingUseWindowsEventLog. Code
        /// that sets it must pass an int, and the stored value must be an int.
        /// </summary>
        public int LoggingUseConsoleLogging
        {
            get { return GetPropertyValue<int>(_LoggingUseConsoleLogging); }
            set { SetPropertyValue(_LoggingUseConsoleLogging, value); }
        }

        public int LoggingLevelConsole
        {
            get { return GetPropertyValue<int>(_LoggingLevelConsole); }
            set { SetPropertyValue(_LoggingLevelConsole, value); }
        }

        /// <summary>
        /// A bool that sits beside the int console switch and level. It is not tied to either of
        /// them in this code.
        /// </summary>
        public bool LoggingConsoleLoggingUseColors
        {
            get { return GetPropertyValue<bool>(_LoggingConsoleLoggingUseColors); }
            set { SetPropertyValue(_LoggingConsoleLoggingUseColors, value); }
        }

        /// <summary>
        /// Also an int switch, matching LoggingUseConsoleLogging rather than the bool switches.
        /// </summary>
        public int LoggingUseTraceFileLogging
        {
            get { return GetPropertyValue<int>(_LoggingUseTraceFileLogging); }
            set { SetPropertyValue(_LoggingUseTraceFileLogging, value); }
        }

        public int LoggingLevelTraceFile
        {
            get { return GetPropertyValue<int>(_LoggingLevelTraceFile); }
            set { SetPropertyValue(_LoggingLevelTraceFile, value); }
        }

        /// <summary>
        /// The trace file has its own path and name keys, kept apart from LoggingFilePath and
        /// LoggingFileName above.
        /// </summary>
        public string LoggingTraceFilePath
        {
            get { return GetPropertyValue<string>(_LoggingTraceFilePath); }
            set { SetPropertyValue(_LoggingTraceFilePath, value); }
        }

        public string LoggingTraceFileName
        {
            get { return GetPropertyValue<string>(_LoggingTraceFileName); }
            set { SetPropertyValue(_LoggingTraceFileName, value); }
        }

        /// <summary>
        /// Stored as a bool only. Nothing here opens, clears or replaces any file.
        /// </summary>
        public bool LoggingTraceFileOverrideOnStart
        {
            get { return GetPropertyValue<bool>(_LoggingTraceFileOverrideOnStart); }
            set { SetPropertyValue(_LoggingTraceFileOverrideOnStart, value); }
        }

        #endregion Logging


        #region Dont show messages and dialogs

        /// <summary>
        /// These two auto-properties skip GetPropertyValue and SetPropertyValue, unlike every other
        /// flag in this region. Whatever that pair does for storage or change handling does not
        /// apply to them. Their values live only in this object's compiler-generated fields and
        /// start as false.
        /// </summary>
        public bool DontShowReadOnlyDocFingerprintWarning { get; set; }
        public bool DontShowAddFromTemplateOnFolderInfo { get; set; }

        /// <summary>
        /// From here on, each dialog flag goes through the GetPropertyValue and SetPropertyValue
        /// pair with its own key.
        /// </summary>
        public bool DontShowClipboardTokenWarning
        {
            get { return GetPropertyValue<bool>(_DontShowClipboardTokenWarning); }
            set { SetPropertyValue(_DontShowClipboardTokenWarning, value); }
        }

        public bool DontShowTypingClipboardTextVeryLongWarning
        {
            get { return GetPropertyValue<bool>(_DontShowTypingClipboardTextVeryLongWarning); }
            set { SetPropertyValue(_DontShowTypingClipboardTextVeryLongWarning, value); }
        }

        public bool DontShowTaskContextHint
        {
            get { return GetPropertyValue<bool>(_DontShowTaskContextHint); }
            set { SetPropertyValue(_DontShowTaskContextHint, value); }
        }

        public bool DontShowTaskAssignmentHint
        {
            get { return GetPropertyValue<bool>(_DontShowTaskAssignmentHint); }
            set { SetPropertyValue(_DontShowTaskAssignmentHint, value); }
        }

        /// <summary>
        /// Each flag here is independent. Setting one suppression flag leaves all the others as
        /// they were.
        /// </summary>
        public bool DontShowSharedDocumentCredentialWarning
        {
            get { return GetPropertyValue<bool>(_DontShowSharedDocumentCredentialWarning); }
            set { SetPropertyValue(_DontShowSharedDocumentCredentialWarning, value); }
        }

        public bool DontShowSecureGatewayAssignmentHint
        {
            get { return GetPropertyValue<bool>(_DontShowSecureGatewayAssignmentHint); }
            set { SetPropertyValue(_DontShowSecureGatewayAssignmentHint, value); }
        }

        public bool DontShowRDPConnectionFailMessage
        {
            get { return GetPropertyValue<bool>(_DontShowRDPConnectionFailMessage); }
            set { SetPropertyValue(_DontShowRDPConnectionFailMessage, value); }
        }

        public bool DontShowPropertyEditorTabClosePrompt
        {
            get { return GetPropertyValue<bool>(_DontShowPropertyEditorTabClosePrompt); }
            set { SetPropertyValue(_DontShowPropertyEditorTabClosePrompt, value); }
        }

        public bool DontShowPropertiesPaletteHint
        {
            get { return GetPropertyValue<bool>(_DontShowPropertiesPaletteHint); }
            set { SetPropertyValue(_DontShowPropertiesPaletteHint, value); }
        }

        /// <summary>
        /// DontShowOverviewInfo and DontShowOverviewDownloadInfo below use separate keys.
        /// Suppressing one does not suppress the other.
        /// </summary>
        public bool DontShowOverviewInfo
        {
            get { return GetPropertyValue<bool>(_DontShowOverviewInfo); }
            set { SetPropertyValue(_DontShowOverviewInfo, value); }
        }

        public bool DontShowOverviewDownloadInfo
        {
            get { return GetPropertyValue<bool>(_DontShowOverviewDownloadInfo); }
            set { SetPropertyValue(_DontShowOverviewDownloadInfo, value); }
        }

        public bool DontShowMoveObjectWarning
        {
            get { return GetPropertyValue<bool>(_DontShowMoveObjectWarning); }
            set { SetPropertyValue(_DontShowMoveObjectWarning, value); }
        }

        public bool DontShowMixedTypeBulkEditWarning
        {
            get { return GetPropertyValue<bool>(_DontShowMixedTypeBulkEditWarning); }
            set { SetPropertyValue(_DontShowMixedTypeBulkEditWarning, value); }
        }

        public bool DontShowManagementEndpointAssignmentHint
        {
            get { return GetPropertyValue<bool>(_DontShowManagementEndpointAssignmentHint); }
            set { SetPropertyValue(_DontShowManagementEndpointAssignmentHint, value); }
        }

        public bool DontShowKeepassMessage
        {
            get { return GetPropertyValue<bool>(_DontShowKeepassMessage); }
            set { SetPropertyValue(_DontShowKeepassMessage, value); }
        }

        public bool DontShowFolderActionWarning
        {
            get { return GetPropertyValue<bool>(_DontShowFolderActionWarning); }
            set { SetPropertyValue(_DontShowFolderActionWarning, value); }
        }

        public bool DontShowFileConversionMessage
        {
            get { return GetPropertyValue<bool>(_DontShowFileConversionMessage); }
            set { SetPropertyValue(_DontShowFileConversionMessage, value); }
        }

        public bool DontShowEncryptionInfo
        {
            get { return GetPropertyValue<bool>(_DontShowEncryptionInfo); }
            set { SetPropertyValue(_DontShowEncryptionInfo, value); }
        }

        public bool DontShowDuplicateNameWarning
        {
            get { return GetPropertyValue<bool>(_DontShowDuplicateNameWarning); }
            set { SetPropertyValue(_DontShowDuplicateNameWarning, value); }
        }

        public bool DontShowDashboardIntroduction
        {
            get { return GetPropertyValue<bool>(_DontShowDashboardIntroduction); }
            set { SetPropertyValue(_DontShowDashboardIntroduction, value); }
        }

        /// <summary>
        /// The assignment-hint flags for credentials, gateways, endpoints and tasks are separate
        /// bools. No single setting here covers them all.
        /// </summary>
        public bool DontShowCredentialAssignmentHint
        {
            get { return GetPropertyValue<bool>(_DontShowCredentialAssignmentHint); }
            set { SetPropertyValue(_DontShowCredentialAssignmentHint, value); }
        }

        public bool DontShowRemoteDesktopGatewayAssignmentHint
        {
            get { return GetPropertyValue<bool>(_DontShowRemoteDesktopGatewayAssignmentHint); }
            set { SetPropertyValue(_DontShowRemoteDesktopGatewayAssignmentHint, value); }
        }

        public bool DontShowColorSettingInfo
        {
            get { return GetPropertyValue<bool>(_DontShowColorSettingInfo); }
            set { SetPropertyValue(_DontShowColorSettingInfo, value); }
        }

        public bool DontShowClearLogWarning
        {
            get { return GetPropertyValue<bool>(_DontShowClearLogWarning); }
            set { SetPropertyValue(_DontShowClearLogWarning, value); }
        }

        public bool DontShowActiveTunnelsHint
        {
            get { return GetPropertyValue<bool>(_DontShowActiveTunnelsHint); }
            set { SetPropertyValue(_DontShowActiveTunnelsHint, value); }
        }

        /// <summary>
        /// The typing-clipboard warnings each have their own flag, including
        /// DontShowTypingClipboardTextVeryLongWarning and DontShowClipboardTokenWarning above.
        /// </summary>
        public bool DontShowActivateForTypingClipboardWarning
        {
            get { return GetPropertyValue<bool>(_DontShowActivateForTypingClipboardWarning); }
            set { SetPropertyValue(_DontShowActivateForTypingClipboardWarning, value); }
        }

        public bool DontShowActivateForScreenshotWarning
        {
            get { return GetPropertyValue<bool>(_DontShowActivateForScreenshotWarning); }
            set { SetPropertyValue(_DontShowActivateForScreenshotWarning, value); }
        }

        public bool DontShowDocumentModifiedNotification
        {
            get { return GetPropertyValue<bool>(_DontShowDocumentModifiedNotification); }
            set { SetPropertyValue(_DontShowDocumentModifiedNotification, value); }
        }

        /// <summary>
        /// The last wrapped flag, stored through the same key-based pair as the rest of the region.
        /// </summary>
        public bool DontShowRestoreConnectionsDialog
        {
            get { return GetPropertyValue<bool>(_DontShowRestoreConnectionsDialog); }
            set { SetPropertyValue(_DontShowRestoreConnectionsDialog, value); }
        }

        #endregion Dont show messages and dialogs

        #endregion Properties

    }

}
