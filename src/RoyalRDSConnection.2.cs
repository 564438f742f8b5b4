/*
 * Defines a remote desktop connection whose settings are not kept in fields of its own. Each
 * setting is a static property descriptor that instances read and write through GetPropertyValue
 * and SetPropertyValue. The static constructor builds every descriptor with its default, category,
 * friendly name, sort order and flags, then gathers them into LocalProperties and
 * LocalPasswordProperties. The first instance's InitializeProperties merges those maps over the
 * inherited RoyalConnection maps once, and every instance then points RegisteredProperties and
 * RegisteredPasswordProperties at the shared result. Gateway values come either from the
 * connection or from a RoyalRDSGateway in the store; the Effective* members choose the source, and
 * the credential helpers turn a mode number into a CredentialInfo task or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Connection type that adds its own property table on top of RoyalConnection. Adding a setting
    /// takes four matching edits: a static descriptor field, a public property that wraps it, its
    /// construction in the static constructor, and an entry in LocalProperties. A
    /// RoyalPasswordProperty also needs an entry in LocalPasswordProperties. The merged registered
    /// maps hold only what those dictionaries list, so a descriptor that is built but never listed
    /// is missing from RegisteredProperties.
    /// </summary>
    public class RoyalRDSConnection : RoyalConnection
    {
        #region Constants

        /// <summary>
        /// Type key returned by ObjectType. ObjectTypeHierarchy writes the same name as a separate
        /// literal instead of using this constant, so renaming it here leaves the hierarchy path
        /// unchanged.
        /// </summary>
        public const string ObjectTypeName = "RoyalRDSConnection";
        /// <summary>
        /// Long display name returned by ObjectTypeFull.
        /// </summary>
        public const string ObjectTypeFullName = "Remote Desktop Connection";
        /// <summary>
        /// Short display name returned by ObjectTypeShort. ListInfoConnectionType also shows it
        /// when HyperVMode is 0, so the list shows this text for a plain connection.
        /// </summary>
        public const string ObjectTypeShortName = "Remote Desktop";

        #endregion
        #region Private Properties

        /// <summary>
        /// From here to the two maps, each field is a descriptor shared by all instances, assigned
        /// exactly once in the static constructor. The matching instance property passes it to
        /// GetPropertyValue or SetPropertyValue. The descriptor supplies the name, default and UI
        /// metadata, and those base methods handle where the per-object value is kept.
        /// </summary>
        private static readonly RoyalProperty<int> _RDPPort;
        private static readonly RoyalProperty<bool> _ConnectToAdministerOrConsole;
        private static readonly RoyalProperty<bool> _RestrictedAdminMode;
        private static readonly RoyalProperty<bool> _RemoteGuardMode;
        private static readonly RoyalProperty<bool> _EnableRdsAadAuth;
        private static readonly RoyalProperty<bool> _PasswordContainsSmartCardPin;
        private static readonly RoyalProperty<bool> _AuthenticateWithSmartCard;
        private static readonly RoyalProperty<bool> _SessionTakeoverWarning;
        /// <summary>
        /// Paired with _MaxReconnectAttempts below; the static constructor gives it a default of
        /// true, so a new connection has reconnect switched on with a default limit of 3 attempts.
        /// </summary>
        private static readonly RoyalProperty<bool> _EnableAutoReconnect;
        private static readonly RoyalProperty<int> _MaxReconnectAttempts;
        private static readonly RoyalProperty<bool> _Compression;
        /// <summary>
        /// _AuthenticationLevel and _AuthenticationPackage are plain integer codes that both
        /// default to 0. Nothing in this class maps them to meanings, so whoever consumes them
        /// defines the allowed range.
        /// </summary>
        private static readonly RoyalProperty<int> _AuthenticationLevel;
        private static readonly RoyalProperty<int> _AuthenticationPackage;
        private static readonly RoyalProperty<bool> _NetworkLevelAuthentication;
        private static readonly RoyalProperty<bool> _PromptForCredentialsOnClient;
        /// <summary>
        /// Default false, with sort order 75, the same order _TLSEncryption uses. The two share a
        /// position within the Advanced category.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseCredentialManager;
        private static readonly RoyalProperty<bool> _TLSEncryption;
        private static readonly RoyalProperty<bool> _AllowBackgroundInput;
        private static readonly RoyalProperty<bool> _GrabFocusOnConnect;
        private static readonly RoyalProperty<bool> _BitmapPersistence;
        /// <summary>
        /// Two glyph-cache settings exist side by side. _EnableGlyphCache is visible and defaults
        /// to false. _GlyphCache defaults to true but is flagged IsHiddenProperty, so only the
        /// first is offered for editing, while both are registered and stored.
        /// </summary>
        private static readonly RoyalProperty<bool> _EnableGlyphCache;
        private static readonly RoyalProperty<bool> _GlyphCache;
        private static readonly RoyalProperty<bool> _PublicMode;
        private static readonly RoyalProperty<bool> _DisableUdpTransport;
        /// <summary>
        /// String setting with an empty default, flagged hidden in the static constructor, like
        /// _Printers, _RemoteAssistanceFilePath and _DashboardAutoProcessInfo.
        /// </summary>
        private static readonly RoyalProperty<string> _PlugInDlls;
        private static readonly RoyalProperty<string> _LoadBalanceInfo;
        private static readonly RoyalProperty<string> _KdcProxyUrl;
        private static readonly RoyalProperty<string> _AdditionalArguments;
        private static readonly RoyalProperty<bool> _UseRedirectionServerName;
        /// <summary>
        /// Integer mode with a default of 1, unlike most integer codes here, which default to 0.
        /// Code that treats 0 as the "unset" state would misread a fresh connection.
        /// </summary>
        private static readonly RoyalProperty<int> _ExecutionMode;
        /// <summary>
        /// Keep-alive and TCP timing values: _KeepAliveInterval defaults to 0, _TCPACKTimeout to 9
        /// and _TCPConnectTimeout to 15. The unit of these numbers is not fixed by this class.
        /// </summary>
        private static readonly RoyalProperty<int> _KeepAliveInterval;
        private static readonly RoyalProperty<int> _TCPACKTimeout;
        private static readonly RoyalProperty<int> _TCPConnectTimeout;
        private static readonly RoyalProperty<bool> _DashboardAutoHyperVInfo;
        private static readonly RoyalProperty<bool> _DashboardHyperVPerformanceInfo;
        private static readonly RoyalProperty<bool> _DashboardAutoSessionInfo;
        private static readonly RoyalProperty<bool> _DashboardAutoProcessInfo;
        private static readonly RoyalProperty<bool> _DashboardUseCredential;
        /// <summary>
        /// _PinConnectionBar is the only descriptor whose SkipIsModifiedCheck is true. Changing it
        /// alone does not take part in the modified check that every other setting here goes
        /// through.
        /// </summary>
        private static readonly RoyalProperty<bool> _PinConnectionBar;
        private static readonly RoyalProperty<bool> _DoNotShowConnectionBar;
        /// <summary>
        /// Display defaults: color depth 32, and desktop width and height 0. Any consumer has to
        /// decide what a zero size means, because this class stores it unchanged.
        /// </summary>
        private static readonly RoyalProperty<int> _ColorDepth;
        private static readonly RoyalProperty<int> _DesktopWidth;
        private static readonly RoyalProperty<int> _DesktopHeight;
        private static readonly RoyalProperty<bool> _SmartReconnect;
        private static readonly RoyalProperty<bool> _SmartSizing;
        private static readonly RoyalProperty<bool> _LocalZoom;
        private static readonly RoyalProperty<bool> _UseRetinaResolution;
        /// <summary>
        /// _ScaleFactor defaults to 100 and _AutomaticallyCalculateScaleFactor to true. Both are
        /// stored independently; nothing here stops a stored factor from being present while
        /// automatic calculation is on.
        /// </summary>
        private static readonly RoyalProperty<int> _ScaleFactor;
        private static readonly RoyalProperty<bool> _AutomaticallyCalculateScaleFactor;

        /// <summary>
        /// Gateway block. _GatewayMode equal to 1, or an inherited RDSGatewayFromParent that is
        /// true, makes most Effective* getters ignore the local Gateway* values below and read them
        /// from a RoyalRDSGateway found by RDSGatewayID. Any other mode, including the default 0,
        /// keeps the local values.
        /// </summary>
        private static readonly RoyalProperty<int> _GatewayMode;
        /// <summary>
        /// Usage code that ListInfoRemoteDesktopGatewayUsage turns into text: 0 Never, 1 Always, 2
        /// On Demand, and an empty string for anything else.
        /// </summary>
        private static readonly RoyalProperty<int> _GatewayUsageMethod;
        private static readonly RoyalProperty<int> _GatewayTransportType;
        private static readonly RoyalProperty<string> _GatewayHostName;
        private static readonly RoyalProperty<bool> _GatewayCredentialSharing;
        /// <summary>
        /// Logon-method code read through EffectiveRDSGatewayCredentialMode. 1 reuses the
        /// connection credential, 3 uses the gateway user name and password, 4 looks up a
        /// credential by _GatewayCredentialID and 5 looks one up by _GatewayCredentialName. Every
        /// other value yields null.
        /// </summary>
        private static readonly RoyalProperty<int> _GatewayCredentialMode;
        /// <summary>
        /// Guid reference to a credential object, flagged IsIdReferenceField. Guid.Empty is the
        /// default and means no reference; a lookup with it simply finds nothing.
        /// </summary>
        private static readonly RoyalProperty<Guid> _GatewayCredentialID;
        private static readonly RoyalProperty<string> _GatewayCredentialName;
        private static readonly RoyalProperty<string> _GatewayUserName;
        /// <summary>
        /// _GatewayPassword and _GatewayAccessToken are RoyalPasswordProperty descriptors rather
        /// than RoyalProperty&lt;string&gt;. They are listed in both LocalProperties and
        /// LocalPasswordProperties, and each has an extra write-only _AlreadyEncrypted property
        /// that feeds SetPasswordPropertyValue.
        /// </summary>
        private static readonly RoyalPasswordProperty _GatewayPassword;
        private static readonly RoyalPasswordProperty _GatewayAccessToken;

        /// <summary>
        /// String with an empty default, placed in the General category and flagged IsCommonField,
        /// the same as _RDPPort. ListInfoPhysicalAddressString returns it unchanged.
        /// </summary>
        private static readonly RoyalProperty<string> _PhysicalAddress;
        /// <summary>
        /// Hyper-V block. _HyperVMode selects the connection-type label: 0 uses
        /// ObjectTypeShortName, 1 "Hyper-V Host", 2 "Hyper-V Instance", and any other value gives
        /// an empty string. _HyperVPort defaults to 2179 and is kept apart from _RDPPort.
        /// </summary>
        private static readonly RoyalProperty<int> _HyperVMode;
        private static readonly RoyalProperty<int> _HyperVPort;
        private static readonly RoyalProperty<string> _HyperVInstance;
        private static readonly RoyalProperty<bool> _HyperVEnhancedSessionMode;
        private static readonly RoyalProperty<bool> _AcceleratorPassthrough;
        private static readonly RoyalProperty<bool> _EnableWindowsKey;
        private static readonly RoyalProperty<bool> _EnableConvenienceKeyForwards;
        /// <summary>
        /// Keyboard layout stored as free text with an empty default; this class does not parse or
        /// check it.
        /// </summary>
        private static readonly RoyalProperty<string> _KeyboardLayoutStr;
        private static readonly RoyalProperty<bool> _SendUnicodeKeyboardEvents;
        /// <summary>
        /// Integer code with a default of 0. The Allow* flags that follow are independent booleans,
        /// most of them defaulting to true, so setting this value does not change any of them here.
        /// </summary>
        private static readonly RoyalProperty<int> _NetworkConnectionType;
        private static readonly RoyalProperty<bool> _AllowTextCursorBlinking;
        private static readonly RoyalProperty<bool> _AllowMouseCursorShadow;
        private static readonly RoyalProperty<bool> _AllowWallpaper;
        private static readonly RoyalProperty<bool> _AllowFontSmoothing;
        private static readonly RoyalProperty<bool> _AllowDesktopComposition;
        private static readonly RoyalProperty<bool> _AllowFullWindowDrag;
        private static readonly RoyalProperty<bool> _AllowMenuAnimations;
        private static readonly RoyalProperty<bool> _AllowThemes;
        private static readonly RoyalProperty<bool> _RedirectDirectX;
        private static readonly RoyalProperty<bool> _EnableHardwareMode;
        private static readonly RoyalProperty<bool> _BandwidthDetection;
        private static readonly RoyalProperty<bool> _EnableGraphicsPipeline;
        /// <summary>
        /// Integer with a default of 0. It is stored unchanged, with no range check in this class.
        /// </summary>
        private static readonly RoyalProperty<int> _CacheSize;

        /// <summary>
        /// Program block. _StartProgram, _WorkDir and _MaximizeShell belong together;
        /// _RemoteAppProgram sits in the same Program category at sort order 50, below them.
        /// </summary>
        private static readonly RoyalProperty<string> _StartProgram;
        private static readonly RoyalProperty<string> _WorkDir;
        private static readonly RoyalProperty<bool> _MaximizeShell;

        private static readonly RoyalProperty<string> _RemoteAppProgram;

        /// <summary>
        /// Proxy block. Its credential-mode numbering differs from the gateway's: 1 reuses the
        /// connection credential, 2 uses _ProxyUserName and _ProxyPassword, 3 looks up by
        /// _ProxyCredentialID and 4 by _ProxyCredentialName. Nothing here reads the mode through a
        /// parent or gateway object.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyMode;
        private static readonly RoyalProperty<string> _ProxyServer;
        /// <summary>
        /// Defaults to 8080. It is kept apart from the RDP and Hyper-V ports, and all three are
        /// distinct descriptors.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyPort;
        private static readonly RoyalProperty<int> _ProxyCredentialMode;
        private static readonly RoyalProperty<string> _ProxyUserName;
        /// <summary>
        /// The only proxy descriptor that is a RoyalPasswordProperty. It also appears in
        /// LocalPasswordProperties and has a write-only ProxyPassword_AlreadyEncrypted setter.
        /// </summary>
        private static readonly RoyalPasswordProperty _ProxyPassword;
        private static readonly RoyalProperty<string> _ProxyCredentialName;
        private static readonly RoyalProperty<Guid> _ProxyCredentialID;

        /// <summary>
        /// Redirection block. _AudioRedirectionMode is an integer code defaulting to 0, while the
        /// device switches below are booleans; of those, only _RedirectClipboard defaults to true.
        /// </summary>
        private static readonly RoyalProperty<int> _AudioRedirectionMode;
        private static readonly RoyalProperty<bool> _AudioCaptureRedirectionMode;
        private static readonly RoyalProperty<bool> _RedirectPrinters;
        private static readonly RoyalProperty<bool> _RedirectClipboard;
        private static readonly RoyalProperty<bool> _RedirectSmartCards;
        private static readonly RoyalProperty<bool> _RedirectPorts;
        private static readonly RoyalProperty<bool> _RedirectDevices;
        private static readonly RoyalProperty<bool> _RedirectPOSDevices;
        private static readonly RoyalProperty<bool> _RedirectDrives;
        /// <summary>
        /// _Drives and _Printers hold lists as plain strings with empty defaults. This class does
        /// not split or check them, and _Printers is flagged hidden while _Drives is not.
        /// </summary>
        private static readonly RoyalProperty<string> _Drives;
        private static readonly RoyalProperty<string> _Printers;
        private static readonly RoyalProperty<bool> _RedirectWebAuthn;

        /// <summary>
        /// Hidden string in the Remote Assistance category at sort order 0.
        /// </summary>
        private static readonly RoyalProperty<string> _RemoteAssistanceFilePath;

        /// <summary>
        /// Window-mode block: multi-monitor and external-process switches default to false, and
        /// _ExternalProcessSelectedScreens is a free-form string.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseMultiMon;
        private static readonly RoyalProperty<bool> _UseExternalProcess;
        private static readonly RoyalProperty<string> _ExternalProcessSelectedScreens;

        /// <summary>
        /// Only the descriptors declared in this class, keyed by the property name produced with
        /// nameof. It is built once in the static constructor and copied over the inherited map in
        /// InitializeProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties;
        /// <summary>
        /// Hides the inherited AllProperties with the new modifier. InitializeProperties reaches
        /// the base map through the explicit RoyalConnection.AllProperties. This field stays null
        /// until the first InitializeProperties call, then holds the merged map that every instance
        /// shares.
        /// </summary>
        protected new static Dictionary<string, RoyalPropertyBase> AllProperties;
        /// <summary>
        /// Password-only subset of LocalProperties, keyed the same way.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties;
        /// <summary>
        /// Hides the inherited PasswordProperties in the same way as AllProperties. It is null
        /// until first built, then shared by all instances.
        /// </summary>
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties;

        #endregion
        #region Constructor

        /// <summary>
        /// Hands the store to the base constructor, then registers this type's merged property
        /// maps. RegisteredProperties is only replaced after that base constructor has finished.
        /// </summary>
        public RoyalRDSConnection(RoyalStore royalStore) : base(royalStore)
        {
            InitializeProperties();
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Returns the constant type key, which identifies this object type.
        /// </summary>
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
        /// Extends the inherited hierarchy with one path segment. If the base returned "Parent",
        /// this returns "Parent/RoyalRDSConnection".
        /// </summary>
        public override string ObjectTypeHierarchy
        {
            get { return base.ObjectTypeHierarchy + @"/RoyalRDSConnection"; }
        }

        /// <summary>
        /// Formats the stored port for list display; with the default of 3389 this gives "3389".
        /// </summary>
        protected override string ListInfoPortString
        {
            get { return RDPPort.ToString(); }
        }

        protected override string ListInfoPhysicalAddressString
        {
            get { return PhysicalAddress; }
        }

        /// <summary>
        /// Checks only whether the inherited ManagementEndpointID is non-empty, with no store
        /// lookup. The list can therefore report an endpoint as present while
        /// ListInfoManagementEndpointName is empty, because the ID resolves to no
        /// RoyalManagementEndpoint.
        /// </summary>
        protected override string ListInfoHasManagementEndpoint
        {
            get { return (ManagementEndpointID != Guid.Empty).ToHumanReadableString(); }
        }

        protected override string ListInfoManagementEndpointName
        {
            // Delegates to EffectiveManagementEndpointName, so every read performs a store lookup
            // whenever an ID is set.
            get { return EffectiveManagementEndpointName; }
        }

        /// <summary>
        /// Trims before measuring, so a host name made only of spaces counts as no gateway. A host
        /// name of " " gives a trimmed length of 0, and the column reads as false. The host comes
        /// from EffectiveRDSGatewayHostName, which may look up a gateway object first.
        /// </summary>
        protected override string ListInfoHasRemoteDesktopGateway
        {
            get { return (EffectiveRDSGatewayHostName.Trim().Length > 0).ToHumanReadableString(); }
        }

        protected override string ListInfoRemoteDesktopGatewayHostName
        {
            get { return EffectiveRDSGatewayHostName; }
        }

        /// <summary>
        /// Turns the effective usage code into list text. It goes through
        /// EffectiveRDSGatewayUsageMethod, so the code may come from the inherited
        /// RDSGatewayUsageMode rather than the local setting.
        /// </summary>
        protected override string ListInfoRemoteDesktopGatewayUsage
        {
            get
            {
                switch (EffectiveRDSGatewayUsageMethod)
                {
                    case 0:
                        return "Never";
                    case 1:
                        return "Always";
                    case 2:
                        return "On Demand";
                    default:
                        // Codes outside 0 to 2 show as an empty cell rather than raising an error.
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Resolves the management endpoint's name for display. It returns an empty string in three
        /// cases: the ID is Guid.Empty, the store finds nothing within
        /// ObjectScopes.ExcludeTrashcan, or the object found is not a RoyalManagementEndpoint,
        /// because the as cast yields null.
        /// </summary>
        public string EffectiveManagementEndpointName
        {
            get
            {
                var ret = string.Empty;
                if (ManagementEndpointID != Guid.Empty)
                {
                    // The scope passed here excludes the trashcan, so an endpoint that can still
                    // be found only there resolves to nothing, and the name comes back empty.
                    var ra = Store.GetObjectByID(ManagementEndpointID, ObjectScopes.ExcludeTrashcan) as RoyalManagementEndpoint;
                    if (ra != null)
                    {
                        ret = ra.Name;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Builds the connection-type column from HyperVMode rather than from the object type. A
        /// Hyper-V host or instance is therefore labelled differently from a plain remote desktop
        /// entry of the same class.
        /// </summary>
        protected override string ListInfoConnectionType
        {
            get
            {
                switch (HyperVMode)
                {
                    case 0:
                        return ObjectTypeShortName;
                    case 1:
                        return "Hyper-V Host";
                    case 2:
                        return "Hyper-V Instance";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Fixed position of this type when object types are sorted; a change moves every
        /// connection of this type within such listings.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 1100;

        /// <summary>
        /// Returns the referenced gateway object, or null. A result needs three things: either
        /// RDSGatewayFromParent is true or GatewayMode is 1; RDSGatewayID is non-empty; and the
        /// store returns a RoyalRDSGateway outside the trashcan. A missing or wrong-typed object
        /// gives null rather than an exception.
        /// </summary>
        public RoyalRDSGateway EffectiveRDSGateway
        {
            get
            {
                RoyalRDSGateway ret = null;
                // The same gate appears in every Effective* getter below except
                // EffectiveRDSGatewayUsageMethod. A change to the rule has to be repeated in each
                // of them to keep them in step.
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    if (RDSGatewayID != Guid.Empty)
                    {
                        ret = Store.GetObjectByID(RDSGatewayID, ObjectScopes.ExcludeTrashcan) as RoyalRDSGateway;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Chooses the usage code on RDSGatewayFromParent alone. With GatewayMode 1 and
        /// RDSGatewayFromParent false it still returns the local GatewayUsageMethod. With
        /// RDSGatewayFromParent true it returns the inherited RDSGatewayUsageMode, not a value read
        /// from the gateway object.
        /// </summary>
        public int EffectiveRDSGatewayUsageMethod => RDSGatewayFromParent ? RDSGatewayUsageMode : GatewayUsageMethod;
        /// <summary>
        /// Under the gateway gate, returns the referenced gateway's transport type, or 0 when no
        /// gateway resolves; otherwise returns the local setting. For example, GatewayMode 1 with
        /// an RDSGatewayID that points to nothing yields 0 even if the local GatewayTransportType
        /// is 2.
        /// </summary>
        public int EffectiveRDSGatewayTransportType
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    // Each Effective* getter evaluates EffectiveRDSGateway again, so each call
                    // performs its own store lookup. A caller reading several of them gets one
                    // lookup per read, and the results could differ if the store changes in
                    // between.
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayTransportType : 0;
                }
                return GatewayTransportType;
            }
        }
        /// <summary>
        /// Host name of the effective gateway. It is empty when the gate is on but no gateway
        /// resolves, which ListInfoHasRemoteDesktopGateway then reports as no gateway.
        /// </summary>
        public string EffectiveRDSGatewayHostName
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayHostName : string.Empty;
                }
                return GatewayHostName;
            }
        }
        /// <summary>
        /// Falls back to false when the gate is on but no gateway object is found, so credential
        /// sharing is never taken from the local flag in that case.
        /// </summary>
        public bool EffectiveRDSGatewayCredentialSharing
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayCredentialSharing : false;
                }
                return GatewayCredentialSharing;
            }
        }
        /// <summary>
        /// Effective logon-method code used by GetEffectiveRdsGatewayCredential. A gate that is on
        /// with an unresolved gateway yields 0, which makes that method return null.
        /// </summary>
        public int EffectiveRDSGatewayCredentialMode
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayCredentialMode : 0;
                }
                return GatewayCredentialMode;
            }
        }
        /// <summary>
        /// Credential ID used by logon mode 4. With the gate on it comes from the gateway object,
        /// so the gateway's own mode and ID are used together rather than mixed with local values.
        /// </summary>
        public Guid EffectiveRDSGatewayCredentialID
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayCredentialID : Guid.Empty;
                }
                return GatewayCredentialID;
            }
        }
        /// <summary>
        /// Credential name used by logon mode 5; it is empty when the gate is on and no gateway
        /// resolves.
        /// </summary>
        public string EffectiveRDSGatewayCredentialName
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayCredentialName : string.Empty;
                }
                return GatewayCredentialName;
            }
        }
        /// <summary>
        /// User name used by logon mode 3, taken from the gateway object or the local setting under
        /// the same gate.
        /// </summary>
        public string EffectiveRDSGatewayUserName
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayUserName : string.Empty;
                }
                return GatewayUserName;
            }
        }
        /// <summary>
        /// Password used by logon mode 3. It reads the gateway object's GatewayPassword or the
        /// local password property, through the same getters as any other reader.
        /// </summary>
        public string EffectiveRDSGatewayPassword
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayPassword : string.Empty;
                }
                return GatewayPassword;
            }
        }
        /// <summary>
        /// Access token chosen under the same gate; it is empty when the gate is on and no gateway
        /// object resolves.
        /// </summary>
        public string EffectiveRDSGatewayAccessToken
        {
            get
            {
                if (RDSGatewayFromParent || GatewayMode == 1)
                {
                    var gw = EffectiveRDSGateway;
                    return gw != null ? gw.GatewayAccessToken : string.Empty;
                }
                return GatewayAccessToken;
            }
        }

        /// <summary>
        /// Produces the gateway logon credential for the effective mode. It returns a completed
        /// task for modes 1 and 3, the credential resolver's task for modes 4 and 5 when a
        /// RoyalCredential is found, and a null Task reference otherwise. Callers must test for
        /// null before awaiting. The argument is dereferenced only for mode 1.
        /// </summary>
        public Task<CredentialInfo> GetEffectiveRdsGatewayCredential(CredentialInfo effectiveConnectionCredential)
        {
            // Switches on the effective mode, so when the gateway comes from an object, that
            // object's mode decides which branch runs.
            switch (EffectiveRDSGatewayCredentialMode)
            {
                case 1:
                    // Mode 1 copies user name, password and credential ID from the connection
                    // credential that was passed in. Both middle arguments are empty strings and
                    // the last is false. A null argument fails here only.
                    return Task.FromResult(new CredentialInfo(effectiveConnectionCredential.Username, effectiveConnectionCredential.Password, string.Empty, string.Empty, effectiveConnectionCredential.CredentialID, false));
                case 3:
                    // Mode 3 builds the credential from the effective gateway user name and
                    // password with Guid.Empty as its ID, so it is not tied to any stored
                    // credential object.
                    return Task.FromResult(new CredentialInfo(EffectiveRDSGatewayUserName, EffectiveRDSGatewayPassword, string.Empty, string.Empty, Guid.Empty, false));
                case 4:
                    // Mode 4 looks the credential up by effective ID outside the trashcan. The
                    // pattern match binds only a RoyalCredential, so a missing or differently
                    // typed object falls through to break.
                    if (Store.GetObjectByID(EffectiveRDSGatewayCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential dc1)
                        return ResolveDynamicCredentialInBackgroundIfNeeded(dc1, false, true);
                    break;
                case 5:
                    // Mode 5 looks the credential up by name instead of ID. Which object comes
                    // back when names repeat is decided by GetObjectByName.
                    if (Store.GetObjectByName(EffectiveRDSGatewayCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential dc2)
                        return ResolveDynamicCredentialInBackgroundIfNeeded(dc2, false, true);
                    break;
                case 0:
                default:
                    // Mode 0, and any unlisted value such as 2, returns null rather than a task
                    // holding null.
                    return null;
            }
            // Reached only after a mode 4 or 5 lookup finds no RoyalCredential.
            return null;
        }
        /// <summary>
        /// Produces the proxy credential from the local ProxyCredentialMode, with no parent or
        /// gateway variant. Its modes are numbered one lower than the gateway's for the same
        /// sources. As with the gateway method, a null return means no credential, and only mode 1
        /// dereferences the argument.
        /// </summary>
        public Task<CredentialInfo> GetEffectiveProxyCredential(CredentialInfo effectiveConnectionCredential)
        {
            switch (ProxyCredentialMode)
            {
                case 1:
                    return Task.FromResult(new CredentialInfo(effectiveConnectionCredential.Username, effectiveConnectionCredential.Password, string.Empty, string.Empty, effectiveConnectionCredential.CredentialID, false));
                case 2:
                    // Mode 2 uses the proxy's own user name and password with Guid.Empty as the
                    // ID.
                    return Task.FromResult(new CredentialInfo(ProxyUserName, ProxyPassword, string.Empty, string.Empty, Guid.Empty, false));
                case 3:
                    if (Store.GetObjectByID(ProxyCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential dc1)
                        return ResolveDynamicCredentialInBackgroundIfNeeded(dc1, false, true);
                    break;
                case 4:
                    if (Store.GetObjectByName(ProxyCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential dc2)
                        return ResolveDynamicCredentialInBackgroundIfNeeded(dc2, false, true);
                    break;
                default:
                    // Mode 0 and any value outside 1 to 4 return null without a lookup.
                    return null;
            }
            return null;
        }

        #endregion

        #region Public database properties

        /// <summary>
        /// Every public database property from here on is a pass-through to its static descriptor.
        /// The getter calls GetPropertyValue and the setter calls SetPropertyValue, so defaults,
        /// change tracking and storage are whatever those base methods do with the descriptor's
        /// metadata.
        /// </summary>
        public int RDPPort
        {
            get => GetPropertyValue(_RDPPort);
            set => SetPropertyValue(_RDPPort, value);
        }

        public bool ConnectToAdministerOrConsole
        {
            get => GetPropertyValue(_ConnectToAdministerOrConsole);
            set => SetPropertyValue(_ConnectToAdministerOrConsole, value);
        }

        public bool RestrictedAdminMode
        {
            get => GetPropertyValue(_RestrictedAdminMode);
            set => SetPropertyValue(_RestrictedAdminMode, value);
        }

        public bool RemoteGuardMode
        {
            get => GetPropertyValue(_RemoteGuardMode);
            set => SetPropertyValue(_RemoteGuardMode, value);
        }

        public bool EnableRdsAadAuth
        {
            get => GetPropertyValue(_EnableRdsAadAuth);
            set => SetPropertyValue(_EnableRdsAadAuth, value);
        }

        public bool PasswordContainsSmartCardPin
        {
            get => GetPropertyValue(_PasswordContainsSmartCardPin);
            set => SetPropertyValue(_PasswordContainsSmartCardPin, value);
        }

        public bool AuthenticateWithSmartCard
        {
            get => GetPropertyValue(_AuthenticateWithSmartCard);
            set => SetPropertyValue(_AuthenticateWithSmartCard, value);
        }

        public bool SessionTakeoverWarning
        {
            get => GetPropertyValue(_SessionTakeoverWarning);
            set => SetPropertyValue(_SessionTakeoverWarning, value);
        }

        public bool EnableAutoReconnect
        {
            get => GetPropertyValue(_EnableAutoReconnect);
            set => SetPropertyValue(_EnableAutoReconnect, value);
        }

        /// <summary>
        /// No range check happens here; any int, including negative numbers, is passed straight to
        /// SetPropertyValue.
        /// </summary>
        public int MaxReconnectAttempts
        {
            get => GetPropertyValue(_MaxReconnectAttempts);
            set => SetPropertyValue(_MaxReconnectAttempts, value);
        }
        public bool Compression
        {
            get => GetPropertyValue(_Compression);
            set => SetPropertyValue(_Compression, value);
        }

        public int AuthenticationLevel
        {
            get => GetPropertyValue(_AuthenticationLevel);
            set => SetPropertyValue(_AuthenticationLevel, value);
        }
        
        public int AuthenticationPackage
        {
            get => GetPropertyValue(_AuthenticationPackage);
            set => SetPropertyValue(_AuthenticationPackage, value);
        }
        
        public bool NetworkLevelAuthentication
        {
            get => GetPropertyValue(_NetworkLevelAuthentication);
            set => SetPropertyValue(_NetworkLevelAuthentication, value);
        }
        
        public bool PromptForCredentialsOnClient
        {
            get => GetPropertyValue(_PromptForCredentialsOnClient);
            set => SetPropertyValue(_PromptForCredentialsOnClient, value);
        }

        public bool UseCredentialManager
        {
            get => GetPropertyValue(_UseCredentialManager);
            set => SetPropertyValue(_UseCredentialManager, value);
        }
        
        public bool TLSEncryption
        {
            get => GetPropertyValue(_TLSEncryption);
            set => SetPropertyValue(_TLSEncryption, value);
        }

        public bool AllowBackgroundInput
        {
            get => GetPropertyValue(_AllowBackgroundInput);
            set => SetPropertyValue(_AllowBackgroundInput, value);
        }

        public bool GrabFocusOnConnect
        {
            get => GetPropertyValue(_GrabFocusOnConnect);
            set => SetPropertyValue(_GrabFocusOnConnect, value);
        }

        public bool BitmapPersistence
        {
            get => GetPropertyValue(_BitmapPersistence);
            set => SetPropertyValue(_BitmapPersistence, value);
        }

        public bool EnableGlyphCache
        {
            get => GetPropertyValue(_EnableGlyphCache);
            set => SetPropertyValue(_EnableGlyphCache, value);
        }

        /// <summary>
        /// Readable and writable like any other property even though its descriptor is flagged
        /// hidden; the flag only affects code that consults the descriptor.
        /// </summary>
        public bool GlyphCache
        {
            get => GetPropertyValue(_GlyphCache);
            set => SetPropertyValue(_GlyphCache, value);
        }

        public bool PublicMode
        {
            get => GetPropertyValue(_PublicMode);
            set => SetPropertyValue(_PublicMode, value);
        }

        public bool DisableUdpTransport
        {
            get => GetPropertyValue(_DisableUdpTransport);
            set => SetPropertyValue(_DisableUdpTransport, value);
        }

        public string PlugInDlls
        {
            get => GetPropertyValue(_PlugInDlls);
            set => SetPropertyValue(_PlugInDlls, value);
        }

        public string LoadBalanceInfo
        {
            get => GetPropertyValue(_LoadBalanceInfo);
            set => SetPropertyValue(_LoadBalanceInfo, value);
        }

        public string KdcProxyUrl
        {
            get => GetPropertyValue(_KdcProxyUrl);
            set => SetPropertyValue(_KdcProxyUrl, value);
        }

        public string AdditionalArguments
        {
            get => GetPropertyValue(_AdditionalArguments);
            set => SetPropertyValue(_AdditionalArguments, value);
        }

        public bool UseRedirectionServerName
        {
            get => GetPropertyValue(_UseRedirectionServerName);
            set => SetPropertyValue(_UseRedirectionServerName, value);
        }

        public int ExecutionMode
        {
            get => GetPropertyValue(_ExecutionMode);
            set => SetPropertyValue(_ExecutionMode, value);
        }

        public int KeepAliveInterval
        {
            get => GetPropertyValue(_KeepAliveInterval);
            set => SetPropertyValue(_KeepAliveInterval, value);
        }

        public int TCPACKTimeout
        {
            get => GetPropertyValue(_TCPACKTimeout);
            set => SetPropertyValue(_TCPACKTimeout, value);
        }

        public int TCPConnectTimeout
        {
            get => GetPropertyValue(_TCPConnectTimeout);
            set => SetPropertyValue(_TCPConnectTimeout, value);
        }

        public bool DashboardAutoHyperVInfo
        {
            get => GetPropertyValue(_DashboardAutoHyperVInfo);
            set => SetPropertyValue(_DashboardAutoHyperVInfo, value);
        }

        public bool DashboardHyperVPerformanceInfo
        {
            get => GetPropertyValue(_DashboardHyperVPerformanceInfo);
            set => SetPropertyValue(_DashboardHyperVPerformanceInfo, value);
        }

        public bool DashboardAutoSessionInfo
        {
            get => GetPropertyValue(_DashboardAutoSessionInfo);
            set => SetPropertyValue(_DashboardAutoSessionInfo, value);
        }

        public bool DashboardAutoProcessInfo
        {
            get => GetPropertyValue(_DashboardAutoProcessInfo);
            set => SetPropertyValue(_DashboardAutoProcessInfo, value);
        }

        public bool DashboardUseCredential
        {
            get => GetPropertyValue(_DashboardUseCredential);
            set => SetPropertyValue(_DashboardUseCredential, value);
        }

        /// <summary>
        /// Changes to this value take the SkipIsModifiedCheck path set on its descriptor, unlike
        /// the other settings.
        /// </summary>
        public bool PinConnectionBar
        {
            get => GetPropertyValue(_PinConnectionBar);
            set => SetPropertyValue(_PinConnectionBar, value);
        }

        public bool DoNotShowConnectionBar
        {
            get => GetPropertyValue(_DoNotShowConnectionBar);
            set => SetPropertyValue(_DoNotShowConnectionBar, value);
        }

        public int ColorDepth
        {
            get => GetPropertyValue(_ColorDepth);
            set => SetPropertyValue(_ColorDepth, value);
        }

        public int DesktopWidth
        {
            get => GetPropertyValue(_DesktopWidth);
            set => SetPropertyValue(_DesktopWidth, value);
        }

        public int DesktopHeight
        {
            get => GetPropertyValue(_DesktopHeight);
            set => SetPropertyValue(_DesktopHeight, value);
        }

        public bool SmartReconnect
        {
            get => GetPropertyValue(_SmartReconnect);
            set => SetPropertyValue(_SmartReconnect, value);
        }

        public bool SmartSizing
        {
            get => GetPropertyValue(_SmartSizing);
            set => SetPropertyValue(_SmartSizing, value);
        }

        public bool LocalZoom
        {
            get => GetPropertyValue(_LocalZoom);
            set => SetPropertyValue(_LocalZoom, value);
        }

        public bool UseRetinaResolution
        {
            get => GetPropertyValue(_UseRetinaResolution);
            set => SetPropertyValue(_UseRetinaResolution, value);
        }

        public int ScaleFactor
        {
            get => GetPropertyValue(_ScaleFactor);
            set => SetPropertyValue(_ScaleFactor, value);
        }

        public bool AutomaticallyCalculateScaleFactor
        {
            get => GetPropertyValue(_AutomaticallyCalculateScaleFactor);
            set => SetPropertyValue(_AutomaticallyCalculateScaleFactor, value);
        }

        /// <summary>
        /// Setting this to 1 redirects most Effective* getters to the gateway object named by
        /// RDSGatewayID. The local Gateway* values are kept and take effect again once the mode
        /// changes back.
        /// </summary>
        public int GatewayMode
        {
            get => GetPropertyValue(_GatewayMode);
            set => SetPropertyValue(_GatewayMode, value);
        }

        public int GatewayUsageMethod
        {
            get => GetPropertyValue(_GatewayUsageMethod);
            set => SetPropertyValue(_GatewayUsageMethod, value);
        }

        public int GatewayTransportType
        {
            get => GetPropertyValue(_GatewayTransportType);
            set => SetPropertyValue(_GatewayTransportType, value);
        }

        public string GatewayHostName
        {
            get => GetPropertyValue(_GatewayHostName);
            set => SetPropertyValue(_GatewayHostName, value);
        }

        public bool GatewayCredentialSharing
        {
            get => GetPropertyValue(_GatewayCredentialSharing);
            set => SetPropertyValue(_GatewayCredentialSharing, value);
        }

        /// <summary>
        /// Local logon-method code. GetEffectiveRdsGatewayCredential reads it only when the gateway
        /// gate is off.
        /// </summary>
        public int GatewayCredentialMode
        {
            get => GetPropertyValue(_GatewayCredentialMode);
            set => SetPropertyValue(_GatewayCredentialMode, value);
        }

        /// <summary>
        /// Reference to a credential object; Guid.Empty means none.
        /// </summary>
        public Guid GatewayCredentialID
        {
            get => GetPropertyValue(_GatewayCredentialID);
            set => SetPropertyValue(_GatewayCredentialID, value);
        }

        public string GatewayCredentialName
        {
            get => GetPropertyValue(_GatewayCredentialName);
            set => SetPropertyValue(_GatewayCredentialName, value);
        }

        public string GatewayUserName
        {
            get => GetPropertyValue(_GatewayUserName);
            set => SetPropertyValue(_GatewayUserName, value);
        }

        /// <summary>
        /// Normal password accessor. Both get and set pass the RoyalPasswordProperty descriptor to
        /// the same generic GetPropertyValue and SetPropertyValue calls the plain properties use.
        /// </summary>
        public string GatewayPassword
        {
            get => GetPropertyValue(_GatewayPassword);
            set => SetPropertyValue(_GatewayPassword, value);
        }
        /// <summary>
        /// Write-only path for a password that is already encrypted. It passes isAlreadyEncrypted:
        /// true to SetPasswordPropertyValue, unlike the GatewayPassword setter. There is no getter,
        /// so reads always go through GatewayPassword.
        /// </summary>
        public string GatewayPassword_AlreadyEncrypted
        {
            set => SetPasswordPropertyValue(_GatewayPassword, value, isAlreadyEncrypted: true);
        }

        public string GatewayAccessToken
        {
            get => GetPropertyValue(_GatewayAccessToken);
            set => SetPropertyValue(_GatewayAccessToken, value);
        }
        /// <summary>
        /// Same write-only, already-encrypted path as GatewayPassword_AlreadyEncrypted, for the
        /// access-token descriptor.
        /// </summary>
        public string GatewayAccessToken_AlreadyEncrypted
        {
            set => SetPasswordPropertyValue(_GatewayAccessToken, value, isAlreadyEncrypted: true);
        }

        public string PhysicalAddress
        {
            get => GetPropertyValue(_PhysicalAddress);
            set => SetPropertyValue(_PhysicalAddress, value);
        }

        /// <summary>
        /// Drives ListInfoConnectionType: values 0, 1 and 2 give distinct labels, and any other
        /// value shows an empty type.
        /// </summary>
        public int HyperVMode
        {
            get => GetPropertyValue(_HyperVMode);
            set => SetPropertyValue(_HyperVMode, value);
        }

        public int HyperVPort
        {
            get => GetPropertyValue(_HyperVPort);
            set => SetPropertyValue(_HyperVPort, value);
        }

        public string HyperVInstance
        {
            get => GetPropertyValue(_HyperVInstance);
            set => SetPropertyValue(_HyperVInstance, value);
        }

        public bool HyperVEnhancedSessionMode
        {
            get => GetPropertyValue(_HyperVEnhancedSessionMode);
            set => SetPropertyValue(_HyperVEnhancedSessionMode, value);
        }

        public bool AcceleratorPassthrough
        {
            get => GetPropertyValue(_AcceleratorPassthrough);
            set => SetPropertyValue(_AcceleratorPassthrough, value);
        }

        public bool EnableWindowsKey
        {
            get => GetPropertyValue(_EnableWindowsKey);
            set => SetPropertyValue(_EnableWindowsKey, value);
        }

        public bool EnableConvenienceKeyForwards
        {
            get => GetPropertyValue(_EnableConvenienceKeyForwards);
            set => SetPropertyValue(_EnableConvenienceKeyForwards, value);
        }

        public string KeyboardLayoutStr
        {
            get => GetPropertyValue(_KeyboardLayoutStr);
            set => SetPropertyValue(_KeyboardLayoutStr, value);
        }

        public bool SendUnicodeKeyboardEvents
        {
            get => GetPropertyValue(_SendUnicodeKeyboardEvents);
            set => SetPropertyValue(_SendUnicodeKeyboardEvents, value);
        }

        public int NetworkConnectionType
        {
            get => GetPropertyValue(_NetworkConnectionType);
            set => SetPropertyValue(_NetworkConnectionType, value);
        }

        public bool AllowTextCursorBlinking
        {
            get => GetPropertyValue(_AllowTextCursorBlinking);
            set => SetPropertyValue(_AllowTextCursorBlinking, value);
        }

        public bool AllowMouseCursorShadow
        {
            get => GetPropertyValue(_AllowMouseCursorShadow);
            set => SetPropertyValue(_AllowMouseCursorShadow, value);
        }

        public bool AllowWallpaper
        {
            get => GetPropertyValue(_AllowWallpaper);
            set => SetPropertyValue(_AllowWallpaper, value);
        }

        public bool AllowFontSmoothing
        {
            get => GetPropertyValue(_AllowFontSmoothing);
            set => SetPropertyValue(_AllowFontSmoothing, value);
        }

        public bool AllowDesktopComposition
        {
            get => GetPropertyValue(_AllowDesktopComposition);
            set => SetPropertyValue(_AllowDesktopComposition, value);
        }

        public bool AllowFullWindowDrag
        {
            get => GetPropertyValue(_AllowFullWindowDrag);
            set => SetPropertyValue(_AllowFullWindowDrag, value);
        }

        public bool AllowMenuAnimations
        {
            get => GetPropertyValue(_AllowMenuAnimations);
            set => SetPropertyValue(_AllowMenuAnimations, value);
        }

        public bool AllowThemes
        {
            get => GetPropertyValue(_AllowThemes);
            set => SetPropertyValue(_AllowThemes, value);
        }

        public bool RedirectDirectX
        {
            get => GetPropertyValue(_RedirectDirectX);
            set => SetPropertyValue(_RedirectDirectX, value);
        }

        public bool EnableHardwareMode
        {
            get => GetPropertyValue(_EnableHardwareMode);
            set => SetPropertyValue(_EnableHardwareMode, value);
        }

        public bool BandwidthDetection
        {
            get => GetPropertyValue(_BandwidthDetection);
            set => SetPropertyValue(_BandwidthDetection, value);
        }

        public bool EnableGraphicsPipeline
        {
            get => GetPropertyValue(_EnableGraphicsPipeline);
            set => SetPropertyValue(_EnableGraphicsPipeline, value);
        }

        public int CacheSize
        {
            get => GetPropertyValue(_CacheSize);
            set => SetPropertyValue(_CacheSize, value);
        }

        public string StartProgram
        {
            get => GetPropertyValue(_StartProgram);
            set => SetPropertyValue(_StartProgram, value);
        }

        public string WorkDir
        {
            get => GetPropertyValue(_WorkDir);
            set => SetPropertyValue(_WorkDir, value);
        }

        public bool MaximizeShell
        {
            get => GetPropertyValue(_MaximizeShell);
            set => SetPropertyValue(_MaximizeShell, value);
        }

        public string RemoteAppProgram
        {
            get => GetPropertyValue(_RemoteAppProgram);
            set => SetPropertyValue(_RemoteAppProgram, value);
        }

        public int ProxyMode
        {
            get => GetPropertyValue(_ProxyMode);
            set => SetPropertyValue(_ProxyMode, value);
        }

        public string ProxyServer
        {
            get => GetPropertyValue(_ProxyServer);
            set => SetPropertyValue(_ProxyServer, value);
        }

        public int ProxyPort
        {
            get => GetPropertyValue(_ProxyPort);
            set => SetPropertyValue(_ProxyPort, value);
        }

        /// <summary>
        /// Local proxy logon-method code read by GetEffectiveProxyCredential; its numbering differs
        /// from GatewayCredentialMode.
        /// </summary>
        public int ProxyCredentialMode
        {
            get => GetPropertyValue(_ProxyCredentialMode);
            set => SetPropertyValue(_ProxyCredentialMode, value);
        }

        public string ProxyUserName
        {
            get => GetPropertyValue(_ProxyUserName);
            set => SetPropertyValue(_ProxyUserName, value);
        }

        /// <summary>
        /// Normal accessor for the proxy password, backed by a RoyalPasswordProperty descriptor.
        /// </summary>
        public string ProxyPassword
        {
            get => GetPropertyValue(_ProxyPassword);
            set => SetPropertyValue(_ProxyPassword, value);
        }
        /// <summary>
        /// Write-only, already-encrypted setter for the proxy password; reads go through
        /// ProxyPassword.
        /// </summary>
        public string ProxyPassword_AlreadyEncrypted
        {
            set => SetPasswordPropertyValue(_ProxyPassword, value, isAlreadyEncrypted: true);
        }

        public string ProxyCredentialName
        {
            get => GetPropertyValue(_ProxyCredentialName);
            set => SetPropertyValue(_ProxyCredentialName, value);
        }

        /// <summary>
        /// Reference to a credential object, flagged IsIdReferenceField like GatewayCredentialID.
        /// </summary>
        public Guid ProxyCredentialID
        {
            get => GetPropertyValue(_ProxyCredentialID);
            set => SetPropertyValue(_ProxyCredentialID, value);
        }

        public int AudioRedirectionMode
        {
            get => GetPropertyValue(_AudioRedirectionMode);
            set => SetPropertyValue(_AudioRedirectionMode, value);
        }

        public bool AudioCaptureRedirectionMode
        {
            get => GetPropertyValue(_AudioCaptureRedirectionMode);
            set => SetPropertyValue(_AudioCaptureRedirectionMode, value);
        }

        public bool RedirectPrinters
        {
            get => GetPropertyValue(_RedirectPrinters);
            set => SetPropertyValue(_RedirectPrinters, value);
        }

        public bool RedirectClipboard
        {
            get => GetPropertyValue(_RedirectClipboard);
            set => SetPropertyValue(_RedirectClipboard, value);
        }

        public bool RedirectSmartCards
        {
            get => GetPropertyValue(_RedirectSmartCards);
            set => SetPropertyValue(_RedirectSmartCards, value);
        }

        public bool RedirectPorts
        {
            get => GetPropertyValue(_RedirectPorts);
            set => SetPropertyValue(_RedirectPorts, value);
        }

        public bool RedirectDevices
        {
            get => GetPropertyValue(_RedirectDevices);
            set => SetPropertyValue(_RedirectDevices, value);
        }

        public bool RedirectPOSDevices
        {
            get => GetPropertyValue(_RedirectPOSDevices);
            set => SetPropertyValue(_RedirectPOSDevices, value);
        }

        public bool RedirectDrives
        {
            get => GetPropertyValue(_RedirectDrives);
            set => SetPropertyValue(_RedirectDrives, value);
        }

        public string Drives
        {
            get => GetPropertyValue(_Drives);
            set => SetPropertyValue(_Drives, value);
        }

        public string Printers
        {
            get => GetPropertyValue(_Printers);
            set => SetPropertyValue(_Printers, value);
        }

        public bool RedirectWebAuthn
        {
            get => GetPropertyValue(_RedirectWebAuthn);
            set => SetPropertyValue(_RedirectWebAuthn, value);
        }

        public string RemoteAssistanceFilePath
        {
            get => GetPropertyValue(_RemoteAssistanceFilePath);
            set => SetPropertyValue(_RemoteAssistanceFilePath, value);
        }

        public bool UseMultiMon
        {
            get => GetPropertyValue(_UseMultiMon);
            set => SetPropertyValue(_UseMultiMon, value);
        }

        public bool UseExternalProcess
        {
            get => GetPropertyValue(_UseExternalProcess);
            set => SetPropertyValue(_UseExternalProcess, value);
        }

        public string ExternalProcessSelectedScreens
        {
            get => GetPropertyValue(_ExternalProcessSelectedScreens);
            set => SetPropertyValue(_ExternalProcessSelectedScreens, value);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Merges this class's descriptors over the inherited ones and registers the result. The
        /// merge happens once per process, and every later instance only re-points
        /// RegisteredProperties and RegisteredPasswordProperties at the cached maps.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Base registration runs first; the two assignments below then replace whatever the
            // base set in RegisteredProperties and RegisteredPasswordProperties.
            base.InitializeProperties();

            // Builds the merged map only while the hiding static field is still null. The static
            // constructor leaves it null, so the first instance builds it and later instances
            // reuse it.
            if (AllProperties == null)
            {
                // Copies the base map into a new dictionary, so the inherited
                // RoyalConnection.AllProperties is never changed by this merge.
                var fullListProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                foreach (var kvp in LocalProperties.ToList())
                {
                    // Indexer assignment overwrites an inherited entry with the same name instead
                    // of throwing, as Add would. If base and local maps both held a key, the local
                    // descriptor would win.
                    fullListProperties[kvp.Key] = kvp.Value;
                }

                AllProperties = fullListProperties;
            }
            // The same merged instance is shared by every RoyalRDSConnection, so a change to its
            // contents would be seen by all of them.
            RegisteredProperties = AllProperties;
            
            if (PasswordProperties == null)
            {
                // Same copy-then-overlay merge for password descriptors, leaving
                // RoyalConnection.PasswordProperties untouched.
                var fullListPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var kvp in LocalPasswordProperties.ToList())
                {
                    fullListPasswordProperties[kvp.Key] = kvp.Value;
                }

                PasswordProperties = fullListPasswordProperties;
            }
            // Registers the merged password map, which includes the gateway password, gateway
            // access token and proxy password descriptors.
            RegisteredPasswordProperties = PasswordProperties;
        }
        #endregion
        #region Constructor (Static)

        /// <summary>
        /// Runs once before the type is first used. It builds every descriptor, then the two local
        /// maps, then clears the merged caches. The order matters because the maps read the
        /// descriptor fields, so a map built before a descriptor would hold null for it. An
        /// exception here makes the type unusable for the rest of the process.
        /// </summary>
        static RoyalRDSConnection()
        {
            // Port descriptor: default 3389, Advanced category, and IsCommonField true, one of the
            // two common fields here along with PhysicalAddress.
            _RDPPort = new RoyalProperty<int>(nameof(RDPPort), false) { DefaultValue = 3389, Category = "Advanced", FriendlyName = "Port", SortOrder = 10, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // The Advanced-category descriptors that follow rise in sort order from 20, with some
            // numbers shared.
            _ConnectToAdministerOrConsole = new RoyalProperty<bool>(nameof(ConnectToAdministerOrConsole), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Console/Admin Session", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            _RestrictedAdminMode = new RoyalProperty<bool>(nameof(RestrictedAdminMode), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Restricted Admin Mode", SortOrder = 25, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RemoteGuardMode = new RoyalProperty<bool>(nameof(RemoteGuardMode), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Remote Guard Mode", SortOrder = 26, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // _EnableRdsAadAuth and _PasswordContainsSmartCardPin both use sort order 27, so their
            // order relative to each other is not decided by SortOrder.
            _EnableRdsAadAuth = new RoyalProperty<bool>(nameof(EnableRdsAadAuth), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Enable Entra ID Authentication", SortOrder = 27, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _PasswordContainsSmartCardPin = new RoyalProperty<bool>(nameof(PasswordContainsSmartCardPin), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Password Contains Smart Card Pin", SortOrder = 27, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AuthenticateWithSmartCard = new RoyalProperty<bool>(nameof(AuthenticateWithSmartCard), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Authenticate using a Smart Card", SortOrder = 28, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            _SessionTakeoverWarning = new RoyalProperty<bool>(nameof(SessionTakeoverWarning), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Session Takeover Warning", SortOrder = 29, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false }; 
            // Default true, so new connections start with automatic reconnect on.
            _EnableAutoReconnect = new RoyalProperty<bool>(nameof(EnableAutoReconnect), false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Automatic Reconnect Enabled", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _MaxReconnectAttempts = new RoyalProperty<int>(nameof(MaxReconnectAttempts), false) { DefaultValue = 3, Category = "Advanced", FriendlyName = "Automatic Reconnect Attempts", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Compression defaults to true, as do NetworkLevelAuthentication, TLSEncryption and
            // BitmapPersistence below; most other Advanced switches default to false.
            _Compression = new RoyalProperty<bool>(nameof(Compression), false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Compression", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AuthenticationLevel = new RoyalProperty<int>(nameof(AuthenticationLevel), false) { DefaultValue = 0, Category = "Advanced", FriendlyName = "Authentication Level", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AuthenticationPackage = new RoyalProperty<int>(nameof(AuthenticationPackage), false) { DefaultValue = 0, Category = "Advanced", FriendlyName = "Authentication Package", SortOrder = 65, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _NetworkLevelAuthentication = new RoyalProperty<bool>(nameof(NetworkLevelAuthentication), false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Network Level Authentication (NLA)", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _PromptForCredentialsOnClient = new RoyalProperty<bool>(nameof(PromptForCredentialsOnClient), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Show Windows Credential Prompt", SortOrder = 72, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // _UseCredentialManager and _TLSEncryption share sort order 75.
            _UseCredentialManager = new RoyalProperty<bool>(nameof(UseCredentialManager), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Use the Windows Credential Manager", SortOrder = 75, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _TLSEncryption = new RoyalProperty<bool>(nameof(TLSEncryption), false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Transport Layer Security (TLS)", SortOrder = 75, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowBackgroundInput = new RoyalProperty<bool>(nameof(AllowBackgroundInput), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Background Input", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GrabFocusOnConnect = new RoyalProperty<bool>(nameof(GrabFocusOnConnect), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Focus on Connect", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _BitmapPersistence = new RoyalProperty<bool>(nameof(BitmapPersistence), false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Bitmap Caching", SortOrder = 100, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _EnableGlyphCache = new RoyalProperty<bool>(nameof(EnableGlyphCache), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Enable Glyph Caching", SortOrder = 104, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Hidden descriptor with a default of true, next to the visible EnableGlyphCache,
            // which defaults to false.
            _GlyphCache = new RoyalProperty<bool>(nameof(GlyphCache), false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Glyph Caching", SortOrder = 105, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false }; 
            _PublicMode = new RoyalProperty<bool>(nameof(PublicMode), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Public Mode", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _DisableUdpTransport = new RoyalProperty<bool>(nameof(DisableUdpTransport), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Disable UDP Transport", SortOrder = 115, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Hidden string descriptor for plug-in DLLs with an empty default.
            _PlugInDlls = new RoyalProperty<string>(nameof(PlugInDlls), false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Plugin DLLs", SortOrder = 120, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _LoadBalanceInfo = new RoyalProperty<string>(nameof(LoadBalanceInfo), false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Load Balance Info", SortOrder = 130, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _KdcProxyUrl = new RoyalProperty<string>(nameof(KdcProxyUrl), false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "KDC Proxy URL", SortOrder = 131, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // _AdditionalArguments and _UseRedirectionServerName share sort order 135. In
            // LocalProperties, ExecutionMode is listed before UseRedirectionServerName, the
            // reverse of the order used here.
            _AdditionalArguments = new RoyalProperty<string>(nameof(AdditionalArguments), false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Additional Arguments", SortOrder = 135, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _UseRedirectionServerName = new RoyalProperty<bool>(nameof(UseRedirectionServerName), false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Use Redirection Server Name", SortOrder = 135, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Defaults to 1, not 0.
            _ExecutionMode = new RoyalProperty<int>(nameof(ExecutionMode), false) { DefaultValue = 1, Category = "Advanced", FriendlyName = "Execution Mode", SortOrder = 136, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _KeepAliveInterval = new RoyalProperty<int>(nameof(KeepAliveInterval), false) { DefaultValue = 0, Category = "Advanced", FriendlyName = "Keep Alive Interval", SortOrder = 140, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // _TCPACKTimeout defaults to 9 and _TCPConnectTimeout to 15, with consecutive sort
            // orders 150 and 155.
            _TCPACKTimeout = new RoyalProperty<int>(nameof(TCPACKTimeout), false) { DefaultValue = 9, Category = "Advanced", FriendlyName = "TCP ACK Timeout", SortOrder = 150, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _TCPConnectTimeout = new RoyalProperty<int>(nameof(TCPConnectTimeout), false) { DefaultValue = 15, Category = "Advanced", FriendlyName = "TCP Connect Timeout", SortOrder = 155, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Dashboard category: automatic Hyper-V, session and process information default to
            // true, performance information and credential use to false.
            _DashboardAutoHyperVInfo = new RoyalProperty<bool>(nameof(DashboardAutoHyperVInfo), false) { DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Hyper-V Information", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _DashboardHyperVPerformanceInfo = new RoyalProperty<bool>(nameof(DashboardHyperVPerformanceInfo), false) { DefaultValue = false, Category = "Dashboard", FriendlyName = "Retrieve Hyper-V Performance Information", SortOrder = 15, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _DashboardAutoSessionInfo = new RoyalProperty<bool>(nameof(DashboardAutoSessionInfo), false) { DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Session Information", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Hidden dashboard setting with a default of true.
            _DashboardAutoProcessInfo = new RoyalProperty<bool>(nameof(DashboardAutoProcessInfo), false) { DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Process Information", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _DashboardUseCredential = new RoyalProperty<bool>(nameof(DashboardUseCredential), false) { DefaultValue = false, Category = "Dashboard", FriendlyName = "Use Credentials", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Display Options begin here at sort order 0. This descriptor alone sets
            // SkipIsModifiedCheck to true.
            _PinConnectionBar = new RoyalProperty<bool>(nameof(PinConnectionBar), false) { DefaultValue = true, Category = "Display Options", FriendlyName = "Pin Connection Bar", SortOrder = 0, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
            _DoNotShowConnectionBar = new RoyalProperty<bool>(nameof(DoNotShowConnectionBar), false) { DefaultValue = false, Category = "Display Options", FriendlyName = "Do Not Show Connection Bar", SortOrder = 5, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Color depth defaults to 32; desktop width and height default to 0.
            _ColorDepth = new RoyalProperty<int>(nameof(ColorDepth), false) { DefaultValue = 32, Category = "Display Options", FriendlyName = "Color Depth", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _DesktopWidth = new RoyalProperty<int>(nameof(DesktopWidth), false) { DefaultValue = 0, Category = "Display Options", FriendlyName = "Desktop Width", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _DesktopHeight = new RoyalProperty<int>(nameof(DesktopHeight), false) { DefaultValue = 0, Category = "Display Options", FriendlyName = "Desktop Height", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Sets DefaultValueOSX to true while DefaultValue stays false, so this setting carries
            // two defaults. The same pattern appears on LocalZoom, EnableWindowsKey,
            // AllowDesktopComposition, RedirectDirectX and EnableGraphicsPipeline.
            _SmartReconnect = new RoyalProperty<bool>(nameof(SmartReconnect), false) { DefaultValue = false, DefaultValueOSX = true, Category = "Display Options", FriendlyName = "Smart Reconnect", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _SmartSizing = new RoyalProperty<bool>(nameof(SmartSizing), false) { DefaultValue = false, Category = "Display Options", FriendlyName = "Smart Sizing", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _LocalZoom = new RoyalProperty<bool>(nameof(LocalZoom), false) { DefaultValue = false, DefaultValueOSX = true, Category = "Display Options", FriendlyName = "Local Zoom", SortOrder = 55, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _UseRetinaResolution = new RoyalProperty<bool>(nameof(UseRetinaResolution), false) { DefaultValue = false, Category = "Display Options", FriendlyName = "Use Retina Resolution", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Scale factor defaults to 100. Automatic calculation, defined on the next line,
            // defaults to true.
            _ScaleFactor = new RoyalProperty<int>(nameof(ScaleFactor), false) { DefaultValue = 100, Category = "Display Options", FriendlyName = "Scale Factor", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AutomaticallyCalculateScaleFactor = new RoyalProperty<bool>(nameof(AutomaticallyCalculateScaleFactor), false) { DefaultValue = true, Category = "Display Options", FriendlyName = "Automatically calculate scale factor", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Gateway category descriptors follow; all local gateway integer codes default to 0
            // and all strings to empty.
            _GatewayMode = new RoyalProperty<int>(nameof(GatewayMode), false) { DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Mode", SortOrder = 5, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayUsageMethod = new RoyalProperty<int>(nameof(GatewayUsageMethod), false) { DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Usage Mode", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayTransportType = new RoyalProperty<int>(nameof(GatewayTransportType), false) { DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Transport Type", SortOrder = 15, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayHostName = new RoyalProperty<string>(nameof(GatewayHostName), false) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Server", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayCredentialSharing = new RoyalProperty<bool>(nameof(GatewayCredentialSharing), false) { DefaultValue = false, Category = "Gateway", FriendlyName = "Gateway Credential Sharing", SortOrder = 25, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayCredentialMode = new RoyalProperty<int>(nameof(GatewayCredentialMode), false) { DefaultValue = 0, Category = "Gateway", FriendlyName = "Logon Method", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Flagged IsIdReferenceField with a Guid.Empty default; ProxyCredentialID is the only
            // other descriptor here with that flag.
            _GatewayCredentialID = new RoyalProperty<Guid>(nameof(GatewayCredentialID), false) { DefaultValue = Guid.Empty, Category = "Gateway", FriendlyName = "Credential ID", SortOrder = 40, IsCommonField = false, IsIdReferenceField = true, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayCredentialName = new RoyalProperty<string>(nameof(GatewayCredentialName), false) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Credential Name", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _GatewayUserName = new RoyalProperty<string>(nameof(GatewayUserName), false) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Username", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // RoyalPasswordProperty takes only the name, without the extra false argument that
            // every RoyalProperty<T> here receives.
            _GatewayPassword = new RoyalPasswordProperty(nameof(GatewayPassword)) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Password", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Access-token password descriptor, also registered in LocalPasswordProperties.
            _GatewayAccessToken = new RoyalPasswordProperty(nameof(GatewayAccessToken)) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Access Token", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Placed in the General category rather than a connection-specific one, and marked
            // IsCommonField.
            _PhysicalAddress = new RoyalProperty<string>(nameof(PhysicalAddress), false) { DefaultValue = string.Empty, Category = "General", FriendlyName = "MAC Address", SortOrder = 110, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            _HyperVMode = new RoyalProperty<int>(nameof(HyperVMode), false) { DefaultValue = 0, Category = "Hyper-V", FriendlyName = "Mode", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Friendly name "Port" repeats RDPPort's, but it sits in the Hyper-V category with its
            // own default of 2179.
            _HyperVPort = new RoyalProperty<int>(nameof(HyperVPort), false) { DefaultValue = 2179, Category = "Hyper-V", FriendlyName = "Port", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _HyperVInstance = new RoyalProperty<string>(nameof(HyperVInstance), false) { DefaultValue = string.Empty, Category = "Hyper-V", FriendlyName = "Instance ID", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _HyperVEnhancedSessionMode = new RoyalProperty<bool>(nameof(HyperVEnhancedSessionMode), false) { DefaultValue = false, Category = "Hyper-V", FriendlyName = "Enhanced Session Mode", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Keyboard category; AcceleratorPassthrough and EnableConvenienceKeyForwards default
            // to true, while EnableWindowsKey also sets DefaultValueOSX.
            _AcceleratorPassthrough = new RoyalProperty<bool>(nameof(AcceleratorPassthrough), false) { DefaultValue = true, Category = "Keyboard", FriendlyName = "Accelerator Passthrough", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _EnableWindowsKey = new RoyalProperty<bool>(nameof(EnableWindowsKey), false) { DefaultValue = false, DefaultValueOSX = true, Category = "Keyboard", FriendlyName = "Windows Keys Passthrough", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _EnableConvenienceKeyForwards = new RoyalProperty<bool>(nameof(EnableConvenienceKeyForwards), false) { DefaultValue = true, Category = "Keyboard", FriendlyName = "Enable Convenience Keyboard Forwards", SortOrder = 25, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _KeyboardLayoutStr = new RoyalProperty<string>(nameof(KeyboardLayoutStr), false) { DefaultValue = string.Empty, Category = "Keyboard", FriendlyName = "Layout", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _SendUnicodeKeyboardEvents = new RoyalProperty<bool>(nameof(SendUnicodeKeyboardEvents), false) { DefaultValue = false, Category = "Keyboard", FriendlyName = "Send Key Presses as Unicode", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Performance category; the network connection type code defaults to 0 and sorts
            // first, at 5.
            _NetworkConnectionType = new RoyalProperty<int>(nameof(NetworkConnectionType), false) { DefaultValue = 0, Category = "Performance", FriendlyName = "Network Connection Type", SortOrder = 5, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // The Allow* visual-effect switches that follow default to true, except
            // AllowDesktopComposition, which defaults to false and sets DefaultValueOSX to true.
            _AllowTextCursorBlinking = new RoyalProperty<bool>(nameof(AllowTextCursorBlinking), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Text Cursor Blinking", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowMouseCursorShadow = new RoyalProperty<bool>(nameof(AllowMouseCursorShadow), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Mouse Cursor Shadow", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowWallpaper = new RoyalProperty<bool>(nameof(AllowWallpaper), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Desktop Background", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowFontSmoothing = new RoyalProperty<bool>(nameof(AllowFontSmoothing), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Font Smoothing", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowDesktopComposition = new RoyalProperty<bool>(nameof(AllowDesktopComposition), false) { DefaultValue = false, DefaultValueOSX = true, Category = "Performance", FriendlyName = "Desktop Composition (Aero)", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowFullWindowDrag = new RoyalProperty<bool>(nameof(AllowFullWindowDrag), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Show Window Contents while Dragging", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowMenuAnimations = new RoyalProperty<bool>(nameof(AllowMenuAnimations), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Menu Animations", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AllowThemes = new RoyalProperty<bool>(nameof(AllowThemes), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Visual Styles", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectDirectX = new RoyalProperty<bool>(nameof(RedirectDirectX), false) { DefaultValue = false, DefaultValueOSX = true, Category = "Performance", FriendlyName = "DirectX", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _EnableHardwareMode = new RoyalProperty<bool>(nameof(EnableHardwareMode), false) { DefaultValue = false, Category = "Performance", FriendlyName = "Hardware Acceleration", SortOrder = 92, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _BandwidthDetection = new RoyalProperty<bool>(nameof(BandwidthDetection), false) { DefaultValue = true, Category = "Performance", FriendlyName = "Bandwidth Detection", SortOrder = 95, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _EnableGraphicsPipeline = new RoyalProperty<bool>(nameof(EnableGraphicsPipeline), false) { DefaultValue = false, DefaultValueOSX = true, Category = "Performance", FriendlyName = "Graphics Pipeline", SortOrder = 97, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Cache size defaults to 0 and sorts last in Performance, at 99.
            _CacheSize = new RoyalProperty<int>(nameof(CacheSize), false) { DefaultValue = 0, Category = "Performance", FriendlyName = "Cache Size", SortOrder = 99, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Program category: program, working directory and maximize, followed by the RemoteApp
            // program at 50 in the same category.
            _StartProgram = new RoyalProperty<string>(nameof(StartProgram), false) { DefaultValue = string.Empty, Category = "Program", FriendlyName = "Program", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _WorkDir = new RoyalProperty<string>(nameof(WorkDir), false) { DefaultValue = string.Empty, Category = "Program", FriendlyName = "Working Directory", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _MaximizeShell = new RoyalProperty<bool>(nameof(MaximizeShell), false) { DefaultValue = false, Category = "Program", FriendlyName = "Maximize", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            _RemoteAppProgram = new RoyalProperty<string>(nameof(RemoteAppProgram), false) { DefaultValue = string.Empty, Category = "Program", FriendlyName = "Remote App Program", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Proxy Settings category; proxy mode and credential mode default to 0, so by default
            // GetEffectiveProxyCredential returns null.
            _ProxyMode = new RoyalProperty<int>(nameof(ProxyMode), false) { DefaultValue = 0, Category = "Proxy Settings", FriendlyName = "Proxy Mode", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ProxyServer = new RoyalProperty<string>(nameof(ProxyServer), false) { DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Proxy Server", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // Proxy port default of 8080.
            _ProxyPort = new RoyalProperty<int>(nameof(ProxyPort), false) { DefaultValue = 8080, Category = "Proxy Settings", FriendlyName = "Proxy Port", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ProxyCredentialMode = new RoyalProperty<int>(nameof(ProxyCredentialMode), false) { DefaultValue = 0, Category = "Proxy Settings", FriendlyName = "Credential Mode", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ProxyUserName = new RoyalProperty<string>(nameof(ProxyUserName), false) { DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Proxy Username", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ProxyPassword = new RoyalPasswordProperty(nameof(ProxyPassword)) { DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Proxy Password", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ProxyCredentialName = new RoyalProperty<string>(nameof(ProxyCredentialName), false) { DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Credential Name", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ProxyCredentialID = new RoyalProperty<Guid>(nameof(ProxyCredentialID), false) { DefaultValue = Guid.Empty, Category = "Proxy Settings", FriendlyName = "Credential ID", SortOrder = 80, IsCommonField = false, IsIdReferenceField = true, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Redirection category; only RedirectClipboard, at sort order 40, defaults to true.
            _AudioRedirectionMode = new RoyalProperty<int>(nameof(AudioRedirectionMode), false) { DefaultValue = 0, Category = "Redirection", FriendlyName = "Audio", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _AudioCaptureRedirectionMode = new RoyalProperty<bool>(nameof(AudioCaptureRedirectionMode), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "Record Audio from this Computer", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectPrinters = new RoyalProperty<bool>(nameof(RedirectPrinters), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "Printers", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectClipboard = new RoyalProperty<bool>(nameof(RedirectClipboard), false) { DefaultValue = true, Category = "Redirection", FriendlyName = "Clipboard", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectSmartCards = new RoyalProperty<bool>(nameof(RedirectSmartCards), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "Smart Cards", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectPorts = new RoyalProperty<bool>(nameof(RedirectPorts), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "Ports", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectDevices = new RoyalProperty<bool>(nameof(RedirectDevices), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "Devices", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectPOSDevices = new RoyalProperty<bool>(nameof(RedirectPOSDevices), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "POS Devices", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectDrives = new RoyalProperty<bool>(nameof(RedirectDrives), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "Drives", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _Drives = new RoyalProperty<string>(nameof(Drives), false) { DefaultValue = string.Empty, Category = "Redirection", FriendlyName = "List of Drives", SortOrder = 100, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            // List of printers is hidden, unlike the list of drives above it.
            _Printers = new RoyalProperty<string>(nameof(Printers), false) { DefaultValue = string.Empty, Category = "Redirection", FriendlyName = "List of Printers", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _RedirectWebAuthn = new RoyalProperty<bool>(nameof(RedirectWebAuthn), false) { DefaultValue = false, Category = "Redirection", FriendlyName = "WebAuthn", SortOrder = 120, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Hidden file path, alone in the Remote Assistance category.
            _RemoteAssistanceFilePath = new RoyalProperty<string>(nameof(RemoteAssistanceFilePath), false) { DefaultValue = string.Empty, Category = "Remote Assistance", FriendlyName = "File Path for Remote Assistance", SortOrder = 0, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Window Mode category; sort orders start at 15.
            _UseMultiMon = new RoyalProperty<bool>(nameof(UseMultiMon), false) { DefaultValue = false, Category = "Window Mode", FriendlyName = "Use Multiple Monitors", SortOrder = 15, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _UseExternalProcess = new RoyalProperty<bool>(nameof(UseExternalProcess), false) { DefaultValue = false, Category = "Window Mode", FriendlyName = "Use External Process", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
            _ExternalProcessSelectedScreens = new RoyalProperty<string>(nameof(ExternalProcessSelectedScreens), false) { DefaultValue = string.Empty, Category = "Window Mode", FriendlyName = "External Process Selected Screens", SortOrder = 25, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

            // Collection initializer calls Add for each entry, so a repeated key would throw here
            // and leave the type unusable. Keys come from nameof, so renaming a property renames
            // its key too. Each descriptor field must already be assigned above, or its entry
            // would hold null.
            LocalProperties = new Dictionary<string, RoyalPropertyBase>
            {
                {nameof(RDPPort), _RDPPort},
                {nameof(ConnectToAdministerOrConsole), _ConnectToAdministerOrConsole},

                {nameof(RestrictedAdminMode), _RestrictedAdminMode},
                {nameof(RemoteGuardMode), _RemoteGuardMode},
                {nameof(EnableRdsAadAuth), _EnableRdsAadAuth},
                {nameof(PasswordContainsSmartCardPin), _PasswordContainsSmartCardPin},
                {nameof(AuthenticateWithSmartCard), _AuthenticateWithSmartCard},
                {nameof(SessionTakeoverWarning), _SessionTakeoverWarning},
                {nameof(EnableAutoReconnect), _EnableAutoReconnect},
                {nameof(MaxReconnectAttempts), _MaxReconnectAttempts},
                {nameof(Compression), _Compression},
                {nameof(AuthenticationLevel), _AuthenticationLevel},
                {nameof(AuthenticationPackage), _AuthenticationPackage},
                {nameof(NetworkLevelAuthentication), _NetworkLevelAuthentication},
                {nameof(PromptForCredentialsOnClient), _PromptForCredentialsOnClient},
                {nameof(UseCredentialManager), _UseCredentialManager},
                {nameof(TLSEncryption), _TLSEncryption},
                {nameof(AllowBackgroundInput), _AllowBackgroundInput},
                {nameof(GrabFocusOnConnect), _GrabFocusOnConnect},
                {nameof(BitmapPersistence), _BitmapPersistence},
                {nameof(EnableGlyphCache), _EnableGlyphCache},
                {nameof(GlyphCache), _GlyphCache},
                {nameof(PublicMode), _PublicMode},
                {nameof(DisableUdpTransport), _DisableUdpTransport},
                {nameof(PlugInDlls), _PlugInDlls},
                {nameof(LoadBalanceInfo), _LoadBalanceInfo},
                {nameof(KdcProxyUrl), _KdcProxyUrl},
                {nameof(AdditionalArguments), _AdditionalArguments},
                {nameof(ExecutionMode), _ExecutionMode},
                {nameof(UseRedirectionServerName), _UseRedirectionServerName},
                {nameof(KeepAliveInterval), _KeepAliveInterval},
                {nameof(TCPACKTimeout), _TCPACKTimeout},
                {nameof(TCPConnectTimeout), _TCPConnectTimeout},

                {nameof(DashboardAutoHyperVInfo), _DashboardAutoHyperVInfo},
                {nameof(DashboardHyperVPerformanceInfo), _DashboardHyperVPerformanceInfo},
                {nameof(DashboardAutoSessionInfo), _DashboardAutoSessionInfo},
                {nameof(DashboardAutoProcessInfo), _DashboardAutoProcessInfo},
                {nameof(DashboardUseCredential), _DashboardUseCredential},

                {nameof(PinConnectionBar), _PinConnectionBar},
                {nameof(DoNotShowConnectionBar),  _DoNotShowConnectionBar},
                {nameof(ColorDepth), _ColorDepth},
                {nameof(DesktopWidth), _DesktopWidth},
                {nameof(DesktopHeight), _DesktopHeight},
                {nameof(SmartReconnect), _SmartReconnect},
                {nameof(SmartSizing), _SmartSizing},
                {nameof(LocalZoom), _LocalZoom},
                {nameof(UseRetinaResolution), _UseRetinaResolution},
                {nameof(ScaleFactor), _ScaleFactor},
                {nameof(AutomaticallyCalculateScaleFactor), _AutomaticallyCalculateScaleFactor},

                {nameof(GatewayMode), _GatewayMode},
                {nameof(GatewayUsageMethod), _GatewayUsageMethod},
                {nameof(GatewayTransportType), _GatewayTransportType},
                {nameof(GatewayHostName), _GatewayHostName},
                {nameof(GatewayCredentialSharing), _GatewayCredentialSharing},
                {nameof(GatewayCredentialMode), _GatewayCredentialMode},
                {nameof(GatewayCredentialID), _GatewayCredentialID},
                {nameof(GatewayCredentialName), _GatewayCredentialName},
                {nameof(GatewayUserName), _GatewayUserName},
                {nameof(GatewayPassword), _GatewayPassword},
                {nameof(GatewayAccessToken), _GatewayAccessToken},

                {nameof(PhysicalAddress), _PhysicalAddress},

                {nameof(HyperVMode), _HyperVMode},
                {nameof(HyperVPort), _HyperVPort},
                {nameof(HyperVInstance), _HyperVInstance},
                {nameof(HyperVEnhancedSessionMode), _HyperVEnhancedSessionMode},

                {nameof(AcceleratorPassthrough), _AcceleratorPassthrough},
                {nameof(EnableWindowsKey), _EnableWindowsKey},
                {nameof(EnableConvenienceKeyForwards), _EnableConvenienceKeyForwards},
                {nameof(KeyboardLayoutStr), _KeyboardLayoutStr},
                {nameof(SendUnicodeKeyboardEvents), _SendUnicodeKeyboardEvents},

                {nameof(NetworkConnectionType), _NetworkConnectionType},
                {nameof(AllowTextCursorBlinking), _AllowTextCursorBlinking},
                {nameof(AllowMouseCursorShadow), _AllowMouseCursorShadow},
                {nameof(AllowWallpaper), _AllowWallpaper},
                {nameof(AllowFontSmoothing), _AllowFontSmoothing},
                {nameof(AllowDesktopComposition), _AllowDesktopComposition},
                {nameof(AllowFullWindowDrag), _AllowFullWindowDrag},
                {nameof(AllowMenuAnimations), _AllowMenuAnimations},
                {nameof(AllowThemes), _AllowThemes},
                {nameof(RedirectDirectX), _RedirectDirectX},
                {nameof(EnableHardwareMode), _EnableHardwareMode},
                {nameof(BandwidthDetection), _BandwidthDetection},
                {nameof(EnableGraphicsPipeline), _EnableGraphicsPipeline},
                {nameof(CacheSize), _CacheSize},

                {nameof(StartProgram), _StartProgram},
                {nameof(WorkDir), _WorkDir},
                {nameof(MaximizeShell), _MaximizeShell},

                {nameof(RemoteAppProgram), _RemoteAppProgram},

                {nameof(ProxyMode), _ProxyMode},
                {nameof(ProxyServer), _ProxyServer},
                {nameof(ProxyPort), _ProxyPort},
                {nameof(ProxyCredentialMode), _ProxyCredentialMode},
                {nameof(ProxyUserName), _ProxyUserName},
                {nameof(ProxyPassword), _ProxyPassword},
                {nameof(ProxyCredentialName), _ProxyCredentialName},
                {nameof(ProxyCredentialID), _ProxyCredentialID},

                {nameof(AudioRedirectionMode), _AudioRedirectionMode},
                {nameof(AudioCaptureRedirectionMode), _AudioCaptureRedirectionMode},
                {nameof(RedirectPrinters), _RedirectPrinters},
                {nameof(RedirectClipboard), _RedirectClipboard},
                {nameof(RedirectSmartCards), _RedirectSmartCards},
                {nameof(RedirectPorts), _RedirectPorts},
                {nameof(RedirectDevices), _RedirectDevices},
                {nameof(RedirectPOSDevices), _RedirectPOSDevices},
                {nameof(RedirectDrives), _RedirectDrives},
                {nameof(Drives), _Drives},
                {nameof(Printers), _Printers},
                {nameof(RedirectWebAuthn), _RedirectWebAuthn},

                {nameof(RemoteAssistanceFilePath), _RemoteAssistanceFilePath},

                {nameof(UseMultiMon), _UseMultiMon},
                {nameof(UseExternalProcess), _UseExternalProcess},
                {nameof(ExternalProcessSelectedScreens), _ExternalProcessSelectedScreens}
            };
            // Leaves the merged map unbuilt, so the first InitializeProperties call builds it from
            // the now-complete LocalProperties.
            AllProperties = null;
            
            // Holds only the three RoyalPasswordProperty descriptors, which are also present in
            // LocalProperties. A new password setting must be added to both maps.
            LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
            {
                {nameof(GatewayPassword), _GatewayPassword},
                {nameof(GatewayAccessToken), _GatewayAccessToken},

                {nameof(ProxyPassword), _ProxyPassword}
            };
            // Like AllProperties, left null so the first instance builds the merged password map.
            PasswordProperties = null;
        }
        #endregion
    }
}
