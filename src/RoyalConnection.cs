/*
 * Models a connectable store entry: Connect and Disconnect flip IsConnected, stamp StartTime or
 * EndTime and raise the matching store event. The Can* overrides refuse connecting, deleting,
 * duplicating and renaming for default settings and plugin overrides, and refuse advanced edit and
 * renaming for ad hoc entries. Its settings are static RoyalProperty descriptors whose wrapper
 * properties read and write through GetPropertyValue and SetPropertyValue. The descriptors are
 * gathered into LocalProperties, and on first construction InitializeProperties merges them over
 * RoyalObject's static map into a shared cache that every instance then registers. The ListInfo
 * overrides turn those values into display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    public class RoyalConnection : RoyalObject
    {
        public const string ObjectTypeName = "RoyalConnection";
        public const string ObjectTypeFullName = "Connection";
        public const string ObjectTypeShortName = "Connection";

        // Credential modes of a proxy or gateway credential, as RoyalRDSConnection's switches number them.
        public const int CREDENTIAL_MODE_NONE = 0;
        public const int CREDENTIAL_MODE_CONNECTION = 1;
        public const int CREDENTIAL_MODE_THIS_CONNECTION = 2;
        public const int CREDENTIAL_MODE_STATIC = 3;
        public const int CREDENTIAL_MODE_DYNAMIC = 4;


        public RoyalConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();   
        }

        public override string ObjectType
        {
            get { return ObjectTypeName; }
        }

        public override string ObjectTypeFull
        {
            get { return RoyalConnection.ObjectTypeFullName; }
        }

        public override string ObjectTypeShort
        {
            get { return RoyalConnection.ObjectTypeShortName; }
        }

        public override string ObjectTypeHierarchy
        {
            // Appends this type's name to the parent's path, so a parent value P becomes
            // P/RoyalConnection.
            get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; }
        }

        public void Connect()
        {
            // The arguments are built before the state change, but the event is raised last, so
            // ObjectConnected handlers see IsConnected already true and StartTime already set.
            RoyalEventArgs args = new RoyalEventArgs(this);

            IsConnected = true;
            // Local clock time, the same clock Disconnect uses for EndTime.
            StartTime = DateTime.Now;

            Store.RaiseObjectConnected(args);
        }

        public void Disconnect()
        {
            RoyalEventArgs args = new RoyalEventArgs(this);
            // Disconnect leaves StartTime untouched and only adds EndTime; ObjectDisconnected is
            // raised after both changes.
            IsConnected = false;
            EndTime = DateTime.Now;

            Store.RaiseObjectDisconnected(args);
        }

        public override bool CanAddConnection
        {
            get { return false; }
        }

        public override bool CanAddFolder
        {
            get { return false; }
        }

        public override bool CanAddConfigElement
        {
            get { return false; }
        }

        public override bool CanAdvancedEdit
        {
            get
            {
                // Ad hoc connections are kept out of advanced edit and, below, renaming, yet may
                // still be connected, deleted and duplicated.
                if (IsAdHoc)
                    return false;

                return true;
            }
        }

        public override bool CanConnect
        {
            get
            {
                // Default settings and plugin overrides cannot be launched; the same test refuses
                // deleting and duplicating below.
                if (IsDefaultSetting || IsPluginOverride)
                    return false;

                return true;
            }
        }

        public override bool CanDelete
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;

                return true;
            }
        }

        public override bool CanDuplicate
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;

                return true;
            }
        }

        public override bool CanEdit
        {
            get { return true; }
        }

        public override bool CanHaveChildren
        {
            get { return false; }
        }

        public override bool CanRename
        {
            get
            {
                // The one check that combines all three flags: ad hoc, default and plugin-override
                // entries all keep their names.
                if (IsAdHoc ||IsDefaultSetting || IsPluginOverride)
                    return false;

                return true;
            }
        }

        public override bool CanSort
        {
            get { return false; }
        }

        #region ListView
        protected override string ListInfoConnectedState
        {
            // Booleans are rendered through ToHumanReadableString, as in the other ListInfo
            // properties below.
            get { return IsConnected.ToHumanReadableString(); }
        }

        protected override string ListInfoURIString
        {
            get { return URI; }
        }

        protected override string ListInfoAutomaticLogon
        {
            get { return CredentialAutologon.ToHumanReadableString(); }
        }

        protected override string ListInfoPluginId
        {
            get
            {
                // A plugin ID shows only when the entry overrides the application default on the
                // current platform. For example, on Windows with UseGlobalPlugInWin false the
                // PlugInWin value is returned; with it true, which is the default, or on any
                // platform other than Windows and OSX, the result is the empty string.
                Platforms platform = Store.Platform;

                if ((platform == Platforms.Windows) && (!UseGlobalPlugInWin))
                    return PlugInWin;

                if ((platform == Platforms.OSX) && (!UseGlobalPlugInOSX))
                    return PlugInOSX;

                return string.Empty;
            }
        }

        protected override string ListInfoPassword
        {
            // Passes the password property's name to GetPropertyIsThereAValueByName instead of
            // reading the password value.
            get { return GetPropertyIsThereAValueByName(_CredentialPassword.Name); }
        }

        protected override string ListInfoUserName
        {
            get { return EffectiveUsername; }
        }

        protected override string ListInfoIsDefault
        {
            get { return IsDefaultSetting.ToHumanReadableString(); }
        }

        protected override string ListInfoIsTemplate
        {
            get { return IsConnectionTemplate.ToHumanReadableString(); }
        }

        protected override string ListInfoHasCustomIcon
        {
            get { return HasCustomImage.ToHumanReadableString(); }
        }

        protected override string ListInfoConnectionWindowMode
        {
            get
            {
                string mode = string.Empty;

                // Only 0, 1 and 2 have labels; any other DisplayMode value leaves mode as the
                // empty string.
                switch (DisplayMode)
                {
                    case 0:
                        mode = "Embedded"; break;
                    case 1:
                        mode = "External"; break;
                    case 2:
                        mode = "Full Screen"; break;
                }
                return mode;
            }
        }

        protected override string ListInfoUsePluginDashboardSettings
        {
            get { return DashboardUseAppSettings.ToHumanReadableString(); }
        }

        #endregion ListView

        /// <summary>
        /// Modes 1 and 3 match the credential by ID, and modes 1 and 4 by name, so mode 1 accepts
        /// either match; modes 0 and 2, and any other value, never match. These literals equal
        /// CREDENTIAL_MODE_CONNECTION, CREDENTIAL_MODE_STATIC and CREDENTIAL_MODE_DYNAMIC. For
        /// example, mode 4 with CredentialName equal to credential.Name returns true even when the
        /// IDs differ, while mode 3 with equal names but different IDs returns false. Because of
        /// short-circuiting, credential is only dereferenced when the mode is 1, 3 or 4.
        /// </summary>
        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            return (((CredentialMode == 1) || (CredentialMode == 3)) && (CredentialId == credential.ID))
                    || (((CredentialMode == 1) || (CredentialMode == 4)) && (CredentialName == credential.Name));
        }

        /// <summary>
        /// Each setting is a static descriptor shared by all instances, holding its name, default,
        /// category, label and sort order; the wrapper property hands it to GetPropertyValue or
        /// SetPropertyValue. The second constructor argument is false for every descriptor in this
        /// class.
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialOmitDomain = new RoyalProperty<bool>("CredentialOmitDomain", false) { DefaultValue = false, Category = "Credentials", FriendlyName = "Omit Domain", SortOrder = 15, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool CredentialOmitDomain
        {
            get { return GetPropertyValue<bool>(_CredentialOmitDomain); }
            set { SetPropertyValue(_CredentialOmitDomain, value); }
        }

        /// <summary>
        /// Defaults to true, so ListInfoUsePluginDashboardSettings shows the true value until the
        /// setting is cleared.
        /// </summary>
        private static readonly RoyalProperty<bool> _DashboardUseAppSettings = new RoyalProperty<bool>("DashboardUseAppSettings", false) { DefaultValue = true, Category = "Dashboard", FriendlyName = "Use Application Default Setting", SortOrder = 5, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool DashboardUseAppSettings
        {
            get { return GetPropertyValue<bool>(_DashboardUseAppSettings); }
            set { SetPropertyValue(_DashboardUseAppSettings, value); }
        }

        private static readonly RoyalProperty<bool> _DashboardUseWebPageTemplate = new RoyalProperty<bool>("DashboardUseWebPageTemplate", false) { DefaultValue = false, Category = "Dashboard", FriendlyName = "Use Web Page Template", SortOrder = 6, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool DashboardUseWebPageTemplate
        {
            get { return GetPropertyValue<bool>(_DashboardUseWebPageTemplate); }
            set { SetPropertyValue(_DashboardUseWebPageTemplate, value); }
        }

        private static readonly RoyalProperty<Guid> _DashboardWebPageTemplate = new RoyalProperty<Guid>("DashboardWebPageTemplate", false) { DefaultValue = Guid.Empty, Category = "Dashboard", FriendlyName = "Web Page Template", SortOrder = 7, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public Guid DashboardWebPageTemplate
        {
            get { return GetPropertyValue<Guid>(_DashboardWebPageTemplate); }
            set { SetPropertyValue(_DashboardWebPageTemplate, value); }
        }

        /// <summary>
        /// The only descriptor here marked IsCommonField; ListInfoURIString returns its value
        /// unchanged.
        /// </summary>
        private static readonly RoyalProperty<string> _URI = new RoyalProperty<string>("URI", false) { DefaultValue = string.Empty, Category = "General", FriendlyName = "URI", SortOrder = 100, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public string URI
        {
            get { return GetPropertyValue<string>(_URI); }
            set { SetPropertyValue(_URI, value); }
        }

        private static readonly RoyalProperty<bool> _IsConnectionTemplate = new RoyalProperty<bool>("IsConnectionTemplate", false) { DefaultValue = false, Category = "General", FriendlyName = "Connection Template", SortOrder = 195, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool IsConnectionTemplate
        {
            get { return GetPropertyValue<bool>(_IsConnectionTemplate); }
            set { SetPropertyValue(_IsConnectionTemplate, value); }
        }

        /// <summary>
        /// Defaults to true, so ListInfoPluginId stays empty on macOS until this is cleared and
        /// PlugInOSX is read instead.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseGlobalPlugInOSX = new RoyalProperty<bool>("UseGlobalPlugInOSX", false) { DefaultValue = true, Category = "Plugin for macOS", FriendlyName = "Use Application Default Setting", SortOrder = 105, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool UseGlobalPlugInOSX
        {
            get { return GetPropertyValue<bool>(_UseGlobalPlugInOSX); }
            set { SetPropertyValue(_UseGlobalPlugInOSX, value); }
        }

        private static readonly RoyalProperty<string> _PlugInOSX = new RoyalProperty<string>("PlugInOSX", false) { DefaultValue = string.Empty, Category = "Plugin for macOS", FriendlyName = "Plugin ID", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public string PlugInOSX
        {
            get { return GetPropertyValue<string>(_PlugInOSX); }
            set { SetPropertyValue(_PlugInOSX, value); }
        }

        /// <summary>
        /// Windows counterpart of the pair above, with the same defaults and sort orders in its own
        /// category; ListInfoPluginId reads PlugInWin only when this is false.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseGlobalPlugInWin = new RoyalProperty<bool>("UseGlobalPlugInWin", false) { DefaultValue = true, Category = "Plugin for Windows", FriendlyName = "Use Application Default Setting", SortOrder = 105, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool UseGlobalPlugInWin
        {
            get { return GetPropertyValue<bool>(_UseGlobalPlugInWin); }
            set { SetPropertyValue(_UseGlobalPlugInWin, value); }
        }

        private static readonly RoyalProperty<string> _PlugInWin = new RoyalProperty<string>("PlugInWin", false) { DefaultValue = string.Empty, Category = "Plugin for Windows", FriendlyName = "Plugin ID", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public string PlugInWin
        {
            get { return GetPropertyValue<string>(_PlugInWin); }
            set { SetPropertyValue(_PlugInWin, value); }
        }

        /// <summary>
        /// Plain auto-properties rather than descriptors: they are absent from LocalProperties, so
        /// they stay out of the registered maps and bypass GetPropertyValue and SetPropertyValue.
        /// </summary>
        public bool IsConnecting { get; set; }
        public int TempScreenId { get; set; }

        private static readonly RoyalProperty<int> _DisplayMode = new RoyalProperty<int>("DisplayMode", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "Window Mode", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        /// <summary>
        /// ListInfoConnectionWindowMode labels 0, 1 and 2 as Embedded, External and Full Screen, so
        /// the default of 0 shows as Embedded.
        /// </summary>
        public int DisplayMode
        {
            get { return GetPropertyValue<int>(_DisplayMode); }
            set { SetPropertyValue(_DisplayMode, value); }
        }

        private static readonly RoyalProperty<int> _ExternalScreenMode = new RoyalProperty<int>("ExternalScreenMode", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Screen Mode", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public int ExternalScreenMode
        {
            get { return GetPropertyValue<int>(_ExternalScreenMode); }
            set { SetPropertyValue(_ExternalScreenMode, value); }
        }

        /// <summary>
        /// One of six descriptors here with SkipIsModifiedCheck set, along with the top, left,
        /// width, height and previous-state fields below; ExternalScreenOSX does not set it.
        /// </summary>
        private static readonly RoyalProperty<int> _ExternalScreen = new RoyalProperty<int>("ExternalScreen", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Screen", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
        public int ExternalScreen
        {
            get { return GetPropertyValue<int>(_ExternalScreen); }
            set { SetPropertyValue(_ExternalScreen, value); }
        }

        private static readonly RoyalProperty<int> _ExternalScreenOSX = new RoyalProperty<int>("ExternalScreenOSX", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Screen (macOS)", SortOrder = 35, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public int ExternalScreenOSX
        {
            get { return GetPropertyValue<int>(_ExternalScreenOSX); }
            set { SetPropertyValue(_ExternalScreenOSX, value); }
        }

        private static readonly RoyalProperty<int> _ExternalPositionMode = new RoyalProperty<int>("ExternalPositionMode", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Position Mode", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public int ExternalPositionMode
        {
            get { return GetPropertyValue<int>(_ExternalPositionMode); }
            set { SetPropertyValue(_ExternalPositionMode, value); }
        }

        private static readonly RoyalProperty<int> _ExternalTop = new RoyalProperty<int>("ExternalTop", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Window Top Position", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
        public int ExternalTop
        {
            get { return GetPropertyValue<int>(_ExternalTop); }
            set { SetPropertyValue(_ExternalTop, value); }
        }

        private static readonly RoyalProperty<int> _ExternalLeft = new RoyalProperty<int>("ExternalLeft", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Window Left Position", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
        public int ExternalLeft
        {
            get { return GetPropertyValue<int>(_ExternalLeft); }
            set { SetPropertyValue(_ExternalLeft, value); }
        }

        private static readonly RoyalProperty<int> _ExternalWidth = new RoyalProperty<int>("ExternalWidth", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Window Width", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
        public int ExternalWidth
        {
            get { return GetPropertyValue<int>(_ExternalWidth); }
            set { SetPropertyValue(_ExternalWidth, value); }
        }

        private static readonly RoyalProperty<int> _ExternalHeight = new RoyalProperty<int>("ExternalHeight", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Window Height", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
        public int ExternalHeight
        {
            get { return GetPropertyValue<int>(_ExternalHeight); }
            set { SetPropertyValue(_ExternalHeight, value); }
        }

        private static readonly RoyalProperty<int> _ExternalSizeMode = new RoyalProperty<int>("ExternalSizeMode", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "External Window Size Mode", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public int ExternalSizeMode
        {
            get { return GetPropertyValue<int>(_ExternalSizeMode); }
            set { SetPropertyValue(_ExternalSizeMode, value); }
        }

        /// <summary>
        /// The only descriptor in this class marked IsHiddenProperty.
        /// </summary>
        private static readonly RoyalProperty<int> _ExternalPreviousWindowState = new RoyalProperty<int>("ExternalPreviousWindowState", false) { DefaultValue = 0, Category = "Window Mode", FriendlyName = "Previous Window State", SortOrder = 100, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = true };
        public int ExternalPreviousWindowState
        {
            get { return GetPropertyValue<int>(_ExternalPreviousWindowState); }
            set { SetPropertyValue(_ExternalPreviousWindowState, value); }
        }

        private static readonly RoyalProperty<bool> _MinimizeMainWindow = new RoyalProperty<bool>("MinimizeMainWindow", false) { DefaultValue = false, Category = "Window Mode", FriendlyName = "Minimize Main Window", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool MinimizeMainWindow
        {
            get { return GetPropertyValue<bool>(_MinimizeMainWindow); }
            set { SetPropertyValue(_MinimizeMainWindow, value); }
        }

        private static readonly RoyalProperty<bool> _FixedSize = new RoyalProperty<bool>("FixedSize", false) { DefaultValue = false, Category = "Window Mode", FriendlyName = "Fixed Size", SortOrder = 120, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        public bool FixedSize
        {
            get { return GetPropertyValue<bool>(_FixedSize); }
            set { SetPropertyValue(_FixedSize, value); }
        }

        /// <summary>
        /// Static field initializers run in textual order, so this map must stay below the
        /// descriptors it reads; placed above them, the Name lookups would hit null and fail the
        /// type initializer. Keys come from each descriptor's Name, and a repeated name would make
        /// the collection initializer's Add throw.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { _CredentialOmitDomain.Name, _CredentialOmitDomain },
            { _DashboardUseAppSettings.Name, _DashboardUseAppSettings },
            { _DashboardUseWebPageTemplate.Name, _DashboardUseWebPageTemplate },
            { _DashboardWebPageTemplate.Name, _DashboardWebPageTemplate },
            { _URI.Name, _URI },
            { _IsConnectionTemplate.Name, _IsConnectionTemplate },
            { _UseGlobalPlugInOSX.Name, _UseGlobalPlugInOSX },
            { _PlugInOSX.Name, _PlugInOSX },
            { _UseGlobalPlugInWin.Name, _UseGlobalPlugInWin },
            { _PlugInWin.Name, _PlugInWin },
            { _DisplayMode.Name, _DisplayMode },
            { _ExternalScreenMode.Name, _ExternalScreenMode },
            { _ExternalScreen.Name, _ExternalScreen },
            { _ExternalScreenOSX.Name, _ExternalScreenOSX },
            { _ExternalPositionMode.Name, _ExternalPositionMode },
            { _ExternalTop.Name, _ExternalTop },
            { _ExternalLeft.Name, _ExternalLeft },
            { _ExternalWidth.Name, _ExternalWidth },
            { _ExternalHeight.Name, _ExternalHeight },
            { _ExternalSizeMode.Name, _ExternalSizeMode },
            { _ExternalPreviousWindowState.Name, _ExternalPreviousWindowState },
            { _MinimizeMainWindow.Name, _MinimizeMainWindow },
            { _FixedSize.Name, _FixedSize }
        };
        /// <summary>
        /// Hides RoyalObject's field of the same name; this class's merged cache starts null and is
        /// filled by the first InitializeProperties call.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Empty, so the password map built below is a copy of RoyalObject.PasswordProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        protected override void InitializeProperties()
        {
            // Runs the parent's setup first, so the assignments below are the final ones for this
            // instance; the Dictionary copy throws if RoyalObject.AllProperties is still null at
            // that point.
            base.InitializeProperties();

            // The merge happens once for the class: the first connection constructed builds it,
            // and every later one skips straight to the assignment.
            if (AllProperties == null)
            {
                // Copy the parent's properties
                Dictionary<string, RoyalPropertyBase> tempProperties = new Dictionary<string, RoyalPropertyBase>(RoyalObject.AllProperties);

                // Add in unique properties from that class. KVPs that already exist will be overwritten.
                foreach (var kvp in LocalProperties.ToList())
                    tempProperties[kvp.Key] = kvp.Value;

                // Assigned only after the overlay, so the cache never holds the parent's bare
                // copy; a name in both maps keeps this class's descriptor, so if RoyalObject also
                // registered a key named URI, _URI would replace it.
                AllProperties = tempProperties;
            }

            // Every instance receives the same dictionary reference, not a copy.
            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                // Copy the parent's properties
                Dictionary<string, RoyalPasswordProperty> tempProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalObject.PasswordProperties);

                // Add in unique properties from that class. KVPs that already exist will be overwritten.
                foreach (var kvp in LocalPasswordProperties.ToList())
                    tempProperties[kvp.Key] = kvp.Value;

                // Same copy-then-overlay scheme as the property map, applied to the password maps.
                PasswordProperties = tempProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
