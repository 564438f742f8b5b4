/*
 * Defines the application-wide settings object: a RoyalBase subclass that declares one static,
 * typed property descriptor per setting and adds a few convenience members on top of them. The
 * descriptors are shared by every instance, and the constructor calls InitializeProperties only
 * after the base constructor has received the store. The helpers fall into four groups: five
 * password-generator values packed into a RoyalPasswordGeneratorSettings object and unpacked
 * again, numbered access to twenty custom field names, a lazily built recently-used list of ad hoc
 * entries that writes itself back into MRUAdHoc whenever it changes, and a lookup against
 * HiddenObjectTypes. The three name constants feed the ObjectType overrides and the type hierarchy
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{

	public partial class RoyalApplicationSetting : RoyalBase
	{

		#region [ RoyalClass Implementation ]

		#region [ RoyalClass Private Properties ]

		/// <summary>
		/// Type name returned by ObjectType, and also used as the last segment appended in
		/// ObjectTypeHierarchy, so changing it changes both the reported type and the hierarchy
		/// path.
		/// </summary>
		public const string ObjectTypeName = "RoyalApplicationSetting";
		/// <summary>
		/// The full and short display names hold the same text; ObjectTypeFull and ObjectTypeShort
		/// return them unchanged.
		/// </summary>
		public const string ObjectTypeFullName = "Application Settings";
		public const string ObjectTypeShortName = "Application Settings";

		private const char BROWSER_EXTENSION_INSTANCE_ID_TRUST_SEPARATOR = ':';

		/// <summary>
		/// Each descriptor is static readonly, so it can only be assigned while the type is being
		/// initialized; from then on the same descriptor object is shared by every
		/// RoyalApplicationSetting instance for the life of the process.
		/// </summary>
		private static readonly RoyalProperty<bool> _TrackNavigationSelectionInTabBar;
		private static readonly RoyalProperty<bool> _TrackTabSelectionInNavigation;
		private static readonly RoyalProperty<bool> _AutoFocus;
		private static readonly RoyalProperty<bool> _ExternalWindowSelectDashboard;
		/// <summary>
		/// Int-typed settings such as this one hold plain numeric codes rather than an enum type,
		/// so the meaning of each number rests on the code that reads and writes it.
		/// </summary>
		private static readonly RoyalProperty<int> _ConnectAllInFolderBehavior;
		private static readonly RoyalProperty<int> _MouseDoubleClickModeActive;
		private static readonly RoyalProperty<int> _MouseDoubleClickModeInactive;
		private static readonly RoyalProperty<int> _MouseDoubleClickModeConnectionTabs;
		private static readonly RoyalProperty<int> _CloseTabActivationMode;
		private static readonly RoyalProperty<int> _TabSwitcherMode;
		private static readonly RoyalProperty<bool> _DontCloseTabOnRemoteDisconnect;
		private static readonly RoyalProperty<bool> _MonitorConnectionStateOfDisconnectedTabs;
		private static readonly RoyalProperty<bool> _MonitorConnectionStateOfNavigationPanelItems;
		private static readonly RoyalProperty<bool> _AutoSwitchToTabsTabsRequiringAttention;
		private static readonly RoyalProperty<bool> _DisableExternalWindowDrag;
		private static readonly RoyalProperty<bool> _RemoveExternalConnectionTabs;
		private static readonly RoyalProperty<int> _MouseDoubleClickModeTasks;
		private static readonly RoyalProperty<int> _MouseDoubleClickModeCredentials;
		private static readonly RoyalProperty<bool> _AllowBackgroundConnect;
		private static readonly RoyalProperty<int> _OverrideApplyMode;
		private static readonly RoyalProperty<bool> _PMStartListenerOnLaunch;
		private static readonly RoyalProperty<int> _PMListenerPort;
		private static readonly RoyalProperty<int> _PMAuthenticationTimeout;
		private static readonly RoyalProperty<bool> _PMVerifyBrowserSignature;
		/// <summary>
		/// Array-typed descriptors like this one hold lists of strings as a single setting value,
		/// so callers replace the whole array instead of editing single entries in place.
		/// </summary>
		private static readonly RoyalProperty<string[]> _PMInstanceIDTrust;
		/// <summary>
		/// Twenty custom field name descriptors, numbered 1 to 20; GetCustomFieldName and
		/// SetCustomFieldName map a number onto the matching CustomFieldNameN property, so adding a
		/// twenty-first would need a new case in both switches.
		/// </summary>
		private static readonly RoyalProperty<string> _CustomFieldName1;
		private static readonly RoyalProperty<string> _CustomFieldName2;
		private static readonly RoyalProperty<string> _CustomFieldName3;
		private static readonly RoyalProperty<string> _CustomFieldName4;
		private static readonly RoyalProperty<string> _CustomFieldName5;
		private static readonly RoyalProperty<string> _CustomFieldName6;
		private static readonly RoyalProperty<string> _CustomFieldName7;
		private static readonly RoyalProperty<string> _CustomFieldName8;
		private static readonly RoyalProperty<string> _CustomFieldName9;
		private static readonly RoyalProperty<string> _CustomFieldName10;
		private static readonly RoyalProperty<string> _CustomFieldName11;
		private static readonly RoyalProperty<string> _CustomFieldName12;
		private static readonly RoyalProperty<string> _CustomFieldName13;
		private static readonly RoyalProperty<string> _CustomFieldName14;
		private static readonly RoyalProperty<string> _CustomFieldName15;
		private static readonly RoyalProperty<string> _CustomFieldName16;
		private static readonly RoyalProperty<string> _CustomFieldName17;
		private static readonly RoyalProperty<string> _CustomFieldName18;
		private static readonly RoyalProperty<string> _CustomFieldName19;
		private static readonly RoyalProperty<string> _CustomFieldName20;
		private static readonly RoyalProperty<string[]> _ScriptInterpreterConfig;
		/// <summary>
		/// Per-interpreter settings come in path and argument pairs of string descriptors; only
		/// PowerShell adds a bool and Python adds an int beside its pair.
		/// </summary>
		private static readonly RoyalProperty<bool> _DynamicFolderEvaluateShellPersonalizationFile;
		private static readonly RoyalProperty<string> _DynamicFolderShellName;
		private static readonly RoyalProperty<bool> _DynamicFolderEnableDebugLogging;
		private static readonly RoyalProperty<string> _DynFolderPowerShellPath;
		private static readonly RoyalProperty<string> _DynFolderPowerShellArgs;
		private static readonly RoyalProperty<bool> _DynFolderPowerShellNoProfile;
		private static readonly RoyalProperty<string> _DynFolderBashPath;
		private static readonly RoyalProperty<string> _DynFolderBashArgs;
		private static readonly RoyalProperty<string> _DynFolderPythonPath;
		private static readonly RoyalProperty<string> _DynFolderPythonArgs;
		private static readonly RoyalProperty<int> _DynFolderPythonVersion;
		private static readonly RoyalProperty<string> _DynFolderPerlPath;
		private static readonly RoyalProperty<string> _DynFolderPerlArgs;
		private static readonly RoyalProperty<string> _DynFolderPhpPath;
		private static readonly RoyalProperty<string> _DynFolderPhpArgs;
		private static readonly RoyalProperty<string> _DynFolderRubyPath;
		private static readonly RoyalProperty<string> _DynFolderRubyArgs;
		private static readonly RoyalProperty<bool> _AutoBackupFile;
		private static readonly RoyalProperty<int> _AutoStartDocumentMode;
		private static readonly RoyalProperty<string[]> _AutoStartDocumentList;
		private static readonly RoyalProperty<int> _AutoReconnectMode;
		private static readonly RoyalProperty<bool> _DoNotShowGettingStartedPageOnStartup;
		private static readonly RoyalProperty<bool> _DoNotCreateDashboardOnStartup;
		private static readonly RoyalProperty<bool> _StartMinimized;
		/// <summary>
		/// Two DateTime-typed descriptors, the only ones of that type here.
		/// </summary>
		private static readonly RoyalProperty<DateTime> _SoftwareMaintenanceCheckTimeStamp;
		private static readonly RoyalProperty<DateTime> _ExtendedUpdateCheckTimeStamp;
		private static readonly RoyalProperty<int> _AutoBackupGen;
		private static readonly RoyalProperty<string> _AutoBackupPath;
		private static readonly RoyalProperty<string> _RegisterFileTypes;
		private static readonly RoyalProperty<string> _RegisterUrlProtocols;
		private static readonly RoyalProperty<bool> _ConfirmClose;
		private static readonly RoyalProperty<bool> _CheckForUpdatesOnStartup;
		private static readonly RoyalProperty<bool> _CheckForBetaUpdates;
		private static readonly RoyalProperty<bool> _CheckForServerUpdates;
		private static readonly RoyalProperty<bool> _CheckForServerBetaUpdates;
		private static readonly RoyalProperty<bool> _CheckForPlugInUpdates;
		private static readonly RoyalProperty<int> _UpdatePreference;
		private static readonly RoyalProperty<bool> _CollectUsageStatistics;
		private static readonly RoyalProperty<bool> _AutoRemoveAdHocWhenDisconnected;
		private static readonly RoyalProperty<bool> _AdHocIdentifierEnabled;
		private static readonly RoyalProperty<string> _AdHocIdentifierString;
		private static readonly RoyalProperty<bool> _MinimizeToSysTray;
		private static readonly RoyalProperty<bool> _EnableMenuBarExtra;
		private static readonly RoyalProperty<bool> _DeepKeyboardHook;
		private static readonly RoyalProperty<bool> _DeepKeyboardHookForExternalApps;
		private static readonly RoyalProperty<int> _WindowWidth;
		private static readonly RoyalProperty<int> _WindowHeight;
		private static readonly RoyalProperty<int> _PositionTop;
		private static readonly RoyalProperty<int> _PositionLeft;
		private static readonly RoyalProperty<bool> _WindowMaximized;
		private static readonly RoyalProperty<int> _ScreenId;
		private static readonly RoyalProperty<int> _PanelSlideInDelay;
		/// <summary>
		/// The two overview zoom descriptors use different value types, int here and double on the
		/// next line; they are separate descriptors, and neither one is read or written through the
		/// other by this class.
		/// </summary>
		private static readonly RoyalProperty<int> _OverviewZoomLevelWin;
		private static readonly RoyalProperty<double> _OverviewZoomLevel;
		private static readonly RoyalProperty<bool> _OverviewAutomaticallyAdjustZoomLevel;
		private static readonly RoyalProperty<bool> _OverviewHidden;
		private static readonly RoyalProperty<int> _SuperStartPageBehavior;
		private static readonly RoyalProperty<bool> _ShowWindowListAlphabetically;
		private static readonly RoyalProperty<string> _KeePassPath;
		private static readonly RoyalProperty<string[]> _KeePassKeyFiles;
		private static readonly RoyalProperty<bool> _ShowToolbar;
		private static readonly RoyalProperty<bool> _ShowRibbon;
		private static readonly RoyalProperty<int> _RibbonCommandLayout;
		private static readonly RoyalProperty<bool> _UseExtendedFullScreen;
		/// <summary>
		/// Three string-array descriptors with parallel names, one per color scheme variant, each
		/// holding its own list.
		/// </summary>
		private static readonly RoyalProperty<string[]> _ColorSchemeDefault;
		private static readonly RoyalProperty<string[]> _ColorSchemeLight;
		private static readonly RoyalProperty<string[]> _ColorSchemeDark;
		private static readonly RoyalProperty<string> _ToolbarLayout;
		private static readonly RoyalProperty<string> _QuickAccessToolbarItems;
		private static readonly RoyalProperty<string> _ToolbarLayoutV7;
		private static readonly RoyalProperty<string> _ChameleonConfiguration;
		private static readonly RoyalProperty<int> _SuperStartPageLastVersion;
		private static readonly RoyalProperty<int> _WelcomeWindowLicenseAgreementVersion;
		private static readonly RoyalProperty<int> _WelcomeWindowUpdateCheckAndFeatureTrackingVersion;
		private static readonly RoyalProperty<string> _AzureBastionGatewayGridLayout;
		private static readonly RoyalProperty<string> _SecureGatewayGridLayout;
		private static readonly RoyalProperty<bool> _SecureGatewayGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _SecureGatewayGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string> _RibbonLayout;
		private static readonly RoyalProperty<bool> _ResetRibbon;
		private static readonly RoyalProperty<bool> _ResetQAT;
		private static readonly RoyalProperty<bool> _ResetMRU;
		private static readonly RoyalProperty<bool> _ResetLayout;
		private static readonly RoyalProperty<bool> _ResetAll;
		private static readonly RoyalProperty<bool> _LastRememberPasswordForSubsequentDocs;
		private static readonly RoyalProperty<bool> _LastStorePasswordInWindowsCredentialManager;
		private static readonly RoyalProperty<string> _PropertiesGridExpandedCategoryList;
		/// <summary>
		/// Each MRU array is paired with an int count descriptor; in this class only the ad hoc
		/// pair (MRUAdHoc and MRUAdHocCount) is used, as the initial contents and capacity of
		/// AdHocMRU.
		/// </summary>
		private static readonly RoyalProperty<string[]> _MRUFolders;
		private static readonly RoyalProperty<int> _MRUFolderCount;
		private static readonly RoyalProperty<string[]> _MRUFiles;
		private static readonly RoyalProperty<int> _MRUFileCount;
		private static readonly RoyalProperty<string[]> _MRUAdHoc;
		private static readonly RoyalProperty<int> _MRUAdHocCount;
		private static readonly RoyalProperty<string> _ManagementEndpointGridLayout;
		private static readonly RoyalProperty<bool> _ManagementEndpointGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _ManagementEndpointGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string> _LastUsedAdHocType;
		private static readonly RoyalProperty<string> _KeySequenceTaskGridLayout;
		private static readonly RoyalProperty<bool> _KeySequenceTaskGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _KeySequenceTaskGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string> _KeySequenceTaskContextGridLayout;
		private static readonly RoyalProperty<bool> _KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _KeySequenceTaskContextGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string[]> _DockLayoutV7Items;
		private static readonly RoyalProperty<string> _DockLayoutV7;
		private static readonly RoyalProperty<string> _DockLayout;
		private static readonly RoyalProperty<string> _DetailsGridLayout;
		private static readonly RoyalProperty<bool> _DetailsGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _DetailsGridIncludeItemsFromAllSubfolders;
		private static readonly RoyalProperty<bool> _DetailsGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string> _CredentialGridLayout;
		private static readonly RoyalProperty<bool> _CredentialGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _CredentialGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string> _RemoteDesktopGatewayGridLayout;
		private static readonly RoyalProperty<bool> _RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string[]> _CommonFields;
		private static readonly RoyalProperty<string> _CommandTaskGridLayout;
		private static readonly RoyalProperty<bool> _CommandTaskGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _CommandTaskGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<string> _CommandTaskContextGridLayout;
		private static readonly RoyalProperty<bool> _CommandTaskContextGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _CommandTaskContextGridAutomaticallyBestFitAllColumns;
		private static readonly RoyalProperty<bool> _TypeClipboardUseDirectMode;
		private static readonly RoyalProperty<bool> _TypeClipboardDoNotSendScanCodes;
		private static readonly RoyalProperty<string> _ApplicationVersionFromLastWrite;
		private static readonly RoyalProperty<string> _ActiveTunnelsGridLayout;
		private static readonly RoyalProperty<bool> _ActiveTunnelsGridKeepFilterAfterSelectionHasChanged;
		private static readonly RoyalProperty<bool> _ActiveTunnelsGridAutomaticallyBestFitAllColumns;
		/// <summary>
		/// The only long-typed descriptor, so values stored here may exceed the int range used by
		/// the other numeric settings.
		/// </summary>
		private static readonly RoyalProperty<long> _VersionToSkip;
		private static readonly RoyalProperty<int> _LoggingLevel;
		/// <summary>
		/// Logging switches are not typed alike: the standard and Windows event log switches are
		/// bool, while the console and trace-file switches further down are int, so code that sets
		/// them must use the matching type.
		/// </summary>
		private static readonly RoyalProperty<bool> _LoggingUseStandardLogging;
		private static readonly RoyalProperty<int> _LoggingLevelFile;
		private static readonly RoyalProperty<int> _LoggingSaveToFileMode;
		private static readonly RoyalProperty<int> _LoggingSaveToFileThreshold;
		private static readonly RoyalProperty<int> _LoggingSaveToFileUnit;
		private static readonly RoyalProperty<int> _LoggingCreateNewFileMode;
		private static readonly RoyalProperty<int> _LoggingCreateNewFileThreshold;
		private static readonly RoyalProperty<int> _LoggingCreateNewFileUnit;
		private static readonly RoyalProperty<string> _LoggingFilePath;
		private static readonly RoyalProperty<string> _LoggingFileName;
		private static readonly RoyalProperty<bool> _LoggingUseWindowsEventLog;
		private static readonly RoyalProperty<int> _LoggingLevelWindowsEventLog;
		private static readonly RoyalProperty<string> _LoggingEventLogTemplate;
		private static readonly RoyalProperty<int> _LoggingUseConsoleLogging;
		private static readonly RoyalProperty<int> _LoggingLevelConsole;
		private static readonly RoyalProperty<bool> _LoggingConsoleLoggingUseColors;
		private static readonly RoyalProperty<int> _LoggingUseTraceFileLogging;
		private static readonly RoyalProperty<int> _LoggingLevelTraceFile;
		private static readonly RoyalProperty<string> _LoggingTraceFilePath;
		private static readonly RoyalProperty<string> _LoggingTraceFileName;
		private static readonly RoyalProperty<bool> _LoggingTraceFileOverrideOnStart;
		/// <summary>
		/// Flags for suppressing individual prompts and notices; each is an independent bool
		/// descriptor, so clearing one does not affect the others.
		/// </summary>
		private static readonly RoyalProperty<bool> _DontShowClipboardTokenWarning;
		private static readonly RoyalProperty<bool> _DontShowTypingClipboardTextVeryLongWarning;
		private static readonly RoyalProperty<bool> _DontShowTaskContextHint;
		private static readonly RoyalProperty<bool> _DontShowTaskAssignmentHint;
		private static readonly RoyalProperty<bool> _DontShowSharedDocumentCredentialWarning;
		private static readonly RoyalProperty<bool> _DontShowSecureGatewayAssignmentHint;
		private static readonly RoyalProperty<bool> _DontShowRDPConnectionFailMessage;
		private static readonly RoyalProperty<bool> _DontShowPropertyEditorTabClosePrompt;
		private static readonly RoyalProperty<bool> _DontShowPropertiesPaletteHint;
		private static readonly RoyalProperty<bool> _DontShowOverviewInfo;
		private static readonly RoyalProperty<bool> _DontShowOverviewDownloadInfo;
		private static readonly RoyalProperty<bool> _DontShowMoveObjectWarning;
		private static readonly RoyalProperty<bool> _DontShowMixedTypeBulkEditWarning;
		private static readonly RoyalProperty<bool> _DontShowManagementEndpointAssignmentHint;
		private static readonly RoyalProperty<bool> _DontShowKeepassMessage;
		private static readonly RoyalProperty<bool> _DontShowFolderActionWarning;
		private static readonly RoyalProperty<bool> _DontShowFileConversionMessage;
		private static readonly RoyalProperty<bool> _DontShowEncryptionInfo;
		private static readonly RoyalProperty<bool> _DontShowDuplicateNameWarning;
		private static readonly RoyalProperty<bool> _DontShowDashboardIntroduction;
		private static readonly RoyalProperty<bool> _DontShowCredentialAssignmentHint;
		private static readonly RoyalProperty<bool> _DontShowRemoteDesktopGatewayAssignmentHint;
		private static readonly RoyalProperty<bool> _DontShowColorSettingInfo;
		private static readonly RoyalProperty<bool> _DontShowClearLogWarning;
		private static readonly RoyalProperty<bool> _DontShowActiveTunnelsHint;
		private static readonly RoyalProperty<bool> _DontShowActivateForTypingClipboardWarning;
		private static readonly RoyalProperty<bool> _DontShowActivateForScreenshotWarning;
		private static readonly RoyalProperty<bool> _DontShowDocumentModifiedNotification;
		private static readonly RoyalProperty<bool> _DontShowRestoreConnectionsDialog;
		private static readonly RoyalProperty<bool> _DontShowMajorUpgradeNotification;
		private static readonly RoyalProperty<bool> _DontShowMaintenanceExtensionNotification;
		private static readonly RoyalProperty<bool> _DontShowExtendedFullScreenIntroduction;
		private static readonly RoyalProperty<bool> _DontShowShowOnlyFavoritesWarning;
		private static readonly RoyalProperty<bool> _DontShowShowOnlyConnectedWarning;
		private static readonly RoyalProperty<bool> _NotifyApplication;
		private static readonly RoyalProperty<bool> _NotifyDocument;
		private static readonly RoyalProperty<bool> _NotifyConnection;
		private static readonly RoyalProperty<bool> _NotifyPlugins;
		/// <summary>
		/// Length and the four bool flags below it are the five values bundled by
		/// PasswordGeneratorSettings; _PasswordPwnedCheck sits beside them but is not part of that
		/// bundle.
		/// </summary>
		private static readonly RoyalProperty<int> _PasswordGeneratorLength;
		private static readonly RoyalProperty<bool> _PasswordGeneratorIncludeUpperCaseLetters;
		private static readonly RoyalProperty<bool> _PasswordGeneratorIncludeSymbols;
		private static readonly RoyalProperty<bool> _PasswordGeneratorIncludeDigits;
		private static readonly RoyalProperty<bool> _PasswordGeneratorAvoidAmbiguousCharacters;
		private static readonly RoyalProperty<bool> _PasswordPwnedCheck;
		private static readonly RoyalProperty<string[]> _PlugInAssignmentWin;
		private static readonly RoyalProperty<string[]> _PlugInAssignmentOSX;
		private static readonly RoyalProperty<string[]> _HiddenObjectTypes;
		private static readonly RoyalProperty<string[]> _DisabledPlugins;
		private static readonly RoyalProperty<bool> _DisabledPluginsLocked;
		/// <summary>
		/// Policy flags, each a separate bool descriptor; this class only declares them and does
		/// not read them in any member.
		/// </summary>
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowCheckForUpdates;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowCheckForBetaUpdates;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowApplicationDocumentWithoutPassword;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowDocumentsWithoutPassword;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowWeakDocumentPasswords;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowCreateCredentialObjects;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowRevealPasswords;
		private static readonly RoyalProperty<bool> _PolicyDoNotAllowWindowsCredentialManager;
		private static readonly RoyalProperty<bool> _ProxyEnabled;
		private static readonly RoyalProperty<string> _ProxyServer;
		private static readonly RoyalProperty<int> _ProxyPort;
		private static readonly RoyalProperty<string> _ProxyUsername;
		/// <summary>
		/// The only descriptor that is not a RoyalProperty&lt;T&gt;; its RoyalPasswordProperty type
		/// matches the value type of LocalPasswordProperties and PasswordProperties.
		/// </summary>
		private static readonly RoyalPasswordProperty _ProxyPassword;
		private static readonly RoyalProperty<string> _ScreenshotFileName;
		private static readonly RoyalProperty<string> _ScreenshotFolder;
		private static readonly RoyalProperty<int> _ScreenshotMaxSize;
		private static readonly RoyalProperty<bool> _ShowNavigationTreeSearch;
		private static readonly RoyalProperty<bool> _ShowTaskTreeSearch;
		private static readonly RoyalProperty<bool> _ShowCredentialTreeSearch;
		private static readonly RoyalProperty<bool> _ShowTodoItemsTreeSearch;
		/// <summary>
		/// Typed with RoyalStore.SortArgument, so its value is a structured sort argument instead
		/// of a primitive setting.
		/// </summary>
		private static readonly RoyalProperty<RoyalStore.SortArgument> _SortDefaultCriteria;
		private static readonly RoyalProperty<int> _TabScanInterval;
		private static readonly RoyalProperty<string> _ErrorReportingName;
		private static readonly RoyalProperty<string> _ErrorReportingEmail;
		private static readonly RoyalProperty<bool> _ErrorReportingIncludeSystemInfo;
		private static readonly RoyalProperty<int> _ColorSchemeMode;
		private static readonly RoyalProperty<int> _UIThemeMac;
		private static readonly RoyalProperty<int> _CredentialPickerMode;
		private static readonly RoyalProperty<bool> _ShowDescriptionInWindowTitle;
		private static readonly RoyalProperty<bool> _ShowParentFolderNameInWindowTitle;
		private static readonly RoyalProperty<bool> _ShowDocumentNameInWindowTitle;
		private static readonly RoyalProperty<bool> _ShowTabTitleInWindowTitle;
		private static readonly RoyalProperty<bool> _ShowTooltipsInForms;
		private static readonly RoyalProperty<bool> _AllowAnimations;
		private static readonly RoyalProperty<bool> _ShowStatusBar;
		private static readonly RoyalProperty<bool> _DisableDisplayScalingOnHighDpiSettings;
		private static readonly RoyalProperty<int> _DpiAwareness;
		private static readonly RoyalProperty<int> _AllowFormGlass;
		private static readonly RoyalProperty<string> _TwoLetterISOLanguageName;
		private static readonly RoyalProperty<bool> _ActiveTabBold;
		private static readonly RoyalProperty<bool> _ShowTaskbarThumbnails;
		private static readonly RoyalProperty<bool> _ShowTabBar;
		private static readonly RoyalProperty<bool> _ColorizeTab;
		private static readonly RoyalProperty<bool> _ColorizeConnection;
		private static readonly RoyalProperty<bool> _ColorizeTitleBar;
		private static readonly RoyalProperty<int> _ConnectionBorderPadding;
		private static readonly RoyalProperty<int> _TabSizeMode;
		private static readonly RoyalProperty<int> _MaxTabSize;
		private static readonly RoyalProperty<bool> _TabMultiLine;
		private static readonly RoyalProperty<string> _TabCustomCaption;
		private static readonly RoyalProperty<bool> _ShowConnectionTypeInTabTooltip;
		private static readonly RoyalProperty<bool> _ShowTabPreviewThumbnails;
		private static readonly RoyalProperty<int> _TabPreviewThumbnailsSize;
		private static readonly RoyalProperty<bool> _IncludeUriInTreeSearch;
		private static readonly RoyalProperty<bool> _IncludeDescriptionInTreeSearch;
		private static readonly RoyalProperty<bool> _IncludeFoldersInTreeSearch;
		private static readonly RoyalProperty<bool> _IncludeNotesInTreeSearch;
		private static readonly RoyalProperty<bool> _IncludeOnlyFavoritesInTreeSearch;
		private static readonly RoyalProperty<bool> _IncludeOnlyConnectedInTreeSearch;
		private static readonly RoyalProperty<bool> _FuzzyTreeSearch;
		private static readonly RoyalProperty<bool> _RegExTreeSearch;
		private static readonly RoyalProperty<bool> _ShowMainFilterButtons;
		private static readonly RoyalProperty<bool> _ShowTooltipsInTree;
		private static readonly RoyalProperty<bool> _SortDocumentsAlphabetically;
		private static readonly RoyalProperty<bool> _ColorizeTree;
		private static readonly RoyalProperty<bool> _ShowColoredActiveConnectionIcons;
		private static readonly RoyalProperty<bool> _ShowColoredInactiveConnectionIcons;
		private static readonly RoyalProperty<bool> _ShowFavoriteIndicator;
		private static readonly RoyalProperty<bool> _ForceTreeLines;
		private static readonly RoyalProperty<bool> _EnablePixelScrolling;
		private static readonly RoyalProperty<bool> _EnableDirectX;
		private static readonly RoyalProperty<int> _ScrollbarStyle;
		private static readonly RoyalProperty<bool> _CustomFont;
		private static readonly RoyalProperty<string> _Font;
		private static readonly RoyalProperty<double> _FontSize;
		private static readonly RoyalProperty<int> _PanelActivation;
		private static readonly RoyalProperty<int> _FontSpacing;
		private static readonly RoyalProperty<int> _TreeFontSizeOSX;
		private static readonly RoyalProperty<bool> _TreeFontBold;
		private static readonly RoyalProperty<bool> _ResizeWindowToSessionSize;
		private static readonly RoyalProperty<bool> _ShowTabBarInExternalWindows;
		private static readonly RoyalProperty<int> _DocumentsListPosition;
		private static readonly RoyalProperty<bool> _AutoHideDocumentsList;
		private static readonly RoyalProperty<int> _ActiveSuperView;

		/// <summary>
		/// String-keyed descriptor maps. The private ones are readonly, so the field cannot be
		/// pointed at another dictionary, though its contents can still change. The protected ones
		/// are neither private nor readonly, so derived classes can see and reassign them.
		/// </summary>
		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties;
		protected static Dictionary<string, RoyalPropertyBase> AllProperties;
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties;
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties;

		#endregion


		#region [ RoyalClass Constructor Methods ]

		/// <summary>
		/// By C# rules the base constructor runs first with the store, and InitializeProperties
		/// runs after it on the new instance.
		/// </summary>
		public RoyalApplicationSetting(RoyalStore royalStore) : base(royalStore)
		{
			InitializeProperties();
		}

		#endregion


		#region [ RoyalBase Overrides ]

		public override string ObjectType
		{
			get { return ObjectTypeName; }
		}

		public override string ObjectTypeFull
		{
			get { return ObjectTypeFullName; }
		}

		public override string ObjectTypeShort
		{
			get { return ObjectTypeShortName; }
		}


		/// <summary>
		/// Extends the base hierarchy with this type's name; for example, a base value of "A"
		/// yields "A/RoyalApplicationSetting".
		/// </summary>
		public override string ObjectTypeHierarchy
		{
			get
			{
				return base.ObjectTypeHierarchy + "/" + RoyalApplicationSetting.ObjectTypeName;
			}
		}

		/// <summary>
		/// Unconditionally true for every instance, regardless of the store or any setting value.
		/// </summary>
		public override bool CanAdvancedEdit
		{
			get { return true; }
		}

		/// <summary>
		/// Also unconditionally true, the same as CanAdvancedEdit.
		/// </summary>
		public override bool CanEdit
		{
			get { return true; }
		}

		#endregion

		#endregion


		/// <summary>
		/// Bundles the five password-generator settings into one object and splits them back out,
		/// so callers can read or write them as a unit.
		/// </summary>
		public RoyalPasswordGeneratorSettings PasswordGeneratorSettings
		{
			get
			{
				// Each get builds a new object from the current setting values; changing a member
				// of the returned object does not alter these settings until the object is
				// assigned back through the setter.
				RoyalPasswordGeneratorSettings passwordGeneratorSettings = new RoyalPasswordGeneratorSettings
				{
					Length = PasswordGeneratorLength,
					IncludeUpperCaseLetters = PasswordGeneratorIncludeUpperCaseLetters,
					IncludeDigits = PasswordGeneratorIncludeDigits,
					IncludeSymbols = PasswordGeneratorIncludeSymbols,
					AvoidAmbiguousCharacters = PasswordGeneratorAvoidAmbiguousCharacters
				};
				return passwordGeneratorSettings;
			}
			set
			{
				// The setter copies the five values one by one through their own properties, so
				// each is a separate write in this order; PasswordPwnedCheck is left untouched.
				PasswordGeneratorLength = value.Length;
				PasswordGeneratorIncludeUpperCaseLetters = value.IncludeUpperCaseLetters;
				PasswordGeneratorIncludeDigits = value.IncludeDigits;
				PasswordGeneratorIncludeSymbols = value.IncludeSymbols;
				PasswordGeneratorAvoidAmbiguousCharacters = value.AvoidAmbiguousCharacters;
			}
		}


		/// <summary>
		/// Numbers are 1-based, and anything outside 1 to 20 returns string.Empty instead of
		/// throwing; for example 3 returns CustomFieldName3, while 0 or 21 returns an empty string.
		/// </summary>
		public string GetCustomFieldName(int customFieldNumber)
		{
			switch (customFieldNumber)
			{
				case 1:
					return CustomFieldName1;
				case 2:
					return CustomFieldName2;
				case 3:
					return CustomFieldName3;
				case 4:
					return CustomFieldName4;
				case 5:
					return CustomFieldName5;
				case 6:
					return CustomFieldName6;
				case 7:
					return CustomFieldName7;
				case 8:
					return CustomFieldName8;
				case 9:
					return CustomFieldName9;
				case 10:
					return CustomFieldName10;
				case 11:
					return CustomFieldName11;
				case 12:
					return CustomFieldName12;
				case 13:
					return CustomFieldName13;
				case 14:
					return CustomFieldName14;
				case 15:
					return CustomFieldName15;
				case 16:
					return CustomFieldName16;
				case 17:
					return CustomFieldName17;
				case 18:
					return CustomFieldName18;
				case 19:
					return CustomFieldName19;
				case 20:
					return CustomFieldName20;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Same 1-based numbering as GetCustomFieldName; a number outside 1 to 20 matches no case,
		/// so the call silently does nothing and no field changes.
		/// </summary>
		public void SetCustomFieldName(int customFieldNumber, string name)
		{
			switch (customFieldNumber)
			{
				case 1:
					CustomFieldName1 = name;
					break;
				case 2:
					CustomFieldName2 = name;
					break;
				case 3:
					CustomFieldName3 = name;
					break;
				case 4:
					CustomFieldName4 = name;
					break;
				case 5:
					CustomFieldName5 = name;
					break;
				case 6:
					CustomFieldName6 = name;
					break;
				case 7:
					CustomFieldName7 = name;
					break;
				case 8:
					CustomFieldName8 = name;
					break;
				case 9:
					CustomFieldName9 = name;
					break;
				case 10:
					CustomFieldName10 = name;
					break;
				case 11:
					CustomFieldName11 = name;
					break;
				case 12:
					CustomFieldName12 = name;
					break;
				case 13:
					CustomFieldName13 = name;
					break;
				case 14:
					CustomFieldName14 = name;
					break;
				case 15:
					CustomFieldName15 = name;
					break;
				case 16:
					CustomFieldName16 = name;
					break;
				case 17:
					CustomFieldName17 = name;
					break;
				case 18:
					CustomFieldName18 = name;
					break;
				case 19:
					CustomFieldName19 = name;
					break;
				case 20:
					CustomFieldName20 = name;
					break;
			}
		}


		/// <summary>
		/// Backing field for AdHocMRU; it stays null until the first time the property is read.
		/// </summary>
		private RoyalRecentlyUsedList<string> m_adHocMRU;
		public RoyalRecentlyUsedList<string> AdHocMRU
		{
			get
			{
				// The list is built only while the field is null, so it is created at most once
				// per instance on this path, and the event handler is attached only at that
				// moment, never twice.
				if (m_adHocMRU == null)
				{
					// The list is seeded from the stored values at first access: MRUAdHocCount as
					// its capacity and MRUAdHoc as its initial items. Later changes to those two
					// settings do not rebuild a list that already exists.
					m_adHocMRU = new RoyalRecentlyUsedList<string>(MRUAdHocCount, MRUAdHoc);
					// Subscribing here keeps MRUAdHoc in step with the list; every
					// CollectionModified event copies the list back into the stored array.
					m_adHocMRU.CollectionModified += AdHocMRU_CollectionModified;
				}
				return m_adHocMRU;
			}
		}

		/// <summary>
		/// Goes through AdHocMRU, so calling it before any other access creates the list first. It
		/// only changes the list's Capacity and does not itself write MRUAdHocCount.
		/// </summary>
		public void SetAdHocMRUCapacity(int capacity)
		{
			AdHocMRU.Capacity = capacity;
		}

		/// <summary>
		/// Ignores sender and always reads the AdHocMRU property, which at this point returns the
		/// already built list; the result replaces MRUAdHoc wholesale as a new array.
		/// </summary>
		void AdHocMRU_CollectionModified(object sender, EventArgs e)
		{
			MRUAdHoc = AdHocMRU.ToArray();
		}

		/// <summary>
		/// Copies HiddenObjectTypes into a List&lt;string&gt; and tests membership with the default
		/// string comparer, so a match must be exact and case-sensitive; "Folder" does not match
		/// "folder".
		/// </summary>
		public bool IsObjectTypeHidden(string objectTypeName)
		{
			List<string> hiddenObjectTypes = HiddenObjectTypes.ToList();
			return hiddenObjectTypes.Contains(objectTypeName);
		}
	}
}
