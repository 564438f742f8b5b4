/*
 * Declares the general and GUI settings of RoyalApplicationSetting as typed properties and sets up
 * the property tables this class registers. Every readable property's getter passes its
 * underscore-prefixed key and its type to GetPropertyValue<T>, and its setter passes the key and
 * new value to SetPropertyValue, so no value is held in a field here. The one write-only member
 * uses SetPasswordPropertyValue instead. InitializeProperties runs the base initialization first.
 * It then merges the base class's property and password-property tables with this class's local
 * ones, caches each merged table, and makes the registered tables refer to the cached ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// Stores Royal application settings such as GUI settings.
    /// </summary>
    public partial class RoyalApplicationSetting : RoyalBase
    {
        #region Properties

        #region General

        /// <summary>
        /// Each property is a pass-through keyed by the matching underscore-prefixed member: the
        /// getter reads that key with the property's own type as the generic argument, and the
        /// setter writes the same key. Editing the key on only one side would make the getter and
        /// setter work on different entries.
        /// </summary>
        public bool DontShowMajorUpgradeNotification { get => GetPropertyValue<bool>(_DontShowMajorUpgradeNotification); set => SetPropertyValue(_DontShowMajorUpgradeNotification, value); }
        public bool DontShowMaintenanceExtensionNotification { get => GetPropertyValue<bool>(_DontShowMaintenanceExtensionNotification); set => SetPropertyValue(_DontShowMaintenanceExtensionNotification, value); }
        public bool DontShowExtendedFullScreenIntroduction { get => GetPropertyValue<bool>(_DontShowExtendedFullScreenIntroduction); set => SetPropertyValue(_DontShowExtendedFullScreenIntroduction, value); }
        public bool DontShowShowOnlyFavoritesWarning { get => GetPropertyValue<bool>(_DontShowShowOnlyFavoritesWarning); set => SetPropertyValue(_DontShowShowOnlyFavoritesWarning, value); }
        public bool DontShowShowOnlyConnectedWarning { get => GetPropertyValue<bool>(_DontShowShowOnlyConnectedWarning); set => SetPropertyValue(_DontShowShowOnlyConnectedWarning, value); }
        /// <summary>
        /// The four Notify flags are independent booleans, and nothing in these wrappers ties one
        /// to another, so any combination can be stored.
        /// </summary>
        public bool NotifyApplication { get => GetPropertyValue<bool>(_NotifyApplication); set => SetPropertyValue(_NotifyApplication, value); }
        public bool NotifyDocument { get => GetPropertyValue<bool>(_NotifyDocument); set => SetPropertyValue(_NotifyDocument, value); }
        public bool NotifyConnection { get => GetPropertyValue<bool>(_NotifyConnection); set => SetPropertyValue(_NotifyConnection, value); }
        public bool NotifyPlugins { get => GetPropertyValue<bool>(_NotifyPlugins); set => SetPropertyValue(_NotifyPlugins, value); }
        /// <summary>
        /// This wrapper applies no range check, so a zero or negative length is passed on as given.
        /// Any limit has to come from SetPropertyValue or from the caller. The include and avoid
        /// flags that follow are also stored without being checked against each other.
        /// </summary>
        public int PasswordGeneratorLength { get => GetPropertyValue<int>(_PasswordGeneratorLength); set => SetPropertyValue(_PasswordGeneratorLength, value); }
        public bool PasswordGeneratorIncludeUpperCaseLetters { get => GetPropertyValue<bool>(_PasswordGeneratorIncludeUpperCaseLetters); set => SetPropertyValue(_PasswordGeneratorIncludeUpperCaseLetters, value); }
        public bool PasswordGeneratorIncludeSymbols { get => GetPropertyValue<bool>(_PasswordGeneratorIncludeSymbols); set => SetPropertyValue(_PasswordGeneratorIncludeSymbols, value); }
        public bool PasswordGeneratorIncludeDigits { get => GetPropertyValue<bool>(_PasswordGeneratorIncludeDigits); set => SetPropertyValue(_PasswordGeneratorIncludeDigits, value); }
        public bool PasswordGeneratorAvoidAmbiguousCharacters { get => GetPropertyValue<bool>(_PasswordGeneratorAvoidAmbiguousCharacters); set => SetPropertyValue(_PasswordGeneratorAvoidAmbiguousCharacters, value); }
        public bool PasswordPwnedCheck { get => GetPropertyValue<bool>(_PasswordPwnedCheck); set => SetPropertyValue(_PasswordPwnedCheck, value); }
        /// <summary>
        /// The array-valued settings hand back whatever GetPropertyValue&lt;string[]&gt; yields.
        /// This wrapper neither null-checks nor copies the array, and the Win and OSX assignments
        /// are separate keys with no link between them.
        /// </summary>
        public string[] PlugInAssignmentWin { get => GetPropertyValue<string[]>(_PlugInAssignmentWin); set => SetPropertyValue(_PlugInAssignmentWin, value); }
        public string[] PlugInAssignmentOSX { get => GetPropertyValue<string[]>(_PlugInAssignmentOSX); set => SetPropertyValue(_PlugInAssignmentOSX, value); }
        public string[] HiddenObjectTypes { get => GetPropertyValue<string[]>(_HiddenObjectTypes); set => SetPropertyValue(_HiddenObjectTypes, value); }
        public string[] DisabledPlugins { get => GetPropertyValue<string[]>(_DisabledPlugins); set => SetPropertyValue(_DisabledPlugins, value); }
        /// <summary>
        /// The DisabledPlugins setter above does not consult this flag, so setting it does not by
        /// itself block writes to DisabledPlugins through this class.
        /// </summary>
        public bool DisabledPluginsLocked { get => GetPropertyValue<bool>(_DisabledPluginsLocked); set => SetPropertyValue(_DisabledPluginsLocked, value); }
        /// <summary>
        /// Policy flags are stored like any other boolean; the setters here do not enforce them, so
        /// the code that reads them must act on them.
        /// </summary>
        public bool PolicyDoNotAllowCheckForUpdates { get => GetPropertyValue<bool>(_PolicyDoNotAllowCheckForUpdates); set => SetPropertyValue(_PolicyDoNotAllowCheckForUpdates, value); }
        public bool PolicyDoNotAllowCheckForBetaUpdates { get => GetPropertyValue<bool>(_PolicyDoNotAllowCheckForBetaUpdates); set => SetPropertyValue(_PolicyDoNotAllowCheckForBetaUpdates, value); }
        public bool PolicyDoNotAllowApplicationDocumentWithoutPassword { get => GetPropertyValue<bool>(_PolicyDoNotAllowApplicationDocumentWithoutPassword); set => SetPropertyValue(_PolicyDoNotAllowApplicationDocumentWithoutPassword, value); }
        public bool PolicyDoNotAllowDocumentsWithoutPassword { get => GetPropertyValue<bool>(_PolicyDoNotAllowDocumentsWithoutPassword); set => SetPropertyValue(_PolicyDoNotAllowDocumentsWithoutPassword, value); }
        public bool PolicyDoNotAllowWeakDocumentPasswords { get => GetPropertyValue<bool>(_PolicyDoNotAllowWeakDocumentPasswords); set => SetPropertyValue(_PolicyDoNotAllowWeakDocumentPasswords, value); }
        public bool PolicyDoNotAllowCreateCredentialObjects { get => GetPropertyValue<bool>(_PolicyDoNotAllowCreateCredentialObjects); set => SetPropertyValue(_PolicyDoNotAllowCreateCredentialObjects, value); }
        public bool PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword { get => GetPropertyValue<bool>(_PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword); set => SetPropertyValue(_PolicyDoNotAllowCreateCredentialObjectsInDocumentsWithoutPassword, value); }
        public bool PolicyDoNotAllowRevealPasswords { get => GetPropertyValue<bool>(_PolicyDoNotAllowRevealPasswords); set => SetPropertyValue(_PolicyDoNotAllowRevealPasswords, value); }
        public bool PolicyDoNotAllowWindowsCredentialManager { get => GetPropertyValue<bool>(_PolicyDoNotAllowWindowsCredentialManager); set => SetPropertyValue(_PolicyDoNotAllowWindowsCredentialManager, value); }
        /// <summary>
        /// ProxyServer, ProxyPort and the proxy credentials are stored independently of
        /// ProxyEnabled, so clearing the flag leaves them in place. ProxyPort is an int with no
        /// port-range check in this wrapper.
        /// </summary>
        public bool ProxyEnabled { get => GetPropertyValue<bool>(_ProxyEnabled); set => SetPropertyValue(_ProxyEnabled, value); }
        public string ProxyServer { get => GetPropertyValue<string>(_ProxyServer); set => SetPropertyValue(_ProxyServer, value); }
        public int ProxyPort { get => GetPropertyValue<int>(_ProxyPort); set => SetPropertyValue(_ProxyPort, value); }
        public string ProxyUsername { get => GetPropertyValue<string>(_ProxyUsername); set => SetPropertyValue(_ProxyUsername, value); }
        /// <summary>
        /// This is the readable path for the proxy password; it goes through the same generic
        /// GetPropertyValue and SetPropertyValue calls as the non-password settings.
        /// </summary>
        public string ProxyPassword { get => GetPropertyValue<string>(_ProxyPassword); set => SetPropertyValue(_ProxyPassword, value); }
        /// <summary>
        /// This setter writes to the same _ProxyPassword key as ProxyPassword, but through
        /// SetPasswordPropertyValue with true as its third argument. Both setters therefore change
        /// one stored entry. It has no getter, so the value can only be read back through
        /// ProxyPassword.
        /// </summary>
        public string ProxyPassword_AlreadyEncrypted { set => SetPasswordPropertyValue(_ProxyPassword, value, true); }
        public string ScreenshotFileName { get => GetPropertyValue<string>(_ScreenshotFileName); set => SetPropertyValue(_ScreenshotFileName, value); }
        public string ScreenshotFolder { get => GetPropertyValue<string>(_ScreenshotFolder); set => SetPropertyValue(_ScreenshotFolder, value); }
        public int ScreenshotMaxSize { get => GetPropertyValue<int>(_ScreenshotMaxSize); set => SetPropertyValue(_ScreenshotMaxSize, value); }
        public bool ShowNavigationTreeSearch { get => GetPropertyValue<bool>(_ShowNavigationTreeSearch); set => SetPropertyValue(_ShowNavigationTreeSearch, value); }
        public bool ShowTaskTreeSearch { get => GetPropertyValue<bool>(_ShowTaskTreeSearch); set => SetPropertyValue(_ShowTaskTreeSearch, value); }
        public bool ShowCredentialTreeSearch { get => GetPropertyValue<bool>(_ShowCredentialTreeSearch); set => SetPropertyValue(_ShowCredentialTreeSearch, value); }
        public bool ShowTodoItemsTreeSearch { get => GetPropertyValue<bool>(_ShowTodoItemsTreeSearch); set => SetPropertyValue(_ShowTodoItemsTreeSearch, value); }
        /// <summary>
        /// The generic argument is the RoyalStore.SortArgument type itself. The stored value
        /// therefore has to be of that type for the getter to return it as a sort argument.
        /// </summary>
        public RoyalStore.SortArgument SortDefaultCriteria { get => GetPropertyValue<RoyalStore.SortArgument>(_SortDefaultCriteria); set => SetPropertyValue(_SortDefaultCriteria, value); }
        public int TabScanInterval { get => GetPropertyValue<int>(_TabScanInterval); set => SetPropertyValue(_TabScanInterval, value); }
        public string ErrorReportingName { get => GetPropertyValue<string>(_ErrorReportingName); set => SetPropertyValue(_ErrorReportingName, value); }
        public string ErrorReportingEmail { get => GetPropertyValue<string>(_ErrorReportingEmail); set => SetPropertyValue(_ErrorReportingEmail, value); }
        public bool ErrorReportingIncludeSystemInfo { get => GetPropertyValue<bool>(_ErrorReportingIncludeSystemInfo); set => SetPropertyValue(_ErrorReportingIncludeSystemInfo, value); }
        #endregion General

        #region GUI

        /// <summary>
        /// ColorSchemeMode and the other int-typed modes in this class hold raw numbers. The
        /// wrappers neither map them to named values nor reject out-of-range ones.
        /// </summary>
        public int ColorSchemeMode { get => GetPropertyValue<int>(_ColorSchemeMode); set => SetPropertyValue(_ColorSchemeMode, value); }
        public int UIThemeMac { get => GetPropertyValue<int>(_UIThemeMac); set => SetPropertyValue(_UIThemeMac, value); }
        public int CredentialPickerMode { get => GetPropertyValue<int>(_CredentialPickerMode); set => SetPropertyValue(_CredentialPickerMode, value); }
        public bool ShowDescriptionInWindowTitle { get => GetPropertyValue<bool>(_ShowDescriptionInWindowTitle); set => SetPropertyValue(_ShowDescriptionInWindowTitle, value); }
        public bool ShowParentFolderNameInWindowTitle { get => GetPropertyValue<bool>(_ShowParentFolderNameInWindowTitle); set => SetPropertyValue(_ShowParentFolderNameInWindowTitle, value); }
        public bool ShowDocumentNameInWindowTitle { get => GetPropertyValue<bool>(_ShowDocumentNameInWindowTitle); set => SetPropertyValue(_ShowDocumentNameInWindowTitle, value); }
        public bool ShowTabTitleInWindowTitle { get => GetPropertyValue<bool>(_ShowTabTitleInWindowTitle); set => SetPropertyValue(_ShowTabTitleInWindowTitle, value); }
        public bool ShowTooltipsInForms { get => GetPropertyValue<bool>(_ShowTooltipsInForms); set => SetPropertyValue(_ShowTooltipsInForms, value); }
        public bool AllowAnimations { get => GetPropertyValue<bool>(_AllowAnimations); set => SetPropertyValue(_AllowAnimations, value); }
        public bool ShowStatusBar { get => GetPropertyValue<bool>(_ShowStatusBar); set => SetPropertyValue(_ShowStatusBar, value); }
        public bool DisableDisplayScalingOnHighDpiSettings { get => GetPropertyValue<bool>(_DisableDisplayScalingOnHighDpiSettings); set => SetPropertyValue(_DisableDisplayScalingOnHighDpiSettings, value); }
        public int DpiAwareness { get => GetPropertyValue<int>(_DpiAwareness); set => SetPropertyValue(_DpiAwareness, value); }
        public int AllowFormGlass { get => GetPropertyValue<int>(_AllowFormGlass); set => SetPropertyValue(_AllowFormGlass, value); }
        /// <summary>
        /// The value is not checked for length or content here, so any string, including empty or
        /// null, is passed to SetPropertyValue unchanged.
        /// </summary>
        public string TwoLetterISOLanguageName { get => GetPropertyValue<string>(_TwoLetterISOLanguageName); set => SetPropertyValue(_TwoLetterISOLanguageName, value); }

        #endregion GUI

        #region GUI - Tabs / Windows

        public bool ActiveTabBold { get => GetPropertyValue<bool>(_ActiveTabBold); set => SetPropertyValue(_ActiveTabBold, value); }
        public bool ShowTaskbarThumbnails { get => GetPropertyValue<bool>(_ShowTaskbarThumbnails); set => SetPropertyValue(_ShowTaskbarThumbnails, value); }
        public bool ShowTabBar { get => GetPropertyValue<bool>(_ShowTabBar); set => SetPropertyValue(_ShowTabBar, value); }
        public bool ColorizeTab { get => GetPropertyValue<bool>(_ColorizeTab); set => SetPropertyValue(_ColorizeTab, value); }
        public bool ColorizeConnection { get => GetPropertyValue<bool>(_ColorizeConnection); set => SetPropertyValue(_ColorizeConnection, value); }
        public bool ColorizeTitleBar { get => GetPropertyValue<bool>(_ColorizeTitleBar); set => SetPropertyValue(_ColorizeTitleBar, value); }
        public int ConnectionBorderPadding { get => GetPropertyValue<int>(_ConnectionBorderPadding); set => SetPropertyValue(_ConnectionBorderPadding, value); }
        public int TabSizeMode { get => GetPropertyValue<int>(_TabSizeMode); set => SetPropertyValue(_TabSizeMode, value); }
        public int MaxTabSize { get => GetPropertyValue<int>(_MaxTabSize); set => SetPropertyValue(_MaxTabSize, value); }
        public bool TabMultiLine { get => GetPropertyValue<bool>(_TabMultiLine); set => SetPropertyValue(_TabMultiLine, value); }
        public string TabCustomCaption { get => GetPropertyValue<string>(_TabCustomCaption); set => SetPropertyValue(_TabCustomCaption, value); }
        public bool ShowConnectionTypeInTabTooltip { get => GetPropertyValue<bool>(_ShowConnectionTypeInTabTooltip); set => SetPropertyValue(_ShowConnectionTypeInTabTooltip, value); }
        public bool ShowTabPreviewThumbnails { get => GetPropertyValue<bool>(_ShowTabPreviewThumbnails); set => SetPropertyValue(_ShowTabPreviewThumbnails, value); }
        public int TabPreviewThumbnailsSize { get => GetPropertyValue<int>(_TabPreviewThumbnailsSize); set => SetPropertyValue(_TabPreviewThumbnailsSize, value); }
        #endregion GUI - Tabs / Windows

        #region GUI - Tree

        public bool IncludeUriInTreeSearch { get => GetPropertyValue<bool>(_IncludeUriInTreeSearch); set => SetPropertyValue(_IncludeUriInTreeSearch, value); }
        public bool IncludeDescriptionInTreeSearch { get => GetPropertyValue<bool>(_IncludeDescriptionInTreeSearch); set => SetPropertyValue(_IncludeDescriptionInTreeSearch, value); }
        public bool IncludeFoldersInTreeSearch { get => GetPropertyValue<bool>(_IncludeFoldersInTreeSearch); set => SetPropertyValue(_IncludeFoldersInTreeSearch, value); }
        public bool IncludeNotesInTreeSearch { get => GetPropertyValue<bool>(_IncludeNotesInTreeSearch); set => SetPropertyValue(_IncludeNotesInTreeSearch, value); }
        public bool IncludeOnlyFavoritesInTreeSearch { get => GetPropertyValue<bool>(_IncludeOnlyFavoritesInTreeSearch); set => SetPropertyValue(_IncludeOnlyFavoritesInTreeSearch, value); }
        public bool IncludeOnlyConnectedInTreeSearch { get => GetPropertyValue<bool>(_IncludeOnlyConnectedInTreeSearch); set => SetPropertyValue(_IncludeOnlyConnectedInTreeSearch, value); }
        public bool FuzzyTreeSearch { get => GetPropertyValue<bool>(_FuzzyTreeSearch); set => SetPropertyValue(_FuzzyTreeSearch, value); }
        public bool RegExTreeSearch { get => GetPropertyValue<bool>(_RegExTreeSearch); set => SetPropertyValue(_RegExTreeSearch, value); }
        public bool ShowMainFilterButtons { get => GetPropertyValue<bool>(_ShowMainFilterButtons); set => SetPropertyValue(_ShowMainFilterButtons, value); }
        public bool ShowTooltipsInTree { get => GetPropertyValue<bool>(_ShowTooltipsInTree); set => SetPropertyValue(_ShowTooltipsInTree, value); }
        public bool SortDocumentsAlphabetically { get => GetPropertyValue<bool>(_SortDocumentsAlphabetically); set => SetPropertyValue(_SortDocumentsAlphabetically, value); }
        public bool ColorizeTree { get => GetPropertyValue<bool>(_ColorizeTree); set => SetPropertyValue(_ColorizeTree, value); }
        public bool ShowColoredActiveConnectionIcons { get => GetPropertyValue<bool>(_ShowColoredActiveConnectionIcons); set => SetPropertyValue(_ShowColoredActiveConnectionIcons, value); }
        public bool ShowColoredInactiveConnectionIcons { get => GetPropertyValue<bool>(_ShowColoredInactiveConnectionIcons); set => SetPropertyValue(_ShowColoredInactiveConnectionIcons, value); }
        public bool ShowFavoriteIndicator { get => GetPropertyValue<bool>(_ShowFavoriteIndicator); set => SetPropertyValue(_ShowFavoriteIndicator, value); }
        #endregion GUI - Tree

        /// <summary>
        /// These three settings sit outside any region but follow the same get and set pattern as
        /// the rest.
        /// </summary>
        public bool ForceTreeLines { get => GetPropertyValue<bool>(_ForceTreeLines); set => SetPropertyValue(_ForceTreeLines, value); }
        public bool EnablePixelScrolling { get => GetPropertyValue<bool>(_EnablePixelScrolling); set => SetPropertyValue(_EnablePixelScrolling, value); }
        public bool EnableDirectX { get => GetPropertyValue<bool>(_EnableDirectX); set => SetPropertyValue(_EnableDirectX, value); }

        #region GUI - Advanced

        public int ScrollbarStyle { get => GetPropertyValue<int>(_ScrollbarStyle); set => SetPropertyValue(_ScrollbarStyle, value); }

        #endregion GUI - Advanced

        #region GUI - Fonts

        public bool CustomFont { get => GetPropertyValue<bool>(_CustomFont); set => SetPropertyValue(_CustomFont, value); }
        public string Font { get => GetPropertyValue<string>(_Font); set => SetPropertyValue(_Font, value); }
        /// <summary>
        /// This is the only double-valued setting in the class. Its getter must keep double as the
        /// type argument so the size is not read under another type.
        /// </summary>
        public double FontSize { get => GetPropertyValue<double>(_FontSize); set => SetPropertyValue(_FontSize, value); }
        public int PanelActivation { get => GetPropertyValue<int>(_PanelActivation); set => SetPropertyValue(_PanelActivation, value); }
        public int FontSpacing { get => GetPropertyValue<int>(_FontSpacing); set => SetPropertyValue(_FontSpacing, value); }
        public int TreeFontSizeOSX { get => GetPropertyValue<int>(_TreeFontSizeOSX); set => SetPropertyValue(_TreeFontSizeOSX, value); }
        public bool TreeFontBold { get => GetPropertyValue<bool>(_TreeFontBold); set => SetPropertyValue(_TreeFontBold, value); }

        #endregion GUI - Fonts

        #region GUI - Multidocument - Session

        public bool ResizeWindowToSessionSize { get => GetPropertyValue<bool>(_ResizeWindowToSessionSize); set => SetPropertyValue(_ResizeWindowToSessionSize, value); }
        public bool ShowTabBarInExternalWindows { get => GetPropertyValue<bool>(_ShowTabBarInExternalWindows); set => SetPropertyValue(_ShowTabBarInExternalWindows, value); }
        public int DocumentsListPosition { get => GetPropertyValue<int>(_DocumentsListPosition); set => SetPropertyValue(_DocumentsListPosition, value); }
        public bool AutoHideDocumentsList { get => GetPropertyValue<bool>(_AutoHideDocumentsList); set => SetPropertyValue(_AutoHideDocumentsList, value); }

        #endregion GUI - Multidocument - Session

        /// <summary>
        /// ActiveSuperView is a plain int like the other mode values and is not tied to any of the
        /// GUI regions above.
        /// </summary>
        public int ActiveSuperView { get => GetPropertyValue<int>(_ActiveSuperView); set => SetPropertyValue(_ActiveSuperView, value); }

        #endregion Properties

        #region Initialization

        /// <summary>
        /// Builds the merged table of all properties and of password properties the first time each
        /// is found null. On every call it then points RegisteredProperties and
        /// RegisteredPasswordProperties at the cached tables.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs before the assignments below, so any RegisteredProperties or
            // RegisteredPasswordProperties value left by the base initialization is replaced by
            // this class's merged tables.
            base.InitializeProperties();

            // The merge happens only while AllProperties is null. Later calls reuse the cached
            // table, so entries added to LocalProperties after the first merge do not appear in
            // it.
            if (AllProperties == null)
            {
                // Copying into a new dictionary lets the local overlay below change the merged
                // table without writing into RoyalBase.AllProperties. The Dictionary copy
                // constructor throws ArgumentNullException when its source is null, so
                // RoyalBase.AllProperties must be set by this point.
                var dictionary = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);
                // Enumerates a list snapshot of LocalProperties rather than the collection itself.
                foreach (var local in LocalProperties.ToList())
                {
                    // Indexer assignment adds a new key or replaces an existing one, where Add
                    // would throw on a duplicate. If the base table holds A and B and the local
                    // table holds B and C, the result is A from the base, B from the local table
                    // and C from the local table. Local entries win every clash.
                    dictionary[local.Key] = local.Value;
                }
                // The field is assigned only after the loop completes, so within this method
                // AllProperties goes straight from null to the fully merged table.
                AllProperties = dictionary;
            }
            // This runs on every call, cached or not, so RegisteredProperties always refers to the
            // same dictionary instance as AllProperties rather than to a copy.
            RegisteredProperties = AllProperties;

            // This null check is independent of the one for AllProperties, so each table is built
            // on its own first call that finds it null.
            if (PasswordProperties == null)
            {
                // Copies RoyalBase.PasswordProperties so the base table is left untouched. It
                // carries the same null precondition as the general property copy above.
                var passwordDictionary = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);
                foreach (var local in LocalPasswordProperties.ToList())
                {
                    // As with general properties, a local password property replaces a base entry
                    // with the same key instead of raising a duplicate-key error.
                    passwordDictionary[local.Key] = local.Value;
                }
                PasswordProperties = passwordDictionary;
            }
            // RegisteredPasswordProperties shares the cached PasswordProperties instance, so a
            // change made through either reference is visible through the other.
            RegisteredPasswordProperties = PasswordProperties;
        }
        #endregion Initialization
    }
}
