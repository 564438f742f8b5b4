/*
 * Builds the full catalogue of application settings for RoyalApplicationSetting inside a static
 * constructor that runs once per type. Most settings are RoyalProperty<T> objects; ProxyPassword
 * is the one RoyalPasswordProperty. Each carries a name, a default (some also have a separate
 * DefaultValueOSX), a Category string, a display caption and a SortOrder, and some are flagged
 * IsHiddenProperty or IsMessageProperty. The constructor first assigns each property object to its
 * static field and only afterwards collects those fields into the LocalProperties dictionary,
 * keyed by name, so the dictionary receives finished objects rather than nulls. It then sets
 * AllProperties to null, registers ProxyPassword a second time in LocalPasswordProperties, and
 * sets PasswordProperties to null. No stored user values are read or written here; the code only
 * defines the settings and their defaults.
 */
using System;
using System.Collections.Generic;
using TaltaBex;

namespace TaltaBex
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class RoyalApplicationSetting : RoyalBase
    {
        /// <summary>
        /// C# runs a static constructor exactly once, before the type is first used, so these
        /// assignments happen before any code can read the fields. If anything in here throws, for
        /// example a repeated key in the dictionary initializer further down, the type fails to
        /// initialize and every later access raises TypeInitializationException for the rest of the
        /// process.
        /// </summary>
        static RoyalApplicationSetting()
        {
            // This is the first Behavior entry. Within a category the SortOrder values mostly rise
            // in steps of ten, and in-between values such as 145 or 152 sit between existing
            // neighbours, so an entry can be slotted in without renumbering the others.
            _TrackNavigationSelectionInTabBar = new RoyalProperty<bool>("TrackNavigationSelectionInTabBar")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Track Navigation tree selection in tab bar",
                SortOrder = 10,
            };

            // Its counterpart is TrackNavigationSelectionInTabBar, which covers the opposite
            // direction. Both are independent bools that default to true, and SortOrder 20 places
            // this one directly after that partner at 10.
            _TrackTabSelectionInNavigation = new RoyalProperty<bool>("TrackTabSelectionInNavigation")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Track tab selection in Navigation tree",
                SortOrder = 20,
            };

            // Like the two selection-tracking switches above it, this defaults to true, and
            // SortOrder 30 keeps it third in Behavior.
            _AutoFocus = new RoyalProperty<bool>("AutoFocus")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Automatically focus active connections",
                SortOrder = 30
            };


            // This is the first Behavior switch so far that defaults to false, so the option
            // starts off until a value is stored.
            _ExternalWindowSelectDashboard = new RoyalProperty<bool>("ExternalWindowSelectDashboard")
            {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "External Window: Select Dashboard",
                SortOrder = 40
            };

            // The default is typed as int but has no enum cast, so 0 is a bare number here.
            // Whatever code reads the setting has to treat 0 as the out-of-the-box choice.
            _ConnectAllInFolderBehavior = new RoyalProperty<int>("ConnectAllInFolderBehavior")
            {
                DefaultValue = 0,
                Category = "Behavior",
                FriendlyName = "Connect / Disconnect all in Folder",
                SortOrder = 50
            };

            // This is the first of five MouseDoubleClickMode settings, one each for active
            // connections, inactive connections, connection tabs, tasks and credentials. They are
            // separate properties, so each target keeps its own value. The raw int defaults are 2,
            // 2, 4, 2 and 1 respectively.
            _MouseDoubleClickModeActive = new RoyalProperty<int>("MouseDoubleClickModeActive")
            {
                DefaultValue = 2,
                Category = "Behavior",
                FriendlyName = "Double Click: Active Connection",
                SortOrder = 110
            };

            // The default of 2 matches the active-connection setting directly above. Because the
            // two are separate properties, changing one leaves the other's default of 2 in place.
            _MouseDoubleClickModeInactive = new RoyalProperty<int>("MouseDoubleClickModeInactive")
            {
                DefaultValue = 2,
                Category = "Behavior",
                FriendlyName = "Double Click: Inactive Connection",
                SortOrder = 120
            };

            // The default of 4 differs from the 2 used by the active and inactive connection
            // entries, so tabs start with a different double-click choice than tree items.
            _MouseDoubleClickModeConnectionTabs = new RoyalProperty<int>("MouseDoubleClickModeConnectionTabs")
            {
                DefaultValue = 4,
                Category = "Behavior",
                FriendlyName = "Double Click: Connection Tab",
                SortOrder = 130
            };

            // The default comes from the RoyalStore.ActivationMode enum cast to int, so what is
            // stored is the member's numeric value. Renumbering that enum would change which
            // member this default names, and which member any previously saved number maps back
            // to.
            _CloseTabActivationMode = new RoyalProperty<int>("CloseTabActivationMode")
            {
                DefaultValue = (int) RoyalStore.ActivationMode.Next,
                Category = "Behavior",
                FriendlyName = "Tab Close Action",
                SortOrder = 140,
            };

            // SortOrder 145 places this between CloseTabActivationMode at 140 and
            // DontCloseTabOnRemoteDisconnect at 150 without shifting either of them.
            _TabSwitcherMode = new RoyalProperty<int>("TabSwitcherMode")
            {
                DefaultValue = 0,
                Category = "Behavior",
                FriendlyName = "Tab Switcher",
                SortOrder = 145,
            };

            // The initializer brace sits on the same line as the constructor call; that is only
            // layout and has the same effect as the other entries.
            _DontCloseTabOnRemoteDisconnect = new RoyalProperty<bool>("DontCloseTabOnRemoteDisconnect") {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "Keep remotely disconnected tabs open",
                SortOrder = 150,
            };

            // SortOrder values 152 to 156 are used consecutively by this and the next four
            // entries, so all five fall between 150 and the next gap.
            _MonitorConnectionStateOfDisconnectedTabs = new RoyalProperty<bool>("MonitorConnectionStateOfDisconnectedTabs") {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Monitor the connection state of disconnected tabs",
                SortOrder = 152,
            };

            // It defaults to false, whereas the related MonitorConnectionStateOfDisconnectedTabs
            // just above defaults to true; the two switches are stored independently.
            _MonitorConnectionStateOfNavigationPanelItems = new RoyalProperty<bool>("MonitorConnectionStateOfNavigationPanelItems") {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "Monitor the connection state of navigation panel connection items",
                SortOrder = 153,
            };

            // Defaults to true with SortOrder 154, the middle of the consecutive 152–156 run.
            _AutoSwitchToTabsTabsRequiringAttention = new RoyalProperty<bool>("AutoSwitchToTabsTabsRequiringAttention") {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Automatically switch to tabs requiring attention",
                SortOrder = 154,
            };

            // Defaults to false, so with nothing stored the tab-drag option is left enabled; that
            // reading follows the caption, since the bool is true only when dragging is disabled.
            _DisableExternalWindowDrag = new RoyalProperty<bool>("DisableExternalWindowDrag") {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "Disable tab drag to external window",
                SortOrder = 155,
            };

            // This is the last entry of the 152–156 run; the next Behavior entry jumps to 210.
            _RemoveExternalConnectionTabs = new RoyalProperty<bool>("RemoveExternalConnectionTabs") {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "Remove tabs for external connections",
                SortOrder = 156,
            };

            // Tasks and credentials double-click modes open a new band at SortOrder 210, leaving
            // 157–209 unused within Behavior.
            _MouseDoubleClickModeTasks = new RoyalProperty<int>("MouseDoubleClickModeTasks")
            {
                DefaultValue = 2,
                Category = "Behavior",
                FriendlyName = "Double Click: Tasks",
                SortOrder = 210
            };

            // It defaults to 1, the only double-click mode whose default is neither 2 nor 4.
            _MouseDoubleClickModeCredentials = new RoyalProperty<int>("MouseDoubleClickModeCredentials")
            {
                DefaultValue = 1,
                Category = "Behavior",
                FriendlyName = "Double Click: Credentials",
                SortOrder = 220
            };


            // Another jump, to SortOrder 310, starts the last Behavior band. It defaults to true,
            // so the Shift-key background connect described by the caption is available until
            // switched off.
            _AllowBackgroundConnect = new RoyalProperty<bool>("AllowBackgroundConnect")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Background connect when holding the Shift key",
                SortOrder = 310
            };

            // This is the final Behavior entry, an int whose bare default is 0 and whose SortOrder
            // is 320.
            _OverrideApplyMode = new RoyalProperty<int>("OverrideApplyMode")
            {
                DefaultValue = 0,
                Category = "Behavior",
                FriendlyName = "Overrides",
                SortOrder = 320
            };

            // The Browser Extension category starts here, and its SortOrder restarts at 10. That
            // same number is already used by TrackNavigationSelectionInTabBar in Behavior, so
            // SortOrder values repeat across categories. Category is a string literal written out
            // on every entry rather than a shared constant, so each member of a group has to spell
            // "Browser Extension" identically.
            _PMStartListenerOnLaunch = new RoyalProperty<bool>("PMStartListenerOnLaunch")
            {
                DefaultValue = true,
                Category = "Browser Extension",
                FriendlyName = "Enable Browser Extensions",
                SortOrder = 10
            };


            // A plain int whose default is 54890. Nothing in this block constrains the value
            // beyond that default.
            _PMListenerPort = new RoyalProperty<int>("PMListenerPort")
            {
                DefaultValue = 54890,
                Category = "Browser Extension",
                FriendlyName = "Browser Extensions Port",
                SortOrder = 20
            };


            // An int whose default is 300. The unit is not part of the property definition, only
            // the number.
            _PMAuthenticationTimeout = new RoyalProperty<int>("PMAuthenticationTimeout")
            {
                DefaultValue = 300,
                Category = "Browser Extension",
                FriendlyName = "Browser Extension Authentication Timeout",
                SortOrder = 30
            };


            // Defaults to true, and its SortOrder of 40 keeps it after the port and timeout
            // entries of the same category.
            _PMVerifyBrowserSignature = new RoyalProperty<bool>("PMVerifyBrowserSignature")
            {
                DefaultValue = true,
                Category = "Browser Extension",
                FriendlyName = "Enable Browser Extensions Browser Signature Verification",
                SortOrder = 40
            };

            // Every string[] setting here builds its own empty array with new string[] {}. As a
            // result no two properties share a default array instance, and filling one list can
            // never alter another's default.
            _PMInstanceIDTrust = new RoyalProperty<string[]>("PMInstanceIDTrust")
            {
                DefaultValue = new string[] {},
                Category = "Browser Extension",
                FriendlyName = "A list of Instance ID trust settings for Browser Extension Verification",
                SortOrder = 50
            };

            // This is the first of twenty caption settings, CustomFieldName1 to CustomFieldName20.
            // Each is a string with an empty default, and its SortOrder is ten times the field
            // number: field 1 gets 10, field 7 gets 70, field 20 gets 200.
            _CustomFieldName1 = new RoyalProperty<string>("CustomFieldName1")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 1",
                SortOrder = 10
            };

            // Field 2 gets SortOrder 20. The ten-times rule holds for the rest of the series.
            _CustomFieldName2 = new RoyalProperty<string>("CustomFieldName2")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 2",
                SortOrder = 20
            };

            // Field 3 gets SortOrder 30.
            _CustomFieldName3 = new RoyalProperty<string>("CustomFieldName3")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 3",
                SortOrder = 30
            };

            // Field 4 gets SortOrder 40, and like the others it starts as an empty string, meaning
            // no caption has been set.
            _CustomFieldName4 = new RoyalProperty<string>("CustomFieldName4")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 4",
                SortOrder = 40
            };

            // Field 5 gets SortOrder 50.
            _CustomFieldName5 = new RoyalProperty<string>("CustomFieldName5")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 5",
                SortOrder = 50
            };

            // Field 6 gets SortOrder 60.
            _CustomFieldName6 = new RoyalProperty<string>("CustomFieldName6")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 6",
                SortOrder = 60
            };

            // Field 7 gets SortOrder 70.
            _CustomFieldName7 = new RoyalProperty<string>("CustomFieldName7")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 7",
                SortOrder = 70
            };

            // Field 8 gets SortOrder 80.
            _CustomFieldName8 = new RoyalProperty<string>("CustomFieldName8")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 8",
                SortOrder = 80
            };

            // Field 9 gets SortOrder 90. Numeric SortOrder keeps field 9 ahead of field 10,
            // whereas a text sort of the names would place CustomFieldName10 before
            // CustomFieldName2.
            _CustomFieldName9 = new RoyalProperty<string>("CustomFieldName9")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 9",
                SortOrder = 90
            };

            // Field 10 gets SortOrder 100, continuing the ten-times pattern into three digits.
            _CustomFieldName10 = new RoyalProperty<string>("CustomFieldName10")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 10",
                SortOrder = 100
            };

            // Field 11 gets SortOrder 110.
            _CustomFieldName11 = new RoyalProperty<string>("CustomFieldName11")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 11",
                SortOrder = 110
            };

            // Field 12 gets SortOrder 120.
            _CustomFieldName12 = new RoyalProperty<string>("CustomFieldName12")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 12",
                SortOrder = 120
            };

            // Field 13 gets SortOrder 130.
            _CustomFieldName13 = new RoyalProperty<string>("CustomFieldName13")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 13",
                SortOrder = 130
            };

            // Field 14 gets SortOrder 140.
            _CustomFieldName14 = new RoyalProperty<string>("CustomFieldName14")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 14",
                SortOrder = 140
            };

            // Field 15 gets SortOrder 150.
            _CustomFieldName15 = new RoyalProperty<string>("CustomFieldName15")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 15",
                SortOrder = 150
            };

            // Field 16 gets SortOrder 160.
            _CustomFieldName16 = new RoyalProperty<string>("CustomFieldName16")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 16",
                SortOrder = 160
            };

            // Field 17 gets SortOrder 170.
            _CustomFieldName17 = new RoyalProperty<string>("CustomFieldName17")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 17",
                SortOrder = 170
            };

            // Field 18 gets SortOrder 180.
            _CustomFieldName18 = new RoyalProperty<string>("CustomFieldName18")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 18",
                SortOrder = 180
            };

            // Field 19 gets SortOrder 190.
            _CustomFieldName19 = new RoyalProperty<string>("CustomFieldName19")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 19",
                SortOrder = 190
            };

            // This is the twentieth and last caption setting, SortOrder 200. The default list in
            // CommonFields further down names CustomField1 through CustomField20, the same count,
            // so adding a twenty-first field would touch both places.
            _CustomFieldName20 = new RoyalProperty<string>("CustomFieldName20")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 20",
                SortOrder = 200
            };

            // This entry passes false as a second constructor argument, as most hidden entries
            // below also do, and sets IsHiddenProperty. Its caption marks it obsolete, but it is
            // still created and still registered under its name in LocalProperties, so lookups by
            // that key keep working.
            _ScriptInterpreterConfig = new RoyalProperty<string[]>("ScriptInterpreterConfig", false)
            {
                DefaultValue = new string[] { },
                Category = "Dynamic Folder",
                FriendlyName = "Script Paths [Obsolete]",
                SortOrder = 10,
                IsHiddenProperty = true
            };

            // The first visible Dynamic Folder entry, SortOrder 15, slots in after the hidden
            // ScriptInterpreterConfig at 10. It defaults to true.
            _DynamicFolderEvaluateShellPersonalizationFile = new RoyalProperty<bool>("DynamicFolderEvaluateShellPersonalizationFile")
            {
                DefaultValue = true,
                Category = "Dynamic Folder",
                FriendlyName = "Evaluate Shell Personalization File",
                SortOrder = 15,
            };

            // An empty string is the default, meaning no shell name has been chosen.
            _DynamicFolderShellName = new RoyalProperty<string>("DynamicFolderShellName")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Shell Name",
                SortOrder = 20,
            };

            // Defaults to false. SortOrder 25 keeps it in the small 10–25 group ahead of the
            // per-language interpreter settings.
            _DynamicFolderEnableDebugLogging = new RoyalProperty<bool>("DynamicFolderEnableDebugLogging")
            {
                DefaultValue = false,
                Category = "Dynamic Folder",
                FriendlyName = "Enable Debug Logging",
                SortOrder = 25,
            };
            
            // The per-language interpreter settings are spaced by hundreds: PowerShell
            // 100/110/120, Bash 200/210, Python 300/310/320, Perl 400/410, PHP 500/510, Ruby
            // 600/610. Each language therefore keeps its own block, with room to add entries
            // inside it.
            _DynFolderPowerShellPath = new RoyalProperty<string>("DynFolderPowerShellPath")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder PowerShell Path",
                SortOrder = 100
            };

            // This is the argument string that pairs with the PowerShell path above. Like every
            // path/argument pair here it defaults to empty.
            _DynFolderPowerShellArgs = new RoyalProperty<string>("DynFolderPowerShellArgs")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder PowerShell Arguments",
                SortOrder = 110
            };

            // A bool that exists only for PowerShell. No other language block has a third switch
            // other than Python's version setting.
            _DynFolderPowerShellNoProfile = new RoyalProperty<bool>("DynFolderPowerShellNoProfile")
            {
                DefaultValue = false,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder PowerShell No Profile",
                SortOrder = 120
            };

            // The Bash block begins at SortOrder 200, one hundred above the start of the
            // PowerShell block.
            _DynFolderBashPath = new RoyalProperty<string>("DynFolderBashPath")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Bash Path",
                SortOrder = 200
            };

            // The Bash argument string defaults to empty, mirroring the PowerShell pair.
            _DynFolderBashArgs = new RoyalProperty<string>("DynFolderBashArgs")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Bash Arguments",
                SortOrder = 210
            };

            // The Python block begins at SortOrder 300.
            _DynFolderPythonPath = new RoyalProperty<string>("DynFolderPythonPath")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Python Path",
                SortOrder = 300
            };

            // The Python argument string defaults to empty.
            _DynFolderPythonArgs = new RoyalProperty<string>("DynFolderPythonArgs")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Python Arguments",
                SortOrder = 310
            };

            // The default is the AutoDetect member of RoyalStore.PythonVersion cast to int, so the
            // stored number depends on that enum's numbering. It is the only interpreter setting
            // whose default comes from an enum.
            _DynFolderPythonVersion = new RoyalProperty<int>("DynFolderPythonVersion")
            {
                DefaultValue = (int) RoyalStore.PythonVersion.AutoDetect,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Python Version",
                SortOrder = 320
            };

            // The Perl block begins at SortOrder 400.
            _DynFolderPerlPath = new RoyalProperty<string>("DynFolderPerlPath")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Perl Path",
                SortOrder = 400
            };

            // The Perl argument string has SortOrder 410 and defaults to empty.
            _DynFolderPerlArgs = new RoyalProperty<string>("DynFolderPerlArgs")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Perl Arguments",
                SortOrder = 410,
            };

            // The PHP block begins at SortOrder 500.
            _DynFolderPhpPath = new RoyalProperty<string>("DynFolderPhpPath")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder PHP Path",
                SortOrder = 500
            };

            // The PHP argument string has SortOrder 510 and defaults to empty.
            _DynFolderPhpArgs = new RoyalProperty<string>("DynFolderPhpArgs")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Php Arguments",
                SortOrder = 510
            };

            // The Ruby block begins at SortOrder 600, the last language block.
            _DynFolderRubyPath = new RoyalProperty<string>("DynFolderRubyPath")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Ruby Path",
                SortOrder = 600
            };

            // The Ruby argument string has SortOrder 610, the highest Dynamic Folder SortOrder.
            _DynFolderRubyArgs = new RoyalProperty<string>("DynFolderRubyArgs")
            {
                DefaultValue = string.Empty,
                Category = "Dynamic Folder",
                FriendlyName = "Dynamic Folder Ruby Arguments",
                SortOrder = 610
            };

            // The General category starts here. SortOrder 9 places this entry just before
            // AutoStartDocumentMode at 10.
            _AutoBackupFile = new RoyalProperty<bool>("AutoBackupFile") {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Automatically create a backup file",
                SortOrder = 9,
            };
            
            // This entry has two defaults, both cast from the RoyalStore.AutoStartDocumentMode
            // enum: DefaultValue is LastDocumentUsed and DefaultValueOSX is LastSessionFiles.
            // Which of the two applies is not decided in this constructor.
            _AutoStartDocumentMode = new RoyalProperty<int>("AutoStartDocumentMode")
            {
                DefaultValue = (int) RoyalStore.AutoStartDocumentMode.LastDocumentUsed,
                DefaultValueOSX = (int) RoyalStore.AutoStartDocumentMode.LastSessionFiles,
                Category = "General",
                FriendlyName = "Application Start",
                SortOrder = 10,
            };

            // Defaults to a fresh empty array, so no startup files are listed until some are
            // added.
            _AutoStartDocumentList = new RoyalProperty<string[]>("AutoStartDocumentList")
            {
                DefaultValue = new string[] {},
                Category = "General",
                FriendlyName = "A list of files Royal TS will open when it starts",
                SortOrder = 20,
            };
            
            // The default is the Off member of RoyalStore.AutoReconnectMode cast to int. SortOrder
            // 22 places it between the document list at 20 and the getting-started switch at 25.
            _AutoReconnectMode = new RoyalProperty<int>("AutoReconnectMode")
            {
                DefaultValue = (int) RoyalStore.AutoReconnectMode.Off,
                Category = "General",
                FriendlyName = "Reconnect",
                SortOrder = 22,
            };

            // Although its category is General, this entry sets IsMessageProperty as the DontShow
            // entries in the Messages category do. It also shares the caption "Application Start"
            // with AutoStartDocumentMode, so the caption alone does not tell the two apart.
            _DoNotShowGettingStartedPageOnStartup = new RoyalProperty<bool>("DoNotShowGettingStartedPageOnStartup")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Application Start",
                SortOrder = 25,
                IsMessageProperty = true,
            };

            // Defaults to false, so with nothing stored the Dashboard tab is created.
            _DoNotCreateDashboardOnStartup = new RoyalProperty<bool>("DoNotCreateDashboardOnStartup")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Don't create the Dashboard tab",
                SortOrder = 30,
            };

            // Defaults to false with SortOrder 35, the last of the start-up options before the
            // hidden timestamps.
            _StartMinimized = new RoyalProperty<bool>("StartMinimized")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Start Minimized",
                SortOrder = 35,
            };

            // The default is DateTime.MinValue, the earliest value DateTime can hold, so a
            // timestamp that was never set compares as older than any real moment. The entry is
            // hidden.
            _SoftwareMaintenanceCheckTimeStamp = new RoyalProperty<DateTime>("SoftwareMaintenanceCheckTimeStamp")
            {
                DefaultValue = DateTime.MinValue,
                Category = "General",
                FriendlyName = "Timestamp of last software maintenance check",
                SortOrder = 90,
                IsHiddenProperty = true
            };

            // Same MinValue default and hidden flag as the maintenance timestamp above. SortOrder
            // 95 lists it right after that entry's 90.
            _ExtendedUpdateCheckTimeStamp = new RoyalProperty<DateTime>("ExtendedUpdateCheckTimeStamp")
            {
                DefaultValue = DateTime.MinValue,
                Category = "General",
                FriendlyName = "Timestamp of extended update check",
                SortOrder = 95,
                IsHiddenProperty = true
            };
            
            // An int whose default is 10. It is placed at 110, alongside the backup path at 120.
            _AutoBackupGen = new RoyalProperty<int>("AutoBackupGen")
            {
                DefaultValue = 10,
                Category = "General",
                FriendlyName = "Backup History",
                SortOrder = 110,
            };

            // The default is the literal text "%temp%". Nothing in this block expands it into a
            // real directory, so the setting holds those six characters until some other code
            // resolves them.
            _AutoBackupPath = new RoyalProperty<string>("AutoBackupPath")
            {
                DefaultValue = "%temp%",
                Category = "General",
                FriendlyName = "Backup Path",
                SortOrder = 120
            };

            // Two extensions are packed into one semicolon-separated string rather than a
            // string[]. Splitting this default on ';' gives ".rtsx" and ".rtsz", each with its
            // leading dot.
            _RegisterFileTypes = new RoyalProperty<string>("RegisterFileTypes")
            {
                DefaultValue = ".rtsx;.rtsz",
                Category = "General",
                FriendlyName = "File type extensions to register with the application.",
                SortOrder = 125
            };

            // Also semicolon-separated, but unlike RegisterFileTypes the items carry no leading
            // dot. Splitting on ';' yields three names: rtsx, royalappslicense and rtscli.
            _RegisterUrlProtocols= new RoyalProperty<string>("RegisterUrlProtocols")
            {
                DefaultValue = "rtsx;royalappslicense;rtscli",
                Category = "General",
                FriendlyName = "URL protocol handler to register.",
                SortOrder = 126
            };

            // Defaults to true, so closing the application with active connections asks for
            // confirmation until the user turns that off.
            _ConfirmClose = new RoyalProperty<bool>("ConfirmClose") {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Application Close; Show a warning for active connections",
                SortOrder = 130,
            };

            // The update-check switches occupy SortOrder 210–250. This first one defaults to true.
            _CheckForUpdatesOnStartup = new RoyalProperty<bool>("CheckForUpdatesOnStartup")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Check for Updates",
                SortOrder = 210
            };

            // Defaults to false, so beta releases are excluded unless the user opts in, even while
            // the main update check at 210 is on.
            _CheckForBetaUpdates = new RoyalProperty<bool>("CheckForBetaUpdates")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Check for Updates: Include Beta Releases",
                SortOrder = 220
            };

            // The server update check defaults to true, matching the application update check.
            _CheckForServerUpdates = new RoyalProperty<bool>("CheckForServerUpdates")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Check for Royal Server Updates",
                SortOrder = 230
            };

            // The server beta check defaults to false, mirroring the application beta check at
            // 220.
            _CheckForServerBetaUpdates = new RoyalProperty<bool>("CheckForServerBetaUpdates")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Check for Royal Server Updates: Include Beta Releases",
                SortOrder = 240
            };


            // The plugin update check defaults to true. SortOrder 250 ends the run of update-check
            // switches.
            _CheckForPlugInUpdates = new RoyalProperty<bool>("CheckForPlugInUpdates")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Check for Plugin Updates",
                SortOrder = 250
            };

            // The default is ShowIfUpdateAvailable from RoyalStore.UpdatePreference, stored as its
            // int value.
            _UpdatePreference = new RoyalProperty<int>("UpdatePreference")
            {
                DefaultValue = (int) RoyalStore.UpdatePreference.ShowIfUpdateAvailable,
                Category = "General",
                FriendlyName = "Update Preference",
                SortOrder = 255
            };

            // Defaults to false, so usage statistics are off until the user enables them.
            _CollectUsageStatistics = new RoyalProperty<bool>("CollectUsageStatistics")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Collect anonymous usage statistics",
                SortOrder = 260
            };

            // Connection
            _AutoRemoveAdHocWhenDisconnected = new RoyalProperty<bool>("AutoRemoveAdHocWhenDisconnected")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Remove Ad Hoc connection after closing the tab",
                SortOrder = 310
            };

            // Defaults to true. SortOrder 320 places it after the ad hoc removal switch at 310.
            _AdHocIdentifierEnabled = new RoyalProperty<bool>("AdHocIdentifierEnabled")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Use Ad Hoc Identifier",
                SortOrder = 320
            };

            // The default text starts with a space. If appended directly to a name such as
            // "Server1", it therefore gives "Server1 (Ad Hoc)" rather than "Server1(Ad Hoc)".
            _AdHocIdentifierString = new RoyalProperty<string>("AdHocIdentifierString")
            {
                DefaultValue = " (Ad Hoc)",
                Category = "General",
                FriendlyName = "Ad Hoc connection identifier",
                SortOrder = 330
            };

            // General
            _MinimizeToSysTray = new RoyalProperty<bool>("MinimizeToSysTray")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Minimize to Notification Area (Systray)",
                SortOrder = 410
            };

            // SortOrder 415 falls between MinimizeToSysTray at 410 and DeepKeyboardHook at 420. It
            // defaults to false.
            _EnableMenuBarExtra = new RoyalProperty<bool>("EnableMenuBarExtra")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Enable Menu Bar Extra (Icon)",
                SortOrder = 415,
            };

            // The deep keyboard hook switches default to false.
            _DeepKeyboardHook = new RoyalProperty<bool>("DeepKeyboardHook")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Enable Deep Keyboard Hooks",
                SortOrder = 420
            };

            // SortOrder 421 places this directly after DeepKeyboardHook at 420. It is a separate
            // bool, so it can be set independently of that switch.
            _DeepKeyboardHookForExternalApps = new RoyalProperty<bool>("DeepKeyboardHookForExternalApps")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Enable Deep Keyboard Hooks for External Apps as well.",
                SortOrder = 421
            };

            // The window geometry defaults are width 999, height 743, top 25 and left 25, with
            // maximized set to true. A restored window built from them would reach x = 25 + 999 =
            // 1024 and y = 25 + 743 = 768.
            _WindowWidth = new RoyalProperty<int>("WindowWidth")
            {
                DefaultValue = 999,
                Category = "General",
                FriendlyName = "Window Width",
                SortOrder = 510
            };

            // The default height of 743 pairs with the default width of 999 above. SortOrder 511
            // follows 510.
            _WindowHeight = new RoyalProperty<int>("WindowHeight")
            {
                DefaultValue = 743,
                Category = "General",
                FriendlyName = "Window Height",
                SortOrder = 511
            };

            // The default top position is 25. With the default height of 743, the bottom edge
            // would land at 768.
            _PositionTop = new RoyalProperty<int>("PositionTop")
            {
                DefaultValue = 25,
                Category = "General",
                FriendlyName = "Window Top Position",
                SortOrder = 512
            };

            // The default left position is 25. With the default width of 999, the right edge would
            // land at 1024.
            _PositionLeft = new RoyalProperty<int>("PositionLeft")
            {
                DefaultValue = 25,
                Category = "General",
                FriendlyName = "Window Left Position",
                SortOrder = 513
            };

            // Defaults to true, so the geometry values above describe only the restored size while
            // the window starts maximized.
            _WindowMaximized = new RoyalProperty<bool>("WindowMaximized")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Window Maximized",
                SortOrder = 514
            };


            // An int whose default is 1 and whose SortOrder, 515, continues the geometry run.
            _ScreenId = new RoyalProperty<int>("ScreenId")
            {
                DefaultValue = 1,
                Category = "General",
                FriendlyName = "The screen id (display) where Royal TS was open last time. For multimonitor setups",
                SortOrder = 515
            };


            // The default is -1, a negative number, in an int setting. This block attaches no
            // meaning to it beyond storing it.
            _PanelSlideInDelay = new RoyalProperty<int>("PanelSlideInDelay")
            {
                DefaultValue = -1,
                Category = "General",
                FriendlyName = "The delay in ms until the panel slides in",
                SortOrder = 516
            };


            // An int whose default is 250, whereas OverviewZoomLevel below is a double defaulting
            // to 0.28. The two zoom settings hold different kinds of number and cannot be copied
            // into each other without a conversion.
            _OverviewZoomLevelWin = new RoyalProperty<int>("OverviewZoomLevelWin")
            {
                DefaultValue = 250,
                Category = "General",
                FriendlyName = "Zoom level for Overview page (on Windows)",
                SortOrder = 517
            };


            // The double type keeps the fraction in 0.28. An int property could not hold this
            // default.
            _OverviewZoomLevel = new RoyalProperty<double>("OverviewZoomLevel")
            {
                DefaultValue = 0.28,
                Category = "General",
                FriendlyName = "Zoom level for Overview page",
                SortOrder = 518
            };


            // Defaults to true. SortOrder 519 ends the 510–519 run of window and overview values.
            _OverviewAutomaticallyAdjustZoomLevel = new RoyalProperty<bool>("OverviewAutomaticallyAdjustZoomLevel")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Automatically adjust Overview Zoom Level",
                SortOrder = 519
            };

            // Defaults to false, so the Overview tab is shown. SortOrder jumps to 610 here.
            _OverviewHidden = new RoyalProperty<bool>("OverviewHidden")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Hide Overview tab",
                SortOrder = 610
            };

            // The default is DontShow from RoyalStore.StartPageBehavior, stored as its int value.
            _SuperStartPageBehavior = new RoyalProperty<int>("SuperStartPageBehavior")
            {
                DefaultValue = (int) RoyalStore.StartPageBehavior.DontShow,
                Category = "General",
                FriendlyName = "Start Page Behavior",
                SortOrder = 620
            };

            // Defaults to true. SortOrder 630 follows the start page setting at 620.
            _ShowWindowListAlphabetically = new RoyalProperty<bool>("ShowWindowListAlphabetically")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Show Window List Alphabetically",
                SortOrder = 630
            };

            // The default is an empty string, so no path is set until one is entered.
            _KeePassPath = new RoyalProperty<string>("KeePassPath")
            {
                DefaultValue = string.Empty,
                Category = "General",
                FriendlyName = "Path to the keepass exe",
                SortOrder = 700,
            };

            // A hidden string[] that takes the false constructor argument, unlike KeePassPath
            // directly above. It starts as its own empty array.
            _KeePassKeyFiles = new RoyalProperty<string[]>("KeePassKeyFiles", false)
            {
                DefaultValue = new string[] {},
                Category = "General",
                FriendlyName = "KeePassKeyFiles",
                SortOrder = 701,
                IsHiddenProperty = true,
            };

            // The default is false, and DefaultValueOSX is true, so this entry carries a different
            // second default.
            _ShowToolbar = new RoyalProperty<bool>("ShowToolbar")
            {
                DefaultValue = false,
                DefaultValueOSX = true,
                Category = "General",
                FriendlyName = "Show Toolbar (macOS)",
                SortOrder = 750
            };

            // Defaults to true. The caption says false collapses the ribbon rather than removing
            // it.
            _ShowRibbon = new RoyalProperty<bool>("ShowRibbon")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Shows the ribbon if true. Ribbon is collapsed if false",
                SortOrder = 760
            };

            // The default is the Default member of RoyalStore.RibbonCommandLayout, stored as its
            // int value.
            _RibbonCommandLayout = new RoyalProperty<int>("RibbonCommandLayout")
            {
                DefaultValue = (int) RoyalStore.RibbonCommandLayout.Default,
                Category = "General",
                FriendlyName = "Ribbon Command Layout",
                SortOrder = 765
            };

            // Defaults to false. SortOrder 770 ends the visible General entries.
            _UseExtendedFullScreen = new RoyalProperty<bool>("UseExtendedFullScreen")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Whether to maximize screen real estate when entering full screen or not (macOS only)",
                SortOrder = 770
            };

            // The Hidden category starts here. All of its entries use SortOrder 0,
            // IsHiddenProperty true and the false constructor argument, and each FriendlyName
            // repeats its property name. Because every SortOrder in this group is equal, that
            // value gives them no order among themselves.
            _ColorSchemeDefault = new RoyalProperty<string[]>("ColorSchemeDefault", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "ColorSchemeDefault",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Like the other colour-scheme lists, this starts as a fresh empty array, so none of
            // them share storage.
            _ColorSchemeLight = new RoyalProperty<string[]>("ColorSchemeLight", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "ColorSchemeLight",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // This is the third colour-scheme list, after Default and Light; it too gets its own
            // empty array.
            _ColorSchemeDark = new RoyalProperty<string[]>("ColorSchemeDark", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "ColorSchemeDark",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // This is a string that defaults to empty. ToolbarLayoutV7 further down is a separate
            // property, so the two layouts are stored independently.
            _ToolbarLayout = new RoyalProperty<string>("ToolbarLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ToolbarLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // An empty-string default with the same hidden pattern as the toolbar layout above.
            _QuickAccessToolbarItems = new RoyalProperty<string>("QuickAccessToolbarItems", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "QuickAccessToolbarItems",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A separate hidden layout string alongside ToolbarLayout. Each has its own key in
            // LocalProperties.
            _ToolbarLayoutV7 = new RoyalProperty<string>("ToolbarLayoutV7", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ToolbarLayoutV7",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A hidden string whose default is empty.
            _ChameleonConfiguration = new RoyalProperty<string>("ChameleonConfiguration", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ChameleonConfiguration",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // An int whose default is 0, so any positive value would be larger than an unset one.
            _SuperStartPageLastVersion = new RoyalProperty<int>("SuperStartPageLastVersion", false)
            {
                DefaultValue = 0,
                Category = "Hidden",
                FriendlyName = "SuperStartPageLastVersion",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // An int whose default is 0, the same starting value as the other version counters in
            // this group.
            _WelcomeWindowLicenseAgreementVersion = new RoyalProperty<int>("WelcomeWindowLicenseAgreementVersion", false)
            {
                DefaultValue = 0,
                Category = "Hidden",
                FriendlyName = "WelcomeWindowLicenseAgreementVersion",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Also an int defaulting to 0, kept separately from the license agreement counter
            // above.
            _WelcomeWindowUpdateCheckAndFeatureTrackingVersion = new RoyalProperty<int>("WelcomeWindowUpdateCheckAndFeatureTrackingVersion", false)
            {
                DefaultValue = 0,
                Category = "Hidden",
                FriendlyName = "WelcomeWindowUpdateCheckAndFeatureTrackingVersion",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // This grid stores only a layout string. Unlike the SecureGateway grid that follows,
            // it has no keep-filter or best-fit switches.
            _AzureBastionGatewayGridLayout = new RoyalProperty<string>("AzureBastionGatewayGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "AzureBastionGatewayGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // This is the first of several grid setting triples: a layout string that defaults to
            // empty, a keep-filter bool that defaults to false, and a best-fit bool that defaults
            // to true. The same triple appears for the ManagementEndpoint, KeySequenceTask,
            // KeySequenceTaskContext, Credential, RemoteDesktopGateway, CommandTask,
            // CommandTaskContext and ActiveTunnels grids.
            _SecureGatewayGridLayout = new RoyalProperty<string>("SecureGatewayGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "SecureGatewayGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the SecureGateway triple defaults to false.
            _SecureGatewayGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("SecureGatewayGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "SecureGatewayGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the SecureGateway triple defaults to true.
            _SecureGatewayGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("SecureGatewayGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "SecureGatewayGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A hidden string that defaults to empty. It is separate from ToolbarLayout and the
            // dock layouts.
            _RibbonLayout = new RoyalProperty<string>("RibbonLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "RibbonLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The five Reset flags, ResetRibbon, ResetQAT, ResetMRU, ResetLayout and ResetAll, are
            // independent bools that all default to false.
            _ResetRibbon = new RoyalProperty<bool>("ResetRibbon", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetRibbon",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The second of the Reset flags, defaulting to false.
            _ResetQAT = new RoyalProperty<bool>("ResetQAT", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetQAT",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The third Reset flag, defaulting to false.
            _ResetMRU = new RoyalProperty<bool>("ResetMRU", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetMRU",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The fourth Reset flag, defaulting to false.
            _ResetLayout = new RoyalProperty<bool>("ResetLayout", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Although named ResetAll, this is just another bool here. Setting it does not change
            // the other four Reset properties within this code.
            _ResetAll = new RoyalProperty<bool>("ResetAll", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetAll",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Defaults to true, the opposite of the Windows Credential Manager flag below.
            _LastRememberPasswordForSubsequentDocs = new RoyalProperty<bool>("LastRememberPasswordForSubsequentDocs", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "LastRememberPasswordForSubsequentDocs",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Defaults to false. PolicyDoNotAllowWindowsCredentialManager in the Policy category
            // is a separate setting.
            _LastStorePasswordInWindowsCredentialManager = new RoyalProperty<bool>("LastStorePasswordInWindowsCredentialManager", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "LastStorePasswordInWindowsCredentialManager",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A single string that defaults to empty, rather than a string[] like the MRU lists
            // that follow.
            _PropertiesGridExpandedCategoryList = new RoyalProperty<string>("PropertiesGridExpandedCategoryList", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "PropertiesGridExpandedCategoryList",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The MRU data comes in three pairs of a list and a count: folders, files and ad hoc
            // entries. Each list starts as its own empty array and each count defaults to 10.
            _MRUFolders = new RoyalProperty<string[]>("MRUFolders", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "MRUFolders",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The count for the folder list defaults to 10.
            _MRUFolderCount = new RoyalProperty<int>("MRUFolderCount", false)
            {
                DefaultValue = 10,
                Category = "Hidden",
                FriendlyName = "MRUFolderCount",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The file MRU list starts as its own empty array.
            _MRUFiles = new RoyalProperty<string[]>("MRUFiles", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "MRUFiles",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The count for the file list defaults to 10.
            _MRUFileCount = new RoyalProperty<int>("MRUFileCount", false)
            {
                DefaultValue = 10,
                Category = "Hidden",
                FriendlyName = "MRUFileCount",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The ad hoc MRU list starts as its own empty array.
            _MRUAdHoc = new RoyalProperty<string[]>("MRUAdHoc", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "MRUAdHoc",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The count for the ad hoc list defaults to 10, completing the three list-and-count
            // pairs.
            _MRUAdHocCount = new RoyalProperty<int>("MRUAdHocCount", false)
            {
                DefaultValue = 10,
                Category = "Hidden",
                FriendlyName = "MRUAdHocCount",
                SortOrder = 0,
                IsHiddenProperty = true,
            };


            // The ManagementEndpoint grid triple: a layout string defaulting to empty, then
            // keep-filter false and best-fit true.
            _ManagementEndpointGridLayout = new RoyalProperty<string>("ManagementEndpointGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ManagementEndpointGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the ManagementEndpoint triple defaults to false.
            _ManagementEndpointGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("ManagementEndpointGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ManagementEndpointGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the ManagementEndpoint triple defaults to true.
            _ManagementEndpointGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("ManagementEndpointGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "ManagementEndpointGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The default is an empty string, meaning no ad hoc type has been recorded yet.
            _LastUsedAdHocType = new RoyalProperty<string>("LastUsedAdHocType", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "LastUsedAdHocType",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The KeySequenceTask grid triple; a second triple for its context grid follows
            // straight after.
            _KeySequenceTaskGridLayout = new RoyalProperty<string>("KeySequenceTaskGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the KeySequenceTask triple defaults to false.
            _KeySequenceTaskGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("KeySequenceTaskGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the KeySequenceTask triple defaults to true.
            _KeySequenceTaskGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("KeySequenceTaskGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The context-grid triple for key sequence tasks. Its three keys are distinct from the
            // KeySequenceTaskGrid ones above.
            _KeySequenceTaskContextGridLayout = new RoyalProperty<string>("KeySequenceTaskContextGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskContextGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the key sequence task context triple defaults to false.
            _KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the key sequence task context triple defaults to true.
            _KeySequenceTaskContextGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("KeySequenceTaskContextGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskContextGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A string[] starting as its own empty array. DockLayoutV7 and DockLayout below are
            // separate string properties.
            _DockLayoutV7Items = new RoyalProperty<string[]>("DockLayoutV7Items", false)
            {
                DefaultValue = new string[] {},
                Category = "Hidden",
                FriendlyName = "DockLayoutV7Items",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A hidden string that defaults to empty, independent of DockLayout.
            _DockLayoutV7 = new RoyalProperty<string>("DockLayoutV7", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DockLayoutV7",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A hidden string that defaults to empty, independent of DockLayoutV7.
            _DockLayout = new RoyalProperty<string>("DockLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DockLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The Details grid triple, which uniquely has a fourth setting,
            // IncludeItemsFromAllSubfolders.
            _DetailsGridLayout = new RoyalProperty<string>("DetailsGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DetailsGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the Details triple defaults to false.
            _DetailsGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("DetailsGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "DetailsGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // This fourth Details-grid setting defaults to false. No other grid in this block has
            // an equivalent.
            _DetailsGridIncludeItemsFromAllSubfolders = new RoyalProperty<bool>("DetailsGridIncludeItemsFromAllSubfolders", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "DetailsGridIncludeItemsFromAllSubfolders",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the Details triple defaults to true.
            _DetailsGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("DetailsGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "DetailsGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The Credential grid triple, following the same empty/false/true default pattern.
            _CredentialGridLayout = new RoyalProperty<string>("CredentialGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CredentialGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the Credential triple defaults to false.
            _CredentialGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("CredentialGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "CredentialGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the Credential triple defaults to true.
            _CredentialGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("CredentialGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "CredentialGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The RemoteDesktopGateway grid triple, with the same default pattern.
            _RemoteDesktopGatewayGridLayout = new RoyalProperty<string>("RemoteDesktopGatewayGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "RemoteDesktopGatewayGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the RemoteDesktopGateway triple defaults to false.
            _RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the RemoteDesktopGateway triple defaults to true.
            _RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The default array holds 22 names: Name, Description, then CustomField1 to
            // CustomField20. The last twenty match the twenty CustomFieldName caption settings, so
            // adding or removing a custom field means updating both places.
            _CommonFields = new RoyalProperty<string[]>("CommonFields", false)
            {
                DefaultValue = new string[]
                {
                    "Name",
                    "Description",
                    "CustomField1",
                    "CustomField2",
                    "CustomField3",
                    "CustomField4",
                    "CustomField5",
                    "CustomField6",
                    "CustomField7",
                    "CustomField8",
                    "CustomField9",
                    "CustomField10",
                    "CustomField11",
                    "CustomField12",
                    "CustomField13",
                    "CustomField14",
                    "CustomField15",
                    "CustomField16",
                    "CustomField17",
                    "CustomField18",
                    "CustomField19",
                    "CustomField20"
                },
                Category = "Hidden",
                FriendlyName = "CommonFields",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The CommandTask grid triple; its context-grid triple follows.
            _CommandTaskGridLayout = new RoyalProperty<string>("CommandTaskGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CommandTaskGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the CommandTask triple defaults to false.
            _CommandTaskGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("CommandTaskGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "CommandTaskGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the CommandTask triple defaults to true.
            _CommandTaskGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("CommandTaskGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "CommandTaskGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The context-grid triple for command tasks, with keys distinct from the
            // CommandTaskGrid ones.
            _CommandTaskContextGridLayout = new RoyalProperty<string>("CommandTaskContextGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CommandTaskContextGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the command task context triple defaults to false.
            _CommandTaskContextGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("CommandTaskContextGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "CommandTaskContextGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the command task context triple defaults to true.
            _CommandTaskContextGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("CommandTaskContextGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "CommandTaskContextGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Both TypeClipboard bools default to false.
            _TypeClipboardUseDirectMode = new RoyalProperty<bool>("TypeClipboardUseDirectMode", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "TypeClipboardUseDirectMode",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Defaults to false. It is stored separately from the direct-mode switch above.
            _TypeClipboardDoNotSendScanCodes = new RoyalProperty<bool>("TypeClipboardDoNotSendScanCodes", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "TypeClipboardDoNotSendScanCodes",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The default is a string made only of digits, kept in a string-typed property rather
            // than a numeric one.
            _ApplicationVersionFromLastWrite = new RoyalProperty<string>("ApplicationVersionFromLastWrite", false)
            {
                DefaultValue = "1000010101",
                Category = "Hidden",
                FriendlyName = "ApplicationVersionFromLastWrite",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The ActiveTunnels grid triple, the last grid triple in the Hidden group.
            _ActiveTunnelsGridLayout = new RoyalProperty<string>("ActiveTunnelsGridLayout", false)
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ActiveTunnelsGridLayout",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The keep-filter part of the ActiveTunnels triple defaults to false.
            _ActiveTunnelsGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>("ActiveTunnelsGridKeepFilterAfterSelectionHasChanged", false)
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ActiveTunnelsGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The best-fit part of the ActiveTunnels triple defaults to true.
            _ActiveTunnelsGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>("ActiveTunnelsGridAutomaticallyBestFitAllColumns", false)
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "ActiveTunnelsGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Typed long with a 0L default, whereas the other version counters in this group are
            // int. It is also one of the few Hidden entries that sets IsMessageProperty.
            _VersionToSkip = new RoyalProperty<long>("VersionToSkip", false)
            {
                DefaultValue = 0L,
                Category = "Hidden",
                FriendlyName = "VersionToSkip",
                SortOrder = 0,
                IsHiddenProperty = true,
                IsMessageProperty = true,
            };

            // The Logging category starts with a hidden int whose default is 2 and whose SortOrder
            // is 0. The visible logging entries then run from 10 to 350, and every entry in this
            // category takes the false constructor argument.
            _LoggingLevel = new RoyalProperty<int>("LoggingLevel", false)
            {
                DefaultValue = 2,
                Category = "Logging",
                FriendlyName = "LoggingLevel",
                SortOrder = 0,
                IsHiddenProperty = true
            };

            // Defaults to true, so internal logging is on unless switched off.
            _LoggingUseStandardLogging = new RoyalProperty<bool>("LoggingUseStandardLogging", false)
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Enable Internal Logging",
                SortOrder = 10,
            };

            // The default is -1. Several logging levels and modes here use -1 as their default:
            // file, event log, console and trace file levels, plus the console and trace-file
            // enable settings.
            _LoggingLevelFile = new RoyalProperty<int>("LoggingLevelFile", false)
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Internal Logging Level",
                SortOrder = 20,
            };

            // Save to file is described by three ints, mode, threshold and unit, with defaults 0,
            // 60 and 0. Only the threshold is non-zero.
            _LoggingSaveToFileMode = new RoyalProperty<int>("LoggingSaveToFileMode", false)
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Save to File Mode",
                SortOrder = 30,
            };

            // The threshold default is 60. Its unit is held in the separate LoggingSaveToFileUnit
            // setting rather than in this number.
            _LoggingSaveToFileThreshold = new RoyalProperty<int>("LoggingSaveToFileThreshold", false)
            {
                DefaultValue = 60,
                Category = "Logging",
                FriendlyName = "Save to File Threshold",
                SortOrder = 40,
            };

            // The unit default is 0, meaning the first value of whatever scale reads it.
            _LoggingSaveToFileUnit = new RoyalProperty<int>("LoggingSaveToFileUnit", false)
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Save to File Unit",
                SortOrder = 50,
            };

            // Create new file is described by three ints, mode, threshold and unit, all defaulting
            // to 0.
            _LoggingCreateNewFileMode = new RoyalProperty<int>("LoggingCreateNewFileMode", false)
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Create new File Mode",
                SortOrder = 60,
            };

            // The threshold default is 0, unlike the save-to-file threshold of 60.
            _LoggingCreateNewFileThreshold = new RoyalProperty<int>("LoggingCreateNewFileThreshold", false)
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Create new File Threshold",
                SortOrder = 70,
            };

            // The unit default is 0, the third zero in the create-new-file group.
            _LoggingCreateNewFileUnit = new RoyalProperty<int>("LoggingCreateNewFileUnit", false)
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Create new File Unit",
                SortOrder = 80,
            };

            // The default is the literal "%temp%", the same text as AutoBackupPath and
            // LoggingTraceFilePath. Nothing here expands it.
            _LoggingFilePath = new RoyalProperty<string>("LoggingFilePath", false)
            {
                DefaultValue = "%temp%",
                Category = "Logging",
                FriendlyName = "Log Directory",
                SortOrder = 90,
            };

            // The default file name carries the .rtsl extension, the same extension as the trace
            // file name further down.
            _LoggingFileName = new RoyalProperty<string>("LoggingFileName", false)
            {
                DefaultValue = "RoyalTSLog.rtsl",
                Category = "Logging",
                FriendlyName = "Logfile Name",
                SortOrder = 100,
            };

            // Defaults to true. Its level setting below defaults to -1.
            _LoggingUseWindowsEventLog = new RoyalProperty<bool>("LoggingUseWindowsEventLog", false)
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Enable Logging to the Windows Event Log",
                SortOrder = 110,
            };

            // The default is -1, like the other per-target logging levels.
            _LoggingLevelWindowsEventLog = new RoyalProperty<int>("LoggingLevelWindowsEventLog", false)
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Event Log Logging Level",
                SortOrder = 120,
            };

            // The template mixes two kinds of markers, both stored as plain text here: $Name$
            // tokens such as $Message$, $LocalUser$ and $PluginVersion$, and {0} placeholders. If
            // this string is ever passed to string.Format, each {0} is replaced by the first
            // argument, and any literal brace added later would have to be doubled as {{ or }} or
            // formatting throws FormatException.
            _LoggingEventLogTemplate = new RoyalProperty<string>("LoggingEventLogTemplate", false)
            {
                DefaultValue = "$Message${0}{0}Details:{0}$Details${0}{0}More Information:{0}Local User: $LocalUser${0}Local Host: $LocalHost${0}Remote User: $RemoteUser${0}URI: $RemoteURI${0}Action: $Action${0}Object ID:$ObjectID${0}Object Display Name: $ObjectDisplayName${0}Object Type: $ObjectType${0}{0}Plugin ID: $PluginID${0}Plugin Name: $PluginName${0}Plugin Version: $PluginVersion$",
                Category = "Logging",
                FriendlyName = "Event Log Template",
                SortOrder = 130,
            };

            // Although the name starts with Use, this is an int defaulting to -1, whereas
            // LoggingUseStandardLogging and LoggingUseWindowsEventLog are bools. It can therefore
            // hold more than two states.
            _LoggingUseConsoleLogging = new RoyalProperty<int>("LoggingUseConsoleLogging", false)
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Enable Logging to the Console",
                SortOrder = 210,
            };

            // The default is -1. SortOrder 220 keeps it with the console logging group that starts
            // at 210.
            _LoggingLevelConsole = new RoyalProperty<int>("LoggingLevelConsole", false)
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Console Logging Level",
                SortOrder = 220,
            };

            // Defaults to true, so console output uses colours unless this is turned off.
            _LoggingConsoleLoggingUseColors = new RoyalProperty<bool>("LoggingConsoleLoggingUseColors", false)
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Use Console Color Output",
                SortOrder = 230,
            };

            // This is also an int with a -1 default despite the Use prefix, matching the console
            // logging switch.
            _LoggingUseTraceFileLogging = new RoyalProperty<int>("LoggingUseTraceFileLogging", false)
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Enable Logging to a Trace File",
                SortOrder = 310,
            };

            // The default is -1, the last of the per-target logging levels.
            _LoggingLevelTraceFile = new RoyalProperty<int>("LoggingLevelTraceFile", false)
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Trace File Logging Level",
                SortOrder = 320,
            };

            // The trace file directory default is again the literal "%temp%".
            _LoggingTraceFilePath = new RoyalProperty<string>("LoggingTraceFilePath", false)
            {
                DefaultValue = "%temp%",
                Category = "Logging",
                FriendlyName = "Trace File Directory",
                SortOrder = 330,
            };

            // The default name is RoyalTSTrace.rtsl, distinct from the RoyalTSLog.rtsl used by the
            // standard log file.
            _LoggingTraceFileName = new RoyalProperty<string>("LoggingTraceFileName", false)
            {
                DefaultValue = "RoyalTSTrace.rtsl",
                Category = "Logging",
                FriendlyName = "Trace File Name",
                SortOrder = 340,
            };

            // Defaults to true. SortOrder 350 is the highest value in the Logging category.
            _LoggingTraceFileOverrideOnStart = new RoyalProperty<bool>("LoggingTraceFileOverrideOnStart", false)
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Overwrite File on Application Start",
                SortOrder = 350,
            };


            // The Messages category starts here. Its DontShow bools default to false, so each
            // message is shown until the user suppresses it. They explicitly set IsHiddenProperty
            // to false and IsMessageProperty to true. This one has SortOrder 0, while the rest
            // start at 800, and it is registered last among the DontShow keys in LocalProperties.
            // Dictionary lookups go by key, so that position has no effect on finding it.
            _DontShowClipboardTokenWarning = new RoyalProperty<bool>("DontShowClipboardTokenWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowClipboardTokenWarning",
                SortOrder = 0,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };


            // SortOrder 800 starts the numbered run that continues through 830.
            _DontShowTypingClipboardTextVeryLongWarning = new RoyalProperty<bool>("DontShowTypingClipboardTextVeryLongWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowTypingClipboardTextVeryLongWarning",
                SortOrder = 800,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 801.
            _DontShowTaskContextHint = new RoyalProperty<bool>("DontShowTaskContextHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowTaskContextHint",
                SortOrder = 801,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 802.
            _DontShowTaskAssignmentHint = new RoyalProperty<bool>("DontShowTaskAssignmentHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowTaskAssignmentHint",
                SortOrder = 802,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 803.
            _DontShowSharedDocumentCredentialWarning = new RoyalProperty<bool>("DontShowSharedDocumentCredentialWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowSharedDocumentCredentialWarning",
                SortOrder = 803,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 804.
            _DontShowSecureGatewayAssignmentHint = new RoyalProperty<bool>("DontShowSecureGatewayAssignmentHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowSecureGatewayAssignmentHint",
                SortOrder = 804,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 805.
            _DontShowRDPConnectionFailMessage = new RoyalProperty<bool>("DontShowRDPConnectionFailMessage", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowRDPConnectionFailMessage",
                SortOrder = 805,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 806. DontShowPropertiesPaletteHint below uses the same number.
            _DontShowPropertyEditorTabClosePrompt = new RoyalProperty<bool>("DontShowPropertyEditorTabClosePrompt", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowPropertyEditorTabClosePrompt",
                SortOrder = 806,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // Shares SortOrder 806 with DontShowPropertyEditorTabClosePrompt, so SortOrder alone
            // does not separate these two entries.
            _DontShowPropertiesPaletteHint = new RoyalProperty<bool>("DontShowPropertiesPaletteHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowPropertiesPaletteHint",
                SortOrder = 806,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 807, continuing the run after the shared 806.
            _DontShowOverviewInfo = new RoyalProperty<bool>("DontShowOverviewInfo", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowOverviewInfo",
                SortOrder = 807,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 808.
            _DontShowOverviewDownloadInfo = new RoyalProperty<bool>("DontShowOverviewDownloadInfo", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowOverviewDownloadInfo",
                SortOrder = 808,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 809.
            _DontShowMoveObjectWarning = new RoyalProperty<bool>("DontShowMoveObjectWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMoveObjectWarning",
                SortOrder = 809,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 810.
            _DontShowMixedTypeBulkEditWarning = new RoyalProperty<bool>("DontShowMixedTypeBulkEditWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMixedTypeBulkEditWarning",
                SortOrder = 810,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 811.
            _DontShowManagementEndpointAssignmentHint = new RoyalProperty<bool>("DontShowManagementEndpointAssignmentHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowManagementEndpointAssignmentHint",
                SortOrder = 811,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 812.
            _DontShowKeepassMessage = new RoyalProperty<bool>("DontShowKeepassMessage", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowKeepassMessage",
                SortOrder = 812,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 813.
            _DontShowFolderActionWarning = new RoyalProperty<bool>("DontShowFolderActionWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowFolderActionWarning",
                SortOrder = 813,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 814.
            _DontShowFileConversionMessage = new RoyalProperty<bool>("DontShowFileConversionMessage", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowFileConversionMessage",
                SortOrder = 814,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 815.
            _DontShowEncryptionInfo = new RoyalProperty<bool>("DontShowEncryptionInfo", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowEncryptionInfo",
                SortOrder = 815,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 816.
            _DontShowDuplicateNameWarning = new RoyalProperty<bool>("DontShowDuplicateNameWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowDuplicateNameWarning",
                SortOrder = 816,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 817.
            _DontShowDashboardIntroduction = new RoyalProperty<bool>("DontShowDashboardIntroduction", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowDashboardIntroduction",
                SortOrder = 817,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 818.
            _DontShowCredentialAssignmentHint = new RoyalProperty<bool>("DontShowCredentialAssignmentHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowCredentialAssignmentHint",
                SortOrder = 818,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 819. DontShowColorSettingInfo below uses the same number.
            _DontShowRemoteDesktopGatewayAssignmentHint = new RoyalProperty<bool>("DontShowRemoteDesktopGatewayAssignmentHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowRemoteDesktopGatewayAssignmentHint",
                SortOrder = 819,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // Shares SortOrder 819 with DontShowRemoteDesktopGatewayAssignmentHint, the second
            // pair in this category with equal values.
            _DontShowColorSettingInfo = new RoyalProperty<bool>("DontShowColorSettingInfo", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowColorSettingInfo",
                SortOrder = 819,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 820.
            _DontShowClearLogWarning = new RoyalProperty<bool>("DontShowClearLogWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowClearLogWarning",
                SortOrder = 820,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 821.
            _DontShowActiveTunnelsHint = new RoyalProperty<bool>("DontShowActiveTunnelsHint", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowActiveTunnelsHint",
                SortOrder = 821,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 822.
            _DontShowActivateForTypingClipboardWarning = new RoyalProperty<bool>("DontShowActivateForTypingClipboardWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowActivateForTypingClipboardWarning",
                SortOrder = 822,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 823.
            _DontShowActivateForScreenshotWarning = new RoyalProperty<bool>("DontShowActivateForScreenshotWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowActivateForScreenshotWarning",
                SortOrder = 823,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // Unlike the other entries in the Messages category, this one sets IsMessageProperty
            // to false. Any code that selects settings by that flag will treat it differently from
            // its neighbours.
            _DontShowDocumentModifiedNotification = new RoyalProperty<bool>("DontShowDocumentModifiedNotification", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowDocumentModifiedNotification",
                SortOrder = 824,
                IsHiddenProperty = false,
                IsMessageProperty = false,
            };

            // SortOrder 825, back to the usual pattern with IsMessageProperty true.
            _DontShowRestoreConnectionsDialog = new RoyalProperty<bool>("DontShowRestoreConnectionsDialog", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowRestoreConnectionsDialog",
                SortOrder = 825,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 826.
            _DontShowMajorUpgradeNotification = new RoyalProperty<bool>("DontShowMajorUpgradeNotification", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMajorUpgradeNotification",
                SortOrder = 826,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 827.
            _DontShowMaintenanceExtensionNotification = new RoyalProperty<bool>("DontShowMaintenanceExtensionNotification", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMaintenanceExtensionNotification",
                SortOrder = 827,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 828.
            _DontShowExtendedFullScreenIntroduction = new RoyalProperty<bool>("DontShowExtendedFullScreenIntroduction", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowExtendedFullScreenIntroduction",
                SortOrder = 828,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 829.
            _DontShowShowOnlyFavoritesWarning = new RoyalProperty<bool>("DontShowShowOnlyFavoritesWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowShowOnlyFavoritesWarning",
                SortOrder = 829,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // SortOrder 830, the last DontShow entry.
            _DontShowShowOnlyConnectedWarning = new RoyalProperty<bool>("DontShowShowOnlyConnectedWarning", false)
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowShowOnlyConnectedWarning",
                SortOrder = 830,
                IsHiddenProperty = false,
                IsMessageProperty = true,
            };

            // Notifications
            _NotifyApplication = new RoyalProperty<bool>("NotifyApplication")
            {
                DefaultValue = true,
                Category = "Notifications",
                FriendlyName = "Application notifications",
                SortOrder = 95
            };

            // The Notifications switches all default to true and use SortOrder 95, 100, 200 and
            // 300.
            _NotifyDocument = new RoyalProperty<bool>("NotifyDocument")
            {
                DefaultValue = true,
                Category = "Notifications",
                FriendlyName = "Document and file operations",
                SortOrder = 100
            };
            
            // Defaults to true. SortOrder 200 leaves a gap after the document notifications at
            // 100.
            _NotifyConnection = new RoyalProperty<bool>("NotifyConnection")
            {
                DefaultValue = true,
                Category = "Notifications",
                FriendlyName = "Connection activities",
                SortOrder = 200
            };


            // Defaults to true. SortOrder 300 ends the Notifications category.
            _NotifyPlugins = new RoyalProperty<bool>("NotifyPlugins")
            {
                DefaultValue = true,
                Category = "Notifications",
                FriendlyName = "Plugins",
                SortOrder = 300
            };

            // An int whose default is 12. Its SortOrder of 10 starts the Password Generator
            // category.
            _PasswordGeneratorLength = new RoyalProperty<int>("PasswordGeneratorLength")
            {
                DefaultValue = 12,
                Category = "Password Generator",
                FriendlyName = "Password Generator Length",
                SortOrder = 10
            };


            // Defaults to true. Each character-class switch is its own bool, so they can be
            // combined freely.
            _PasswordGeneratorIncludeUpperCaseLetters = new RoyalProperty<bool>("PasswordGeneratorIncludeUpperCaseLetters")
            {
                DefaultValue = true,
                Category = "Password Generator",
                FriendlyName = "Password Generator Include Uppercase Letters",
                SortOrder = 20
            };


            // Defaults to false, the only character-class switch in this group that starts off.
            _PasswordGeneratorIncludeSymbols = new RoyalProperty<bool>("PasswordGeneratorIncludeSymbols")
            {
                DefaultValue = false,
                Category = "Password Generator",
                FriendlyName = "Password Generator Include Symbols",
                SortOrder = 30
            };


            // Defaults to true, so the digits class is on from the start, like uppercase letters.
            _PasswordGeneratorIncludeDigits = new RoyalProperty<bool>("PasswordGeneratorIncludeDigits")
            {
                DefaultValue = true,
                Category = "Password Generator",
                FriendlyName = "Password Generator Include Digits",
                SortOrder = 40
            };


            // Defaults to true. SortOrder 50 is the last in the Password Generator category.
            _PasswordGeneratorAvoidAmbiguousCharacters = new RoyalProperty<bool>("PasswordGeneratorAvoidAmbiguousCharacters")
            {
                DefaultValue = true,
                Category = "Password Generator",
                FriendlyName = "Password Generator Avoid Ambiguous Characters",
                SortOrder = 50
            };

            // This sits in its own Passwords category, separate from Password Generator, and
            // defaults to false.
            _PasswordPwnedCheck = new RoyalProperty<bool>("PasswordPwnedCheck")
            {
                DefaultValue = false,
                Category = "Passwords",
                FriendlyName = "Password Pwned Check",
                SortOrder = 10
            };

            // A hidden string[] in Plugins with the false constructor argument. The Windows and
            // OSX assignment lists are separate properties, each starting as its own empty array.
            _PlugInAssignmentWin = new RoyalProperty<string[]>("PlugInAssignmentWin", false)
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "PlugInAssignmentWin",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The OSX counterpart of PlugInAssignmentWin. It has its own key and its own empty
            // default array.
            _PlugInAssignmentOSX = new RoyalProperty<string[]>("PlugInAssignmentOSX", false)
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "PlugInAssignmentOSX",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // A hidden string[] that starts empty, so no object types are hidden by default.
            _HiddenObjectTypes = new RoyalProperty<string[]>("HiddenObjectTypes", false)
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "HiddenObjectTypes",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Unlike the other Plugins lists, this uses the one-argument constructor and
            // explicitly sets IsHiddenProperty to false. In LocalProperties it is registered after
            // DisabledPluginsLocked, the reverse of the order they are defined here.
            _DisabledPlugins = new RoyalProperty<string[]>("DisabledPlugins")
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "Disabled Plugins",
                SortOrder = 0,
                IsHiddenProperty = false,
            };

            // A bool that defaults to false. SortOrder 10 places it after DisabledPlugins at 0.
            _DisabledPluginsLocked = new RoyalProperty<bool>("DisabledPluginsLocked")
            {
                DefaultValue = false,
                Category = "Plugins",
                FriendlyName = "Disabled Plugins Locked",
                SortOrder = 10
            };

            // This is the first of nine Policy switches, SortOrder 10 to 90 in steps of ten. All
            // of them default to false, so no restriction applies until a value is stored.
            _PolicyDoNotAllowCheckForUpdates = new RoyalProperty<bool>("PolicyDoNotAllowCheckForUpdates")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow to check for updates",
                SortOrder = 10
            };

            // Policy switch at SortOrder 20, default false.
            _PolicyDoNotAllowCheckForBetaUpdates = new RoyalProperty<bool>("PolicyDoNotAllowCheckForBetaUpdates")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow to check for beta updates",
                SortOrder = 20
            };

            // Policy switch at SortOrder 30, default false.
            _PolicyDoNotAllowApplicationDocumentWithoutPassword = new RoyalProperty<bool>("PolicyDoNotAllowApplicationDocumentWithoutPassword")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow application document without password protection",
                SortOrder = 30
            };

            // Policy switch at SortOrder 40, default false.
            _PolicyDoNotAllowDocumentsWithoutPassword = new RoyalProperty<bool>("PolicyDoNotAllowDocumentsWithoutPassword")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow to load or save documents without password protection",
                SortOrder = 40
            };

            // Policy switch at SortOrder 50, default false.
            _PolicyDoNotAllowWeakDocumentPasswords = new RoyalProperty<bool>("PolicyDoNotAllowWeakDocumentPasswords")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow weak document passwords",
                SortOrder = 50
            };

            // Policy switch at SortOrder 60, default false.
            _PolicyDoNotAllowCreateCredentialObjects = new RoyalProperty<bool>("PolicyDoNotAllowCreateCredentialObjects")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow creation of credential objects",
                SortOrder = 60
            };

            // A narrower variant of the previous switch: both are separate bools, so each can be
            // set on its own.
            _PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword = new RoyalProperty<bool>("PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow creation of credential objects in document without password protection",
                SortOrder = 70
            };

            // Policy switch at SortOrder 80, default false.
            _PolicyDoNotAllowRevealPasswords = new RoyalProperty<bool>("PolicyDoNotAllowRevealPasswords")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow to reveal object passwords",
                SortOrder = 80
            };

            // This is the last Policy switch, SortOrder 90. It is separate from the hidden
            // LastStorePasswordInWindowsCredentialManager preference.
            _PolicyDoNotAllowWindowsCredentialManager = new RoyalProperty<bool>("PolicyDoNotAllowWindowsCredentialManager")
            {
                DefaultValue = false,
                Category = "Policy",
                FriendlyName = "Do not allow to store document passwords in the Windows Credential Manager",
                SortOrder = 90
            };

            // The Proxy Server category starts with an enable switch that defaults to false. The
            // server, port, username and password follow at SortOrder 20 to 50.
            _ProxyEnabled = new RoyalProperty<bool>("ProxyEnabled")
            {
                DefaultValue = false,
                Category = "Proxy Server",
                FriendlyName = "Use a Proxy Server",
                SortOrder = 10
            };

            // The default is an empty string, so no server is named.
            _ProxyServer = new RoyalProperty<string>("ProxyServer")
            {
                DefaultValue = string.Empty,
                Category = "Proxy Server",
                FriendlyName = "Proxy Server",
                SortOrder = 20
            };

            // An int whose default is 8080.
            _ProxyPort = new RoyalProperty<int>("ProxyPort")
            {
                DefaultValue = 8080,
                Category = "Proxy Server",
                FriendlyName = "Port",
                SortOrder = 30
            };

            // The default is an empty string.
            _ProxyUsername = new RoyalProperty<string>("ProxyUsername")
            {
                DefaultValue = string.Empty,
                Category = "Proxy Server",
                FriendlyName = "Username",
                SortOrder = 40
            };

            // This is the one setting built as a RoyalPasswordProperty instead of
            // RoyalProperty<T>. The same object is later placed in both LocalProperties and
            // LocalPasswordProperties, so both dictionaries refer to one instance.
            _ProxyPassword = new RoyalPasswordProperty("ProxyPassword")
            {
                DefaultValue = string.Empty,
                Category = "Proxy Server",
                FriendlyName = "Password",
                SortOrder = 50
            };

            // The default is an empty string. The caption says empty selects the default file
            // name.
            _ScreenshotFileName = new RoyalProperty<string>("ScreenshotFileName")
            {
                DefaultValue = string.Empty,
                Category = "Screenshots",
                FriendlyName = "Use Custom File Name (leave empty for default file name)",
                SortOrder = 5
            };

            // The default is empty. The caption says empty means the Pictures folder.
            _ScreenshotFolder = new RoyalProperty<string>("ScreenshotFolder")
            {
                DefaultValue = string.Empty,
                Category = "Screenshots",
                FriendlyName = "Use Custom Folder (leave empty for Pictures folder)",
                SortOrder = 10
            };

            // An int defaulting to 0. The caption says 0 means full size, so any positive number
            // sets the limit.
            _ScreenshotMaxSize = new RoyalProperty<int>("ScreenshotMaxSize")
            {
                DefaultValue = 0,
                Category = "Screenshots",
                FriendlyName = "Limit Screenshot Size (0 for full size)",
                SortOrder = 20
            };

            // Search Options
            
            _ShowNavigationTreeSearch = new RoyalProperty<bool>("ShowNavigationTreeSearch")
            {
                DefaultValue = true,
                Category = "Search Options",
                FriendlyName = "Show Navigation Panel Search",
                SortOrder = 10
            };

            _ShowTaskTreeSearch = new RoyalProperty<bool>("ShowTaskTreeSearch")
            {
                DefaultValue = false,
                Category = "Search Options",
                FriendlyName = "Show Tasks Panel Search",
                SortOrder = 20
            };

            // Defaults to false. SortOrder 30 follows the task search at 20.
            _ShowCredentialTreeSearch = new RoyalProperty<bool>("ShowCredentialTreeSearch")
            {
                DefaultValue = false,
                Category = "Search Options",
                FriendlyName = "Show Credential Panel Search",
                SortOrder = 30
            };

            // SortOrder 35 places this after the credential search and ends the Search Options
            // category.
            _ShowTodoItemsTreeSearch = new RoyalProperty<bool>("ShowTodoItemsTreeSearch")
            {
                DefaultValue = false,
                Category = "Search Options",
                FriendlyName = "Show Todo Items Panel Search",
                SortOrder = 35
            };

            // The default is a RoyalStore.SortArgument with three levels: ObjectType first, Name
            // second and None third, each ascending. Items are grouped by type, and within a type
            // they are ordered by name.
            _SortDefaultCriteria = new RoyalProperty<RoyalStore.SortArgument>("SortDefaultCriteria")
            {
                DefaultValue = new RoyalStore.SortArgument {
                    SortCriteria1 = RoyalStore.SortCriteria.ObjectType,
                    SortDirection1 = RoyalStore.SortDirection.Ascending,
                    SortCriteria2 = RoyalStore.SortCriteria.Name,
                    SortDirection2 = RoyalStore.SortDirection.Ascending,
                    SortCriteria3 = RoyalStore.SortCriteria.None,
                    SortDirection3 = RoyalStore.SortDirection.Ascending,
                },
                Category = "Sort Options",
                FriendlyName = "Default Sort Settings",
                SortOrder = 10,
            };

            // An int whose default is 5. It is the only entry in the Tab Scan category.
            _TabScanInterval = new RoyalProperty<int>("TabScanInterval")
            {
                DefaultValue = 5,
                Category = "Tab Scan",
                FriendlyName = "Tab Scan Interval",
                SortOrder = 10
            };

            // The Troubleshooting entries are hidden but, unlike the Hidden category, use the
            // one-argument constructor. The name and email fields default to empty strings.
            _ErrorReportingName = new RoyalProperty<string>("ErrorReportingName")
            {
                DefaultValue = string.Empty,
                Category = "Troubleshooting",
                FriendlyName = "ErrorReportingName",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // The default is an empty string. It is stored separately from ErrorReportingName.
            _ErrorReportingEmail = new RoyalProperty<string>("ErrorReportingEmail")
            {
                DefaultValue = string.Empty,
                Category = "Troubleshooting",
                FriendlyName = "ErrorReportingEmail",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // Defaults to true, the only Troubleshooting switch that starts on.
            _ErrorReportingIncludeSystemInfo = new RoyalProperty<bool>("ErrorReportingIncludeSystemInfo")
            {
                DefaultValue = true,
                Category = "Troubleshooting",
                FriendlyName = "ErrorReportingIncludeSystemInfo",
                SortOrder = 0,
                IsHiddenProperty = true,
            };
            
            // The User Interface category starts here. This entry's default is the Default member
            // of RoyalStore.ColorSchemeMode, stored as its int value, with SortOrder 0.
            _ColorSchemeMode = new RoyalProperty<int>("ColorSchemeMode")
            {
                DefaultValue = (int)RoyalStore.ColorSchemeMode.Default,
                Category = "User Interface",
                FriendlyName = "ColorSchemeMode",
                SortOrder = 0,
            };

            // The default is the System member of RoyalStore.UIThemeMac, stored as its int value.
            _UIThemeMac = new RoyalProperty<int>("UIThemeMac")
            {
                DefaultValue = (int) RoyalStore.UIThemeMac.System,
                Category = "User Interface",
                FriendlyName = "UI Theme on macOS",
                SortOrder = 0
            };

            // A hidden User Interface entry whose default is the CredentialList member of
            // RoyalStore.CredentialPickerMode.
            _CredentialPickerMode = new RoyalProperty<int>("CredentialPickerMode")
            {
                DefaultValue = (int) RoyalStore.CredentialPickerMode.CredentialList,
                Category = "User Interface",
                FriendlyName = "CredentialPickerMode",
                SortOrder = 0,
                IsHiddenProperty = true,
            };

            // There are four window-title switches at SortOrder 100, 110, 111 and 112, with
            // defaults true, false, false and true. Out of the box, the description and tab title
            // appear in the title while the folder and document names do not.
            _ShowDescriptionInWindowTitle = new RoyalProperty<bool>("ShowDescriptionInWindowTitle")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show the Description in the main window title",
                SortOrder = 100
            };


            // Defaults to false, the second of the four window-title switches.
            _ShowParentFolderNameInWindowTitle = new RoyalProperty<bool>("ShowParentFolderNameInWindowTitle")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show the Folder Name in the main window title",
                SortOrder = 110
            };


            // Defaults to false. SortOrder 111 sits between the folder switch at 110 and the
            // tab-title switch at 112.
            _ShowDocumentNameInWindowTitle = new RoyalProperty<bool>("ShowDocumentNameInWindowTitle")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show the Document Name in the main window title",
                SortOrder = 111
            };


            // Defaults to true, the last window-title switch.
            _ShowTabTitleInWindowTitle = new RoyalProperty<bool>("ShowTabTitleInWindowTitle")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show the Tab Title in the main window title",
                SortOrder = 112
            };

            // Defaults to true. SortOrder 115 follows the title switches.
            _ShowTooltipsInForms = new RoyalProperty<bool>("ShowTooltipsInForms")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tooltips in Dialogs",
                SortOrder = 115,
            };

            // Defaults to true, so animations are allowed until turned off.
            _AllowAnimations = new RoyalProperty<bool>("AllowAnimations")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Allow Animations",
                SortOrder = 120
            };


            // Defaults to true, so the status bar is shown.
            _ShowStatusBar = new RoyalProperty<bool>("ShowStatusBar")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show the Status Bar",
                SortOrder = 130
            };

            // Defaults to false. The DPI awareness mode at 141 is a separate int setting.
            _DisableDisplayScalingOnHighDpiSettings = new RoyalProperty<bool>("DisableDisplayScalingOnHighDpiSettings")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Disable Display Scaling on High DPI Settings",
                SortOrder = 140
            };

            // The default is PerMonitorDpiAware from RoyalStore.DpiAwareness, stored as its int
            // value.
            _DpiAwareness = new RoyalProperty<int>("DpiAwareness")
            {
                DefaultValue = (int) RoyalStore.DpiAwareness.PerMonitorDpiAware,
                Category = "User Interface",
                FriendlyName = "DPI Awareness",
                SortOrder = 141,
            };

            // Although named Allow, this is an int whose default is the Enabled member of
            // RoyalStore.FormGlass, not a bool.
            _AllowFormGlass = new RoyalProperty<int>("AllowFormGlass")
            {
                DefaultValue = (int) RoyalStore.FormGlass.Enabled,
                Category = "User Interface",
                FriendlyName = "Form Glass",
                SortOrder = 150
            };


            // The default is an empty string, meaning no language code has been chosen. Stored
            // codes are plain strings, not validated here.
            _TwoLetterISOLanguageName = new RoyalProperty<string>("TwoLetterISOLanguageName")
            {
                DefaultValue = string.Empty,
                Category = "User Interface",
                FriendlyName = "Language",
                SortOrder = 200
            };

            // Defaults to true, so the active tab caption is bold.
            _ActiveTabBold = new RoyalProperty<bool>("ActiveTabBold")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Display active tab caption bold",
                SortOrder = 300
            };


            // Defaults to false. SortOrder 310 starts the tab-related block.
            _ShowTaskbarThumbnails = new RoyalProperty<bool>("ShowTaskbarThumbnails")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Enable Taskbar Thumbnails",
                SortOrder = 310
            };

            // Defaults to true, so tabs are shown.
            _ShowTabBar = new RoyalProperty<bool>("ShowTabBar")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tabs",
                SortOrder = 320
            };

            // The default is false, with true for DefaultValueOSX. ColorizeTree further down
            // follows the same pairing.
            _ColorizeTab = new RoyalProperty<bool>("ColorizeTab")
            {
                DefaultValue = false,
                DefaultValueOSX = true,
                Category = "User Interface",
                FriendlyName = "Use colors in Tabs",
                SortOrder = 330
            };

            // Defaults to false.
            _ColorizeConnection = new RoyalProperty<bool>("ColorizeConnection")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show colorized border",
                SortOrder = 340
            };

            // Defaults to true, unlike the tab and border colour switches, which start false.
            _ColorizeTitleBar = new RoyalProperty<bool>("ColorizeTitleBar")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show colorized title bar",
                SortOrder = 345
            };

            // An int whose default is 2.
            _ConnectionBorderPadding = new RoyalProperty<int>("ConnectionBorderPadding")
            {
                DefaultValue = 2,
                Category = "User Interface",
                FriendlyName = "Border Size",
                SortOrder = 350
            };

            // An int whose bare default is 0.
            _TabSizeMode = new RoyalProperty<int>("TabSizeMode")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "Tab Size Mode",
                SortOrder = 351
            };

            // The default is the Automatic member of RoyalStore.MaxTabSizeDefault, stored as its
            // int value.
            _MaxTabSize = new RoyalProperty<int>("MaxTabSize")
            {
                DefaultValue = (int) RoyalStore.MaxTabSizeDefault.Automatic,
                Category = "User Interface",
                FriendlyName = "Maximum Tab Size",
                SortOrder = 352
            };

            // Defaults to false, so tabs stay on one line.
            _TabMultiLine = new RoyalProperty<bool>("TabMultiLine")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Tab Multi-Line",
                SortOrder = 353
            };

            // The default is the token $Name$, written with the same $...$ marker syntax as the
            // event log template. It is stored here as literal text.
            _TabCustomCaption = new RoyalProperty<string>("TabCustomCaption")
            {
                DefaultValue = "$Name$",
                Category = "User Interface",
                FriendlyName = "Custom Caption",
                SortOrder = 354
            };

            // Defaults to false.
            _ShowConnectionTypeInTabTooltip = new RoyalProperty<bool>("ShowConnectionTypeInTabTooltip")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show Connection Type in Tab Tooltip (macOS)",
                SortOrder = 360
            };

            // Defaults to true. Its size setting directly follows.
            _ShowTabPreviewThumbnails = new RoyalProperty<bool>("ShowTabPreviewThumbnails")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tab Preview Thumbnails",
                SortOrder = 370
            };
            // The default is the Medium member of RoyalStore.PreviewThumbnailsSizeEnum, stored as
            // its int value.
            _TabPreviewThumbnailsSize = new RoyalProperty<int>("TabPreviewThumbnailsSize")
            {
                DefaultValue = (int) RoyalStore.PreviewThumbnailsSizeEnum.Medium,
                Category = "User Interface",
                FriendlyName = "Tab Preview Thumbnails Size",
                SortOrder = 375
            };

            // There are eight search-scope switches at SortOrder 400 to 438. Only this URI one
            // defaults to true; the rest default to false.
            _IncludeUriInTreeSearch = new RoyalProperty<bool>("IncludeUriInTreeSearch")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Include URI in search",
                SortOrder = 400
            };


            // Defaults to false.
            _IncludeDescriptionInTreeSearch = new RoyalProperty<bool>("IncludeDescriptionInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include Description in search",
                SortOrder = 410
            };


            // Defaults to false.
            _IncludeFoldersInTreeSearch = new RoyalProperty<bool>("IncludeFoldersInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include Folders in search",
                SortOrder = 420
            };


            // Defaults to false. SortOrder 430 is followed by the two "only" filters at 435 and
            // 436.
            _IncludeNotesInTreeSearch = new RoyalProperty<bool>("IncludeNotesInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include Notes in search",
                SortOrder = 430
            };


            // Defaults to false. The matching DontShowShowOnlyFavoritesWarning in Messages is a
            // separate setting.
            _IncludeOnlyFavoritesInTreeSearch = new RoyalProperty<bool>("IncludeOnlyFavoritesInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include only Favorites in search",
                SortOrder = 435
            };

            // Defaults to false. DontShowShowOnlyConnectedWarning is a separate setting.
            _IncludeOnlyConnectedInTreeSearch = new RoyalProperty<bool>("IncludeOnlyConnectedInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include only Connected in search",
                SortOrder = 436
            };

            // Defaults to false. The fuzzy and regex switches are separate bools, so both can be
            // true at once as far as this code is concerned.
            _FuzzyTreeSearch = new RoyalProperty<bool>("FuzzyTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Perform a fuzzy tree search",
                SortOrder = 437
            };

            // Defaults to false. SortOrder 438 follows the fuzzy switch at 437.
            _RegExTreeSearch = new RoyalProperty<bool>("RegExTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Perform a regular expression search in the tree",
                SortOrder = 438
            };

            // Defaults to false. SortOrder 439 places it directly before the tooltip switch at
            // 440.
            _ShowMainFilterButtons = new RoyalProperty<bool>("ShowMainFilterButtons")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show Main Filter Buttons",
                SortOrder = 439
            };



            // Defaults to true, so tree tooltips are shown.
            _ShowTooltipsInTree = new RoyalProperty<bool>("ShowTooltipsInTree")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tooltips in the Navigation tree",
                SortOrder = 440
            };

            // Defaults to false.
            _SortDocumentsAlphabetically = new RoyalProperty<bool>("SortDocumentsAlphabetically")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Sort documents alphabetically in the Navigation tree",
                SortOrder = 445
            };

            // The default is false, with true for DefaultValueOSX, the same pairing as
            // ColorizeTab.
            _ColorizeTree = new RoyalProperty<bool>("ColorizeTree")
            {
                DefaultValue = false,
                DefaultValueOSX = true,
                Category = "User Interface",
                FriendlyName = "Use colors in the Navigation tree",
                SortOrder = 450
            };


            // The default is true, with false for DefaultValueOSX, the reverse of the ColorizeTree
            // pairing.
            _ShowColoredActiveConnectionIcons = new RoyalProperty<bool>("ShowColoredActiveConnectionIcons")
            {
                DefaultValue = true,
                DefaultValueOSX = false,
                Category = "User Interface",
                FriendlyName = "Show colored active connection icons",
                SortOrder = 452
            };

            // The same true/false pairing as the active-icon switch above. The two are stored
            // separately.
            _ShowColoredInactiveConnectionIcons = new RoyalProperty<bool>("ShowColoredInactiveConnectionIcons")
            {
                DefaultValue = true,
                DefaultValueOSX = false,
                Category = "User Interface",
                FriendlyName = "Show colored inactive connection icons",
                SortOrder = 453
            };

            // Defaults to true.
            _ShowFavoriteIndicator = new RoyalProperty<bool>("ShowFavoriteIndicator")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Shows an indicator for favorites",
                SortOrder = 455
            };


            // Defaults to false.
            _ForceTreeLines = new RoyalProperty<bool>("ForceTreeLines")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Always show lines in the Navigation tree",
                SortOrder = 460
            };

            // Defaults to false.
            _EnablePixelScrolling = new RoyalProperty<bool>("EnablePixelScrolling")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Enable Pixel-Scrolling where possible",
                SortOrder = 470
            };

            // Defaults to false. ScrollbarStyle below also uses SortOrder 475.
            _EnableDirectX = new RoyalProperty<bool>("EnableDirectX")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Enable DirectX",
                SortOrder = 475
            };

            // Shares SortOrder 475 with EnableDirectX. Its default is the Wider member of
            // RoyalStore.ScrollbarStyle, stored as its int value.
            _ScrollbarStyle = new RoyalProperty<int>("ScrollbarStyle")
            {
                DefaultValue = (int) RoyalStore.ScrollbarStyle.Wider,
                Category = "User Interface",
                FriendlyName = "Scrollbar Style",
                SortOrder = 475,
            };

            // Defaults to false. The font name and size settings follow at 481 and 482.
            _CustomFont = new RoyalProperty<bool>("CustomFont")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Custom Font",
                SortOrder = 480,
            };

            // The default is an empty string, so no font name is stored.
            _Font = new RoyalProperty<string>("Font")
            {
                DefaultValue = string.Empty,
                Category = "User Interface",
                FriendlyName = "Font",
                SortOrder = 481,
            };

            // A double whose default is 9.0. PanelActivation below also uses SortOrder 482.
            _FontSize = new RoyalProperty<double>("FontSize") {
                DefaultValue = 9.0,
                Category = "User Interface",
                FriendlyName = "Font Size",
                SortOrder = 482,
            };

            // Shares SortOrder 482 with FontSize. Its default is the ByButton member of
            // RoyalStore.PanelActivation, stored as its int value.
            _PanelActivation = new RoyalProperty<int>("PanelActivation")
            {
                DefaultValue = (int) RoyalStore.PanelActivation.ByButton,
                Category = "User Interface",
                FriendlyName = "Auto-Hide Panel Activation.",
                SortOrder = 482,
            };

            // The default is the VerySpacious member of RoyalStore.FontSpacingDefault, stored as
            // its int value.
            _FontSpacing = new RoyalProperty<int>("FontSpacing") {
                DefaultValue = (int) RoyalStore.FontSpacingDefault.VerySpacious,
                Category = "User Interface",
                FriendlyName = "Font Spacing",
                SortOrder = 483,
            };

            // The default is the Medium member of RoyalStore.TreeFontSizeOSX, held as an int,
            // separate from the double FontSize.
            _TreeFontSizeOSX = new RoyalProperty<int>("TreeFontSizeOSX")
            {
                DefaultValue = (int) RoyalStore.TreeFontSizeOSX.Medium,
                Category = "User Interface",
                FriendlyName = "Font Size in Navigation Tree on macOS",
                SortOrder = 490
            };

            // Defaults to false.
            _TreeFontBold = new RoyalProperty<bool>("TreeFontBold")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Render tree view items bold",
                SortOrder = 495
            };


            // Defaults to false. SortOrder jumps to 700 here.
            _ResizeWindowToSessionSize = new RoyalProperty<bool>("ResizeWindowToSessionSize")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Resize Window To Session Size",
                SortOrder = 700
            };

            // Defaults to true.
            _ShowTabBarInExternalWindows = new RoyalProperty<bool>("ShowTabBarInExternalWindows")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tab Bar in External Windows",
                SortOrder = 705
            };
            
            // The default is the Bottom member of RoyalStore.DocumentsListPosition, stored as its
            // int value.
            _DocumentsListPosition = new RoyalProperty<int>("DocumentsListPosition")
            {
                DefaultValue = (int) RoyalStore.DocumentsListPosition.Bottom,
                Category = "User Interface",
                FriendlyName = "Document List Position",
                SortOrder = 710,
            };
            
            // Defaults to false.
            _AutoHideDocumentsList = new RoyalProperty<bool>("AutoHideDocumentsList")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Auto Hide Document List",
                SortOrder = 720,
            };

            // The default is the Automatic member of RoyalStore.SuperDocumentView. SortOrder 730
            // is the last User Interface entry.
            _ActiveSuperView = new RoyalProperty<int>("ActiveSuperView")
            {
                DefaultValue = (int) RoyalStore.SuperDocumentView.Automatic,
                Category = "User Interface",
                FriendlyName = "Active Super View",
                SortOrder = 730,
            };


            // This is built only after all the assignments above, because each entry copies the
            // static field's current value; an entry placed before its field's assignment would
            // store null. The collection initializer calls Add for each pair, so a repeated key
            // throws ArgumentException and the static constructor fails. Keys use the default
            // string comparer, which is case-sensitive, so "FontSize" and "fontsize" would be
            // different keys.
            LocalProperties = new Dictionary<string, RoyalPropertyBase>
            {
                { "TrackNavigationSelectionInTabBar", _TrackNavigationSelectionInTabBar },
                { "TrackTabSelectionInNavigation", _TrackTabSelectionInNavigation },
                { "AutoFocus", _AutoFocus },
                { "ExternalWindowSelectDashboard", _ExternalWindowSelectDashboard },
                { "ConnectAllInFolderBehavior", _ConnectAllInFolderBehavior },
                { "MouseDoubleClickModeActive", _MouseDoubleClickModeActive },
                { "MouseDoubleClickModeInactive", _MouseDoubleClickModeInactive },
                { "MouseDoubleClickModeConnectionTabs", _MouseDoubleClickModeConnectionTabs },
                { "CloseTabActivationMode", _CloseTabActivationMode },
                { "TabSwitcherMode", _TabSwitcherMode },
                { "DontCloseTabOnRemoteDisconnect", _DontCloseTabOnRemoteDisconnect },
                { "MonitorConnectionStateOfDisconnectedTabs", _MonitorConnectionStateOfDisconnectedTabs },
                { "MonitorConnectionStateOfNavigationPanelItems", _MonitorConnectionStateOfNavigationPanelItems },
                { "AutoSwitchToTabsTabsRequiringAttention", _AutoSwitchToTabsTabsRequiringAttention },
                { "DisableExternalWindowDrag", _DisableExternalWindowDrag },
                { "RemoveExternalConnectionTabs", _RemoveExternalConnectionTabs },
                { "MouseDoubleClickModeTasks", _MouseDoubleClickModeTasks },
                { "MouseDoubleClickModeCredentials", _MouseDoubleClickModeCredentials },
                { "AllowBackgroundConnect", _AllowBackgroundConnect },
                { "OverrideApplyMode", _OverrideApplyMode },
                { "PMStartListenerOnLaunch", _PMStartListenerOnLaunch },
                { "PMListenerPort", _PMListenerPort },
                { "PMAuthenticationTimeout", _PMAuthenticationTimeout },
                { "PMVerifyBrowserSignature", _PMVerifyBrowserSignature },
                { "PMInstanceIDTrust", _PMInstanceIDTrust },
                { "CustomFieldName1", _CustomFieldName1 },
                { "CustomFieldName2", _CustomFieldName2 },
                { "CustomFieldName3", _CustomFieldName3 },
                { "CustomFieldName4", _CustomFieldName4 },
                { "CustomFieldName5", _CustomFieldName5 },
                { "CustomFieldName6", _CustomFieldName6 },
                { "CustomFieldName7", _CustomFieldName7 },
                { "CustomFieldName8", _CustomFieldName8 },
                { "CustomFieldName9", _CustomFieldName9 },
                { "CustomFieldName10", _CustomFieldName10 },
                { "CustomFieldName11", _CustomFieldName11 },
                { "CustomFieldName12", _CustomFieldName12 },
                { "CustomFieldName13", _CustomFieldName13 },
                { "CustomFieldName14", _CustomFieldName14 },
                { "CustomFieldName15", _CustomFieldName15 },
                { "CustomFieldName16", _CustomFieldName16 },
                { "CustomFieldName17", _CustomFieldName17 },
                { "CustomFieldName18", _CustomFieldName18 },
                { "CustomFieldName19", _CustomFieldName19 },
                { "CustomFieldName20", _CustomFieldName20 },
                { "DynFolderPowerShellPath", _DynFolderPowerShellPath },
                { "DynFolderPowerShellArgs", _DynFolderPowerShellArgs },
                { "DynFolderPowerShellNoProfile", _DynFolderPowerShellNoProfile },
                { "DynFolderBashPath", _DynFolderBashPath },
                { "DynFolderBashArgs", _DynFolderBashArgs },
                { "DynFolderPythonPath", _DynFolderPythonPath },
                { "DynFolderPythonArgs", _DynFolderPythonArgs },
                { "DynFolderPythonVersion", _DynFolderPythonVersion },
                { "DynFolderPerlPath", _DynFolderPerlPath },
                { "DynFolderPerlArgs", _DynFolderPerlArgs },
                { "DynFolderPhpPath", _DynFolderPhpPath },
                { "DynFolderPhpArgs", _DynFolderPhpArgs },
                { "DynFolderRubyPath", _DynFolderRubyPath },
                { "DynFolderRubyArgs", _DynFolderRubyArgs },
                { "ScriptInterpreterConfig", _ScriptInterpreterConfig },
                { "DynamicFolderEvaluateShellPersonalizationFile", _DynamicFolderEvaluateShellPersonalizationFile },
                { "DynamicFolderShellName", _DynamicFolderShellName },
                { "DynamicFolderEnableDebugLogging", _DynamicFolderEnableDebugLogging },
                { "AutoStartDocumentMode", _AutoStartDocumentMode },
                { "AutoStartDocumentList", _AutoStartDocumentList },
                { "AutoReconnectMode", _AutoReconnectMode },
                { "DoNotShowGettingStartedPageOnStartup", _DoNotShowGettingStartedPageOnStartup },
                { "DoNotCreateDashboardOnStartup", _DoNotCreateDashboardOnStartup },
                { "StartMinimized", _StartMinimized },
                { "AutoBackupFile", _AutoBackupFile },
                { "AutoBackupGen", _AutoBackupGen },
                { "AutoBackupPath", _AutoBackupPath },
                { "RegisterFileTypes", _RegisterFileTypes },
                { "RegisterUrlProtocols", _RegisterUrlProtocols },
                { "ConfirmClose", _ConfirmClose },
                { "CheckForUpdatesOnStartup", _CheckForUpdatesOnStartup },
                { "CheckForBetaUpdates", _CheckForBetaUpdates },
                { "CheckForServerUpdates", _CheckForServerUpdates },
                { "CheckForServerBetaUpdates", _CheckForServerBetaUpdates },
                { "CheckForPlugInUpdates", _CheckForPlugInUpdates },
                { "UpdatePreference", _UpdatePreference },
                { "CollectUsageStatistics", _CollectUsageStatistics },
                { "SoftwareMaintenanceCheckTimeStamp", _SoftwareMaintenanceCheckTimeStamp },
                { "ExtendedUpdateCheckTimeStamp", _ExtendedUpdateCheckTimeStamp },
                { "AutoRemoveAdHocWhenDisconnected", _AutoRemoveAdHocWhenDisconnected },
                { "AdHocIdentifierEnabled", _AdHocIdentifierEnabled },
                { "AdHocIdentifierString", _AdHocIdentifierString },
                { "MinimizeToSysTray", _MinimizeToSysTray },
                { "EnableMenuBarExtra", _EnableMenuBarExtra },
                { "DeepKeyboardHook", _DeepKeyboardHook },
                { "DeepKeyboardHookForExternalApps", _DeepKeyboardHookForExternalApps },
                { "WindowWidth", _WindowWidth },
                { "WindowHeight", _WindowHeight },
                { "PositionTop", _PositionTop },
                { "PositionLeft", _PositionLeft },
                { "WindowMaximized", _WindowMaximized },
                { "ScreenId", _ScreenId },
                { "PanelSlideInDelay", _PanelSlideInDelay },
                { "OverviewZoomLevelWin", _OverviewZoomLevelWin },
                { "OverviewZoomLevel", _OverviewZoomLevel },
                { "OverviewAutomaticallyAdjustZoomLevel", _OverviewAutomaticallyAdjustZoomLevel },
                { "OverviewHidden", _OverviewHidden },
                { "SuperStartPageBehavior", _SuperStartPageBehavior },
                { "ShowWindowListAlphabetically", _ShowWindowListAlphabetically },
                { "KeePassPath", _KeePassPath },
                { "KeePassKeyFiles", _KeePassKeyFiles },
                { "ShowToolbar", _ShowToolbar },
                { "ShowRibbon", _ShowRibbon },
                { "RibbonCommandLayout", _RibbonCommandLayout },
                { "UseExtendedFullScreen", _UseExtendedFullScreen },
                { "ColorSchemeDefault", _ColorSchemeDefault },
                { "ColorSchemeLight", _ColorSchemeLight },
                { "ColorSchemeDark", _ColorSchemeDark },
                { "ToolbarLayout", _ToolbarLayout },
                { "QuickAccessToolbarItems", _QuickAccessToolbarItems },
                { "ToolbarLayoutV7", _ToolbarLayoutV7 },
                { "ChameleonConfiguration", _ChameleonConfiguration },
                { "SuperStartPageLastVersion", _SuperStartPageLastVersion },
                { "WelcomeWindowLicenseAgreementVersion", _WelcomeWindowLicenseAgreementVersion },
                { "WelcomeWindowUpdateCheckAndFeatureTrackingVersion", _WelcomeWindowUpdateCheckAndFeatureTrackingVersion },
                { "AzureBastionGatewayGridLayout", _AzureBastionGatewayGridLayout },
                { "SecureGatewayGridLayout", _SecureGatewayGridLayout },
                { "SecureGatewayGridKeepFilterAfterSelectionHasChanged", _SecureGatewayGridKeepFilterAfterSelectionHasChanged },
                { "SecureGatewayGridAutomaticallyBestFitAllColumns", _SecureGatewayGridAutomaticallyBestFitAllColumns },
                { "RibbonLayout", _RibbonLayout },
                { "ResetRibbon", _ResetRibbon },
                { "ResetQAT", _ResetQAT },
                { "ResetMRU", _ResetMRU },
                { "ResetLayout", _ResetLayout },
                { "ResetAll", _ResetAll },
                { "LastRememberPasswordForSubsequentDocs", _LastRememberPasswordForSubsequentDocs },
                { "LastStorePasswordInWindowsCredentialManager", _LastStorePasswordInWindowsCredentialManager },
                { "PropertiesGridExpandedCategoryList", _PropertiesGridExpandedCategoryList },
                { "MRUFolders", _MRUFolders },
                { "MRUFolderCount", _MRUFolderCount },
                { "MRUFiles", _MRUFiles },
                { "MRUFileCount", _MRUFileCount },
                { "MRUAdHoc", _MRUAdHoc },
                { "MRUAdHocCount", _MRUAdHocCount },
                { "ManagementEndpointGridLayout", _ManagementEndpointGridLayout },
                { "ManagementEndpointGridKeepFilterAfterSelectionHasChanged", _ManagementEndpointGridKeepFilterAfterSelectionHasChanged },
                { "ManagementEndpointGridAutomaticallyBestFitAllColumns", _ManagementEndpointGridAutomaticallyBestFitAllColumns },
                { "LastUsedAdHocType", _LastUsedAdHocType },
                { "KeySequenceTaskGridLayout", _KeySequenceTaskGridLayout },
                { "KeySequenceTaskGridKeepFilterAfterSelectionHasChanged", _KeySequenceTaskGridKeepFilterAfterSelectionHasChanged },
                { "KeySequenceTaskGridAutomaticallyBestFitAllColumns", _KeySequenceTaskGridAutomaticallyBestFitAllColumns },
                { "KeySequenceTaskContextGridLayout", _KeySequenceTaskContextGridLayout },
                { "KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged", _KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged },
                { "KeySequenceTaskContextGridAutomaticallyBestFitAllColumns", _KeySequenceTaskContextGridAutomaticallyBestFitAllColumns },
                { "DockLayoutV7Items", _DockLayoutV7Items },
                { "DockLayoutV7", _DockLayoutV7 },
                { "DockLayout", _DockLayout },
                { "DetailsGridLayout", _DetailsGridLayout },
                { "DetailsGridKeepFilterAfterSelectionHasChanged", _DetailsGridKeepFilterAfterSelectionHasChanged },
                { "DetailsGridIncludeItemsFromAllSubfolders", _DetailsGridIncludeItemsFromAllSubfolders },
                { "DetailsGridAutomaticallyBestFitAllColumns", _DetailsGridAutomaticallyBestFitAllColumns },
                { "CredentialGridLayout", _CredentialGridLayout },
                { "CredentialGridKeepFilterAfterSelectionHasChanged", _CredentialGridKeepFilterAfterSelectionHasChanged },
                { "CredentialGridAutomaticallyBestFitAllColumns", _CredentialGridAutomaticallyBestFitAllColumns },
                { "RemoteDesktopGatewayGridLayout", _RemoteDesktopGatewayGridLayout },
                { "RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged", _RemoteDesktopGatewayGridKeepFilterAfterSelectionHasChanged },
                { "RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns", _RemoteDesktopGatewayGridAutomaticallyBestFitAllColumns },
                { "CommonFields", _CommonFields },
                { "CommandTaskGridLayout", _CommandTaskGridLayout },
                { "CommandTaskGridKeepFilterAfterSelectionHasChanged", _CommandTaskGridKeepFilterAfterSelectionHasChanged },
                { "CommandTaskGridAutomaticallyBestFitAllColumns", _CommandTaskGridAutomaticallyBestFitAllColumns },
                { "CommandTaskContextGridLayout", _CommandTaskContextGridLayout },
                { "CommandTaskContextGridKeepFilterAfterSelectionHasChanged", _CommandTaskContextGridKeepFilterAfterSelectionHasChanged },
                { "CommandTaskContextGridAutomaticallyBestFitAllColumns", _CommandTaskContextGridAutomaticallyBestFitAllColumns },
                { "TypeClipboardUseDirectMode", _TypeClipboardUseDirectMode },
                { "TypeClipboardDoNotSendScanCodes", _TypeClipboardDoNotSendScanCodes },
                { "ApplicationVersionFromLastWrite", _ApplicationVersionFromLastWrite },
                { "ActiveTunnelsGridLayout", _ActiveTunnelsGridLayout },
                { "ActiveTunnelsGridKeepFilterAfterSelectionHasChanged", _ActiveTunnelsGridKeepFilterAfterSelectionHasChanged },
                { "ActiveTunnelsGridAutomaticallyBestFitAllColumns", _ActiveTunnelsGridAutomaticallyBestFitAllColumns },
                { "VersionToSkip", _VersionToSkip },
                { "LoggingLevel", _LoggingLevel },
                { "LoggingUseStandardLogging", _LoggingUseStandardLogging },
                { "LoggingLevelFile", _LoggingLevelFile },
                { "LoggingSaveToFileMode", _LoggingSaveToFileMode },
                { "LoggingSaveToFileThreshold", _LoggingSaveToFileThreshold },
                { "LoggingSaveToFileUnit", _LoggingSaveToFileUnit },
                { "LoggingCreateNewFileMode", _LoggingCreateNewFileMode },
                { "LoggingCreateNewFileThreshold", _LoggingCreateNewFileThreshold },
                { "LoggingCreateNewFileUnit", _LoggingCreateNewFileUnit },
                { "LoggingFilePath", _LoggingFilePath },
                { "LoggingFileName", _LoggingFileName },
                { "LoggingUseWindowsEventLog", _LoggingUseWindowsEventLog },
                { "LoggingLevelWindowsEventLog", _LoggingLevelWindowsEventLog },
                { "LoggingEventLogTemplate", _LoggingEventLogTemplate },
                { "LoggingUseConsoleLogging", _LoggingUseConsoleLogging },
                { "LoggingLevelConsole", _LoggingLevelConsole },
                { "LoggingConsoleLoggingUseColors", _LoggingConsoleLoggingUseColors },
                { "LoggingUseTraceFileLogging", _LoggingUseTraceFileLogging },
                { "LoggingLevelTraceFile", _LoggingLevelTraceFile },
                { "LoggingTraceFilePath", _LoggingTraceFilePath },
                { "LoggingTraceFileName", _LoggingTraceFileName },
                { "LoggingTraceFileOverrideOnStart", _LoggingTraceFileOverrideOnStart },
                { "DontShowTypingClipboardTextVeryLongWarning", _DontShowTypingClipboardTextVeryLongWarning },
                { "DontShowTaskContextHint", _DontShowTaskContextHint },
                { "DontShowTaskAssignmentHint", _DontShowTaskAssignmentHint },
                { "DontShowSharedDocumentCredentialWarning", _DontShowSharedDocumentCredentialWarning },
                { "DontShowSecureGatewayAssignmentHint", _DontShowSecureGatewayAssignmentHint },
                { "DontShowRDPConnectionFailMessage", _DontShowRDPConnectionFailMessage },
                { "DontShowPropertyEditorTabClosePrompt", _DontShowPropertyEditorTabClosePrompt },
                { "DontShowPropertiesPaletteHint", _DontShowPropertiesPaletteHint },
                { "DontShowOverviewInfo", _DontShowOverviewInfo },
                { "DontShowOverviewDownloadInfo", _DontShowOverviewDownloadInfo },
                { "DontShowMoveObjectWarning", _DontShowMoveObjectWarning },
                { "DontShowMixedTypeBulkEditWarning", _DontShowMixedTypeBulkEditWarning },
                { "DontShowManagementEndpointAssignmentHint", _DontShowManagementEndpointAssignmentHint },
                { "DontShowKeepassMessage", _DontShowKeepassMessage },
                { "DontShowFolderActionWarning", _DontShowFolderActionWarning },
                { "DontShowFileConversionMessage", _DontShowFileConversionMessage },
                { "DontShowEncryptionInfo", _DontShowEncryptionInfo },
                { "DontShowDuplicateNameWarning", _DontShowDuplicateNameWarning },
                { "DontShowDashboardIntroduction", _DontShowDashboardIntroduction },
                { "DontShowCredentialAssignmentHint", _DontShowCredentialAssignmentHint },
                { "DontShowRemoteDesktopGatewayAssignmentHint", _DontShowRemoteDesktopGatewayAssignmentHint },
                { "DontShowColorSettingInfo", _DontShowColorSettingInfo },
                { "DontShowClearLogWarning", _DontShowClearLogWarning },
                { "DontShowActiveTunnelsHint", _DontShowActiveTunnelsHint },
                { "DontShowActivateForTypingClipboardWarning", _DontShowActivateForTypingClipboardWarning },
                { "DontShowActivateForScreenshotWarning", _DontShowActivateForScreenshotWarning },
                { "DontShowDocumentModifiedNotification", _DontShowDocumentModifiedNotification },
                { "DontShowRestoreConnectionsDialog", _DontShowRestoreConnectionsDialog },
                { "DontShowMajorUpgradeNotification", _DontShowMajorUpgradeNotification },
                { "DontShowMaintenanceExtensionNotification", _DontShowMaintenanceExtensionNotification },
                { "DontShowExtendedFullScreenIntroduction", _DontShowExtendedFullScreenIntroduction },
                { "DontShowShowOnlyFavoritesWarning", _DontShowShowOnlyFavoritesWarning },
                { "DontShowShowOnlyConnectedWarning", _DontShowShowOnlyConnectedWarning },
                { "DontShowClipboardTokenWarning", _DontShowClipboardTokenWarning },
                { "NotifyApplication", _NotifyApplication },
                { "NotifyDocument", _NotifyDocument },
                { "NotifyConnection", _NotifyConnection },
                { "NotifyPlugins", _NotifyPlugins },
                { "PasswordGeneratorLength", _PasswordGeneratorLength },
                { "PasswordGeneratorIncludeUpperCaseLetters", _PasswordGeneratorIncludeUpperCaseLetters },
                { "PasswordGeneratorIncludeSymbols", _PasswordGeneratorIncludeSymbols },
                { "PasswordGeneratorIncludeDigits", _PasswordGeneratorIncludeDigits },
                { "PasswordGeneratorAvoidAmbiguousCharacters", _PasswordGeneratorAvoidAmbiguousCharacters },
                { "PasswordPwnedCheck", _PasswordPwnedCheck },
                { "PlugInAssignmentWin", _PlugInAssignmentWin },
                { "PlugInAssignmentOSX", _PlugInAssignmentOSX },
                { "HiddenObjectTypes", _HiddenObjectTypes },
                { "DisabledPluginsLocked", _DisabledPluginsLocked },
                { "DisabledPlugins", _DisabledPlugins },
                { "PolicyDoNotAllowCheckForUpdates", _PolicyDoNotAllowCheckForUpdates },
                { "PolicyDoNotAllowCheckForBetaUpdates", _PolicyDoNotAllowCheckForBetaUpdates },
                { "PolicyDoNotAllowApplicationDocumentWithoutPassword", _PolicyDoNotAllowApplicationDocumentWithoutPassword },
                { "PolicyDoNotAllowDocumentsWithoutPassword", _PolicyDoNotAllowDocumentsWithoutPassword },
                { "PolicyDoNotAllowWeakDocumentPasswords", _PolicyDoNotAllowWeakDocumentPasswords },
                { "PolicyDoNotAllowCreateCredentialObjects", _PolicyDoNotAllowCreateCredentialObjects },
                { "PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword", _PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword },
                { "PolicyDoNotAllowRevealPasswords", _PolicyDoNotAllowRevealPasswords },
                { "PolicyDoNotAllowWindowsCredentialManager", _PolicyDoNotAllowWindowsCredentialManager },
                { "ProxyEnabled", _ProxyEnabled },
                { "ProxyServer", _ProxyServer },
                { "ProxyPort", _ProxyPort },
                { "ProxyUsername", _ProxyUsername },
                { "ProxyPassword", _ProxyPassword },
                { "ScreenshotFileName", _ScreenshotFileName },
                { "ScreenshotFolder", _ScreenshotFolder },
                { "ScreenshotMaxSize", _ScreenshotMaxSize },
                { "ShowNavigationTreeSearch", _ShowNavigationTreeSearch },
                { "ShowTaskTreeSearch", _ShowTaskTreeSearch },
                { "ShowCredentialTreeSearch", _ShowCredentialTreeSearch },
                { "ShowTodoItemsTreeSearch", _ShowTodoItemsTreeSearch },
                { "SortDefaultCriteria", _SortDefaultCriteria },
                { "TabScanInterval", _TabScanInterval },
                { "ErrorReportingName", _ErrorReportingName },
                { "ErrorReportingEmail", _ErrorReportingEmail },
                { "ErrorReportingIncludeSystemInfo", _ErrorReportingIncludeSystemInfo },
                { "ColorSchemeMode", _ColorSchemeMode },
                { "UIThemeMac", _UIThemeMac },
                { "CredentialPickerMode", _CredentialPickerMode },
                { "ShowDescriptionInWindowTitle", _ShowDescriptionInWindowTitle },
                { "ShowParentFolderNameInWindowTitle", _ShowParentFolderNameInWindowTitle },
                { "ShowDocumentNameInWindowTitle", _ShowDocumentNameInWindowTitle },
                { "ShowTabTitleInWindowTitle", _ShowTabTitleInWindowTitle },
                { "ShowTooltipsInForms", _ShowTooltipsInForms },
                { "AllowAnimations", _AllowAnimations },
                { "ShowStatusBar", _ShowStatusBar },
                { "DisableDisplayScalingOnHighDpiSettings", _DisableDisplayScalingOnHighDpiSettings },
                { "DpiAwareness", _DpiAwareness },
                { "AllowFormGlass", _AllowFormGlass },
                { "TwoLetterISOLanguageName", _TwoLetterISOLanguageName },
                { "ActiveTabBold", _ActiveTabBold },
                { "ShowTaskbarThumbnails", _ShowTaskbarThumbnails },
                { "ShowTabBar", _ShowTabBar },
                { "ColorizeTab", _ColorizeTab },
                { "ColorizeConnection", _ColorizeConnection },
                { "ColorizeTitleBar", _ColorizeTitleBar },
                { "ConnectionBorderPadding", _ConnectionBorderPadding },
                { "TabSizeMode", _TabSizeMode },
                { "MaxTabSize", _MaxTabSize },
                { "TabMultiLine", _TabMultiLine },
                { "TabCustomCaption", _TabCustomCaption },
                { "ShowConnectionTypeInTabTooltip", _ShowConnectionTypeInTabTooltip },
                { "ShowTabPreviewThumbnails", _ShowTabPreviewThumbnails },
                { "TabPreviewThumbnailsSize", _TabPreviewThumbnailsSize },
                { "IncludeUriInTreeSearch", _IncludeUriInTreeSearch },
                { "IncludeDescriptionInTreeSearch", _IncludeDescriptionInTreeSearch },
                { "IncludeFoldersInTreeSearch", _IncludeFoldersInTreeSearch },
                { "IncludeNotesInTreeSearch", _IncludeNotesInTreeSearch },
                { "IncludeOnlyFavoritesInTreeSearch", _IncludeOnlyFavoritesInTreeSearch },
                { "IncludeOnlyConnectedInTreeSearch", _IncludeOnlyConnectedInTreeSearch },
                { "FuzzyTreeSearch", _FuzzyTreeSearch },
                { "RegExTreeSearch", _RegExTreeSearch },
                { "ShowMainFilterButtons", _ShowMainFilterButtons },
                { "ShowTooltipsInTree", _ShowTooltipsInTree },
                { "SortDocumentsAlphabetically", _SortDocumentsAlphabetically },
                { "ColorizeTree", _ColorizeTree },
                { "ShowColoredActiveConnectionIcons", _ShowColoredActiveConnectionIcons },
                { "ShowColoredInactiveConnectionIcons", _ShowColoredInactiveConnectionIcons },
                { "ShowFavoriteIndicator", _ShowFavoriteIndicator },
                { "ForceTreeLines", _ForceTreeLines },
                { "EnableDirectX", _EnableDirectX },
                { "EnablePixelScrolling", _EnablePixelScrolling },
                { "ScrollbarStyle", _ScrollbarStyle },
                { "CustomFont", _CustomFont },
                { "Font", _Font },
                { "FontSize", _FontSize },
                { "FontSpacing", _FontSpacing },
                { "PanelActivation", _PanelActivation },
                { "TreeFontSizeOSX", _TreeFontSizeOSX },
                { "TreeFontBold", _TreeFontBold },
                { "ResizeWindowToSessionSize", _ResizeWindowToSessionSize },
                { "ShowTabBarInExternalWindows", _ShowTabBarInExternalWindows },
                { "DocumentsListPosition", _DocumentsListPosition },
                { "AutoHideDocumentsList", _AutoHideDocumentsList },
                { "ActiveSuperView", _ActiveSuperView },
            };

            // Set to null once LocalProperties is filled. Code that reads AllProperties before it
            // is assigned again gets null.
            AllProperties = null;


            // ProxyPassword is the only entry, and it is the same object already stored under the
            // same key in LocalProperties. It can sit in both dictionaries because a
            // RoyalPasswordProperty is accepted where RoyalPropertyBase is expected.
            LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
            {
                { "ProxyPassword", _ProxyPassword },
            };

            // Set to null in the same way as AllProperties. Readers get null until something
            // assigns it.
            PasswordProperties = null;
        }
    }
}
