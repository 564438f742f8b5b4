/*
 * Holds one slice of the application settings object: a helper that toggles an entry in the hidden
 * object type list, a trust table for browser extension instance IDs, and a long run of typed
 * properties for behavior, startup, update, window and scripting options. Every public property
 * passes straight through to GetPropertyValue<T> and SetPropertyValue. Each one uses its own
 * underscore-prefixed key. The trust methods keep no state of their own: each call parses
 * PMInstanceIDTrust into a fresh dictionary, edits it, and writes the whole string array back
 * through the private property's setter. Because every write rebuilds the array from the parsed
 * dictionary, malformed or duplicate stored entries are dropped the first time any trust is set or
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public partial class RoyalApplicationSetting : RoyalBase
    {
        /// <summary>
        /// Adds objectTypeName to HiddenObjectTypes when isHidden is true and removes it when
        /// false. Asking for the state the list is already in leaves its content unchanged.
        /// Matching uses List&lt;string&gt;.Contains, so it is ordinal and case-sensitive: hiding
        /// "Folder" does not affect a stored "folder".
        /// </summary>
        public void SetObjectTypeHidden(string objectTypeName, bool isHidden)
        {
            // Works on a list copy of the stored array. The result only takes effect when it is
            // assigned back at the end of the method.
            var list = HiddenObjectTypes.ToList();
            // The Contains guard keeps new duplicates out. New names are appended, so existing
            // order is kept: ["A","B"] with "C" hidden becomes ["A","B","C"]. Remove drops only
            // the first match, so a stored ["A","A"] with "A" un-hidden becomes ["A"].
            if (isHidden && !list.Contains(objectTypeName))
                list.Add(objectTypeName);
            else if (!isHidden && list.Contains(objectTypeName))
                list.Remove(objectTypeName);
            // The setter runs on every call, even when nothing changed, so the stored array is
            // rewritten each time.
            HiddenObjectTypes = list.ToArray();
        }

        // Trust choices are persisted as compact `InstanceID:trusted` strings.
        private Dictionary<Guid, bool> BrowserExtensionInstanceIDTrusts
        {
            // Parses each stored string into a Guid key and a bool value, skipping any entry that
            // does not parse. Every read returns a new dictionary, so changes made to it are not
            // stored until it is assigned back through the setter.
            get
            {
                Dictionary<Guid, bool> ret = new Dictionary<Guid, bool>();
                string[] pairs = this.PMInstanceIDTrust;
                // A null stored array is treated the same as an empty one and gives an empty
                // table.
                if (pairs == null)
                    return ret;
                foreach (string pair in pairs)
                {
                    if (string.IsNullOrWhiteSpace(pair)) continue;
                    // RemoveEmptyEntries drops empty pieces, so "id::True" still yields two parts.
                    // A value with an extra colon, such as "id:True:x", yields three parts and is
                    // skipped by the length check.
                    string[] parts = pair.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts == null || parts.Length != 2) continue;
                    string id = parts[0];
                    Guid g = Guid.Empty;
                    // An entry whose first part is not a valid Guid is ignored rather than failing
                    // the whole read.
                    if (!Guid.TryParse(id, out g)) continue;
                    string trustedStr = parts[1];
                    bool trusted = false;
                    // bool.TryParse accepts "True" and "False" in any letter case, so both the
                    // setter's own "True" and a hand-written "true" are read. Anything else, such
                    // as "1" or "yes", makes the entry be skipped.
                    if (!bool.TryParse(trustedStr, out trusted)) continue;
                    // Indexer assignment means a later entry for the same Guid overwrites an
                    // earlier one, so ["g:True", "g:False"] reads as false for g.
                    ret[g] = trusted;
                }
                return ret;
            }
            // Serializes every pair back into the Guid:bool string form and replaces the whole
            // stored array. Entries the getter skipped are therefore not written back.
            set
            {
                List<string> list = new List<string>();
                foreach (KeyValuePair<Guid, bool> kvp in value)
                {
                    Guid id = kvp.Key;
                    bool trusted = kvp.Value;
                    // Guid.ToString() gives the hyphenated 32-digit form and bool.ToString() gives
                    // "True" or "False". The getter's TryParse calls read both back unchanged, so
                    // a written table round-trips exactly.
                    string pair = id.ToString() + ":" + trusted.ToString();
                    list.Add(pair);
                }
                string[] arr = list.ToArray();
                // The array order follows the dictionary's enumeration, so it can differ from the
                // order the entries had when they were read.
                this.PMInstanceIDTrust = arr;
            }
        }

        /// <summary>
        /// Returns the recorded trust choice for the supplied
        /// browser Extension Instance ID, or null when no decision has
        /// been recorded yet.
        /// </summary>
        public bool? IsBrowserExtensionInstanceIDTrusted(Guid instanceID)
        {
            // Guid.Empty is reported as undecided even if a raw stored entry for it exists. This
            // matches the setter, which refuses to record it.
            if (instanceID == Guid.Empty)
                return null;
            // Each call reparses the full stored array, so the cost grows with the number of
            // stored entries.
            Dictionary<Guid, bool> trusts = this.BrowserExtensionInstanceIDTrusts;
            bool trusted = false;
            // A missing key comes back as null rather than false. This includes a key whose stored
            // string was malformed and skipped during parsing. Callers can therefore tell "no
            // decision" apart from an explicit false.
            if (!trusts.TryGetValue(instanceID, out trusted))
                return null;
            return trusted;
        }

        /// <summary>
        /// Persists the trust choice for the supplied browser
        /// Extension Instance ID. Passing null removes the stored
        /// decision.
        /// </summary>
        public void SetBrowserExtensionInstanceIDTrusted(Guid instanceID, bool? trusted)
        {
            // Guid.Empty is silently ignored: nothing is stored or removed for it and no exception
            // is raised.
            if (instanceID == Guid.Empty)
                return;
            // This is a read, modify, write-back sequence. The dictionary is a fresh copy, so only
            // the final assignment persists the change.
            Dictionary<Guid, bool> trusts = this.BrowserExtensionInstanceIDTrusts;
            if (!trusted.HasValue)
            {
                // Removing an ID that is not present leaves the table as it was, but the array is
                // still rewritten below.
                if (trusts.ContainsKey(instanceID))
                    trusts.Remove(instanceID);
            }
            else
            {
                // Indexer assignment both adds a new ID and overwrites an existing decision for
                // the same ID.
                trusts[instanceID] = trusted.Value;
            }
            // Writing back normalizes storage. Malformed strings and duplicate IDs from the old
            // array vanish, even when the change concerned a different ID.
            this.BrowserExtensionInstanceIDTrusts = trusts;
        }

        /// <summary>
        /// Clears every stored browser Extension Instance ID trust entry.
        /// </summary>
        public void ClearBrowserExtensionInstanceIDTrusts()
        {
            // Assigns an empty array rather than null. The getter treats both as having no
            // entries, so IsBrowserExtensionInstanceIDTrusted returns null for every ID
            // afterwards.
            this.PMInstanceIDTrust = new string[0];
        }

        /// <summary>
        /// Each property from here to the end is a thin accessor. The getter calls
        /// GetPropertyValue&lt;T&gt; with its own key and the setter calls SetPropertyValue with
        /// that same key. No validation, clamping or conversion happens in this code.
        /// </summary>
        public bool TrackNavigationSelectionInTabBar
        {
            get { return this.GetPropertyValue<bool>(_TrackNavigationSelectionInTabBar); }
            set { this.SetPropertyValue(_TrackNavigationSelectionInTabBar, value); }
        }

        public bool TrackTabSelectionInNavigation
        {
            get { return this.GetPropertyValue<bool>(_TrackTabSelectionInNavigation); }
            set { this.SetPropertyValue(_TrackTabSelectionInNavigation, value); }
        }

        public bool AutoFocus
        {
            get { return this.GetPropertyValue<bool>(_AutoFocus); }
            set { this.SetPropertyValue(_AutoFocus, value); }
        }

        public bool ExternalWindowSelectDashboard
        {
            get { return this.GetPropertyValue<bool>(_ExternalWindowSelectDashboard); }
            set { this.SetPropertyValue(_ExternalWindowSelectDashboard, value); }
        }

        /// <summary>
        /// Stored as a plain int. What each number means is decided by the code that reads it, and
        /// nothing here restricts the range.
        /// </summary>
        public int ConnectAllInFolderBehavior
        {
            get { return this.GetPropertyValue<int>(_ConnectAllInFolderBehavior); }
            set { this.SetPropertyValue(_ConnectAllInFolderBehavior, value); }
        }

        /// <summary>
        /// There are five MouseDoubleClickMode properties: active, inactive and connection tabs
        /// here, plus tasks and credentials further down. Each uses a separate key, so changing one
        /// leaves the others as they were.
        /// </summary>
        public int MouseDoubleClickModeActive
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeActive); }
            set { this.SetPropertyValue(_MouseDoubleClickModeActive, value); }
        }

        public int MouseDoubleClickModeInactive
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeInactive); }
            set { this.SetPropertyValue(_MouseDoubleClickModeInactive, value); }
        }

        public int MouseDoubleClickModeConnectionTabs
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeConnectionTabs); }
            set { this.SetPropertyValue(_MouseDoubleClickModeConnectionTabs, value); }
        }

        public int CloseTabActivationMode
        {
            get { return this.GetPropertyValue<int>(_CloseTabActivationMode); }
            set { this.SetPropertyValue(_CloseTabActivationMode, value); }
        }

        public int TabSwitcherMode
        {
            get { return this.GetPropertyValue<int>(_TabSwitcherMode); }
            set { this.SetPropertyValue(_TabSwitcherMode, value); }
        }

        public bool DontCloseTabOnRemoteDisconnect
        {
            get { return this.GetPropertyValue<bool>(_DontCloseTabOnRemoteDisconnect); }
            set { this.SetPropertyValue(_DontCloseTabOnRemoteDisconnect, value); }
        }

        public bool MonitorConnectionStateOfDisconnectedTabs
        {
            get { return this.GetPropertyValue<bool>(_MonitorConnectionStateOfDisconnectedTabs); }
            set { this.SetPropertyValue(_MonitorConnectionStateOfDisconnectedTabs, value); }
        }

        public bool MonitorConnectionStateOfNavigationPanelItems
        {
            get { return this.GetPropertyValue<bool>(_MonitorConnectionStateOfNavigationPanelItems); }
            set { this.SetPropertyValue(_MonitorConnectionStateOfNavigationPanelItems, value); }
        }

        public bool AutoSwitchToTabsTabsRequiringAttention
        {
            get { return this.GetPropertyValue<bool>(_AutoSwitchToTabsTabsRequiringAttention); }
            set { this.SetPropertyValue(_AutoSwitchToTabsTabsRequiringAttention, value); }
        }

        public bool DisableExternalWindowDrag
        {
            get { return this.GetPropertyValue<bool>(_DisableExternalWindowDrag); }
            set { this.SetPropertyValue(_DisableExternalWindowDrag, value); }
        }

        public bool RemoveExternalConnectionTabs
        {
            get { return this.GetPropertyValue<bool>(_RemoveExternalConnectionTabs); }
            set { this.SetPropertyValue(_RemoveExternalConnectionTabs, value); }
        }

        public int MouseDoubleClickModeTasks
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeTasks); }
            set { this.SetPropertyValue(_MouseDoubleClickModeTasks, value); }
        }

        public int MouseDoubleClickModeCredentials
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeCredentials); }
            set { this.SetPropertyValue(_MouseDoubleClickModeCredentials, value); }
        }

        public bool AllowBackgroundConnect
        {
            get { return this.GetPropertyValue<bool>(_AllowBackgroundConnect); }
            set { this.SetPropertyValue(_AllowBackgroundConnect, value); }
        }

        /// <summary>
        /// A bare int passed straight through; no set of allowed values is enforced in this
        /// accessor.
        /// </summary>
        public int OverrideApplyMode
        {
            get { return this.GetPropertyValue<int>(_OverrideApplyMode); }
            set { this.SetPropertyValue(_OverrideApplyMode, value); }
        }

        /// <summary>
        /// PMStartListenerOnLaunch, PMListenerPort, PMAuthenticationTimeout and
        /// PMVerifyBrowserSignature are independent keys. None of the trust helpers above read
        /// them; those helpers use only PMInstanceIDTrust.
        /// </summary>
        public bool PMStartListenerOnLaunch
        {
            get { return this.GetPropertyValue<bool>(_PMStartListenerOnLaunch); }
            set { this.SetPropertyValue(_PMStartListenerOnLaunch, value); }
        }

        /// <summary>
        /// Any int is stored as is. No check against the 0 to 65535 port range is made in this
        /// accessor.
        /// </summary>
        public int PMListenerPort
        {
            get { return this.GetPropertyValue<int>(_PMListenerPort); }
            set { this.SetPropertyValue(_PMListenerPort, value); }
        }

        /// <summary>
        /// This code does not fix the unit of this timeout; it is a bare int stored without
        /// conversion.
        /// </summary>
        public int PMAuthenticationTimeout
        {
            get { return this.GetPropertyValue<int>(_PMAuthenticationTimeout); }
            set { this.SetPropertyValue(_PMAuthenticationTimeout, value); }
        }

        public bool PMVerifyBrowserSignature
        {
            get { return this.GetPropertyValue<bool>(_PMVerifyBrowserSignature); }
            set { this.SetPropertyValue(_PMVerifyBrowserSignature, value); }
        }

        /// <summary>
        /// Raw backing store for the browser extension trust table. Writing it directly bypasses
        /// the parsing and normalization done by the private dictionary property, so strings of any
        /// shape can be stored. Entries that are not in Guid:bool form are then ignored on read.
        /// </summary>
        public string[] PMInstanceIDTrust
        {
            get { return this.GetPropertyValue<string[]>(_PMInstanceIDTrust); }
            set { this.SetPropertyValue(_PMInstanceIDTrust, value); }
        }

        /// <summary>
        /// CustomFieldName1 through CustomFieldName20 are twenty separate string settings, each
        /// with its own key. There is no indexed access, so code that needs field n must use the
        /// matching numbered property.
        /// </summary>
        public string CustomFieldName1
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName1); }
            set { this.SetPropertyValue(_CustomFieldName1, value); }
        }

        public string CustomFieldName2
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName2); }
            set { this.SetPropertyValue(_CustomFieldName2, value); }
        }

        public string CustomFieldName3
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName3); }
            set { this.SetPropertyValue(_CustomFieldName3, value); }
        }

        public string CustomFieldName4
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName4); }
            set { this.SetPropertyValue(_CustomFieldName4, value); }
        }

        public string CustomFieldName5
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName5); }
            set { this.SetPropertyValue(_CustomFieldName5, value); }
        }

        public string CustomFieldName6
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName6); }
            set { this.SetPropertyValue(_CustomFieldName6, value); }
        }

        public string CustomFieldName7
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName7); }
            set { this.SetPropertyValue(_CustomFieldName7, value); }
        }

        public string CustomFieldName8
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName8); }
            set { this.SetPropertyValue(_CustomFieldName8, value); }
        }

        public string CustomFieldName9
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName9); }
            set { this.SetPropertyValue(_CustomFieldName9, value); }
        }

        public string CustomFieldName10
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName10); }
            set { this.SetPropertyValue(_CustomFieldName10, value); }
        }

        public string CustomFieldName11
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName11); }
            set { this.SetPropertyValue(_CustomFieldName11, value); }
        }

        public string CustomFieldName12
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName12); }
            set { this.SetPropertyValue(_CustomFieldName12, value); }
        }

        public string CustomFieldName13
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName13); }
            set { this.SetPropertyValue(_CustomFieldName13, value); }
        }

        public string CustomFieldName14
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName14); }
            set { this.SetPropertyValue(_CustomFieldName14, value); }
        }

        public string CustomFieldName15
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName15); }
            set { this.SetPropertyValue(_CustomFieldName15, value); }
        }

        public string CustomFieldName16
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName16); }
            set { this.SetPropertyValue(_CustomFieldName16, value); }
        }

        public string CustomFieldName17
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName17); }
            set { this.SetPropertyValue(_CustomFieldName17, value); }
        }

        public string CustomFieldName18
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName18); }
            set { this.SetPropertyValue(_CustomFieldName18, value); }
        }

        public string CustomFieldName19
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName19); }
            set { this.SetPropertyValue(_CustomFieldName19, value); }
        }

        public string CustomFieldName20
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName20); }
            set { this.SetPropertyValue(_CustomFieldName20, value); }
        }

        /// <summary>
        /// Changes are stored by assigning a whole array through the setter. SetObjectTypeHidden
        /// and the trust setter follow the same pattern.
        /// </summary>
        public string[] ScriptInterpreterConfig
        {
            get { return this.GetPropertyValue<string[]>(_ScriptInterpreterConfig); }
            set { this.SetPropertyValue(_ScriptInterpreterConfig, value); }
        }

        /// <summary>
        /// The DynamicFolder and DynFolder settings keep one path and one argument string each for
        /// PowerShell, Bash, Python, Perl, PHP and Ruby, plus a few flags. Each is its own key, and
        /// no cross-check between a path and its arguments is made here.
        /// </summary>
        public bool DynamicFolderEvaluateShellPersonalizationFile
        {
            get { return this.GetPropertyValue<bool>(_DynamicFolderEvaluateShellPersonalizationFile); }
            set { this.SetPropertyValue(_DynamicFolderEvaluateShellPersonalizationFile, value); }
        }

        public string DynamicFolderShellName
        {
            get { return this.GetPropertyValue<string>(_DynamicFolderShellName); }
            set { this.SetPropertyValue(_DynamicFolderShellName, value); }
        }

        public bool DynamicFolderEnableDebugLogging
        {
            get { return this.GetPropertyValue<bool>(_DynamicFolderEnableDebugLogging); }
            set { this.SetPropertyValue(_DynamicFolderEnableDebugLogging, value); }
        }

        public string DynFolderPowerShellPath
        {
            get { return this.GetPropertyValue<string>(_DynFolderPowerShellPath); }
            set { this.SetPropertyValue(_DynFolderPowerShellPath, value); }
        }

        public string DynFolderPowerShellArgs
        {
            get { return this.GetPropertyValue<string>(_DynFolderPowerShellArgs); }
            set { this.SetPropertyValue(_DynFolderPowerShellArgs, value); }
        }

        public bool DynFolderPowerShellNoProfile
        {
            get { return this.GetPropertyValue<bool>(_DynFolderPowerShellNoProfile); }
            set { this.SetPropertyValue(_DynFolderPowerShellNoProfile, value); }
        }

        public string DynFolderBashPath
        {
            get { return this.GetPropertyValue<string>(_DynFolderBashPath); }
            set { this.SetPropertyValue(_DynFolderBashPath, value); }
        }

        public string DynFolderBashArgs
        {
            get { return this.GetPropertyValue<string>(_DynFolderBashArgs); }
            set { this.SetPropertyValue(_DynFolderBashArgs, value); }
        }

        public string DynFolderPythonPath
        {
            get { return this.GetPropertyValue<string>(_DynFolderPythonPath); }
            set { this.SetPropertyValue(_DynFolderPythonPath, value); }
        }

        public string DynFolderPythonArgs
        {
            get { return this.GetPropertyValue<string>(_DynFolderPythonArgs); }
            set { this.SetPropertyValue(_DynFolderPythonArgs, value); }
        }

        /// <summary>
        /// Held as an int. Which numbers are meaningful is left to the code that reads this
        /// setting.
        /// </summary>
        public int DynFolderPythonVersion
        {
            get { return this.GetPropertyValue<int>(_DynFolderPythonVersion); }
            set { this.SetPropertyValue(_DynFolderPythonVersion, value); }
        }

        public string DynFolderPerlPath
        {
            get { return this.GetPropertyValue<string>(_DynFolderPerlPath); }
            set { this.SetPropertyValue(_DynFolderPerlPath, value); }
        }

        public string DynFolderPerlArgs
        {
            get { return this.GetPropertyValue<string>(_DynFolderPerlArgs); }
            set { this.SetPropertyValue(_DynFolderPerlArgs, value); }
        }

        public string DynFolderPhpPath
        {
            get { return this.GetPropertyValue<string>(_DynFolderPhpPath); }
            set { this.SetPropertyValue(_DynFolderPhpPath, value); }
        }

        public string DynFolderPhpArgs
        {
            get { return this.GetPropertyValue<string>(_DynFolderPhpArgs); }
            set { this.SetPropertyValue(_DynFolderPhpArgs, value); }
        }

        public string DynFolderRubyPath
        {
            get { return this.GetPropertyValue<string>(_DynFolderRubyPath); }
            set { this.SetPropertyValue(_DynFolderRubyPath, value); }
        }

        public string DynFolderRubyArgs
        {
            get { return this.GetPropertyValue<string>(_DynFolderRubyArgs); }
            set { this.SetPropertyValue(_DynFolderRubyArgs, value); }
        }

        /// <summary>
        /// AutoBackupFile, AutoBackupGen and AutoBackupPath are stored separately. Turning the flag
        /// off therefore leaves the count and path in place.
        /// </summary>
        public bool AutoBackupFile
        {
            get { return this.GetPropertyValue<bool>(_AutoBackupFile); }
            set { this.SetPropertyValue(_AutoBackupFile, value); }
        }

        /// <summary>
        /// The mode and AutoStartDocumentList are separate keys. Setting the mode does not clear or
        /// check the list.
        /// </summary>
        public int AutoStartDocumentMode
        {
            get { return this.GetPropertyValue<int>(_AutoStartDocumentMode); }
            set { this.SetPropertyValue(_AutoStartDocumentMode, value); }
        }

        public string[] AutoStartDocumentList
        {
            get { return this.GetPropertyValue<string[]>(_AutoStartDocumentList); }
            set { this.SetPropertyValue(_AutoStartDocumentList, value); }
        }

        public int AutoReconnectMode
        {
            get { return this.GetPropertyValue<int>(_AutoReconnectMode); }
            set { this.SetPropertyValue(_AutoReconnectMode, value); }
        }

        public bool DoNotShowGettingStartedPageOnStartup
        {
            get { return this.GetPropertyValue<bool>(_DoNotShowGettingStartedPageOnStartup); }
            set { this.SetPropertyValue(_DoNotShowGettingStartedPageOnStartup, value); }
        }

        public bool DoNotCreateDashboardOnStartup
        {
            get { return this.GetPropertyValue<bool>(_DoNotCreateDashboardOnStartup); }
            set { this.SetPropertyValue(_DoNotCreateDashboardOnStartup, value); }
        }

        public bool StartMinimized
        {
            get { return this.GetPropertyValue<bool>(_StartMinimized); }
            set { this.SetPropertyValue(_StartMinimized, value); }
        }

        /// <summary>
        /// Kept as DateTime through GetPropertyValue&lt;DateTime&gt;. No time zone conversion is
        /// applied in this accessor or in ExtendedUpdateCheckTimeStamp's.
        /// </summary>
        public DateTime SoftwareMaintenanceCheckTimeStamp
        {
            get { return this.GetPropertyValue<DateTime>(_SoftwareMaintenanceCheckTimeStamp); }
            set { this.SetPropertyValue(_SoftwareMaintenanceCheckTimeStamp, value); }
        }

        public DateTime ExtendedUpdateCheckTimeStamp
        {
            get { return this.GetPropertyValue<DateTime>(_ExtendedUpdateCheckTimeStamp); }
            set { this.SetPropertyValue(_ExtendedUpdateCheckTimeStamp, value); }
        }

        public int AutoBackupGen
        {
            get { return this.GetPropertyValue<int>(_AutoBackupGen); }
            set { this.SetPropertyValue(_AutoBackupGen, value); }
        }

        public string AutoBackupPath
        {
            get { return this.GetPropertyValue<string>(_AutoBackupPath); }
            set { this.SetPropertyValue(_AutoBackupPath, value); }
        }

        /// <summary>
        /// Held as one string rather than an array, as is RegisterUrlProtocols. Any list format
        /// inside either string is up to its readers.
        /// </summary>
        public string RegisterFileTypes
        {
            get { return this.GetPropertyValue<string>(_RegisterFileTypes); }
            set { this.SetPropertyValue(_RegisterFileTypes, value); }
        }

        public string RegisterUrlProtocols
        {
            get { return this.GetPropertyValue<string>(_RegisterUrlProtocols); }
            set { this.SetPropertyValue(_RegisterUrlProtocols, value); }
        }

        public bool ConfirmClose
        {
            get { return this.GetPropertyValue<bool>(_ConfirmClose); }
            set { this.SetPropertyValue(_ConfirmClose, value); }
        }

        /// <summary>
        /// The update flags for the startup, beta, server, server beta and plug-in checks are five
        /// independent bools. Nothing here makes a beta flag depend on its base flag.
        /// </summary>
        public bool CheckForUpdatesOnStartup
        {
            get { return this.GetPropertyValue<bool>(_CheckForUpdatesOnStartup); }
            set { this.SetPropertyValue(_CheckForUpdatesOnStartup, value); }
        }

        public bool CheckForBetaUpdates
        {
            get { return this.GetPropertyValue<bool>(_CheckForBetaUpdates); }
            set { this.SetPropertyValue(_CheckForBetaUpdates, value); }
        }

        public bool CheckForServerUpdates
        {
            get { return this.GetPropertyValue<bool>(_CheckForServerUpdates); }
            set { this.SetPropertyValue(_CheckForServerUpdates, value); }
        }

        public bool CheckForServerBetaUpdates
        {
            get { return this.GetPropertyValue<bool>(_CheckForServerBetaUpdates); }
            set { this.SetPropertyValue(_CheckForServerBetaUpdates, value); }
        }

        public bool CheckForPlugInUpdates
        {
            get { return this.GetPropertyValue<bool>(_CheckForPlugInUpdates); }
            set { this.SetPropertyValue(_CheckForPlugInUpdates, value); }
        }

        public int UpdatePreference
        {
            get { return this.GetPropertyValue<int>(_UpdatePreference); }
            set { this.SetPropertyValue(_UpdatePreference, value); }
        }

        public bool CollectUsageStatistics
        {
            get { return this.GetPropertyValue<bool>(_CollectUsageStatistics); }
            set { this.SetPropertyValue(_CollectUsageStatistics, value); }
        }

        public bool AutoRemoveAdHocWhenDisconnected
        {
            get { return this.GetPropertyValue<bool>(_AutoRemoveAdHocWhenDisconnected); }
            set { this.SetPropertyValue(_AutoRemoveAdHocWhenDisconnected, value); }
        }

        /// <summary>
        /// The enabled flag and AdHocIdentifierString are separate keys. Disabling the identifier
        /// keeps the stored string.
        /// </summary>
        public bool AdHocIdentifierEnabled
        {
            get { return this.GetPropertyValue<bool>(_AdHocIdentifierEnabled); }
            set { this.SetPropertyValue(_AdHocIdentifierEnabled, value); }
        }

        public string AdHocIdentifierString
        {
            get { return this.GetPropertyValue<string>(_AdHocIdentifierString); }
            set { this.SetPropertyValue(_AdHocIdentifierString, value); }
        }

        public bool MinimizeToSysTray
        {
            get { return this.GetPropertyValue<bool>(_MinimizeToSysTray); }
            set { this.SetPropertyValue(_MinimizeToSysTray, value); }
        }

        public bool EnableMenuBarExtra
        {
            get { return this.GetPropertyValue<bool>(_EnableMenuBarExtra); }
            set { this.SetPropertyValue(_EnableMenuBarExtra, value); }
        }

        /// <summary>
        /// DeepKeyboardHook and DeepKeyboardHookForExternalApps use separate keys. This code does
        /// not tie the second to the first.
        /// </summary>
        public bool DeepKeyboardHook
        {
            get { return this.GetPropertyValue<bool>(_DeepKeyboardHook); }
            set { this.SetPropertyValue(_DeepKeyboardHook, value); }
        }

        public bool DeepKeyboardHookForExternalApps
        {
            get { return this.GetPropertyValue<bool>(_DeepKeyboardHookForExternalApps); }
            set { this.SetPropertyValue(_DeepKeyboardHookForExternalApps, value); }
        }

        /// <summary>
        /// WindowWidth, WindowHeight, PositionTop, PositionLeft, WindowMaximized and ScreenId are
        /// saved as separate keys with no bounds checks here. This code does not keep them
        /// consistent with each other.
        /// </summary>
        public int WindowWidth
        {
            get { return this.GetPropertyValue<int>(_WindowWidth); }
            set { this.SetPropertyValue(_WindowWidth, value); }
        }

        public int WindowHeight
        {
            get { return this.GetPropertyValue<int>(_WindowHeight); }
            set { this.SetPropertyValue(_WindowHeight, value); }
        }

        public int PositionTop
        {
            get { return this.GetPropertyValue<int>(_PositionTop); }
            set { this.SetPropertyValue(_PositionTop, value); }
        }

        public int PositionLeft
        {
            get { return this.GetPropertyValue<int>(_PositionLeft); }
            set { this.SetPropertyValue(_PositionLeft, value); }
        }

        public bool WindowMaximized
        {
            get { return this.GetPropertyValue<bool>(_WindowMaximized); }
            set { this.SetPropertyValue(_WindowMaximized, value); }
        }

        public int ScreenId
        {
            get { return this.GetPropertyValue<int>(_ScreenId); }
            set { this.SetPropertyValue(_ScreenId, value); }
        }

        public int PanelSlideInDelay
        {
            get { return this.GetPropertyValue<int>(_PanelSlideInDelay); }
            set { this.SetPropertyValue(_PanelSlideInDelay, value); }
        }

        /// <summary>
        /// OverviewZoomLevelWin is an int and OverviewZoomLevel is a double, each under its own
        /// key. Writing one does not update the other.
        /// </summary>
        public int OverviewZoomLevelWin
        {
            get { return this.GetPropertyValue<int>(_OverviewZoomLevelWin); }
            set { this.SetPropertyValue(_OverviewZoomLevelWin, value); }
        }

        public double OverviewZoomLevel
        {
            get { return this.GetPropertyValue<double>(_OverviewZoomLevel); }
            set { this.SetPropertyValue(_OverviewZoomLevel, value); }
        }

        public bool OverviewAutomaticallyAdjustZoomLevel
        {
            get { return this.GetPropertyValue<bool>(_OverviewAutomaticallyAdjustZoomLevel); }
            set { this.SetPropertyValue(_OverviewAutomaticallyAdjustZoomLevel, value); }
        }

        public bool OverviewHidden
        {
            get { return this.GetPropertyValue<bool>(_OverviewHidden); }
            set { this.SetPropertyValue(_OverviewHidden, value); }
        }

        public int SuperStartPageBehavior
        {
            get { return this.GetPropertyValue<int>(_SuperStartPageBehavior); }
            set { this.SetPropertyValue(_SuperStartPageBehavior, value); }
        }

        public bool ShowWindowListAlphabetically
        {
            get { return this.GetPropertyValue<bool>(_ShowWindowListAlphabetically); }
            set { this.SetPropertyValue(_ShowWindowListAlphabetically, value); }
        }

        /// <summary>
        /// The path and the KeePassKeyFiles array are stored independently. Neither is checked
        /// against the file system here.
        /// </summary>
        public string KeePassPath
        {
            get { return this.GetPropertyValue<string>(_KeePassPath); }
            set { this.SetPropertyValue(_KeePassPath, value); }
        }

        public string[] KeePassKeyFiles
        {
            get { return this.GetPropertyValue<string[]>(_KeePassKeyFiles); }
            set { this.SetPropertyValue(_KeePassKeyFiles, value); }
        }

        public bool ShowToolbar
        {
            get { return this.GetPropertyValue<bool>(_ShowToolbar); }
            set { this.SetPropertyValue(_ShowToolbar, value); }
        }

        /// <summary>
        /// ShowToolbar and ShowRibbon are separate flags, so both can be true or both false at
        /// once.
        /// </summary>
        public bool ShowRibbon
        {
            get { return this.GetPropertyValue<bool>(_ShowRibbon); }
            set { this.SetPropertyValue(_ShowRibbon, value); }
        }

        public int RibbonCommandLayout
        {
            get { return this.GetPropertyValue<int>(_RibbonCommandLayout); }
            set { this.SetPropertyValue(_RibbonCommandLayout, value); }
        }

        public bool UseExtendedFullScreen
        {
            get { return this.GetPropertyValue<bool>(_UseExtendedFullScreen); }
            set { this.SetPropertyValue(_UseExtendedFullScreen, value); }
        }

        /// <summary>
        /// The default, light and dark color schemes are three independent string arrays. Replacing
        /// one leaves the other two untouched.
        /// </summary>
        public string[] ColorSchemeDefault
        {
            get { return this.GetPropertyValue<string[]>(_ColorSchemeDefault); }
            set { this.SetPropertyValue(_ColorSchemeDefault, value); }
        }

        public string[] ColorSchemeLight
        {
            get { return this.GetPropertyValue<string[]>(_ColorSchemeLight); }
            set { this.SetPropertyValue(_ColorSchemeLight, value); }
        }

        public string[] ColorSchemeDark
        {
            get { return this.GetPropertyValue<string[]>(_ColorSchemeDark); }
            set { this.SetPropertyValue(_ColorSchemeDark, value); }
        }

        /// <summary>
        /// ToolbarLayout and QuickAccessToolbarItems are plain strings. Any structure inside them
        /// is up to the code that reads them.
        /// </summary>
        public string ToolbarLayout
        {
            get { return this.GetPropertyValue<string>(_ToolbarLayout); }
            set { this.SetPropertyValue(_ToolbarLayout, value); }
        }

        public string QuickAccessToolbarItems
        {
            get { return this.GetPropertyValue<string>(_QuickAccessToolbarItems); }
            set { this.SetPropertyValue(_QuickAccessToolbarItems, value); }
        }
    }
}
