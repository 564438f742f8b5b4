/*
 * Defines the web page connection type: a RoyalConnection subclass that registers many browser,
 * engine, proxy and auto-fill settings, and decides which object supplies the auto-fill settings
 * and the proxy login. Each setting is a static RoyalProperty descriptor that the instance reads
 * and writes through GetPropertyValue and SetPropertyValue. The constructor calls
 * InitializeProperties, which merges LocalProperties and LocalPasswordProperties over the base
 * connection's sets into static dictionaries built once, then points each instance's registered
 * sets at them. The auto-fill methods share one precedence rule: the connection's own non-blank
 * AutoFillMappingX entries win, and a credential found in Store supplies mappings, retry flag and
 * delay only when there are none. GetEffectiveProxyCredential picks the proxy login according to
 * ProxyCredentialMode and hands it back as a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CytaTro;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Holds no instance fields of its own; all state goes through the inherited GetPropertyValue
    /// and SetPropertyValue, keyed by the static descriptors declared in this class.
    /// </summary>
    public class RoyalWebConnection : RoyalConnection
    {
        /// <summary>
        /// ObjectType returns this name and ObjectTypeHierarchy appends it, so changing it changes
        /// both identifiers together.
        /// </summary>
        public const string ObjectTypeName = "RoyalWebConnection";
        public const string ObjectTypeFullName = "Web Page Connection";
        public const string ObjectTypeShortName = "Web Page";

        public override int RoyalObjectTypeSortOrder { get { return 1400; } }

        public override string ObjectType { get { return ObjectTypeName; } }

        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }

        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

        /// <summary>
        /// Extends the base hierarchy path by one segment; if the base returned "A/B", this yields
        /// "A/B/RoyalWebConnection".
        /// </summary>
        public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; } }

        /// <summary>
        /// Looks only at this connection's own mappings, never at a credential, so it can be false
        /// while ListInfoHasAutoFill reports true because a linked credential has mappings.
        /// </summary>
        public bool HasAutoFillFields
        {
            get
            {
                // Blank and whitespace-only entries do not count: a mapping array of { "", " ",
                // "a" } filters down to one entry, so the result is true, while { "", " " } gives
                // false.
                return AutoFillMappingX != null && GetAutoFillMappingsWithoutEmptyMappings(AutoFillMappingX).Length > 0;
            }
        }

        #region Init

        /// <summary>
        /// Runs InitializeProperties after the base constructor, so this instance's registered
        /// property sets end up as this class's merged dictionaries and not just the base
        /// connection's.
        /// </summary>
        public RoyalWebConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        #endregion

        #region ListInfo

        /// <summary>
        /// Returns the human-readable text of a bool, not a bool, and checks two sources in turn:
        /// this connection's own non-blank mappings, then those of the credential chosen by
        /// CredentialMode.
        /// </summary>
        protected override string ListInfoHasAutoFill
        {
            get
            {
                // Own mappings are checked first; if any non-blank entry exists, the credential is
                // never looked up.
                var autoFillMappingsWithoutEmpty = GetAutoFillMappingsWithoutEmptyMappings(AutoFillMappingX);

                if (autoFillMappingsWithoutEmpty.Length > 0)
                    return true.ToHumanReadableString();

                // Starts as null so that any CredentialMode other than static or dynamic skips the
                // credential check and falls through to false.
                RoyalCredential cred = null;
                // Static mode resolves the credential by CredentialId and dynamic mode by
                // CredentialName, both excluding trashed objects; a result that is not a
                // RoyalCredential becomes null through the as cast. This uses the connection's own
                // mode directly, unlike GetAutoFillMappings, which works from a CredentialInfo
                // passed in.
                if (CredentialMode == RoyalConnection.CREDENTIAL_MODE_STATIC)
                    cred = Store.GetObjectByID(CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                else if (CredentialMode == RoyalConnection.CREDENTIAL_MODE_DYNAMIC)
                    cred = Store.GetObjectByName(CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

                // A missing or non-credential object ends the check here with false.
                if (cred != null)
                {
                    // Applies the same blank-entry filter to the credential's mappings, so a
                    // credential whose AutoFillMapping is only blanks also yields false.
                    autoFillMappingsWithoutEmpty = GetAutoFillMappingsWithoutEmptyMappings(cred.AutoFillMapping);
                    if (autoFillMappingsWithoutEmpty.Length > 0)
                        return true.ToHumanReadableString();
                }

                return false.ToHumanReadableString();
            }
        }

        #endregion

        #region AutoFill

        /// <summary>
        /// Returns the effective AutoFill mappings for this connection.
        /// If none of them are defined the mappings will be returned
        /// from the Credential.
        /// </summary>
        /// <param name="credential">The effective Credential</param>
        /// <param name="autoFillMappingsSourceObject">The object defining the effective AutoFill mappings</param>
        public string[] GetAutoFillMappings(out RoyalCredential credential, out RoyalBase autoFillMappingsSourceObject, CredentialInfo credentialInfo)
        {
            // Both out parameters get values before any lookup, so callers always receive a
            // defined credential (possibly null) and a defined source object.
            credential = null;
            autoFillMappingsSourceObject = this;

            // The filter never returns null, so the null test below never fires; an empty array is
            // the case that triggers the fallback.
            string[] mappings = GetAutoFillMappingsWithoutEmptyMappings(AutoFillMappingX);

            // The credential is resolved whenever the CredentialInfo carries a non-empty ID, even
            // if the connection's own mappings will be used, so credential can be non-null while
            // autoFillMappingsSourceObject is still this.
            if (credentialInfo != null && credentialInfo.CredentialID != Guid.Empty)
                credential = Store.GetObjectByID(credentialInfo.CredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

            // Example: own mappings { " " } filter to empty; with a credential whose mappings are
            // { "a" }, the result is { "a" } and the source becomes the credential. If no
            // credential was found, the empty array is returned with this as source.
            if (mappings == null || mappings.Length == 0)
            {
                if (credential != null)
                {
                    mappings = GetAutoFillMappingsWithoutEmptyMappings(credential.AutoFillMapping);
                    // The source switches to the credential even if its own filtered mappings are
                    // empty, which keeps it in step with GetRetryAutoFillUntilSuccess and
                    // GetAutoFillDelay, which then also read from the credential.
                    autoFillMappingsSourceObject = credential;
                }
            }

            // Always a non-null array of non-blank entries, taken from exactly one of the two
            // objects and never merged.
            return mappings;
        }

        [Obsolete("DEPRECATED - Use overload with CredentialInfo parameter instead")]
        public string[] GetAutoFillMappings(out CredentialInfo credentialInfo, out RoyalCredential credential, out RoyalBase autoFillMappingsSourceObject)
        {
            // Resolves the effective credential through the inherited GetEffectiveCredential and
            // hands it back to the caller as well, then delegates, so both overloads apply the
            // same precedence.
            credentialInfo = GetEffectiveCredential();
            return GetAutoFillMappings(out credential, out autoFillMappingsSourceObject, credentialInfo);
        }

        [Obsolete("DEPRECATED - Use overload with CredentialInfo parameter instead")]
        public bool GetRetryAutoFillUntilSuccess()
        {
            // Same delegation pattern: the caller gets the flag for whichever credential
            // GetEffectiveCredential resolves at the time of the call.
            var credInfo = GetEffectiveCredential();
            return GetRetryAutoFillUntilSuccess(credInfo);
        }

        /// <summary>
        /// Follows the GetAutoFillMappings precedence, so the retry flag comes from the same object
        /// that supplies the mappings: this connection when it has non-blank mappings, otherwise
        /// the resolved credential.
        /// </summary>
        public bool GetRetryAutoFillUntilSuccess(CredentialInfo credentialInfo)
        {
            var mappings = GetAutoFillMappingsWithoutEmptyMappings(AutoFillMappingX);

            // Only an empty own mapping list lets a credential override the connection's flag.
            if (mappings == null || mappings.Length == 0)
            {
                if (credentialInfo != null && credentialInfo.CredentialID != Guid.Empty)
                {
                    // If the ID matches nothing, or matches an object that is not a credential,
                    // the as cast gives null and control falls through to this connection's own
                    // flag.
                    var cred = Store.GetObjectByID(credentialInfo.CredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                    if (cred != null)
                        return cred.RetryAutoFillUntilSuccess;
                }
            }

            // Reached when the connection has its own mappings, when no credential ID was given,
            // or when the lookup found no credential.
            return RetryAutoFillUntilSuccess;
        }

        [Obsolete("DEPRECATED - Use overload with CredentialInfo parameter instead")]
        public int GetAutoFillDelay()
        {
            // Resolves the effective credential on each call and delegates to the overload below.
            var credInfo = GetEffectiveCredential();
            return GetAutoFillDelay(credInfo);
        }

        /// <summary>
        /// Same precedence as the retry flag: with own mappings the connection's AutoFillDelay
        /// applies, otherwise the credential's, falling back to the connection when no credential
        /// resolves.
        /// </summary>
        public int GetAutoFillDelay(CredentialInfo credInfo)
        {
            var mappings = GetAutoFillMappingsWithoutEmptyMappings(AutoFillMappingX);

            if (mappings == null || mappings.Length == 0)
            {
                // A null CredentialInfo or an empty CredentialID skips the lookup, so the
                // connection's delay is returned.
                if (credInfo != null && credInfo.CredentialID != Guid.Empty)
                {
                    var cred = Store.GetObjectByID(credInfo.CredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                    if (cred != null)
                        return cred.AutoFillDelay;
                }
            }

            // With the property never set this is the descriptor default of 200.
            return AutoFillDelay;
        }

        /// <summary>
        /// Shared by every auto-fill check in this class and by others in the assembly. Null input
        /// is treated as an empty array, the order of the kept entries is preserved, and a new
        /// array is always returned, so callers may change it without touching the stored property.
        /// </summary>
        internal static string[] GetAutoFillMappingsWithoutEmptyMappings(string[] mappings)
        {
            // Example: { "a", null, "  ", "b" } becomes { "a", "b" }; a null input becomes an
            // empty array.
            return (mappings ?? new string[0]).Where(m => !String.IsNullOrWhiteSpace(m)).ToArray();
        } 

        #endregion

        #region ProxyCredential

        /// <summary>
        /// Task which returns the effective proxy credential (whether it's the same as the connection, defined here or resolved from a Credential). 
        /// </summary>
        public Task<CredentialInfo> GetEffectiveProxyCredential(CredentialInfo effectiveConnectionCredential)
        {
            // Each case produces a task or falls through to the final null return.
            // ProxyCredentialMode defaults to CREDENTIAL_MODE_NONE, which no case matches, so a
            // new connection gets null here.
            switch (ProxyCredentialMode)
            {
                // Reuses the connection's login for the proxy. Username, password and CredentialID
                // are copied, and the two other string arguments are blank;
                // effectiveConnectionCredential is read with no null test, so callers must pass a
                // non-null value in this mode.
                case CREDENTIAL_MODE_CONNECTION:
                    var sameAsConnectionCred = new CredentialInfo(effectiveConnectionCredential.Username, effectiveConnectionCredential.Password, String.Empty, String.Empty, effectiveConnectionCredential.CredentialID);
                    return Task.FromResult(sameAsConnectionCred);
                case CREDENTIAL_MODE_THIS_CONNECTION:
                    // Login typed directly on this connection; Guid.Empty marks that no credential
                    // object stands behind it.
                    var thisProxyCred = new CredentialInfo(ProxyUserName, ProxyPassword, String.Empty, String.Empty, Guid.Empty);
                    return Task.FromResult(thisProxyCred);
                case CREDENTIAL_MODE_STATIC:
                    // Static mode finds the credential by ProxyCredentialID and leaves it to the
                    // inherited resolver to decide whether background resolution is needed.
                    var staticProxyCred = Store.GetObjectByID(ProxyCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                    if (staticProxyCred != null)
                        return ResolveDynamicCredentialInBackgroundIfNeeded(staticProxyCred, false, true);
                    // A missing or non-credential object leaves the switch and ends at the null
                    // return.
                    break;
                case CREDENTIAL_MODE_DYNAMIC:
                    // Dynamic mode finds the credential by ProxyCredentialName, excluding trashed
                    // objects, and passes it to the same resolver as static mode.
                    var dynProxyCred = Store.GetObjectByName(ProxyCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                    if (dynProxyCred != null)
                        return ResolveDynamicCredentialInBackgroundIfNeeded(dynProxyCred, false, true);
                    break;
            }

            // Returns a null reference, not a task holding null, so callers must test the returned
            // value before awaiting it.
            return null;
        }

        #endregion

        /// <summary>
        /// Builds each property dictionary once per process and assigns it to every instance.
        /// Called from the constructor after the base class has set up its own registrations.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs first so that the assignments to RegisteredProperties and
            // RegisteredPasswordProperties below take the place of the base connection's sets.
            base.InitializeProperties();

            // The static dictionary is filled only on the first call; later instances skip the
            // build and reuse the same dictionary object.
            if (AllProperties == null)
            {
                // Starts from a copy of the base connection's static set, so the base dictionary
                // itself is left unchanged by the additions below.
                var properties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                // Local descriptors are written by key over the copy; a key that also exists in
                // the base set is replaced by this class's descriptor.
                foreach (var prop in LocalProperties.ToList())
                    properties[prop.Key] = prop.Value;

                AllProperties = properties;
            }
            // Set on every instance, so all web page connections share one registered-property
            // dictionary.
            RegisteredProperties = AllProperties;

            // Same build-once pattern for password descriptors, starting from the base
            // connection's password set and overlaying ProxyPassword and ProxyBypass.
            if (PasswordProperties == null)
            {
                var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var prop in LocalPasswordProperties.ToList())
                    passwordProperties[prop.Key] = prop.Value;
                PasswordProperties = passwordProperties;
            }
            // Every instance ends up with the shared password dictionary, in the same way as
            // RegisteredProperties.
            RegisteredPasswordProperties = PasswordProperties;
        }

        #region Properties

        // ConnectionSettings
        #region AutoFillMapping
        private static readonly RoyalProperty<string[]> _AutoFillMapping = new RoyalProperty<string[]>("AutoFillMapping")
        {
            DefaultValue = new String[0],
            Category = "Advanced",
            FriendlyName = "AutoFillMapping",
            SortOrder = 0
        };

        /// <summary>
        /// Visible mapping list in the Advanced category; HasAutoFillFields, ListInfoHasAutoFill
        /// and the GetAutoFillMappings overloads read AutoFillMappingX instead, so values set here
        /// do not change what those methods return.
        /// </summary>
        public string[] AutoFillMapping
        {
            get { return GetPropertyValue(_AutoFillMapping); }
            set { SetPropertyValue(_AutoFillMapping, value); }
        }
        #endregion

        #region AutoFillMappingX
        /// <summary>
        /// Hidden descriptor (IsHiddenProperty) holding the mapping list that every auto-fill
        /// resolution method in this class filters and returns; its empty default counts as "no
        /// mappings", which lets a credential take over.
        /// </summary>
        private static readonly RoyalProperty<string[]> _AutoFillMappingX = new RoyalProperty<string[]>("AutoFillMappingX")
        {
            DefaultValue = new String[0],
            Category = "Advanced",
            FriendlyName = "AutoFillMappingX",
            IsHiddenProperty = true,
            SortOrder = 0
        };

        /// <summary>
        /// Null is tolerated by the readers: HasAutoFillFields tests for null first, and
        /// GetAutoFillMappingsWithoutEmptyMappings turns null into an empty array.
        /// </summary>
        public string[] AutoFillMappingX
        {
            get { return GetPropertyValue(_AutoFillMappingX); }
            set { SetPropertyValue(_AutoFillMappingX, value); }
        }
        #endregion


        #region AutoFillDelay
        /// <summary>
        /// GetAutoFillDelay returns this value when the connection's own mappings are used or when
        /// no credential can be resolved; the default is 200.
        /// </summary>
        private static readonly RoyalProperty<int> _AutoFillDelay = new RoyalProperty<int>("AutoFillDelay")
        {
            DefaultValue = 200,
            Category = "Advanced",
            FriendlyName = "Auto Fill Delay",
            SortOrder = 2
        };

        public int AutoFillDelay
        {
            get { return GetPropertyValue(_AutoFillDelay); }
            set { SetPropertyValue(_AutoFillDelay, value); }
        }
        #endregion

        #region RetryAutoFillUntilSuccess
        /// <summary>
        /// GetRetryAutoFillUntilSuccess returns this flag, default false, under the same conditions
        /// as AutoFillDelay.
        /// </summary>
        private static readonly RoyalProperty<bool> _RetryAutoFillUntilSuccess = new RoyalProperty<bool>("RetryAutoFillUntilSuccess")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Retry Auto Fill until success",
            SortOrder = 5
        };

        public bool RetryAutoFillUntilSuccess
        {
            get { return GetPropertyValue(_RetryAutoFillUntilSuccess); }
            set { SetPropertyValue(_RetryAutoFillUntilSuccess, value); }
        }
        #endregion

        #region AutoFillScriptInjectionTime
        private static readonly RoyalProperty<int> _AutoFillScriptInjectionTime = new RoyalProperty<int>("AutoFillScriptInjectionTime")
        {
            DefaultValue = 1,
            Category = "Advanced",
            FriendlyName = "When to inject the Auto Fill script",
            SortOrder = 7
        };

        public int AutoFillScriptInjectionTime
        {
            get { return GetPropertyValue(_AutoFillScriptInjectionTime); }
            set { SetPropertyValue(_AutoFillScriptInjectionTime, value); }
        }
        #endregion

        #region UseBasicAuth
        private static readonly RoyalProperty<bool> _UseBasicAuth = new RoyalProperty<bool>("UseBasicAuth")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Use Basic Authentication",
            SortOrder = 10
        };

        public bool UseBasicAuth
        {
            get { return GetPropertyValue(_UseBasicAuth); }
            set { SetPropertyValue(_UseBasicAuth, value); }
        }
        #endregion

        #region OpenLinksInBrowser
        /// <summary>
        /// Link and popup handling are two separate flags, both defaulting to false, so either can
        /// be turned on without the other.
        /// </summary>
        private static readonly RoyalProperty<bool> _OpenLinksInBrowser = new RoyalProperty<bool>("OpenLinksInBrowser")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Open Links in Default Browser",
            SortOrder = 20
        };

        public bool OpenLinksInBrowser
        {
            get { return GetPropertyValue(_OpenLinksInBrowser); }
            set { SetPropertyValue(_OpenLinksInBrowser, value); }
        }
        #endregion

        #region OpenPopupsInBrowser
        private static readonly RoyalProperty<bool> _OpenPopupsInBrowser = new RoyalProperty<bool>("OpenPopupsInBrowser")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Open Popups in Default Browser",
            SortOrder = 25
        };

        public bool OpenPopupsInBrowser
        {
            get { return GetPropertyValue(_OpenPopupsInBrowser); }
            set { SetPropertyValue(_OpenPopupsInBrowser, value); }
        }
        #endregion

        #region ScriptErrorsSuppressed
        private static readonly RoyalProperty<bool> _ScriptErrorsSuppressed = new RoyalProperty<bool>("ScriptErrorsSuppressed")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Suppress Web Browser Dialogs",
            SortOrder = 30
        };

        public bool ScriptErrorsSuppressed
        {
            get { return GetPropertyValue(_ScriptErrorsSuppressed); }
            set { SetPropertyValue(_ScriptErrorsSuppressed, value); }
        }
        #endregion

        #region IgnoreCertificateErrors
        /// <summary>
        /// Defaults to false; the descriptor holds the setting for its consumers and this class
        /// applies no logic to it.
        /// </summary>
        private static readonly RoyalProperty<bool> _IgnoreCertificateErrors = new RoyalProperty<bool>("IgnoreCertificateErrors")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Ignore Certificate Errors",
            SortOrder = 35
        };

        public bool IgnoreCertificateErrors
        {
            get { return GetPropertyValue(_IgnoreCertificateErrors); }
            set { SetPropertyValue(_IgnoreCertificateErrors, value); }
        }
        #endregion

        #region ClientCertificateBehavior
        private static readonly RoyalProperty<int> _ClientCertificateBehavior = new RoyalProperty<int>("ClientCertificateBehavior")
        {
            DefaultValue = 1,
            Category = "Advanced",
            FriendlyName = "Client Certificate Behavior",
            SortOrder = 37
        };

        public int ClientCertificateBehavior
        {
            get { return GetPropertyValue(_ClientCertificateBehavior); }
            set { SetPropertyValue(_ClientCertificateBehavior, value); }
        }
        #endregion

        #region ClientCertificateThumbprint
        /// <summary>
        /// Stored as free text with an empty default, next to the int ClientCertificateBehavior
        /// above.
        /// </summary>
        private static readonly RoyalProperty<string> _ClientCertificateThumbprint = new RoyalProperty<string>("ClientCertificateThumbprint")
        {
            DefaultValue = string.Empty,
            Category = "Advanced",
            FriendlyName = "Client Certificate Thumbprint",
            SortOrder = 38
        };

        public string ClientCertificateThumbprint
        {
            get { return GetPropertyValue(_ClientCertificateThumbprint); }
            set { SetPropertyValue(_ClientCertificateThumbprint, value); }
        }
        #endregion

        #region ShowToolbar
        /// <summary>
        /// Toolbar and status bar defaults differ: the toolbar starts off and the status bar,
        /// below, starts on.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowToolbar = new RoyalProperty<bool>("ShowToolbar")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Show Browser Toolbar",
            SortOrder = 40
        };

        public bool ShowToolbar
        {
            get { return GetPropertyValue(_ShowToolbar); }
            set { SetPropertyValue(_ShowToolbar, value); }
        }
        #endregion

        #region ShowStatusBar
        private static readonly RoyalProperty<bool> _ShowStatusBar = new RoyalProperty<bool>("ShowStatusBar")
        {
            DefaultValue = true,
            Category = "Advanced",
            FriendlyName = "Show Browser Status Bar",
            SortOrder = 42
        };

        public bool ShowStatusBar
        {
            get { return GetPropertyValue(_ShowStatusBar); }
            set { SetPropertyValue(_ShowStatusBar, value); }
        }
        #endregion

        #region ClearCache
        private static readonly RoyalProperty<bool> _ClearCache = new RoyalProperty<bool>("ClearCache")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Clear Cache",
            SortOrder = 45
        };

        public bool ClearCache
        {
            get { return GetPropertyValue(_ClearCache); }
            set { SetPropertyValue(_ClearCache, value); }
        }
        #endregion

        #region AutoRefresh
        private static readonly RoyalProperty<bool> _AutoRefresh = new RoyalProperty<bool>("AutoRefresh")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Auto Refresh",
            SortOrder = 50
        };

        public bool AutoRefresh
        {
            get { return GetPropertyValue(_AutoRefresh); }
            set { SetPropertyValue(_AutoRefresh, value); }
        }
        #endregion

        #region AutoRefreshIntervalInSeconds
        /// <summary>
        /// Defaults to 60, in seconds as the name states; stored separately from AutoRefresh, so a
        /// chosen interval stays set while AutoRefresh is false.
        /// </summary>
        private static readonly RoyalProperty<int> _AutoRefreshIntervalInSeconds = new RoyalProperty<int>("AutoRefreshIntervalInSeconds")
        {
            DefaultValue = 60,
            Category = "Advanced",
            FriendlyName = "Refresh Interval",
            SortOrder = 60
        };

        public int AutoRefreshIntervalInSeconds
        {
            get { return GetPropertyValue(_AutoRefreshIntervalInSeconds); }
            set { SetPropertyValue(_AutoRefreshIntervalInSeconds, value); }
        }
        #endregion

        #region BrowserWidth
        /// <summary>
        /// Width and height, below, both default to 0 and are plain ints with no bounds applied in
        /// this class.
        /// </summary>
        private static readonly RoyalProperty<int> _BrowserWidth = new RoyalProperty<int>("BrowserWidth")
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Browser Width",
            SortOrder = 70
        };

        public int BrowserWidth
        {
            get { return GetPropertyValue(_BrowserWidth); }
            set { SetPropertyValue(_BrowserWidth, value); }
        }
        #endregion

        #region BrowserHeight
        private static readonly RoyalProperty<int> _BrowserHeight = new RoyalProperty<int>("BrowserHeight")
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Browser Height",
            SortOrder = 80
        };

        public int BrowserHeight
        {
            get { return GetPropertyValue(_BrowserHeight); }
            set { SetPropertyValue(_BrowserHeight, value); }
        }
        #endregion

        #region ZoomFactor
        /// <summary>
        /// Defaults to 100; AllowZooming is a separate descriptor in the Engine category.
        /// </summary>
        private static readonly RoyalProperty<int> _ZoomFactor = new RoyalProperty<int>("ZoomFactor")
        {
            DefaultValue = 100,
            Category = "Advanced",
            FriendlyName = "Zoom Factor",
            SortOrder = 85
        };

        public int ZoomFactor
        {
            get { return GetPropertyValue(_ZoomFactor); }
            set { SetPropertyValue(_ZoomFactor, value); }
        }
        #endregion

        #region CustomUserAgentString
        private static readonly RoyalProperty<string> _CustomUserAgentString = new RoyalProperty<string>("CustomUserAgentString")
        {
            DefaultValue = String.Empty,
            Category = "Advanced",
            FriendlyName = "Custom User Agent String",
            SortOrder = 90
        };

        public string CustomUserAgentString
        {
            get { return GetPropertyValue(_CustomUserAgentString); }
            set { SetPropertyValue(_CustomUserAgentString, value); }
        }
        #endregion

        #region CookieStorageMode
        private static readonly RoyalProperty<int> _CookieStorageMode = new RoyalProperty<int>("CookieStorageMode")
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Cookie Storage Mode",
            SortOrder = 100
        };

        public int CookieStorageMode
        {
            get { return GetPropertyValue(_CookieStorageMode); }
            set { SetPropertyValue(_CookieStorageMode, value); }
        }
        #endregion

        #region WebKitEngineMode
        private static readonly RoyalProperty<int> _WebKitEngineMode = new RoyalProperty<int>("WebKitEngineMode")
        {
            DefaultValue = 1,
            Category = "Advanced",
            FriendlyName = "WebKitEngineMode",
            SortOrder = 110
        };

        public int WebKitEngineMode
        {
            get { return GetPropertyValue(_WebKitEngineMode); }
            set { SetPropertyValue(_WebKitEngineMode, value); }
        }
        #endregion

        #region Timeout
        /// <summary>
        /// Defaults to 60; the property name fixes no unit and this class does not convert it.
        /// </summary>
        private static readonly RoyalProperty<int> _Timeout = new RoyalProperty<int>("Timeout")
        {
            DefaultValue = 60,
            Category = "Advanced",
            FriendlyName = "Timeout Interval",
            SortOrder = 120
        };

        public int Timeout
        {
            get { return GetPropertyValue(_Timeout); }
            set { SetPropertyValue(_Timeout, value); }
        }
        #endregion

        // Content
        #region Content
        private static readonly RoyalProperty<string> _Content = new RoyalProperty<string>("Content")
        {
            DefaultValue = String.Empty,
            Category = "Content",
            FriendlyName = "Content",
            SortOrder = 0
        };

        /// <summary>
        /// Stored text in the Content category; it sits beside the UseCustomContent flag, which
        /// defaults to false.
        /// </summary>
        public string Content
        {
            get { return GetPropertyValue(_Content); }
            set { SetPropertyValue(_Content, value); }
        }
        #endregion

        #region UseCustomContent
        private static readonly RoyalProperty<bool> _UseCustomContent = new RoyalProperty<bool>("UseCustomContent")
        {
            DefaultValue = false,
            Category = "Content",
            FriendlyName = "Custom Content",
            SortOrder = 10
        };

        public bool UseCustomContent
        {
            get { return GetPropertyValue(_UseCustomContent); }
            set { SetPropertyValue(_UseCustomContent, value); }
        }
        #endregion



        // Dashboard

        #region DashboardShowPage
        private static readonly RoyalProperty<bool> _DashboardShowPage = new RoyalProperty<bool>("DashboardShowPage")
        {
            DefaultValue = true,
            Category = "Dashboard",
            FriendlyName = "Show Web Page in Dashboard",
            SortOrder = 10
        };

        /// <summary>
        /// Dashboard setting that starts out true, unlike most flags in this class, which start out
        /// false.
        /// </summary>
        public bool DashboardShowPage
        {
            get { return GetPropertyValue(_DashboardShowPage); }
            set { SetPropertyValue(_DashboardShowPage, value); }
        }
        #endregion



        // Engine

        #region UseDedicatedEngine
        private static readonly RoyalProperty<bool> _UseDedicatedEngine = new RoyalProperty<bool>("UseDedicatedEngine")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Use Dedicated Engine",
            SortOrder = 10
        };

        /// <summary>
        /// Engine choice is split over three descriptors: this flag (default false), Language and
        /// EngineId, both empty strings by default.
        /// </summary>
        public bool UseDedicatedEngine
        {
            get { return GetPropertyValue(_UseDedicatedEngine); }
            set { SetPropertyValue(_UseDedicatedEngine, value); }
        }
        #endregion

        #region Language
        private static readonly RoyalProperty<string> _Language = new RoyalProperty<string>("Language")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Language",
            SortOrder = 12
        };

        public string Language
        {
            get { return GetPropertyValue(_Language); }
            set { SetPropertyValue(_Language, value); }
        }
        #endregion

        #region EngineId
        private static readonly RoyalProperty<string> _EngineId = new RoyalProperty<string>("EngineId")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Engine Id",
            SortOrder = 14
        };

        public string EngineId
        {
            get { return GetPropertyValue(_EngineId); }
            set { SetPropertyValue(_EngineId, value); }
        }
        #endregion


        // Settings

        #region LoadImages
        private static readonly RoyalProperty<bool> _LoadImages = new RoyalProperty<bool>("LoadImages")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Load Images",
            SortOrder = 20
        };

        /// <summary>
        /// The permission flags from here down to AllowPlugins all default to true, so a new
        /// connection starts with images, zooming, script, clipboard, window and plugin features
        /// enabled.
        /// </summary>
        public bool LoadImages
        {
            get { return GetPropertyValue(_LoadImages); }
            set { SetPropertyValue(_LoadImages, value); }
        }
        #endregion

        #region AllowZooming
        private static readonly RoyalProperty<bool> _AllowZooming = new RoyalProperty<bool>("AllowZooming")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Allow Zooming",
            SortOrder = 30
        };

        public bool AllowZooming
        {
            get { return GetPropertyValue(_AllowZooming); }
            set { SetPropertyValue(_AllowZooming, value); }
        }
        #endregion

        #region AllowJavaScript
        private static readonly RoyalProperty<bool> _AllowJavaScript = new RoyalProperty<bool>("AllowJavaScript")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Allow JavaScript",
            SortOrder = 40
        };

        public bool AllowJavaScript
        {
            get { return GetPropertyValue(_AllowJavaScript); }
            set { SetPropertyValue(_AllowJavaScript, value); }
        }
        #endregion

        #region AllowClipboardAccess
        private static readonly RoyalProperty<bool> _AllowClipboardAccess = new RoyalProperty<bool>("AllowClipboardAccess")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Allow Clipboard Access",
            SortOrder = 50
        };

        public bool AllowClipboardAccess
        {
            get { return GetPropertyValue(_AllowClipboardAccess); }
            set { SetPropertyValue(_AllowClipboardAccess, value); }
        }
        #endregion

        #region AllowOpenWindow
        private static readonly RoyalProperty<bool> _AllowOpenWindow = new RoyalProperty<bool>("AllowOpenWindow")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Allow Open Window",
            SortOrder = 60
        };

        public bool AllowOpenWindow
        {
            get { return GetPropertyValue(_AllowOpenWindow); }
            set { SetPropertyValue(_AllowOpenWindow, value); }
        }
        #endregion

        #region AllowCloseWindow
        private static readonly RoyalProperty<bool> _AllowCloseWindow = new RoyalProperty<bool>("AllowCloseWindow")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Allow Close Window",
            SortOrder = 70
        };

        public bool AllowCloseWindow
        {
            get { return GetPropertyValue(_AllowCloseWindow); }
            set { SetPropertyValue(_AllowCloseWindow, value); }
        }
        #endregion

        #region AllowPlugins
        private static readonly RoyalProperty<bool> _AllowPlugins = new RoyalProperty<bool>("AllowPlugins")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Allow Plugins",
            SortOrder = 100
        };

        public bool AllowPlugins
        {
            get { return GetPropertyValue(_AllowPlugins); }
            set { SetPropertyValue(_AllowPlugins, value); }
        }
        #endregion

        #region PreventCrossSiteTracking
        private static readonly RoyalProperty<bool> _PreventCrossSiteTracking = new RoyalProperty<bool>("PreventCrossSiteTracking")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Prevent cross-site tracking",
            SortOrder = 105
        };

        /// <summary>
        /// Defaults to true, like the permission flags above.
        /// </summary>
        public bool PreventCrossSiteTracking
        {
            get { return GetPropertyValue(_PreventCrossSiteTracking); }
            set { SetPropertyValue(_PreventCrossSiteTracking, value); }
        }
        #endregion

        #region DisableBuiltInPlugins
        private static readonly RoyalProperty<bool> _DisableBuiltInPlugins = new RoyalProperty<bool>("DisableBuiltInPlugins")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Disable Built-In Plugins",
            SortOrder = 110
        };

        public bool DisableBuiltInPlugins
        {
            get { return GetPropertyValue(_DisableBuiltInPlugins); }
            set { SetPropertyValue(_DisableBuiltInPlugins, value); }
        }
        #endregion

        #region ScanCommonPlugins
        private static readonly RoyalProperty<bool> _ScanCommonPlugins = new RoyalProperty<bool>("ScanCommonPlugins")
        {
            DefaultValue = true,
            Category = "Engine",
            FriendlyName = "Scan Common Plugins",
            SortOrder = 120
        };

        public bool ScanCommonPlugins
        {
            get { return GetPropertyValue(_ScanCommonPlugins); }
            set { SetPropertyValue(_ScanCommonPlugins, value); }
        }
        #endregion

        #region AdditionalPluginDirs
        /// <summary>
        /// Directory list with an empty default; unlike the auto-fill mappings, no blank-entry
        /// filtering is applied to it in this class.
        /// </summary>
        private static readonly RoyalProperty<string[]> _AdditionalPluginDirs = new RoyalProperty<string[]>("AdditionalPluginDirs")
        {
            DefaultValue = new String[0],
            Category = "Engine",
            FriendlyName = "Additional Plugin Directories",
            SortOrder = 130
        };

        public string[] AdditionalPluginDirs
        {
            get { return GetPropertyValue(_AdditionalPluginDirs); }
            set { SetPropertyValue(_AdditionalPluginDirs, value); }
        }
        #endregion

        #region ProxyMode
        /// <summary>
        /// Proxy settings from here to ProxyBypass share the Engine category and use SortOrder
        /// values from 200 to 280, keeping them after the other engine settings.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyMode = new RoyalProperty<int>("ProxyMode")
        {
            DefaultValue = 0,
            Category = "Engine",
            FriendlyName = "Proxy Mode",
            SortOrder = 200
        };

        public int ProxyMode
        {
            get { return GetPropertyValue(_ProxyMode); }
            set { SetPropertyValue(_ProxyMode, value); }
        }
        #endregion

        #region ProxyDirectMode
        private static readonly RoyalProperty<bool> _ProxyDirectMode = new RoyalProperty<bool>("ProxyDirectMode")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Proxy Direct Mode",
            SortOrder = 205
        };

        public bool ProxyDirectMode
        {
            get { return GetPropertyValue(_ProxyDirectMode); }
            set { SetPropertyValue(_ProxyDirectMode, value); }
        }
        #endregion

        #region ProxyHostname
        private static readonly RoyalProperty<string> _ProxyHostname = new RoyalProperty<string>("ProxyHostname")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Proxy Server",
            SortOrder = 210
        };

        public string ProxyHostname
        {
            get { return GetPropertyValue(_ProxyHostname); }
            set { SetPropertyValue(_ProxyHostname, value); }
        }
        #endregion

        #region ProxyPort
        /// <summary>
        /// Defaults to 8080; stored apart from ProxyHostname, with no range check here.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyPort = new RoyalProperty<int>("ProxyPort")
        {
            DefaultValue = 8080,
            Category = "Engine",
            FriendlyName = "Proxy Port",
            SortOrder = 220
        };

        public int ProxyPort
        {
            get { return GetPropertyValue(_ProxyPort); }
            set { SetPropertyValue(_ProxyPort, value); }
        }
        #endregion

        #region ProxyCredentialMode
        /// <summary>
        /// Chooses which case GetEffectiveProxyCredential takes; the default CREDENTIAL_MODE_NONE
        /// matches none of them, so that method returns null.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyCredentialMode = new RoyalProperty<int>("ProxyCredentialMode")
        {
            DefaultValue = CREDENTIAL_MODE_NONE,
            Category = "Engine",
            FriendlyName = "Proxy Credential Mode",
            SortOrder = 230
        };

        public int ProxyCredentialMode
        {
            get { return GetPropertyValue(_ProxyCredentialMode); }
            set { SetPropertyValue(_ProxyCredentialMode, value); }
        }
        #endregion

        #region ProxyCredentialID
        /// <summary>
        /// Marked with IsIdReferenceField; GetEffectiveProxyCredential looks it up with
        /// Store.GetObjectByID in static mode, and Guid.Empty is the default.
        /// </summary>
        private static readonly RoyalProperty<Guid> _ProxyCredentialID = new RoyalProperty<Guid>("ProxyCredentialID")
        {
            DefaultValue = Guid.Empty,
            IsIdReferenceField = true,
            Category = "Engine",
            FriendlyName = "Credential ID",
            SortOrder = 240
        };

        public Guid ProxyCredentialID
        {
            get { return GetPropertyValue(_ProxyCredentialID); }
            set { SetPropertyValue(_ProxyCredentialID, value); }
        }
        #endregion

        #region ProxyCredentialName
        /// <summary>
        /// Used only in dynamic proxy mode, where GetEffectiveProxyCredential looks it up with
        /// Store.GetObjectByName.
        /// </summary>
        private static readonly RoyalProperty<string> _ProxyCredentialName = new RoyalProperty<string>("ProxyCredentialName")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Credential Name",
            SortOrder = 250
        };

        public string ProxyCredentialName
        {
            get { return GetPropertyValue(_ProxyCredentialName); }
            set { SetPropertyValue(_ProxyCredentialName, value); }
        }
        #endregion

        #region ProxyUserName
        /// <summary>
        /// Together with ProxyPassword, this is the login built in CREDENTIAL_MODE_THIS_CONNECTION.
        /// </summary>
        private static readonly RoyalProperty<string> _ProxyUserName = new RoyalProperty<string>("ProxyUserName")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Proxy Username",
            SortOrder = 260
        };

        public string ProxyUserName
        {
            get { return GetPropertyValue(_ProxyUserName); }
            set { SetPropertyValue(_ProxyUserName, value); }
        }
        #endregion

        #region ProxyPassword
        /// <summary>
        /// Declared as a RoyalPasswordProperty and listed in LocalPasswordProperties, so it is part
        /// of PasswordProperties as well as AllProperties.
        /// </summary>
        private static readonly RoyalPasswordProperty _ProxyPassword = new RoyalPasswordProperty("ProxyPassword")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Proxy Password",
            SortOrder = 270
        };

        public string ProxyPassword
        {
            get { return GetPropertyValue(_ProxyPassword); }
            set { SetPropertyValue(_ProxyPassword, value); }
        }

        /// <summary>
        /// Write-only path that passes isAlreadyEncrypted: true to SetPasswordPropertyValue, so a
        /// value that is already encrypted can be stored without going through the ProxyPassword
        /// setter.
        /// </summary>
        public string ProxyPassword_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_ProxyPassword, value, isAlreadyEncrypted: true); }
        }
        #endregion

        #region ProxyBypass
        /// <summary>
        /// Also a RoyalPasswordProperty, so it follows the same password path as ProxyPassword,
        /// including its own already-encrypted setter and a LocalPasswordProperties entry.
        /// </summary>
        private static readonly RoyalPasswordProperty _ProxyBypass = new RoyalPasswordProperty("ProxyBypass")
        {
            DefaultValue = String.Empty,
            Category = "Engine",
            FriendlyName = "Proxy Bypass",
            SortOrder = 280
        };

        public string ProxyBypass
        {
            get { return GetPropertyValue(_ProxyBypass); }
            set { SetPropertyValue(_ProxyBypass, value); }
        }

        /// <summary>
        /// Counterpart of ProxyPassword_AlreadyEncrypted for the bypass value.
        /// </summary>
        public string ProxyBypass_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_ProxyBypass, value, isAlreadyEncrypted: true); }
        }
        #endregion

        #region DisableGPU
        private static readonly RoyalProperty<bool> _DisableGPU = new RoyalProperty<bool>("DisableGPU")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Disable GPU",
            SortOrder = 300
        };

        public bool DisableGPU
        {
            get { return GetPropertyValue(_DisableGPU); }
            set { SetPropertyValue(_DisableGPU, value); }
        }
        #endregion

        #region DisableSpellChecker
        private static readonly RoyalProperty<bool> _DisableSpellChecker = new RoyalProperty<bool>("DisableSpellChecker")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Disable Spell Checker",
            SortOrder = 310
        };

        public bool DisableSpellChecker
        {
            get { return GetPropertyValue(_DisableSpellChecker); }
            set { SetPropertyValue(_DisableSpellChecker, value); }
        }
        #endregion

        #region ColorTheme
        /// <summary>
        /// Stored as an int; the default is the ChromiumColorTheme.Auto enum value cast to int, so
        /// readers cast the int back to the enum.
        /// </summary>
        private static readonly RoyalProperty<int> _ColorTheme = new RoyalProperty<int>("ColorTheme")
        {
            DefaultValue = (int)ChromiumColorTheme.Auto,
            Category = "Engine",
            FriendlyName = "Color Theme",
            SortOrder = 315
        };

        public int ColorTheme
        {
            get { return GetPropertyValue(_ColorTheme); }
            set { SetPropertyValue(_ColorTheme, value); }
        }
        #endregion

        #region DisableWebSecurity
        /// <summary>
        /// Its FriendlyName marks it obsolete, but it is still listed in LocalProperties and so
        /// still registered; the same applies to DisableXSSAuditor below.
        /// </summary>
        private static readonly RoyalProperty<bool> _DisableWebSecurity = new RoyalProperty<bool>("DisableWebSecurity")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Disable Web Security [Obsolete]",
            SortOrder = 320
        };

        public bool DisableWebSecurity
        {
            get { return GetPropertyValue(_DisableWebSecurity); }
            set { SetPropertyValue(_DisableWebSecurity, value); }
        }
        #endregion

        #region DisableXSSAuditor
        private static readonly RoyalProperty<bool> _DisableXSSAuditor = new RoyalProperty<bool>("DisableXSSAuditor")
        {
            DefaultValue = false,
            Category = "Engine",
            FriendlyName = "Disable XSS Auditor [Obsolete]",
            SortOrder = 330
        };

        public bool DisableXSSAuditor
        {
            get { return GetPropertyValue(_DisableXSSAuditor); }
            set { SetPropertyValue(_DisableXSSAuditor, value); }
        }
        #endregion

        #region CachePath
        /// <summary>
        /// The empty-string defaults written as "" here and below are equal to the String.Empty
        /// used elsewhere.
        /// </summary>
        private static readonly RoyalProperty<string> _CachePath = new RoyalProperty<string>("CachePath")
        {
            DefaultValue = "",
            Category = "Engine",
            FriendlyName = "Cache Path",
            SortOrder = 340
        };

        public string CachePath
        {
            get { return GetPropertyValue(_CachePath); }
            set { SetPropertyValue(_CachePath, value); }
        }
        #endregion

        #region CustomCSS
        private static readonly RoyalProperty<string> _CustomCSS = new RoyalProperty<string>("CustomCSS")
        {
            DefaultValue = "",
            Category = "Engine",
            FriendlyName = "Custom CSS",
            SortOrder = 350
        };

        public string CustomCSS
        {
            get { return GetPropertyValue(_CustomCSS); }
            set { SetPropertyValue(_CustomCSS, value); }
        }
        #endregion

        #region ExtraCommandLineArgs
        /// <summary>
        /// Stored as a single string, not split into separate arguments by this class.
        /// </summary>
        private static readonly RoyalProperty<string> _ExtraCommandLineArgs = new RoyalProperty<string>("ExtraCommandLineArgs")
        {
            DefaultValue = "",
            Category = "Engine",
            FriendlyName = "Extra Command Line Args",
            SortOrder = 350
        };

        public string ExtraCommandLineArgs
        {
            get { return GetPropertyValue(_ExtraCommandLineArgs); }
            set { SetPropertyValue(_ExtraCommandLineArgs, value); }
        }
        #endregion


        /// <summary>
        /// Each key repeats its descriptor's constructor name. InitializeProperties copies these
        /// entries over the base set, so a descriptor declared above but missing here would not be
        /// part of AllProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { "AutoFillMapping", _AutoFillMapping },
            { "AutoFillMappingX", _AutoFillMappingX },
            { "AutoFillDelay", _AutoFillDelay },
            { "RetryAutoFillUntilSuccess", _RetryAutoFillUntilSuccess },
            { "AutoFillScriptInjectionTime", _AutoFillScriptInjectionTime },
            { "UseBasicAuth", _UseBasicAuth },
            { "OpenLinksInBrowser", _OpenLinksInBrowser },
            { "OpenPopupsInBrowser", _OpenPopupsInBrowser },
            { "ScriptErrorsSuppressed", _ScriptErrorsSuppressed },
            { "IgnoreCertificateErrors", _IgnoreCertificateErrors },
            { "ClientCertificateBehavior", _ClientCertificateBehavior },
            { "ClientCertificateThumbprint", _ClientCertificateThumbprint },
            { "ShowToolbar", _ShowToolbar },
            { "ShowStatusBar", _ShowStatusBar },
            { "ClearCache", _ClearCache },
            { "AutoRefresh", _AutoRefresh },
            { "AutoRefreshIntervalInSeconds", _AutoRefreshIntervalInSeconds },
            { "BrowserWidth", _BrowserWidth },
            { "BrowserHeight", _BrowserHeight },
            { "ZoomFactor", _ZoomFactor },
            { "CustomUserAgentString", _CustomUserAgentString },
            { "CookieStorageMode", _CookieStorageMode },
            { "WebKitEngineMode", _WebKitEngineMode },
            { "Timeout", _Timeout },
            { "Content", _Content },
            { "UseCustomContent", _UseCustomContent },
            { "DashboardShowPage", _DashboardShowPage },
            { "UseDedicatedEngine", _UseDedicatedEngine },
            { "Language", _Language }, 
            { "EngineId", _EngineId }, 
            { "LoadImages", _LoadImages },
            { "AllowZooming", _AllowZooming },
            { "AllowJavaScript", _AllowJavaScript },
            { "AllowClipboardAccess", _AllowClipboardAccess },
            { "AllowOpenWindow", _AllowOpenWindow },
            { "AllowCloseWindow", _AllowCloseWindow },
            { "AllowPlugins", _AllowPlugins },
            { "PreventCrossSiteTracking", _PreventCrossSiteTracking },
            { "DisableBuiltInPlugins", _DisableBuiltInPlugins },
            { "ScanCommonPlugins", _ScanCommonPlugins },
            { "AdditionalPluginDirs", _AdditionalPluginDirs },
            { "ProxyMode", _ProxyMode },
            { "ProxyDirectMode", _ProxyDirectMode },
            { "ProxyHostname", _ProxyHostname },
            { "ProxyPort", _ProxyPort },
            { "ProxyCredentialMode", _ProxyCredentialMode },
            { "ProxyCredentialID", _ProxyCredentialID },
            { "ProxyCredentialName", _ProxyCredentialName },
            { "ProxyUserName", _ProxyUserName },
            { "ProxyPassword", _ProxyPassword },
            { "ProxyBypass", _ProxyBypass },
            { "DisableGPU", _DisableGPU },
            { "DisableSpellChecker", _DisableSpellChecker },
            { "ColorTheme", _ColorTheme },
            { "DisableWebSecurity", _DisableWebSecurity },
            { "DisableXSSAuditor", _DisableXSSAuditor },
            { "CachePath", _CachePath },
            { "CustomCSS", _CustomCSS },
            { "ExtraCommandLineArgs", _ExtraCommandLineArgs }
        };

        /// <summary>
        /// Stays null until the first constructor runs InitializeProperties; after that every
        /// instance is given this same dictionary.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties; // registered properties must somehow be singletons. To do this, we make this protected and have a different AllProperties in each sub class.

        /// <summary>
        /// Holds only the descriptors built as RoyalPasswordProperty; both also appear in
        /// LocalProperties, so they are registered in both sets.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
            { "ProxyPassword", _ProxyPassword },
            { "ProxyBypass", _ProxyBypass }
        };

        /// <summary>
        /// Built once from RoyalConnection.PasswordProperties plus LocalPasswordProperties, under
        /// the same null-until-first-use rule as AllProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties;
        #endregion
    }
}
