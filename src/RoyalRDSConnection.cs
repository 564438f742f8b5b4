/*
 * Represents a remote desktop connection entry as a large set of typed settings, plus derived
 * values for list display and for building credentials. Each setting pairs a public property with
 * a static RoyalProperty descriptor that holds its default, category, display name and sort order,
 * and each read or write goes through GetPropertyValue or SetPropertyValue with that descriptor.
 * InitializeProperties, called from the constructor, merges this class's descriptors with the
 * RoyalConnection ones into static tables that are built on first need, then assigns those tables
 * to the instance. The Effective* members decide, setting by setting, whether gateway values come
 * from this connection's own Gateway* fields or from a RoyalRDSGateway looked up in Store by
 * RDSGatewayID. The two credential methods turn a logon-mode number into a CredentialInfo task, or
 * into null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CytaTro;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
/// This is an RDS connection.
/// </summary>
    public class RoyalRDSConnection : RoyalConnection
    {
        #region Constructor ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Create a new instance of this class.
        /// </summary>
        /// <param name="royalStore">The store where this document belongs to, can be null.</param>
        public RoyalRDSConnection(RoyalStore royalStore) : base(royalStore)
        {
            // Runs after the base constructor, so this class's merged property tables are in place
            // before any caller can read or write a setting on the new instance.
            // InitializeProperties is virtual, so a further override in a subclass would run here
            // as well.
            InitializeProperties();
        }

        #endregion

        #region Basic RoyalObject Properties ----------------------------------------------------------------------------

        /// <summary>
        /// Type key returned by ObjectType and appended to ObjectTypeHierarchy. Because it is a
        /// const, its value is compiled into any code that refers to it.
        /// </summary>
        public const string ObjectTypeName = "RoyalRDSConnection";

        public override string ObjectType => ObjectTypeName;

        /// <summary>
        /// Long display name returned by ObjectTypeFull.
        /// </summary>
        public const string ObjectTypeFullName = "Remote Desktop Connection";

        public override string ObjectTypeFull => ObjectTypeFullName;

        /// <summary>
        /// Also returned by ListInfoConnectionType when HyperVMode is 0, so plain connections and
        /// the short type name show the same text.
        /// </summary>
        public const string ObjectTypeShortName = "Remote Desktop";

        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Extends the parent's path with this type's key. If the base returns "A/B", this yields
        /// "A/B/RoyalRDSConnection". Whatever the base returns is used unchanged as the prefix.
        /// </summary>
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

        #endregion

        #region Basic RoyalObjectSubItem Properties ---------------------------------------------------------------------

        /// <summary>
        /// Renders the stored port with int.ToString, so the default shows as "3389". No range
        /// check is applied, so a stored 0 or a negative value is shown as it is.
        /// </summary>
        protected override string ListInfoPortString => RDPPort.ToString();

        /// <summary>
        /// Passes the stored MAC Address text through unchanged; it is empty by default.
        /// </summary>
        protected override string ListInfoPhysicalAddressString => PhysicalAddress;

        /// <summary>
        /// Tests only whether an endpoint ID is set, not whether that endpoint still exists. A
        /// non-empty ID that points to a trashed endpoint still reports true here, while
        /// EffectiveManagementEndpointName returns an empty name for it.
        /// </summary>
        protected override string ListInfoHasManagementEndpoint => (ManagementEndpointID != Guid.Empty).ToHumanReadableString();

        protected override string ListInfoManagementEndpointName => EffectiveManagementEndpointName;

        /// <summary>
        /// A whitespace-only host name counts as no gateway, because the effective name is trimmed
        /// before its length is checked. For example, "  " trims to length 0 and reports false,
        /// while "gw" reports true. The name follows the same own-versus-referenced choice as
        /// EffectiveRDSGatewayHostName.
        /// </summary>
        protected override string ListInfoHasRemoteDesktopGateway => (EffectiveRDSGatewayHostName.Trim().Length > 0).ToHumanReadableString();

        /// <summary>
        /// Shows the same effective host name that the gateway flag above is based on, so the two
        /// list columns always agree.
        /// </summary>
        protected override string ListInfoRemoteDesktopGatewayHostName => EffectiveRDSGatewayHostName;

        protected override string ListInfoRemoteDesktopGatewayUsage
        {
            get
            {
                // Maps the effective usage number to a label: 0 gives "Never", 1 gives "Always"
                // and 2 gives "On Demand". Any other value, including a negative one, falls to the
                // default and yields an empty string rather than throwing.
                switch (EffectiveRDSGatewayUsageMethod)
                {
                    case 0:
                        return "Never";

                    case 1:
                        return "Always";

                    case 2:
                        return "On Demand";

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Resolves the display name of the referenced management endpoint, or returns an empty
        /// string when no endpoint can be found.
        /// </summary>
        public string EffectiveManagementEndpointName
        {
            get
            {
                // Starts empty, so every path that fails to find an endpoint returns string.Empty
                // and never null.
                var name = string.Empty;
                // Guid.Empty means no reference is set, so the store lookup is skipped entirely.
                if (ManagementEndpointID != Guid.Empty)
                {
                    // Trashed objects are excluded from the lookup, and the type pattern rejects a
                    // hit of any other type. An ID that now names a deleted endpoint, or a
                    // different kind of object, therefore leaves the name empty.
                    if (Store.GetObjectByID(ManagementEndpointID, ObjectScopes.ExcludeTrashcan) is RoyalManagementEndpoint one)
                    {
                        name = one.Name;
                    }
                }

                return name;
            }
        }

        protected override string ListInfoConnectionType
        {
            get
            {
                // HyperVMode picks the label: 0 gives the short type name "Remote Desktop", 1
                // gives "Hyper-V Host" and 2 gives "Hyper-V Instance". Any other value matches no
                // case and reaches the empty-string return below.
                switch (HyperVMode)
                {
                    case 0:
                        return ObjectTypeShortName;

                    case 1:
                        return "Hyper-V Host";

                    case 2:
                        return "Hyper-V Instance";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Fixed rank that this type reports when object types are ordered.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 1100;

        /// <summary>
        /// Provide RDGateway settings for this (or parent) connection.
        /// Do not check the RDGateway usage mode. Only return the right object.
        /// </summary>
        public RoyalRDSGateway EffectiveRDSGateway
        {
            get
            {
                // Starts as null, which is also the result whenever no referenced gateway applies
                // or none can be found.
                RoyalRDSGateway rdGateway = null;

                // A referenced gateway applies when RDSGatewayFromParent is set or when
                // GatewayMode is 1. In every other case this getter returns null, and the
                // Effective* getters use the connection's own Gateway* fields. The getters for
                // transport type, host name, credential sharing, credential mode, credential ID,
                // credential name, user name, password and access token all repeat this same
                // two-part test. Changing the rule therefore means changing it in each of them.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    // An empty RDSGatewayID leaves the result null without a store lookup.
                    if (RDSGatewayID != Guid.Empty)
                    {
                        // The as-cast yields null both when nothing with that ID exists outside
                        // the trash and when the ID belongs to an object of another type, so
                        // callers cannot tell these cases apart. Each call repeats the lookup; the
                        // result is not cached.
                        rdGateway = Store.GetObjectByID(RDSGatewayID, ObjectScopes.ExcludeTrashcan) as RoyalRDSGateway;
                    }
                }

                return rdGateway;
            }
        }

        /// <summary>
        /// Provide the effective UsageMethod for this (or referenced) RDS gateway settings for this (or parent) connection.
        /// </summary>
        public int EffectiveRDSGatewayUsageMethod
        {
            get
            {
                // Unlike the other Effective* getters, this one tests only RDSGatewayFromParent,
                // ignores GatewayMode and never reads the referenced RoyalRDSGateway. With
                // RDSGatewayFromParent set it returns RDSGatewayUsageMode. Otherwise it returns
                // the connection's own GatewayUsageMethod, even when GatewayMode is 1.
                if (RDSGatewayFromParent)
                {
                    return RDSGatewayUsageMode;
                }

                return GatewayUsageMethod;
            }
        }

        /// <summary>
        /// Provide the effective GatewayTransportType for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public int EffectiveRDSGatewayTransportType
        {
            get
            {
                // Follows the shared rule: when a referenced gateway is in effect, its transport
                // type is returned; otherwise the connection's own GatewayTransportType is
                // returned.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    // Reads EffectiveRDSGateway once into a local, so its store lookup runs once
                    // for this getter rather than twice.
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayTransportType;
                    }

                    // A referenced gateway is in effect but could not be found. The getter returns
                    // 0 instead of falling back to the connection's own GatewayTransportType, and
                    // 0 equals that field's declared default.
                    return 0;
                }

                return GatewayTransportType;
            }
        }

        /// <summary>
        /// Provide the effective GatewayHostName for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public string EffectiveRDSGatewayHostName
        {
            get
            {
                // With a referenced gateway in effect, the connection's own GatewayHostName is
                // ignored even when it is filled in.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayHostName;
                    }

                    // A missing referenced gateway yields an empty host name, which
                    // ListInfoHasRemoteDesktopGateway then reports as no gateway. The connection's
                    // own host name is not used as a fallback.
                    return string.Empty;
                }

                return GatewayHostName;
            }
        }

        /// <summary>
        /// Provide the effective GatewayCredentialSharing for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public bool EffectiveRDSGatewayCredentialSharing
        {
            get
            {
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    // Short-circuit evaluation returns false when the referenced gateway cannot be
                    // found, so GatewayCredentialSharing is read only from a non-null object.
                    return gateway != null && gateway.GatewayCredentialSharing;
                }

                // Used only when no referenced gateway applies; this is the connection's own flag,
                // which defaults to false.
                return GatewayCredentialSharing;
            }
        }

        /// <summary>
        /// Provide the effective GatewayCredentialMode for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public int EffectiveRDSGatewayCredentialMode
        {
            get
            {
                // The result selects the branch taken in GetEffectiveRdsGatewayCredential, so
                // changing this rule changes which credential a gateway connection receives.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayCredentialMode;
                    }

                    // Returning 0 for a missing referenced gateway means
                    // GetEffectiveRdsGatewayCredential matches no case and returns null.
                    return 0;
                }

                return GatewayCredentialMode;
            }
        }

        /// <summary>
        /// Provide the effective GatewayCredentialID for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public Guid EffectiveRDSGatewayCredentialID
        {
            get
            {
                // Same own-versus-referenced choice; the ID found here is the key for the mode-4
                // lookup in GetEffectiveRdsGatewayCredential.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayCredentialID;
                    }

                    // Reached only when the referenced gateway is missing. In that case
                    // EffectiveRDSGatewayCredentialMode is 0 as well, so
                    // GetEffectiveRdsGatewayCredential never uses this ID.
                    return Guid.Empty;
                }

                return GatewayCredentialID;
            }
        }

        /// <summary>
        /// Provide the effective GatewayCredentialName for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public string EffectiveRDSGatewayCredentialName
        {
            get
            {
                // Supplies the name used by the mode-5 lookup in GetEffectiveRdsGatewayCredential.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayCredentialName;
                    }

                    // An empty name for a missing gateway; the matching credential mode is then 0,
                    // so the name is not looked up.
                    return string.Empty;
                }

                return GatewayCredentialName;
            }
        }

        /// <summary>
        /// Provide the effective GatewayUserName for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public string EffectiveRDSGatewayUserName
        {
            get
            {
                // Supplies the user name that mode 3 of GetEffectiveRdsGatewayCredential puts into
                // the new CredentialInfo.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayUserName;
                    }

                    return string.Empty;
                }

                // The connection's own gateway user name, which defaults to an empty string.
                return GatewayUserName;
            }
        }

        /// <summary>
        /// Provide the effective GatewayPassword for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public string EffectiveRDSGatewayPassword
        {
            get
            {
                // Supplies the password for mode 3 of GetEffectiveRdsGatewayCredential. When a
                // referenced gateway applies, it comes from that gateway's GatewayPassword rather
                // than this connection's.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayPassword;
                    }

                    return string.Empty;
                }

                // Reads the connection's own value through its RoyalPasswordProperty descriptor.
                return GatewayPassword;
            }
        }

        /// <summary>
        /// Provide the effective GatewayAccessToken for this RDS gateway settings for this (or parent) connection.
        /// </summary>
        public string EffectiveRDSGatewayAccessToken
        {
            get
            {
                // Follows the same own-versus-referenced rule. Neither credential method in this
                // class reads the access token.
                if (RDSGatewayFromParent ||
                    GatewayMode == 1)
                {
                    var gateway = EffectiveRDSGateway;
                    if (gateway != null)
                    {
                        return gateway.GatewayAccessToken;
                    }

                    // An empty token when a referenced gateway applies but cannot be found,
                    // mirroring the other string getters.
                    return string.Empty;
                }

                return GatewayAccessToken;
            }
        }

        /// <summary>
        /// Turns the effective gateway logon mode into a credential task. Modes 1 and 3 build a
        /// CredentialInfo directly and wrap it in a completed task. Modes 4 and 5 look up a
        /// RoyalCredential by ID or by name and pass it to
        /// ResolveDynamicCredentialInBackgroundIfNeeded. Any other mode, or a failed lookup,
        /// returns a null Task rather than a task holding null, so callers must check the returned
        /// reference before awaiting it.
        /// </summary>
        public Task<CredentialInfo> GetEffectiveRdsGatewayCredential(CredentialInfo effectiveConnectionCredential)
        {
            // The mode comes from EffectiveRDSGatewayCredentialMode, so with a referenced gateway
            // in effect it is that gateway's mode, not this connection's GatewayCredentialMode.
            switch (EffectiveRDSGatewayCredentialMode)
            {
                case 1:
                    // Mode 1 reuses the connection credential passed in: its user name, password
                    // and CredentialID are copied, and the two middle fields are left empty. This
                    // is the only case that reads the argument, so only here does a null argument
                    // throw a NullReferenceException.
                    return Task.FromResult<CredentialInfo>(new CredentialInfo(
                        effectiveConnectionCredential.Username,
                        effectiveConnectionCredential.Password,
                        string.Empty,
                        string.Empty,
                        effectiveConnectionCredential.CredentialID));

                case 3:
                    // Mode 3 uses the effective gateway user name and password, taken from the
                    // referenced gateway or from this connection by the shared rule, and passes
                    // Guid.Empty as the credential ID.
                    return Task.FromResult<CredentialInfo>(new CredentialInfo(
                        EffectiveRDSGatewayUserName,
                        EffectiveRDSGatewayPassword,
                        string.Empty,
                        string.Empty,
                        Guid.Empty));

                case 4:
                    // Mode 4 looks up a stored credential by the effective credential ID, skipping
                    // trashed objects. If nothing is found, or the object is not a
                    // RoyalCredential, control breaks out of the switch and the method returns
                    // null.
                    if (Store.GetObjectByID(EffectiveRDSGatewayCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential credential)
                    {
                        // Both boolean arguments are fixed here, and the proxy method passes the
                        // same pair, so both resolve stored credentials the same way.
                        return ResolveDynamicCredentialInBackgroundIfNeeded(credential, false, true);
                    }

                    break;

                case 5:
                    // Mode 5 does the same lookup by the effective credential name through
                    // GetObjectByName; a missing match or one of the wrong type also ends in null.
                    if (Store.GetObjectByName(EffectiveRDSGatewayCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credentialByName)
                    {
                        return ResolveDynamicCredentialInBackgroundIfNeeded(credentialByName, false, true);
                    }

                    break;
            }

            // Reached for modes 0 and 2, for any unlisted value, and after a failed mode-4 or
            // mode-5 lookup. With default settings GatewayCredentialMode is 0, so this is the
            // usual result.
            return null;
        }

        /// <summary>
        /// Uses the same scheme as the gateway method but is keyed on this connection's
        /// ProxyCredentialMode, with the numbering shifted down by one. Here 2 means explicit user
        /// name and password, 3 means lookup by ID and 4 means lookup by name, where the gateway
        /// method uses 3, 4 and 5. Proxy values always come from this connection's own fields and
        /// never from a referenced gateway.
        /// </summary>
        public Task<CredentialInfo> GetEffectiveProxyCredential(CredentialInfo effectiveConnectionCredential)
        {
            // Read directly from this connection; unlike the gateway mode, there is no effective
            // or referenced variant.
            switch (ProxyCredentialMode)
            {
                case 1:
                    // Mode 1 copies user name, password and credential ID from the argument, which
                    // must be non-null for this case alone.
                    return Task.FromResult<CredentialInfo>(new CredentialInfo(
                        effectiveConnectionCredential.Username,
                        effectiveConnectionCredential.Password,
                        string.Empty,
                        string.Empty,
                        effectiveConnectionCredential.CredentialID));

                case 2:
                    // Mode 2 pairs ProxyUserName with ProxyPassword, leaves the middle fields
                    // empty and passes Guid.Empty as the credential ID.
                    return Task.FromResult<CredentialInfo>(new CredentialInfo(
                        ProxyUserName,
                        ProxyPassword,
                        string.Empty,
                        string.Empty,
                        Guid.Empty));

                case 3:
                    // Mode 3 resolves ProxyCredentialID against the store, excluding trashed
                    // objects. A miss or a non-credential object breaks out of the switch and
                    // returns null.
                    if (Store.GetObjectByID(ProxyCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential credential)
                    {
                        return ResolveDynamicCredentialInBackgroundIfNeeded(credential, false, true);
                    }

                    break;

                case 4:
                    // Mode 4 resolves ProxyCredentialName the same way, by name instead of by ID.
                    if (Store.GetObjectByName(ProxyCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credentialByName)
                    {
                        return ResolveDynamicCredentialInBackgroundIfNeeded(credentialByName, false, true);
                    }

                    break;
            }

            // Mode 0, which is ProxyCredentialMode's declared default, any unlisted mode and any
            // failed lookup all return a null Task. With default settings this method therefore
            // returns null.
            return null;
        }

        #endregion

        #region Public Properties ---------------------------------------------------------------------------------------

        /// <summary>
        /// The public property only forwards to GetPropertyValue and SetPropertyValue with its
        /// static descriptor, as the other settings do. The descriptor, not a backing field,
        /// therefore supplies the default of 3389.
        /// </summary>
        public int RDPPort { get => GetPropertyValue(_RDPPort); set => SetPropertyValue(_RDPPort, value); }

        /// <summary>
        /// Keyed by nameof(RDPPort), so renaming the property also renames the key under which it
        /// is registered in LocalProperties. The same holds for every descriptor built with nameof.
        /// IsCommonField is set here and on PhysicalAddress.
        /// </summary>
        static readonly RoyalProperty<int> _RDPPort = new RoyalProperty<int>(nameof(RDPPort), false)
        {
            DefaultValue = 3389, Category = "Advanced", FriendlyName = "Port", SortOrder = 10, IsCommonField = true
        };

        public bool ConnectToAdministerOrConsole
        {
            get => GetPropertyValue(_ConnectToAdministerOrConsole);
            set => SetPropertyValue(_ConnectToAdministerOrConsole, value);
        }

        /// <summary>
        /// Boolean setting with a default of false; like every descriptor in this class, it appears
        /// in the Advanced group only through its Category string.
        /// </summary>
        static readonly RoyalProperty<bool> _ConnectToAdministerOrConsole = new RoyalProperty<bool>(nameof(ConnectToAdministerOrConsole), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Console/Admin Session", SortOrder = 20
        };

        public bool RestrictedAdminMode
        {
            get => GetPropertyValue(_RestrictedAdminMode);
            set => SetPropertyValue(_RestrictedAdminMode, value);
        }

        /// <summary>
        /// Off by default; it sorts between the console session setting (20) and RemoteGuardMode
        /// (26).
        /// </summary>
        static readonly RoyalProperty<bool> _RestrictedAdminMode = new RoyalProperty<bool>(nameof(RestrictedAdminMode), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Restricted Admin Mode", SortOrder = 25
        };

        public bool RemoteGuardMode
        {
            get => GetPropertyValue(_RemoteGuardMode);
            set => SetPropertyValue(_RemoteGuardMode, value);
        }

        /// <summary>
        /// Off by default; an independent flag, and nothing in this class ties it to
        /// RestrictedAdminMode.
        /// </summary>
        static readonly RoyalProperty<bool> _RemoteGuardMode = new RoyalProperty<bool>(nameof(RemoteGuardMode), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Remote Guard Mode", SortOrder = 26
        };

        public bool EnableRdsAadAuth
        {
            get => GetPropertyValue(_EnableRdsAadAuth);
            set => SetPropertyValue(_EnableRdsAadAuth, value);
        }

        /// <summary>
        /// SortOrder 27 is shared with PasswordContainsSmartCardPin, so these two settings tie
        /// within the Advanced category.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableRdsAadAuth = new RoyalProperty<bool>(nameof(EnableRdsAadAuth), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Enable Entra ID Authentication", SortOrder = 27
        };

        public bool PasswordContainsSmartCardPin
        {
            get => GetPropertyValue(_PasswordContainsSmartCardPin);
            set => SetPropertyValue(_PasswordContainsSmartCardPin, value);
        }

        /// <summary>
        /// Shares SortOrder 27 with EnableRdsAadAuth; its display name reads "Smart Card Pin".
        /// </summary>
        static readonly RoyalProperty<bool> _PasswordContainsSmartCardPin = new RoyalProperty<bool>(nameof(PasswordContainsSmartCardPin), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Password Contains Smart Card Pin", SortOrder = 27
        };

        public bool AuthenticateWithSmartCard
        {
            get => GetPropertyValue(_AuthenticateWithSmartCard);
            set => SetPropertyValue(_AuthenticateWithSmartCard, value);
        }

        /// <summary>
        /// Stored separately from PasswordContainsSmartCardPin, and no code here keeps the two
        /// flags consistent.
        /// </summary>
        static readonly RoyalProperty<bool> _AuthenticateWithSmartCard = new RoyalProperty<bool>(nameof(AuthenticateWithSmartCard), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Authenticate using a Smart Card", SortOrder = 28
        };

        public bool SessionTakeoverWarning
        {
            get => GetPropertyValue(_SessionTakeoverWarning);
            set => SetPropertyValue(_SessionTakeoverWarning, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _SessionTakeoverWarning = new RoyalProperty<bool>(nameof(SessionTakeoverWarning), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Session Takeover Warning", SortOrder = 29
        };

        public bool EnableAutoReconnect
        {
            get => GetPropertyValue(_EnableAutoReconnect);
            set => SetPropertyValue(_EnableAutoReconnect, value);
        }

        /// <summary>
        /// On by default, unlike most Advanced flags; MaxReconnectAttempts holds the companion
        /// count.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableAutoReconnect = new RoyalProperty<bool>(nameof(EnableAutoReconnect), false)
        {
            DefaultValue = true, Category = "Advanced", FriendlyName = "Automatic Reconnect Enabled", SortOrder = 30
        };

        public int MaxReconnectAttempts
        {
            get => GetPropertyValue(_MaxReconnectAttempts);
            set => SetPropertyValue(_MaxReconnectAttempts, value);
        }

        /// <summary>
        /// Defaults to 3. The setter passes any int through, including 0 or a negative value; no
        /// range is enforced in this class.
        /// </summary>
        static readonly RoyalProperty<int> _MaxReconnectAttempts = new RoyalProperty<int>(nameof(MaxReconnectAttempts), false)
        {
            DefaultValue = 3, Category = "Advanced", FriendlyName = "Automatic Reconnect Attempts", SortOrder = 40
        };

        public bool Compression { get => GetPropertyValue(_Compression); set => SetPropertyValue(_Compression, value); }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _Compression = new RoyalProperty<bool>(nameof(Compression), false)
        {
            DefaultValue = true, Category = "Advanced", FriendlyName = "Compression", SortOrder = 50
        };

        public int AuthenticationLevel
        {
            get => GetPropertyValue(_AuthenticationLevel);
            set => SetPropertyValue(_AuthenticationLevel, value);
        }

        /// <summary>
        /// Stored as a plain int with a default of 0; this class attaches no meaning to the
        /// individual values.
        /// </summary>
        static readonly RoyalProperty<int> _AuthenticationLevel = new RoyalProperty<int>(nameof(AuthenticationLevel), false)
        {
            DefaultValue = 0, Category = "Advanced", FriendlyName = "Authentication Level", SortOrder = 60
        };

        public int AuthenticationPackage
        {
            get => GetPropertyValue(_AuthenticationPackage);
            set => SetPropertyValue(_AuthenticationPackage, value);
        }

        /// <summary>
        /// Int setting with a default of 0, sorted right after AuthenticationLevel.
        /// </summary>
        static readonly RoyalProperty<int> _AuthenticationPackage = new RoyalProperty<int>(nameof(AuthenticationPackage), false)
        {
            DefaultValue = 0, Category = "Advanced", FriendlyName = "Authentication Package", SortOrder = 65
        };

        public bool NetworkLevelAuthentication
        {
            get => GetPropertyValue(_NetworkLevelAuthentication);
            set => SetPropertyValue(_NetworkLevelAuthentication, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _NetworkLevelAuthentication = new RoyalProperty<bool>(nameof(NetworkLevelAuthentication), false)
        {
            DefaultValue = true, Category = "Advanced", FriendlyName = "Network Level Authentication (NLA)", SortOrder = 70
        };

        public bool PromptForCredentialsOnClient
        {
            get => GetPropertyValue(_PromptForCredentialsOnClient);
            set => SetPropertyValue(_PromptForCredentialsOnClient, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _PromptForCredentialsOnClient = new RoyalProperty<bool>(nameof(PromptForCredentialsOnClient), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Show Windows Credential Prompt", SortOrder = 72
        };

        public bool UseCredentialManager
        {
            get => GetPropertyValue(_UseCredentialManager);
            set => SetPropertyValue(_UseCredentialManager, value);
        }

        /// <summary>
        /// SortOrder 75 is shared with TLSEncryption.
        /// </summary>
        static readonly RoyalProperty<bool> _UseCredentialManager = new RoyalProperty<bool>(nameof(UseCredentialManager), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Use the Windows Credential Manager", SortOrder = 75
        };

        public bool TLSEncryption { get => GetPropertyValue(_TLSEncryption); set => SetPropertyValue(_TLSEncryption, value); }

        /// <summary>
        /// On by default and shares SortOrder 75 with UseCredentialManager.
        /// </summary>
        static readonly RoyalProperty<bool> _TLSEncryption = new RoyalProperty<bool>(nameof(TLSEncryption), false)
        {
            DefaultValue = true, Category = "Advanced", FriendlyName = "Transport Layer Security (TLS)", SortOrder = 75
        };

        public int MinimumTLSVersion
        {
            get => GetPropertyValue(_MinimumTLSVersion);
            set => SetPropertyValue(_MinimumTLSVersion, value);
        }

        /// <summary>
        /// Int with a default of 0; no mapping of its values is defined here.
        /// </summary>
        static readonly RoyalProperty<int> _MinimumTLSVersion = new RoyalProperty<int>(nameof(MinimumTLSVersion), false)
        {
            DefaultValue = 0, Category = "Advanced", FriendlyName = "Minimum TLS Version", SortOrder = 77
        };

        public bool AllowBackgroundInput
        {
            get => GetPropertyValue(_AllowBackgroundInput);
            set => SetPropertyValue(_AllowBackgroundInput, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowBackgroundInput = new RoyalProperty<bool>(nameof(AllowBackgroundInput), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Background Input", SortOrder = 80
        };

        public bool GrabFocusOnConnect
        {
            get => GetPropertyValue(_GrabFocusOnConnect);
            set => SetPropertyValue(_GrabFocusOnConnect, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _GrabFocusOnConnect = new RoyalProperty<bool>(nameof(GrabFocusOnConnect), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Focus on Connect", SortOrder = 90
        };

        public bool BitmapPersistence
        {
            get => GetPropertyValue(_BitmapPersistence);
            set => SetPropertyValue(_BitmapPersistence, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _BitmapPersistence = new RoyalProperty<bool>(nameof(BitmapPersistence), false)
        {
            DefaultValue = true, Category = "Advanced", FriendlyName = "Bitmap Caching", SortOrder = 100
        };

        public bool EnableGlyphCache
        {
            get => GetPropertyValue(_EnableGlyphCache);
            set => SetPropertyValue(_EnableGlyphCache, value);
        }

        /// <summary>
        /// The visible glyph setting defaults to false, while the separate hidden GlyphCache below
        /// defaults to true. They are two independently stored values.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableGlyphCache = new RoyalProperty<bool>(nameof(EnableGlyphCache), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Enable Glyph Caching", SortOrder = 104
        };

        public bool GlyphCache { get => GetPropertyValue(_GlyphCache); set => SetPropertyValue(_GlyphCache, value); }

        /// <summary>
        /// IsHiddenProperty is set; PlugInDlls, DashboardAutoProcessInfo, Printers and
        /// RemoteAssistanceFilePath are the other hidden descriptors in this class.
        /// </summary>
        static readonly RoyalProperty<bool> _GlyphCache = new RoyalProperty<bool>(nameof(GlyphCache), false)
        {
            DefaultValue = true, Category = "Advanced", FriendlyName = "Glyph Caching", SortOrder = 105, IsHiddenProperty = true
        };

        public bool PublicMode { get => GetPropertyValue(_PublicMode); set => SetPropertyValue(_PublicMode, value); }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _PublicMode = new RoyalProperty<bool>(nameof(PublicMode), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Public Mode", SortOrder = 110
        };

        public bool DisableUdpTransport
        {
            get => GetPropertyValue(_DisableUdpTransport);
            set => SetPropertyValue(_DisableUdpTransport, value);
        }

        /// <summary>
        /// Off by default, so UDP transport is not disabled unless this is set.
        /// </summary>
        static readonly RoyalProperty<bool> _DisableUdpTransport = new RoyalProperty<bool>(nameof(DisableUdpTransport), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Disable UDP Transport", SortOrder = 115
        };


        public string PlugInDlls { get => GetPropertyValue(_PlugInDlls); set => SetPropertyValue(_PlugInDlls, value); }

        /// <summary>
        /// Hidden string setting with an empty default.
        /// </summary>
        static readonly RoyalProperty<string> _PlugInDlls = new RoyalProperty<string>(nameof(PlugInDlls), false)
        {
            DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Plugin DLLs", SortOrder = 120, IsHiddenProperty = true
        };

        public string LoadBalanceInfo
        {
            get => GetPropertyValue(_LoadBalanceInfo);
            set => SetPropertyValue(_LoadBalanceInfo, value);
        }

        /// <summary>
        /// Free-text value with an empty default; it is stored as entered.
        /// </summary>
        static readonly RoyalProperty<string> _LoadBalanceInfo = new RoyalProperty<string>(nameof(LoadBalanceInfo), false)
        {
            DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Load Balance Info", SortOrder = 130
        };

        public string KdcProxyUrl
        {
            get => GetPropertyValue(_KdcProxyUrl);
            set => SetPropertyValue(_KdcProxyUrl, value);
        }

        /// <summary>
        /// Text value stored as entered; no URL validation happens in this class.
        /// </summary>
        static readonly RoyalProperty<string> _KdcProxyUrl = new RoyalProperty<string>(nameof(KdcProxyUrl), false)
        {
            DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "KDC Proxy URL", SortOrder = 131
        };

        public string AdditionalArguments
        {
            get => GetPropertyValue(_AdditionalArguments);
            set => SetPropertyValue(_AdditionalArguments, value);
        }

        /// <summary>
        /// Shares SortOrder 135 with UseRedirectionServerName.
        /// </summary>
        static readonly RoyalProperty<string> _AdditionalArguments = new RoyalProperty<string>(nameof(AdditionalArguments), false)
        {
            DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Additional Arguments", SortOrder = 135
        };

        public bool UseRedirectionServerName
        {
            get => GetPropertyValue(_UseRedirectionServerName);
            set => SetPropertyValue(_UseRedirectionServerName, value);
        }

        /// <summary>
        /// Shares SortOrder 135 with AdditionalArguments.
        /// </summary>
        static readonly RoyalProperty<bool> _UseRedirectionServerName = new RoyalProperty<bool>(nameof(UseRedirectionServerName), false)
        {
            DefaultValue = false, Category = "Advanced", FriendlyName = "Use Redirection Server Name", SortOrder = 135
        };

        public int ExecutionMode { get => GetPropertyValue(_ExecutionMode); set => SetPropertyValue(_ExecutionMode, value); }

        /// <summary>
        /// One of the few int settings whose default is not 0; it defaults to 1.
        /// </summary>
        static readonly RoyalProperty<int> _ExecutionMode = new RoyalProperty<int>(nameof(ExecutionMode), false)
        {
            DefaultValue = 1, Category = "Advanced", FriendlyName = "Execution Mode", SortOrder = 136
        };

        public int KeepAliveInterval
        {
            get => GetPropertyValue(_KeepAliveInterval);
            set => SetPropertyValue(_KeepAliveInterval, value);
        }

        /// <summary>
        /// Defaults to 0; no unit or range is defined in this class.
        /// </summary>
        static readonly RoyalProperty<int> _KeepAliveInterval = new RoyalProperty<int>(nameof(KeepAliveInterval), false)
        {
            DefaultValue = 0, Category = "Advanced", FriendlyName = "Keep Alive Interval", SortOrder = 140
        };

        public int TCPACKTimeout
        {
            get => GetPropertyValue(_TCPACKTimeout);
            set => SetPropertyValue(_TCPACKTimeout, value);
        }

        /// <summary>
        /// Defaults to 9; the value is stored without conversion or bounds.
        /// </summary>
        static readonly RoyalProperty<int> _TCPACKTimeout = new RoyalProperty<int>(nameof(TCPACKTimeout), false)
        {
            DefaultValue = 9, Category = "Advanced", FriendlyName = "TCP ACK Timeout", SortOrder = 150
        };

        public int TCPConnectTimeout
        {
            get => GetPropertyValue(_TCPConnectTimeout);
            set => SetPropertyValue(_TCPConnectTimeout, value);
        }

        /// <summary>
        /// Defaults to 15 and is stored unchanged.
        /// </summary>
        static readonly RoyalProperty<int> _TCPConnectTimeout = new RoyalProperty<int>(nameof(TCPConnectTimeout), false)
        {
            DefaultValue = 15, Category = "Advanced", FriendlyName = "TCP Connect Timeout", SortOrder = 155
        };

        public bool DashboardAutoHyperVInfo
        {
            get => GetPropertyValue(_DashboardAutoHyperVInfo);
            set => SetPropertyValue(_DashboardAutoHyperVInfo, value);
        }

        /// <summary>
        /// The first of the Dashboard category settings; on by default.
        /// </summary>
        static readonly RoyalProperty<bool> _DashboardAutoHyperVInfo = new RoyalProperty<bool>(nameof(DashboardAutoHyperVInfo), false)
        {
            DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Hyper-V Information", SortOrder = 10
        };

        public bool DashboardHyperVPerformanceInfo
        {
            get => GetPropertyValue(_DashboardHyperVPerformanceInfo);
            set => SetPropertyValue(_DashboardHyperVPerformanceInfo, value);
        }

        /// <summary>
        /// Off by default, unlike the automatic Hyper-V information flag above it.
        /// </summary>
        static readonly RoyalProperty<bool> _DashboardHyperVPerformanceInfo = new RoyalProperty<bool>(nameof(DashboardHyperVPerformanceInfo), false)
        {
            DefaultValue = false, Category = "Dashboard", FriendlyName = "Retrieve Hyper-V Performance Information", SortOrder = 15
        };

        public bool DashboardAutoSessionInfo
        {
            get => GetPropertyValue(_DashboardAutoSessionInfo);
            set => SetPropertyValue(_DashboardAutoSessionInfo, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _DashboardAutoSessionInfo = new RoyalProperty<bool>(nameof(DashboardAutoSessionInfo), false)
        {
            DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Session Information", SortOrder = 20
        };

        public bool DashboardAutoProcessInfo
        {
            get => GetPropertyValue(_DashboardAutoProcessInfo);
            set => SetPropertyValue(_DashboardAutoProcessInfo, value);
        }

        /// <summary>
        /// Hidden but still registered and defaulting to true, so it keeps a stored value even
        /// though it is not shown.
        /// </summary>
        static readonly RoyalProperty<bool> _DashboardAutoProcessInfo = new RoyalProperty<bool>(nameof(DashboardAutoProcessInfo), false)
        {
            DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Process Information", SortOrder = 30, IsHiddenProperty = true
        };

        public bool DashboardUseCredential
        {
            get => GetPropertyValue(_DashboardUseCredential);
            set => SetPropertyValue(_DashboardUseCredential, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _DashboardUseCredential = new RoyalProperty<bool>(nameof(DashboardUseCredential), false)
        {
            DefaultValue = false, Category = "Dashboard", FriendlyName = "Use Credentials", SortOrder = 40
        };

        public bool PinConnectionBar
        {
            get => GetPropertyValue(_PinConnectionBar);
            set => SetPropertyValue(_PinConnectionBar, value);
        }

        /// <summary>
        /// The only descriptor here with SkipIsModifiedCheck set; it defaults to true.
        /// </summary>
        static readonly RoyalProperty<bool> _PinConnectionBar = new RoyalProperty<bool>(nameof(PinConnectionBar), false)
        {
            DefaultValue = true, Category = "Display Options", FriendlyName = "Pin Connection Bar", SortOrder = 0, SkipIsModifiedCheck = true
        };

        public bool DoNotShowConnectionBar
        {
            get => GetPropertyValue(_DoNotShowConnectionBar);
            set => SetPropertyValue(_DoNotShowConnectionBar, value);
        }

        /// <summary>
        /// Off by default and stored separately from PinConnectionBar.
        /// </summary>
        static readonly RoyalProperty<bool> _DoNotShowConnectionBar = new RoyalProperty<bool>(nameof(DoNotShowConnectionBar), false)
        {
            DefaultValue = false, Category = "Display Options", FriendlyName = "Do Not Show Connection Bar", SortOrder = 5
        };

        public int ColorDepth { get => GetPropertyValue(_ColorDepth); set => SetPropertyValue(_ColorDepth, value); }

        /// <summary>
        /// Defaults to 32.
        /// </summary>
        static readonly RoyalProperty<int> _ColorDepth = new RoyalProperty<int>(nameof(ColorDepth), false)
        {
            DefaultValue = 32, Category = "Display Options", FriendlyName = "Color Depth", SortOrder = 10
        };

        public int DesktopWidth { get => GetPropertyValue(_DesktopWidth); set => SetPropertyValue(_DesktopWidth, value); }

        /// <summary>
        /// Defaults to 0, like DesktopHeight; this class gives 0 no special handling.
        /// </summary>
        static readonly RoyalProperty<int> _DesktopWidth = new RoyalProperty<int>(nameof(DesktopWidth), false)
        {
            DefaultValue = 0, Category = "Display Options", FriendlyName = "Desktop Width", SortOrder = 20
        };

        public int DesktopHeight { get => GetPropertyValue(_DesktopHeight); set => SetPropertyValue(_DesktopHeight, value); }

        /// <summary>
        /// Defaults to 0 and is paired with DesktopWidth.
        /// </summary>
        static readonly RoyalProperty<int> _DesktopHeight = new RoyalProperty<int>(nameof(DesktopHeight), false)
        {
            DefaultValue = 0, Category = "Display Options", FriendlyName = "Desktop Height", SortOrder = 30
        };

        public bool SmartReconnect
        {
            get => GetPropertyValue(_SmartReconnect);
            set => SetPropertyValue(_SmartReconnect, value);
        }

        /// <summary>
        /// Sets both DefaultValue (false) and DefaultValueOSX (true), so the two defaults differ
        /// for this setting.
        /// </summary>
        static readonly RoyalProperty<bool> _SmartReconnect = new RoyalProperty<bool>(nameof(SmartReconnect), false)
        {
            DefaultValue = false,
            DefaultValueOSX = true,
            Category = "Display Options",
            FriendlyName = "Smart Reconnect",
            SortOrder = 40
        };

        public bool SmartSizing { get => GetPropertyValue(_SmartSizing); set => SetPropertyValue(_SmartSizing, value); }

        /// <summary>
        /// Off by default, with no separate DefaultValueOSX.
        /// </summary>
        static readonly RoyalProperty<bool> _SmartSizing = new RoyalProperty<bool>(nameof(SmartSizing), false)
        {
            DefaultValue = false, Category = "Display Options", FriendlyName = "Smart Sizing", SortOrder = 50
        };

        public bool LocalZoom { get => GetPropertyValue(_LocalZoom); set => SetPropertyValue(_LocalZoom, value); }

        /// <summary>
        /// Like SmartReconnect, DefaultValue is false and DefaultValueOSX is true.
        /// </summary>
        static readonly RoyalProperty<bool> _LocalZoom = new RoyalProperty<bool>(nameof(LocalZoom), false)
        {
            DefaultValue = false, DefaultValueOSX = true, Category = "Display Options", FriendlyName = "Local Zoom", SortOrder = 55
        };

        public bool UseRetinaResolution
        {
            get => GetPropertyValue(_UseRetinaResolution);
            set => SetPropertyValue(_UseRetinaResolution, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _UseRetinaResolution = new RoyalProperty<bool>(nameof(UseRetinaResolution), false)
        {
            DefaultValue = false, Category = "Display Options", FriendlyName = "Use Retina Resolution", SortOrder = 60
        };

        public int ScaleFactor { get => GetPropertyValue(_ScaleFactor); set => SetPropertyValue(_ScaleFactor, value); }

        /// <summary>
        /// Defaults to 100 and is stored as an int without bounds.
        /// </summary>
        static readonly RoyalProperty<int> _ScaleFactor = new RoyalProperty<int>(nameof(ScaleFactor), false)
        {
            DefaultValue = 100, Category = "Display Options", FriendlyName = "Scale Factor", SortOrder = 70
        };

        public bool AutomaticallyCalculateScaleFactor
        {
            get => GetPropertyValue(_AutomaticallyCalculateScaleFactor);
            set => SetPropertyValue(_AutomaticallyCalculateScaleFactor, value);
        }

        /// <summary>
        /// On by default; stored independently of ScaleFactor.
        /// </summary>
        static readonly RoyalProperty<bool> _AutomaticallyCalculateScaleFactor = new RoyalProperty<bool>(nameof(AutomaticallyCalculateScaleFactor), false)
        {
            DefaultValue = true, Category = "Display Options", FriendlyName = "Automatically calculate scale factor", SortOrder = 80
        };

        public int GatewayMode
        {
            get => GetPropertyValue(_GatewayMode);
            set => SetPropertyValue(_GatewayMode, value);
        }

        /// <summary>
        /// Defaults to 0, which leaves the connection's own Gateway* fields in effect unless
        /// RDSGatewayFromParent is set. The value 1 switches most Effective* getters to the
        /// referenced RoyalRDSGateway.
        /// </summary>
        static readonly RoyalProperty<int> _GatewayMode = new RoyalProperty<int>(nameof(GatewayMode), false)
        {
            DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Mode", SortOrder = 5
        };

        /// <summary>
        /// Specifies the use method for the remote desktop gateway.
        /// </summary>
        public int GatewayUsageMethod
        {
            get => GetPropertyValue(_GatewayUsageMethod);
            set => SetPropertyValue(_GatewayUsageMethod, value);
        }

        /// <summary>
        /// Read by EffectiveRDSGatewayUsageMethod whenever RDSGatewayFromParent is false, including
        /// when GatewayMode is 1. Its values 0, 1 and 2 receive list labels.
        /// </summary>
        static readonly RoyalProperty<int> _GatewayUsageMethod = new RoyalProperty<int>(nameof(GatewayUsageMethod), false)
        {
            DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Usage Mode", SortOrder = 10
        };

        /// <summary>
        /// Specifies the used gateway transport type.
        /// </summary>
        public int GatewayTransportType
        {
            get => GetPropertyValue(_GatewayTransportType);
            set => SetPropertyValue(_GatewayTransportType, value);
        }

        /// <summary>
        /// Used by EffectiveRDSGatewayTransportType only when no referenced gateway applies.
        /// </summary>
        static readonly RoyalProperty<int> _GatewayTransportType = new RoyalProperty<int>(nameof(GatewayTransportType), false)
        {
            DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Transport Type", SortOrder = 15
        };


        /// <summary>
        /// Specifies the hostname of the remote desktop gateway server.
        /// </summary>
        public string GatewayHostName
        {
            get => GetPropertyValue(_GatewayHostName);
            set => SetPropertyValue(_GatewayHostName, value);
        }

        /// <summary>
        /// Used for the list columns only when no referenced gateway applies; whitespace-only names
        /// count as no gateway there.
        /// </summary>
        static readonly RoyalProperty<string> _GatewayHostName = new RoyalProperty<string>(nameof(GatewayHostName), false)
        {
            DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Server", SortOrder = 20
        };

        /// <summary>
        /// Specifies whether the credentials are to be used to authenticate this local computer at a remote
        /// desktop session host.
        /// </summary>
        public bool GatewayCredentialSharing
        {
            get => GetPropertyValue(_GatewayCredentialSharing);
            set => SetPropertyValue(_GatewayCredentialSharing, value);
        }

        /// <summary>
        /// Used by EffectiveRDSGatewayCredentialSharing only when no referenced gateway applies.
        /// </summary>
        static readonly RoyalProperty<bool> _GatewayCredentialSharing = new RoyalProperty<bool>(nameof(GatewayCredentialSharing), false)
        {
            DefaultValue = false, Category = "Gateway", FriendlyName = "Gateway Credential Sharing", SortOrder = 25
        };

        public int GatewayCredentialMode { get => GetPropertyValue(_GatewayCredentialMode); set => SetPropertyValue(_GatewayCredentialMode, value); }

        /// <summary>
        /// Defaults to 0, which makes GetEffectiveRdsGatewayCredential return null. Modes 1, 3, 4
        /// and 5 select the credential branches there.
        /// </summary>
        static readonly RoyalProperty<int> _GatewayCredentialMode = new RoyalProperty<int>(nameof(GatewayCredentialMode), false)
        {
            DefaultValue = 0, Category = "Gateway", FriendlyName = "Logon Method", SortOrder = 30
        };

        public Guid GatewayCredentialID { get => GetPropertyValue(_GatewayCredentialID); set => SetPropertyValue(_GatewayCredentialID, value); }

        /// <summary>
        /// Marked IsIdReferenceField, as is ProxyCredentialID; it is the key for the mode-4 gateway
        /// lookup.
        /// </summary>
        static readonly RoyalProperty<Guid> _GatewayCredentialID = new RoyalProperty<Guid>(nameof(GatewayCredentialID), false)
        {
            DefaultValue = Guid.Empty, Category = "Gateway", FriendlyName = "Credential ID", SortOrder = 40, IsIdReferenceField = true
        };

        public string GatewayCredentialName { get => GetPropertyValue(_GatewayCredentialName); set => SetPropertyValue(_GatewayCredentialName, value); }

        /// <summary>
        /// Name used by the mode-5 gateway lookup.
        /// </summary>
        static readonly RoyalProperty<string> _GatewayCredentialName = new RoyalProperty<string>(nameof(GatewayCredentialName), false)
        {
            DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Credential Name", SortOrder = 50
        };

        public string GatewayUserName { get => GetPropertyValue(_GatewayUserName); set => SetPropertyValue(_GatewayUserName, value); }

        /// <summary>
        /// Used with GatewayPassword by mode 3 of the gateway credential method.
        /// </summary>
        static readonly RoyalProperty<string> _GatewayUserName = new RoyalProperty<string>(nameof(GatewayUserName), false)
        {
            DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Username", SortOrder = 60
        };

        public string GatewayPassword
        {
            get => GetPropertyValue(_GatewayPassword);
            set => SetPropertyValue(_GatewayPassword, value);
        }

        /// <summary>
        /// Declared as a RoyalPasswordProperty rather than a RoyalProperty&lt;string&gt;, and named
        /// with a literal instead of nameof. The literal matches the property name, and the
        /// descriptor is listed in both LocalProperties and LocalPasswordProperties.
        /// </summary>
        static readonly RoyalPasswordProperty _GatewayPassword = new RoyalPasswordProperty("GatewayPassword")
        {
            DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Password", SortOrder = 70
        };

        public string GatewayPassword_AlreadyEncrypted
        {
            // Write-only companion that stores into the same _GatewayPassword descriptor through
            // SetPasswordPropertyValue with a true flag, whereas the plain setter goes through
            // SetPropertyValue.
            set => SetPasswordPropertyValue(_GatewayPassword, value, true);
        }

        public string GatewayAccessToken
        {
            get => GetPropertyValue(_GatewayAccessToken);
            set => SetPropertyValue(_GatewayAccessToken, value);
        }

        /// <summary>
        /// Also a RoyalPasswordProperty, so it is registered in both property tables alongside the
        /// gateway and proxy passwords.
        /// </summary>
        static readonly RoyalPasswordProperty _GatewayAccessToken = new RoyalPasswordProperty("GatewayAccessToken")
        {
            DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Access Token", SortOrder = 80
        };

        public string GatewayAccessToken_AlreadyEncrypted
        {
            // Write-only path into _GatewayAccessToken through SetPasswordPropertyValue with the
            // flag set to true.
            set => SetPasswordPropertyValue(_GatewayAccessToken, value, true);
        }

        public string PhysicalAddress { get => GetPropertyValue(_PhysicalAddress); set => SetPropertyValue(_PhysicalAddress, value); }

        /// <summary>
        /// General category with IsCommonField set; ListInfoPhysicalAddressString shows it
        /// unchanged.
        /// </summary>
        static readonly RoyalProperty<string> _PhysicalAddress = new RoyalProperty<string>(nameof(PhysicalAddress), false)
        {
            DefaultValue = string.Empty, Category = "General", FriendlyName = "MAC Address", SortOrder = 110, IsCommonField = true
        };

        public int HyperVMode { get => GetPropertyValue(_HyperVMode); set => SetPropertyValue(_HyperVMode, value); }

        /// <summary>
        /// Defaults to 0, which ListInfoConnectionType shows as the plain type name; 1 and 2 select
        /// the Hyper-V labels.
        /// </summary>
        static readonly RoyalProperty<int> _HyperVMode = new RoyalProperty<int>(nameof(HyperVMode), false)
        {
            DefaultValue = 0, Category = "Hyper-V", FriendlyName = "Mode", SortOrder = 10
        };

        public int HyperVPort { get => GetPropertyValue(_HyperVPort); set => SetPropertyValue(_HyperVPort, value); }

        /// <summary>
        /// Defaults to 2179 and is independent of RDPPort.
        /// </summary>
        static readonly RoyalProperty<int> _HyperVPort = new RoyalProperty<int>(nameof(HyperVPort), false)
        {
            DefaultValue = 2179, Category = "Hyper-V", FriendlyName = "Port", SortOrder = 20
        };

        public string HyperVInstance
        {
            get => GetPropertyValue(_HyperVInstance);
            set => SetPropertyValue(_HyperVInstance, value);
        }

        /// <summary>
        /// Free-text value with an empty default.
        /// </summary>
        static readonly RoyalProperty<string> _HyperVInstance = new RoyalProperty<string>(nameof(HyperVInstance), false)
        {
            DefaultValue = string.Empty, Category = "Hyper-V", FriendlyName = "Instance ID", SortOrder = 30
        };

        public bool HyperVEnhancedSessionMode
        {
            get => GetPropertyValue(_HyperVEnhancedSessionMode);
            set => SetPropertyValue(_HyperVEnhancedSessionMode, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _HyperVEnhancedSessionMode = new RoyalProperty<bool>(nameof(HyperVEnhancedSessionMode), false)
        {
            DefaultValue = false, Category = "Hyper-V", FriendlyName = "Enhanced Session Mode", SortOrder = 40
        };

        public bool AcceleratorPassthrough
        {
            get => GetPropertyValue(_AcceleratorPassthrough);
            set => SetPropertyValue(_AcceleratorPassthrough, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AcceleratorPassthrough = new RoyalProperty<bool>(nameof(AcceleratorPassthrough), false)
        {
            DefaultValue = true, Category = "Keyboard", FriendlyName = "Accelerator Passthrough", SortOrder = 10
        };

        public bool EnableWindowsKey
        {
            get => GetPropertyValue(_EnableWindowsKey);
            set => SetPropertyValue(_EnableWindowsKey, value);
        }

        /// <summary>
        /// DefaultValue is false and DefaultValueOSX is true.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableWindowsKey = new RoyalProperty<bool>(nameof(EnableWindowsKey), false)
        {
            DefaultValue = false, DefaultValueOSX = true, Category = "Keyboard", FriendlyName = "Windows Keys Passthrough", SortOrder = 20
        };

        public bool EnableConvenienceKeyForwards
        {
            get => GetPropertyValue(_EnableConvenienceKeyForwards);
            set => SetPropertyValue(_EnableConvenienceKeyForwards, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableConvenienceKeyForwards = new RoyalProperty<bool>(nameof(EnableConvenienceKeyForwards), false)
        {
            DefaultValue = true, Category = "Keyboard", FriendlyName = "Enable Convenience Keyboard Forwards", SortOrder = 25
        };

        public string KeyboardLayoutStr
        {
            get => GetPropertyValue(_KeyboardLayoutStr);
            set => SetPropertyValue(_KeyboardLayoutStr, value);
        }

        /// <summary>
        /// Stored as text with an empty default; no parsing happens here.
        /// </summary>
        static readonly RoyalProperty<string> _KeyboardLayoutStr = new RoyalProperty<string>(nameof(KeyboardLayoutStr), false)
        {
            DefaultValue = string.Empty, Category = "Keyboard", FriendlyName = "Layout", SortOrder = 30
        };

        public bool SendUnicodeKeyboardEvents
        {
            get => GetPropertyValue(_SendUnicodeKeyboardEvents);
            set => SetPropertyValue(_SendUnicodeKeyboardEvents, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _SendUnicodeKeyboardEvents = new RoyalProperty<bool>(nameof(SendUnicodeKeyboardEvents), false)
        {
            DefaultValue = false, Category = "Keyboard", FriendlyName = "Send Key Presses as Unicode", SortOrder = 40
        };

        public int NetworkConnectionType
        {
            get => GetPropertyValue(_NetworkConnectionType);
            set => SetPropertyValue(_NetworkConnectionType, value);
        }

        /// <summary>
        /// Int with a default of 0 that heads the Performance category at SortOrder 5.
        /// </summary>
        static readonly RoyalProperty<int> _NetworkConnectionType = new RoyalProperty<int>(nameof(NetworkConnectionType), false)
        {
            DefaultValue = 0, Category = "Performance", FriendlyName = "Network Connection Type", SortOrder = 5
        };

        public bool AllowTextCursorBlinking
        {
            get => GetPropertyValue(_AllowTextCursorBlinking);
            set => SetPropertyValue(_AllowTextCursorBlinking, value);
        }

        /// <summary>
        /// On by default, as are most Performance flags.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowTextCursorBlinking = new RoyalProperty<bool>(nameof(AllowTextCursorBlinking), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Text Cursor Blinking", SortOrder = 10
        };

        public bool AllowMouseCursorShadow
        {
            get => GetPropertyValue(_AllowMouseCursorShadow);
            set => SetPropertyValue(_AllowMouseCursorShadow, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowMouseCursorShadow = new RoyalProperty<bool>(nameof(AllowMouseCursorShadow), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Mouse Cursor Shadow", SortOrder = 20
        };

        public bool AllowWallpaper
        {
            get => GetPropertyValue(_AllowWallpaper);
            set => SetPropertyValue(_AllowWallpaper, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowWallpaper = new RoyalProperty<bool>(nameof(AllowWallpaper), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Desktop Background", SortOrder = 30
        };

        public bool AllowFontSmoothing
        {
            get => GetPropertyValue(_AllowFontSmoothing);
            set => SetPropertyValue(_AllowFontSmoothing, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowFontSmoothing = new RoyalProperty<bool>(nameof(AllowFontSmoothing), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Font Smoothing", SortOrder = 40
        };

        public bool AllowDesktopComposition
        {
            get => GetPropertyValue(_AllowDesktopComposition);
            set => SetPropertyValue(_AllowDesktopComposition, value);
        }

        /// <summary>
        /// One of several Performance flags whose DefaultValueOSX (true) differs from DefaultValue
        /// (false).
        /// </summary>
        static readonly RoyalProperty<bool> _AllowDesktopComposition = new RoyalProperty<bool>(nameof(AllowDesktopComposition), false)
        {
            DefaultValue = false, DefaultValueOSX = true, Category = "Performance", FriendlyName = "Desktop Composition (Aero)", SortOrder = 50
        };

        public bool AllowFullWindowDrag
        {
            get => GetPropertyValue(_AllowFullWindowDrag);
            set => SetPropertyValue(_AllowFullWindowDrag, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowFullWindowDrag = new RoyalProperty<bool>(nameof(AllowFullWindowDrag), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Show Window Contents while Dragging", SortOrder = 60
        };

        public bool AllowMenuAnimations
        {
            get => GetPropertyValue(_AllowMenuAnimations);
            set => SetPropertyValue(_AllowMenuAnimations, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowMenuAnimations = new RoyalProperty<bool>(nameof(AllowMenuAnimations), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Menu Animations", SortOrder = 70
        };

        public bool AllowThemes
        {
            get => GetPropertyValue(_AllowThemes);
            set => SetPropertyValue(_AllowThemes, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AllowThemes = new RoyalProperty<bool>(nameof(AllowThemes), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Visual Styles", SortOrder = 80
        };

        public bool RedirectDirectX
        {
            get => GetPropertyValue(_RedirectDirectX);
            set => SetPropertyValue(_RedirectDirectX, value);
        }

        /// <summary>
        /// DefaultValue is false and DefaultValueOSX is true.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectDirectX = new RoyalProperty<bool>(nameof(RedirectDirectX), false)
        {
            DefaultValue = false, DefaultValueOSX = true, Category = "Performance", FriendlyName = "DirectX", SortOrder = 90
        };

        public bool EnableHardwareMode
        {
            get => GetPropertyValue(_EnableHardwareMode);
            set => SetPropertyValue(_EnableHardwareMode, value);
        }

        /// <summary>
        /// Off by default on both defaults, since no DefaultValueOSX is given.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableHardwareMode = new RoyalProperty<bool>(nameof(EnableHardwareMode), false)
        {
            DefaultValue = false, Category = "Performance", FriendlyName = "Hardware Acceleration", SortOrder = 92
        };

        public bool BandwidthDetection
        {
            get => GetPropertyValue(_BandwidthDetection);
            set => SetPropertyValue(_BandwidthDetection, value);
        }

        /// <summary>
        /// On by default.
        /// </summary>
        static readonly RoyalProperty<bool> _BandwidthDetection = new RoyalProperty<bool>(nameof(BandwidthDetection), false)
        {
            DefaultValue = true, Category = "Performance", FriendlyName = "Bandwidth Detection", SortOrder = 95
        };

        public bool EnableGraphicsPipeline
        {
            get => GetPropertyValue(_EnableGraphicsPipeline);
            set => SetPropertyValue(_EnableGraphicsPipeline, value);
        }

        /// <summary>
        /// DefaultValue is false and DefaultValueOSX is true, as with DirectX and desktop
        /// composition.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableGraphicsPipeline = new RoyalProperty<bool>(nameof(EnableGraphicsPipeline), false)
        {
            DefaultValue = false, DefaultValueOSX = true, Category = "Performance", FriendlyName = "Graphics Pipeline", SortOrder = 97
        };

        public int CacheSize { get => GetPropertyValue(_CacheSize); set => SetPropertyValue(_CacheSize, value); }

        /// <summary>
        /// Defaults to 0 and is stored without bounds.
        /// </summary>
        static readonly RoyalProperty<int> _CacheSize = new RoyalProperty<int>(nameof(CacheSize), false)
        {
            DefaultValue = 0, Category = "Performance", FriendlyName = "Cache Size", SortOrder = 99
        };

        public bool EnableGraphicsPipelineAVC444
        {
            get => GetPropertyValue(_EnableGraphicsPipelineAVC444);
            set => SetPropertyValue(_EnableGraphicsPipelineAVC444, value);
        }

        /// <summary>
        /// Sets both defaults to true, so unlike EnableGraphicsPipeline they do not differ.
        /// </summary>
        static readonly RoyalProperty<bool> _EnableGraphicsPipelineAVC444 = new RoyalProperty<bool>(nameof(EnableGraphicsPipelineAVC444), false)
        {
            DefaultValue = true, DefaultValueOSX = true, Category = "Performance", FriendlyName = "Graphics Pipeline AVC444", SortOrder = 100
        };

        public string StartProgram { get => GetPropertyValue(_StartProgram); set => SetPropertyValue(_StartProgram, value); }

        /// <summary>
        /// Text with an empty default; it is paired with WorkDir in the Program category.
        /// </summary>
        static readonly RoyalProperty<string> _StartProgram = new RoyalProperty<string>(nameof(StartProgram), false)
        {
            DefaultValue = string.Empty, Category = "Program", FriendlyName = "Program", SortOrder = 10
        };

        public string WorkDir { get => GetPropertyValue(_WorkDir); set => SetPropertyValue(_WorkDir, value); }

        /// <summary>
        /// Stored as entered; no path checks happen in this class.
        /// </summary>
        static readonly RoyalProperty<string> _WorkDir = new RoyalProperty<string>(nameof(WorkDir), false)
        {
            DefaultValue = string.Empty, Category = "Program", FriendlyName = "Working Directory", SortOrder = 20
        };

        public bool MaximizeShell { get => GetPropertyValue(_MaximizeShell); set => SetPropertyValue(_MaximizeShell, value); }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _MaximizeShell = new RoyalProperty<bool>(nameof(MaximizeShell), false)
        {
            DefaultValue = false, Category = "Program", FriendlyName = "Maximize", SortOrder = 30
        };

        public string RemoteAppProgram
        {
            get => GetPropertyValue(_RemoteAppProgram);
            set => SetPropertyValue(_RemoteAppProgram, value);
        }

        /// <summary>
        /// Text with an empty default.
        /// </summary>
        static readonly RoyalProperty<string> _RemoteAppProgram = new RoyalProperty<string>(nameof(RemoteAppProgram), false)
        {
            DefaultValue = string.Empty, Category = "Program", FriendlyName = "Remote App Program", SortOrder = 50
        };

        public int ProxyMode { get => GetPropertyValue(_ProxyMode); set => SetPropertyValue(_ProxyMode, value); }

        /// <summary>
        /// Defaults to 0 and is stored separately from ProxyCredentialMode, which alone drives
        /// GetEffectiveProxyCredential.
        /// </summary>
        static readonly RoyalProperty<int> _ProxyMode = new RoyalProperty<int>(nameof(ProxyMode), false)
        {
            DefaultValue = 0, Category = "Proxy Settings", FriendlyName = "Proxy Mode", SortOrder = 10
        };

        public string ProxyServer
        {
            get => GetPropertyValue(_ProxyServer);
            set => SetPropertyValue(_ProxyServer, value);
        }

        /// <summary>
        /// Text host value with an empty default.
        /// </summary>
        static readonly RoyalProperty<string> _ProxyServer = new RoyalProperty<string>(nameof(ProxyServer), false)
        {
            DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Proxy Server", SortOrder = 20
        };

        public int ProxyPort { get => GetPropertyValue(_ProxyPort); set => SetPropertyValue(_ProxyPort, value); }

        /// <summary>
        /// Defaults to 8080 and is not range-checked.
        /// </summary>
        static readonly RoyalProperty<int> _ProxyPort = new RoyalProperty<int>(nameof(ProxyPort), false)
        {
            DefaultValue = 8080, Category = "Proxy Settings", FriendlyName = "Proxy Port", SortOrder = 30
        };

        public int ProxyCredentialMode
        {
            get => GetPropertyValue(_ProxyCredentialMode);
            set => SetPropertyValue(_ProxyCredentialMode, value);
        }

        /// <summary>
        /// Defaults to 0, which makes GetEffectiveProxyCredential return null; modes 1 to 4 select
        /// its branches.
        /// </summary>
        static readonly RoyalProperty<int> _ProxyCredentialMode = new RoyalProperty<int>(nameof(ProxyCredentialMode), false)
        {
            DefaultValue = 0, Category = "Proxy Settings", FriendlyName = "Credential Mode", SortOrder = 40
        };

        public string ProxyUserName
        {
            get => GetPropertyValue(_ProxyUserName);
            set => SetPropertyValue(_ProxyUserName, value);
        }

        /// <summary>
        /// Used with ProxyPassword by mode 2 of GetEffectiveProxyCredential.
        /// </summary>
        static readonly RoyalProperty<string> _ProxyUserName = new RoyalProperty<string>(nameof(ProxyUserName), false)
        {
            DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Proxy Username", SortOrder = 50
        };

        public string ProxyPassword { get => GetPropertyValue(_ProxyPassword); set => SetPropertyValue(_ProxyPassword, value); }

        /// <summary>
        /// The third RoyalPasswordProperty in this class; it is registered in both tables like the
        /// gateway password and token.
        /// </summary>
        static readonly RoyalPasswordProperty _ProxyPassword = new RoyalPasswordProperty("ProxyPassword")
        {
            DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Proxy Password", SortOrder = 60
        };

        public string ProxyPassword_AlreadyEncrypted
        {
            // Write-only path into _ProxyPassword through SetPasswordPropertyValue with the flag
            // set to true.
            set => SetPasswordPropertyValue(_ProxyPassword, value, true);
        }

        public string ProxyCredentialName
        {
            get => GetPropertyValue(_ProxyCredentialName);
            set => SetPropertyValue(_ProxyCredentialName, value);
        }

        /// <summary>
        /// Key for the mode-4 lookup in GetEffectiveProxyCredential. It is declared before the ID
        /// but sorts earlier (70 against 80) all the same.
        /// </summary>
        static readonly RoyalProperty<string> _ProxyCredentialName = new RoyalProperty<string>(nameof(ProxyCredentialName), false)
        {
            DefaultValue = string.Empty, Category = "Proxy Settings", FriendlyName = "Credential Name", SortOrder = 70
        };

        public Guid ProxyCredentialID
        {
            get => GetPropertyValue(_ProxyCredentialID);
            set => SetPropertyValue(_ProxyCredentialID, value);
        }

        /// <summary>
        /// Marked IsIdReferenceField; it is the key for the mode-3 proxy lookup.
        /// </summary>
        static readonly RoyalProperty<Guid> _ProxyCredentialID = new RoyalProperty<Guid>(nameof(ProxyCredentialID), false)
        {
            DefaultValue = Guid.Empty, Category = "Proxy Settings", FriendlyName = "Credential ID", SortOrder = 80, IsIdReferenceField = true
        };

        public int AudioRedirectionMode
        {
            get => GetPropertyValue(_AudioRedirectionMode);
            set => SetPropertyValue(_AudioRedirectionMode, value);
        }

        /// <summary>
        /// Int with a default of 0; its values are not interpreted in this class.
        /// </summary>
        static readonly RoyalProperty<int> _AudioRedirectionMode = new RoyalProperty<int>(nameof(AudioRedirectionMode), false)
        {
            DefaultValue = 0, Category = "Redirection", FriendlyName = "Audio", SortOrder = 10
        };

        public bool AudioCaptureRedirectionMode
        {
            get => GetPropertyValue(_AudioCaptureRedirectionMode);
            set => SetPropertyValue(_AudioCaptureRedirectionMode, value);
        }

        /// <summary>
        /// A boolean despite the "Mode" in its name; off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _AudioCaptureRedirectionMode = new RoyalProperty<bool>(nameof(AudioCaptureRedirectionMode), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Record Audio from this Computer", SortOrder = 20
        };

        public bool RedirectPrinters
        {
            get => GetPropertyValue(_RedirectPrinters);
            set => SetPropertyValue(_RedirectPrinters, value);
        }

        /// <summary>
        /// Off by default; the hidden Printers list is stored separately.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectPrinters = new RoyalProperty<bool>(nameof(RedirectPrinters), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Printers", SortOrder = 30
        };

        public bool RedirectClipboard
        {
            get => GetPropertyValue(_RedirectClipboard);
            set => SetPropertyValue(_RedirectClipboard, value);
        }

        /// <summary>
        /// On by default, unlike the other Redirection flags except none.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectClipboard = new RoyalProperty<bool>(nameof(RedirectClipboard), false)
        {
            DefaultValue = true, Category = "Redirection", FriendlyName = "Clipboard", SortOrder = 40
        };

        public bool RedirectSmartCards
        {
            get => GetPropertyValue(_RedirectSmartCards);
            set => SetPropertyValue(_RedirectSmartCards, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectSmartCards = new RoyalProperty<bool>(nameof(RedirectSmartCards), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Smart Cards", SortOrder = 50
        };

        public bool RedirectPorts
        {
            get => GetPropertyValue(_RedirectPorts);
            set => SetPropertyValue(_RedirectPorts, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectPorts = new RoyalProperty<bool>(nameof(RedirectPorts), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Ports", SortOrder = 60
        };

        public bool RedirectDevices
        {
            get => GetPropertyValue(_RedirectDevices);
            set => SetPropertyValue(_RedirectDevices, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectDevices = new RoyalProperty<bool>(nameof(RedirectDevices), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Devices", SortOrder = 70
        };

        public bool RedirectPOSDevices
        {
            get => GetPropertyValue(_RedirectPOSDevices);
            set => SetPropertyValue(_RedirectPOSDevices, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectPOSDevices = new RoyalProperty<bool>(nameof(RedirectPOSDevices), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "POS Devices", SortOrder = 80
        };

        public bool RedirectDrives { get => GetPropertyValue(_RedirectDrives); set => SetPropertyValue(_RedirectDrives, value); }

        /// <summary>
        /// Off by default; the Drives list below is stored separately and is not cleared when this
        /// flag changes.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectDrives = new RoyalProperty<bool>(nameof(RedirectDrives), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Drives", SortOrder = 90
        };

        public string Drives { get => GetPropertyValue(_Drives); set => SetPropertyValue(_Drives, value); }

        /// <summary>
        /// Text with an empty default; no format is enforced here.
        /// </summary>
        static readonly RoyalProperty<string> _Drives = new RoyalProperty<string>(nameof(Drives), false)
        {
            DefaultValue = string.Empty, Category = "Redirection", FriendlyName = "List of Drives", SortOrder = 100
        };

        public string Printers { get => GetPropertyValue(_Printers); set => SetPropertyValue(_Printers, value); }

        /// <summary>
        /// Hidden text with an empty default.
        /// </summary>
        static readonly RoyalProperty<string> _Printers = new RoyalProperty<string>(nameof(Printers), false)
        {
            DefaultValue = string.Empty, Category = "Redirection", FriendlyName = "List of Printers", SortOrder = 110, IsHiddenProperty = true
        };

        public bool RedirectWebAuthn
        {
            get => GetPropertyValue(_RedirectWebAuthn);
            set => SetPropertyValue(_RedirectWebAuthn, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectWebAuthn = new RoyalProperty<bool>(nameof(RedirectWebAuthn), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "WebAuthn", SortOrder = 120
        };

        public bool RedirectCameras
        {
            get => GetPropertyValue(_RedirectCameras);
            set => SetPropertyValue(_RedirectCameras, value);
        }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _RedirectCameras = new RoyalProperty<bool>(nameof(RedirectCameras), false)
        {
            DefaultValue = false, Category = "Redirection", FriendlyName = "Cameras", SortOrder = 130
        };

        public string RemoteAssistanceFilePath
        {
            get => GetPropertyValue(_RemoteAssistanceFilePath);
            set => SetPropertyValue(_RemoteAssistanceFilePath, value);
        }

        /// <summary>
        /// Hidden text in its own category. SortOrder 00 is simply the int 0.
        /// </summary>
        static readonly RoyalProperty<string> _RemoteAssistanceFilePath = new RoyalProperty<string>(nameof(RemoteAssistanceFilePath), false)
        {
            DefaultValue = string.Empty, Category = "Remote Assistance", FriendlyName = "File Path for Remote Assistance", SortOrder = 00, IsHiddenProperty = true
        };


        public bool UseMultiMon { get => GetPropertyValue(_UseMultiMon); set => SetPropertyValue(_UseMultiMon, value); }

        /// <summary>
        /// Off by default.
        /// </summary>
        static readonly RoyalProperty<bool> _UseMultiMon = new RoyalProperty<bool>(nameof(UseMultiMon), false)
        {
            DefaultValue = false, Category = "Window Mode", FriendlyName = "Use Multiple Monitors", SortOrder = 15
        };

        public bool UseExternalProcess { get => GetPropertyValue(_UseExternalProcess); set => SetPropertyValue(_UseExternalProcess, value); }

        /// <summary>
        /// Off by default; ExternalProcessSelectedScreens follows it in the same category.
        /// </summary>
        static readonly RoyalProperty<bool> _UseExternalProcess = new RoyalProperty<bool>(nameof(UseExternalProcess), false)
        {
            DefaultValue = false, Category = "Window Mode", FriendlyName = "Use External Process", SortOrder = 20
        };

        public string ExternalProcessSelectedScreens
        {
            get => GetPropertyValue(_ExternalProcessSelectedScreens);
            set => SetPropertyValue(_ExternalProcessSelectedScreens, value);
        }

        /// <summary>
        /// The last descriptor in this class and the last entry in LocalProperties; it is text with
        /// an empty default.
        /// </summary>
        static readonly RoyalProperty<string> _ExternalProcessSelectedScreens = new RoyalProperty<string>(nameof(ExternalProcessSelectedScreens), false)
        {
            DefaultValue = string.Empty, Category = "Window Mode", FriendlyName = "External Process Selected Screens", SortOrder = 25
        };

        #endregion

        #region Types and Properties ------------------------------------------------------------------------------------

        /// <summary>
        /// A list of all the property names and their associated RoyalProperty.
        /// </summary>
        static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { _RDPPort.Name, _RDPPort },
            { _ConnectToAdministerOrConsole.Name, _ConnectToAdministerOrConsole },
            { _RestrictedAdminMode.Name, _RestrictedAdminMode },
            { _RemoteGuardMode.Name, _RemoteGuardMode },
            { _EnableRdsAadAuth.Name, _EnableRdsAadAuth },
            { _PasswordContainsSmartCardPin.Name, _PasswordContainsSmartCardPin },
            { _AuthenticateWithSmartCard.Name, _AuthenticateWithSmartCard },
            { _SessionTakeoverWarning.Name, _SessionTakeoverWarning },
            { _EnableAutoReconnect.Name, _EnableAutoReconnect },
            { _MaxReconnectAttempts.Name, _MaxReconnectAttempts },
            { _Compression.Name, _Compression },
            { _AuthenticationLevel.Name, _AuthenticationLevel },
            { _AuthenticationPackage.Name, _AuthenticationPackage },
            { _NetworkLevelAuthentication.Name, _NetworkLevelAuthentication },
            { _PromptForCredentialsOnClient.Name, _PromptForCredentialsOnClient },
            { _UseCredentialManager.Name, _UseCredentialManager },
            { _TLSEncryption.Name, _TLSEncryption },
            { _MinimumTLSVersion.Name, _MinimumTLSVersion },
            { _AllowBackgroundInput.Name, _AllowBackgroundInput },
            { _GrabFocusOnConnect.Name, _GrabFocusOnConnect },
            { _BitmapPersistence.Name, _BitmapPersistence },
            { _EnableGlyphCache.Name, _EnableGlyphCache },
            { _GlyphCache.Name, _GlyphCache },
            { _PublicMode.Name, _PublicMode },
            { _DisableUdpTransport.Name, _DisableUdpTransport },
            { _PlugInDlls.Name, _PlugInDlls },
            { _LoadBalanceInfo.Name, _LoadBalanceInfo },
            { _KdcProxyUrl.Name, _KdcProxyUrl },
            { _AdditionalArguments.Name, _AdditionalArguments },
            { _ExecutionMode.Name, _ExecutionMode },
            { _UseRedirectionServerName.Name, _UseRedirectionServerName },
            { _KeepAliveInterval.Name, _KeepAliveInterval },
            { _TCPACKTimeout.Name, _TCPACKTimeout },
            { _TCPConnectTimeout.Name, _TCPConnectTimeout },
            { _DashboardAutoHyperVInfo.Name, _DashboardAutoHyperVInfo },
            { _DashboardHyperVPerformanceInfo.Name, _DashboardHyperVPerformanceInfo },
            { _DashboardAutoSessionInfo.Name, _DashboardAutoSessionInfo },
            { _DashboardAutoProcessInfo.Name, _DashboardAutoProcessInfo },
            { _DashboardUseCredential.Name, _DashboardUseCredential },
            { _PinConnectionBar.Name, _PinConnectionBar },
            { _DoNotShowConnectionBar.Name, _DoNotShowConnectionBar },
            { _ColorDepth.Name, _ColorDepth },
            { _DesktopWidth.Name, _DesktopWidth },
            { _DesktopHeight.Name, _DesktopHeight },
            { _SmartReconnect.Name, _SmartReconnect },
            { _SmartSizing.Name, _SmartSizing },
            { _LocalZoom.Name, _LocalZoom },
            { _UseRetinaResolution.Name, _UseRetinaResolution },
            { _ScaleFactor.Name, _ScaleFactor },
            { _AutomaticallyCalculateScaleFactor.Name, _AutomaticallyCalculateScaleFactor },
            { _GatewayMode.Name, _GatewayMode },
            { _GatewayUsageMethod.Name, _GatewayUsageMethod },
            { _GatewayTransportType.Name, _GatewayTransportType },
            { _GatewayHostName.Name, _GatewayHostName },
            { _GatewayCredentialSharing.Name, _GatewayCredentialSharing },
            { _GatewayCredentialMode.Name, _GatewayCredentialMode },
            { _GatewayCredentialID.Name, _GatewayCredentialID },
            { _GatewayCredentialName.Name, _GatewayCredentialName },
            { _GatewayUserName.Name, _GatewayUserName },
            { _GatewayPassword.Name, _GatewayPassword },
            { _GatewayAccessToken.Name, _GatewayAccessToken },
            { _PhysicalAddress.Name, _PhysicalAddress },
            { _HyperVMode.Name, _HyperVMode },
            { _HyperVPort.Name, _HyperVPort },
            { _HyperVInstance.Name, _HyperVInstance },
            { _HyperVEnhancedSessionMode.Name, _HyperVEnhancedSessionMode },
            { _AcceleratorPassthrough.Name, _AcceleratorPassthrough },
            { _EnableWindowsKey.Name, _EnableWindowsKey },
            { _EnableConvenienceKeyForwards.Name, _EnableConvenienceKeyForwards },
            { _KeyboardLayoutStr.Name, _KeyboardLayoutStr },
            { _SendUnicodeKeyboardEvents.Name, _SendUnicodeKeyboardEvents },
            { _NetworkConnectionType.Name, _NetworkConnectionType },
            { _AllowTextCursorBlinking.Name, _AllowTextCursorBlinking },
            { _AllowMouseCursorShadow.Name, _AllowMouseCursorShadow },
            { _AllowWallpaper.Name, _AllowWallpaper },
            { _AllowFontSmoothing.Name, _AllowFontSmoothing },
            { _AllowDesktopComposition.Name, _AllowDesktopComposition },
            { _AllowFullWindowDrag.Name, _AllowFullWindowDrag },
            { _AllowMenuAnimations.Name, _AllowMenuAnimations },
            { _AllowThemes.Name, _AllowThemes },
            { _RedirectDirectX.Name, _RedirectDirectX },
            { _EnableHardwareMode.Name, _EnableHardwareMode },
            { _BandwidthDetection.Name, _BandwidthDetection },
            { _EnableGraphicsPipeline.Name, _EnableGraphicsPipeline },
            { _CacheSize.Name, _CacheSize },
            { _EnableGraphicsPipelineAVC444.Name, _EnableGraphicsPipelineAVC444 },
            { _StartProgram.Name, _StartProgram },
            { _WorkDir.Name, _WorkDir },
            { _MaximizeShell.Name, _MaximizeShell },
            { _RemoteAppProgram.Name, _RemoteAppProgram },
            { _ProxyMode.Name, _ProxyMode },
            { _ProxyServer.Name, _ProxyServer },
            { _ProxyPort.Name, _ProxyPort },
            { _ProxyCredentialMode.Name, _ProxyCredentialMode },
            { _ProxyUserName.Name, _ProxyUserName },
            { _ProxyPassword.Name, _ProxyPassword },
            { _ProxyCredentialName.Name, _ProxyCredentialName },
            { _ProxyCredentialID.Name, _ProxyCredentialID },
            { _AudioRedirectionMode.Name, _AudioRedirectionMode },
            { _AudioCaptureRedirectionMode.Name, _AudioCaptureRedirectionMode },
            { _RedirectPrinters.Name, _RedirectPrinters },
            { _RedirectClipboard.Name, _RedirectClipboard },
            { _RedirectSmartCards.Name, _RedirectSmartCards },
            { _RedirectPorts.Name, _RedirectPorts },
            { _RedirectDevices.Name, _RedirectDevices },
            { _RedirectPOSDevices.Name, _RedirectPOSDevices },
            { _RedirectDrives.Name, _RedirectDrives },
            { _Drives.Name, _Drives },
            { _Printers.Name, _Printers },
            { _RedirectWebAuthn.Name, _RedirectWebAuthn },
            { _RedirectCameras.Name, _RedirectCameras },
            { _RemoteAssistanceFilePath.Name, _RemoteAssistanceFilePath },
            { _UseMultiMon.Name, _UseMultiMon },
            { _UseExternalProcess.Name, _UseExternalProcess },
            { _ExternalProcessSelectedScreens.Name, _ExternalProcessSelectedScreens }
        };

        /// <summary>
        /// A list of all the property names and their associated RoyalProperty. Initialized once.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties;

        /// <summary>
        /// A list of all the password property names and their associated RoyalPasswordProperty.
        /// </summary>
        static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
            { _GatewayPassword.Name, _GatewayPassword },
            { _GatewayAccessToken.Name, _GatewayAccessToken },
            { _ProxyPassword.Name, _ProxyPassword }
        };

        /// <summary>
        /// A list of all the password property names and their associated RoyalPasswordProperty. Initialized once.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties;

        /// <summary>
        /// A method to populate the Properties fields if they're not yet there and to make sure
        /// the right property list is assigned.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs the base initialization first. Because the assignments to RegisteredProperties
            // and RegisteredPasswordProperties come after it, this class's merged tables are the
            // ones left on the instance.
            base.InitializeProperties();

            // The merged table is static and shared by every RoyalRDSConnection, so only the first
            // instance to reach this point builds it, and later instances go straight to the
            // assignment. Once built it is never rebuilt, because the null check is the only
            // trigger.
            if (AllProperties == null)
            {
                // Copies the base connection table by its qualified name, since this class's own
                // static AllProperties hides the inherited one. Copying leaves the base dictionary
                // unchanged. If RoyalConnection.AllProperties were still null, the Dictionary copy
                // constructor would throw an ArgumentNullException.
                var mergedProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                // LocalProperties is filled by a collection initializer, whose Add calls throw
                // during type initialization if two descriptors share a Name, so each key here is
                // unique. A descriptor declared in this class but left out of LocalProperties
                // never reaches the merged table.
                foreach (var localProperty in LocalProperties.ToList())
                {
                    // Uses the indexer rather than Add, so a local descriptor whose name already
                    // exists in the base table replaces the base entry instead of throwing. For
                    // example, a base entry named "X" would be overwritten by a local "X".
                    mergedProperties[localProperty.Key] = localProperty.Value;
                }

                // The static field is assigned only after the merge finishes, so this path never
                // publishes a partly filled dictionary.
                AllProperties = mergedProperties;
            }

            // Each instance, the first included, points at the same shared dictionary; it is not
            // copied per object.
            RegisteredProperties = AllProperties;

            // Same one-time merge for password descriptors. It combines
            // RoyalConnection.PasswordProperties with this class's three entries: GatewayPassword,
            // GatewayAccessToken and ProxyPassword.
            if (PasswordProperties == null)
            {
                // Qualified by class name for the same hiding reason as AllProperties; the copy
                // leaves the base table unchanged.
                var mergedProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var localProperty in LocalPasswordProperties.ToList())
                {
                    // The indexer lets a local password descriptor replace a base one of the same
                    // name without an exception.
                    mergedProperties[localProperty.Key] = localProperty.Value;
                }

                // Published only after the merge, in the same way as AllProperties.
                PasswordProperties = mergedProperties;
            }

            // The same three password descriptors also reach AllProperties through
            // LocalProperties, so each password setting is registered in both tables.
            RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion
    }
}
