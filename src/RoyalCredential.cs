/*
 * Defines the credential kind of configuration element: a username and password, multi-factor and
 * TOTP settings, a URL with auto-fill options, and private key settings. Each setting is described
 * once by a static property descriptor, and the instance accessors pass that descriptor to the
 * base class's GetPropertyValue and SetPropertyValue. The constructor calls InitializeProperties.
 * On the first call it merges these descriptors with the base class's into static dictionaries
 * that every later instance reuses as its registered sets. The remaining overrides compute list
 * display strings, assignability, type names and a one-way migration of a deprecated secret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Property values live in the base element's store, reached through the static descriptors
    /// declared below. Only the three password descriptors are registered separately as password
    /// properties.
    /// </summary>
    public class RoyalCredential : RoyalConfigElement
    {
        public const string ObjectTypeName = "RoyalCredential";

        public const string ObjectTypeFullName = "Credential";
        public const string ObjectTypeShortName = "Credential";

        /// <summary>
        /// Allowed values of CredentialTotpUsage, read by ShouldApplyMfaCode. They are not
        /// contiguous: 100, not 2, means all connections.
        /// </summary>
        public const int CredentialTotpUsageDisabled = 0;
        public const int CredentialTotpUsageRemoteDesktop = 1;
        public const int CredentialTotpUsageAllConnections = 100;

        /// <summary>
        /// Shared key for the Password entry in LocalProperties and for the key-value lookup in
        /// ListInfoPassword. It equals the name passed to the _Password descriptor, so both places
        /// refer to the same stored value.
        /// </summary>
        private const string PasswordKey = "Password";

        #region Constructors

        /// <summary>
        /// The base constructor runs first, then InitializeProperties swaps in this class's merged
        /// property registries.
        /// </summary>
        public RoyalCredential(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        #endregion

        #region Overrides

        public override string ObjectType              { get { return ObjectTypeName; } }
        public override string ObjectTypeFull          { get {return ObjectTypeFullName;} }
        public override string ObjectTypeShort         { get {return ObjectTypeShortName;} }
        /// <summary>
        /// Extends the base hierarchy path with one more segment. If the base returns "X", this
        /// returns "X/RoyalCredential".
        /// </summary>
        public override string ObjectTypeHierarchy     { get { return base.ObjectTypeHierarchy + "/RoyalCredential"; } }
        
        /// <summary>
        /// The list's URI column shows the Password Manager URL property.
        /// </summary>
        protected override string ListInfoURIString    { get { return URL; } }
        
        protected override string ListInfoPassword
        {
            get
            {
                // A missing key and a key with an empty value both report false. The key-value
                // store is read directly, so no other property value is consulted.
                if (KeyValueStoreContainsKey(PasswordKey))
                {
                    // Only the length of the stored value is checked. Any non-empty value,
                    // whatever its content, shows as true.
                    return KeyValueStoreGet(PasswordKey).Length > 0 ? true.ToHumanReadableString() : false.ToHumanReadableString();
                }

                return false.ToHumanReadableString();
            }
        }

        protected override string ListInfoUserName
        {
            get
            {
                return UserName;
            }
        }

        protected override string ListInfoHasPrivateKeyFile
        {
            get
            {
                // Because the conditional operator binds more loosely than ||, both alternatives
                // are tested before the choice is made. Mode 0 with path " " gives false, mode 1
                // with a 3-byte array gives true, and any other mode, such as 2, always gives
                // false.
                return (PrivateKeyMode == 0 &&  !String.IsNullOrWhiteSpace(PrivateKeyPath)) || 
                       (PrivateKeyMode == 1 && PrivateKeyContent != null && PrivateKeyContent.Length > 0) ? true.ToHumanReadableString() : false.ToHumanReadableString();
            }
        }

        protected override string ListInfoHasAutoFill
        {
            get {
                // The mapping array is first passed through RoyalWebConnection's filter, and
                // auto-fill counts as present only when the returned array has at least one
                // element.
                var autoFillMap = RoyalWebConnection.GetAutoFillMappingsWithoutEmptyMappings(AutoFillMapping);
                return autoFillMap.Length > 0 ? true.ToHumanReadableString() : false.ToHumanReadableString();
            }
        }

        /// <summary>
        /// Returns every store object that references this credential, excluding the trashcan,
        /// ad-hoc objects and DallaRex instances.
        /// </summary>
        public IEnumerable<RoyalBase> GetAssignedObjectList()
        {
            // GetObjectList runs when this method is called, but Where is deferred. The filter,
            // including each IsCredentialAssigned check, runs on every enumeration of the result.
            return Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any, null).Where(o =>
                                                          {
                                                              // The cheap type and ad-hoc tests come first, so
                                                              // IsCredentialAssigned is only called for objects
                                                              // that pass them.
                                                              return !(o is DallaRex) &&
                                                                     !o.IsAdHoc &&
                                                                     o.IsCredentialAssigned(this);
                                                          });
        }

        /// <summary>
        /// Sort key that places credentials among the object types. Other types' values decide
        /// where that lands.
        /// </summary>
        public override int RoyalObjectTypeSortOrder { get { return 15000; } }

        /// <summary>
        /// All five conditions must hold. A default-setting, ad-hoc, plugin-override or trashed
        /// credential, or one with no parent, cannot be assigned to another object.
        /// </summary>
        public override bool CanBeAssignedToAnotherObject { get { return !IsDefaultSetting && !IsAdHoc && !IsPluginOverride && !IsTrash && GetParent() != null; } }

        /// <summary>
        /// Copies a value from the deprecated hidden MfaTotpGeneratorSecret into the MfaTotpSecret
        /// password property.
        /// </summary>
        internal override void MigrateProperties()
        {
            // Null, empty and whitespace-only old secrets are left unchanged, so a whitespace-only
            // value stays in the deprecated property.
            if (string.IsNullOrWhiteSpace(MfaTotpGeneratorSecret))
            {
                return;
            }

            // The order matters: the old value is read into the new property before it is cleared.
            MfaTotpSecret = MfaTotpGeneratorSecret;
            // Clearing the old property makes a second migration hit the early return instead of
            // overwriting a newer MfaTotpSecret.
            MfaTotpGeneratorSecret = string.Empty;
        }

        #endregion

        #region Properties

        private static readonly RoyalProperty<string> _UserName = new RoyalProperty<string>("UserName", false) { DefaultValue = string.Empty, Category = "General", FriendlyName = "Username", SortOrder = 100, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalPasswordProperty _Password = new RoyalPasswordProperty("Password") { DefaultValue = string.Empty, Category = "General", FriendlyName = "Password", SortOrder = 110, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        private static readonly RoyalProperty<int> _MfaConfiguration = new RoyalProperty<int>("MfaConfiguration", false) { DefaultValue = 0, Category = "Multi Factor Authentication", FriendlyName = "MFA Configuration" , SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        /// <summary>
        /// Defaults to the remote desktop setting, so a credential that never had this property set
        /// applies MFA codes only to remote desktop connections.
        /// </summary>
        private static readonly RoyalProperty<int> _CredentialTotpUsage = new RoyalProperty<int>("CredentialTotpUsage", false) { DefaultValue = CredentialTotpUsageRemoteDesktop, Category = "Multi Factor Authentication", FriendlyName = "Credential Usage", SortOrder = 15, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        private static readonly RoyalProperty<int>    _MfaProperty         = new RoyalProperty<int>("MfaProperty", false) { DefaultValue = 0, Category = "Multi Factor Authentication", FriendlyName = "MFA Property" , SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<string> _MfaTemplate         = new RoyalProperty<string>("MfaTemplate", false) { DefaultValue = "{Value}{MfaCode}", Category = "Multi Factor Authentication", FriendlyName = "MFA Template" , SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        /// <summary>
        /// Hidden, and kept only as the source that MigrateProperties reads and clears.
        /// </summary>
        private static readonly RoyalProperty<string> _MfaTotpGeneratorSecret         = new RoyalProperty<string>("MfaTotpGeneratorSecret", false) { DefaultValue = string.Empty, Category = "Multi Factor Authentication", FriendlyName = "[Deprecated] MFA TOTP Generator Secret" , SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false };
        /// <summary>
        /// Declared as a password property, unlike the deprecated secret above, so it is also
        /// listed in LocalPasswordProperties.
        /// </summary>
        private static readonly RoyalPasswordProperty _MfaTotpSecret         = new RoyalPasswordProperty("MfaTotpSecret") { DefaultValue = string.Empty, Category = "Multi Factor Authentication", FriendlyName = "MFA TOTP Secret", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<string> _MfaTotpGeneratorLabel = new RoyalProperty<string>("MfaTotpGeneratorLabel", false) { DefaultValue = string.Empty, Category = "Multi Factor Authentication", FriendlyName = "MFA TOTP Generator Label", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<string> _MfaTotpGeneratorIssuer = new RoyalProperty<string>("MfaTotpGeneratorIssuer", false) { DefaultValue = string.Empty, Category = "Multi Factor Authentication", FriendlyName = "MFA TOTP Generator Issuer", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<int> _MfaTotpGeneratorAlgorithm = new RoyalProperty<int>("MfaTotpGeneratorAlgorithm", false) { DefaultValue = 0, Category = "Multi Factor Authentication", FriendlyName = "MFA TOTP Generator Algorithm", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<int> _MfaTotpGeneratorCodeLength = new RoyalProperty<int>("MfaTotpGeneratorCodeLength", false) { DefaultValue = 0, Category = "Multi Factor Authentication", FriendlyName = "MFA TOTP Generator Code Length", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        /// <summary>
        /// Defaults to 30, while the algorithm and code length descriptors default to 0.
        /// </summary>
        private static readonly RoyalProperty<int> _MfaTotpGeneratorSecondsValid = new RoyalProperty<int>("MfaTotpGeneratorSecondsValid", false) { DefaultValue = 30, Category = "Multi Factor Authentication", FriendlyName = "MFA TOTP Generator Valid Period", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        private static readonly RoyalProperty<string> _URL = new RoyalProperty<string>("URL", false) { DefaultValue = string.Empty, Category = "Password Manager", FriendlyName = "URL", SortOrder = 10, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        /// <summary>
        /// Hidden from the property list. ListInfoHasAutoFill reports whether it has any mappings
        /// left after filtering.
        /// </summary>
        private static readonly RoyalProperty<string[]> _AutoFillMapping = new RoyalProperty<string[]>("AutoFillMapping", false)   { DefaultValue = new string[]{}, Category = "Password Manager", FriendlyName = "Auto Fill Mapping",   SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<int>        _AutoFillDelay   = new RoyalProperty<int>("AutoFillDelay", false)                                                       { DefaultValue = 200,                  Category = "Password Manager", FriendlyName = "Auto Fill Delay",     SortOrder = 22, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<bool>       _RetryAutoFillUntilSuccess   = new RoyalProperty<bool>("RetryAutoFillUntilSuccess", false)                                                       { DefaultValue = false,                Category = "Password Manager", FriendlyName = "Retry Auto Fill until success",     SortOrder = 25, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        /// <summary>
        /// 0 - Path
        /// 1 - Content
        /// </summary>
        private static readonly RoyalProperty<int>    _PrivateKeyMode = new RoyalProperty<int>("PrivateKeyMode", false)   { DefaultValue = 0, Category = "Private Key", FriendlyName = "Private Key Mode", SortOrder = 5,  IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        /// <summary>
        /// Consulted by ListInfoHasPrivateKeyFile only when PrivateKeyMode is 0.
        /// </summary>
        private static readonly RoyalProperty<string> _PrivateKeyPath = new RoyalProperty<string>("PrivateKeyPath", false) { DefaultValue = string.Empty, Category = "Private Key", FriendlyName = "Key File",         SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        /// <summary>
        /// Consulted by ListInfoHasPrivateKeyFile only when PrivateKeyMode is 1. There, both null
        /// and a zero-length array count as no key.
        /// </summary>
        private static readonly RoyalProperty<byte[]> _PrivateKeyContent = new RoyalProperty<byte[]>("PrivateKeyContent", false) { DefaultValue = new byte[]{}, Category = "Private Key", FriendlyName = "Private Key Content", SortOrder = 15, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        private static readonly RoyalPasswordProperty _Passphrase     = new RoyalPasswordProperty("Passphrase") { DefaultValue = string.Empty, Category = "Private Key", FriendlyName = "Passphrase",      SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        /// <summary>
        /// This class's own descriptors keyed by name, merged into AllProperties on the first
        /// InitializeProperties call. Duplicate keys would make the static initializer throw, so
        /// every name must be unique.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { _UserName.Name, _UserName },
            { PasswordKey, _Password },
            { _MfaConfiguration.Name, _MfaConfiguration },
            { _CredentialTotpUsage.Name, _CredentialTotpUsage },
            { _MfaProperty.Name, _MfaProperty },
            { _MfaTemplate.Name, _MfaTemplate },
            { _MfaTotpGeneratorSecret.Name, _MfaTotpGeneratorSecret },
            { _MfaTotpSecret.Name, _MfaTotpSecret },
            { _MfaTotpGeneratorLabel.Name, _MfaTotpGeneratorLabel },
            { _MfaTotpGeneratorIssuer.Name, _MfaTotpGeneratorIssuer },
            { _MfaTotpGeneratorAlgorithm.Name, _MfaTotpGeneratorAlgorithm },
            { _MfaTotpGeneratorCodeLength.Name, _MfaTotpGeneratorCodeLength },
            { _MfaTotpGeneratorSecondsValid.Name, _MfaTotpGeneratorSecondsValid },
            { _URL.Name, _URL },
            { _AutoFillMapping.Name, _AutoFillMapping },
            { _AutoFillDelay.Name, _AutoFillDelay },
            { _RetryAutoFillUntilSuccess.Name, _RetryAutoFillUntilSuccess },
            { _PrivateKeyMode.Name, _PrivateKeyMode },
            { _PrivateKeyPath.Name, _PrivateKeyPath },
            { _PrivateKeyContent.Name, _PrivateKeyContent },
            { _Passphrase.Name, _Passphrase }
        };

        /// <summary>
        /// Stays null until the first instance is constructed, then holds the merged
        /// base-plus-local dictionary shared by all instances. It hides the base class's static
        /// field of the same name, which is why the base one is read with its class name.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// The subset of descriptors registered as password properties, merged into
        /// PasswordProperties alongside the base class's.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
            { _Password.Name, _Password },
            { _MfaTotpSecret.Name, _MfaTotpSecret },
            { _Passphrase.Name, _Passphrase },
        };

        /// <summary>
        /// Built lazily in InitializeProperties, like AllProperties, and shared by every instance
        /// once set.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
        
        /// <summary>
        /// Decides from CredentialTotpUsage whether an MFA code is applied for a given connection
        /// kind.
        /// </summary>
        public bool ShouldApplyMfaCode(bool isRemoteDesktopConnection)
        {
            switch (CredentialTotpUsage)
            {
                case CredentialTotpUsageDisabled:
                    return false;
                case CredentialTotpUsageAllConnections:
                    return true;
                case CredentialTotpUsageRemoteDesktop:
                // Value 1 and every unrecognised value fall through to the connection kind. A
                // stored 5 with a non-remote-desktop connection gives false, and with a remote
                // desktop connection gives true.
                default:
                    return isRemoteDesktopConnection;
            }
        }

        public string UserName
        {
            get { return GetPropertyValue(_UserName); }
            set { SetPropertyValue(_UserName, value); }
        }

        /// <summary>
        /// Reads and writes go through the generic property accessors. The write-only variant below
        /// uses a separate path.
        /// </summary>
        public string Password
        {
            get { return GetPropertyValue(_Password); }
            set { SetPropertyValue(_Password, value); }
        }

        /// <summary>
        /// Write-only. It calls SetPasswordPropertyValue with the flag set to true instead of going
        /// through SetPropertyValue as the Password setter does.
        /// </summary>
        public string Password_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_Password, value, true); }
        }


        public int MfaConfiguration
        {
            get { return GetPropertyValue(_MfaConfiguration); }
            set { SetPropertyValue(_MfaConfiguration, value); }
        }

        public int CredentialTotpUsage
        {
            get { return GetPropertyValue(_CredentialTotpUsage); }
            set { SetPropertyValue(_CredentialTotpUsage, value); }
        }

        public int MfaProperty
        {
            get { return GetPropertyValue(_MfaProperty); }
            set { SetPropertyValue(_MfaProperty, value); }
        }

        public string MfaTemplate
        {
            get { return GetPropertyValue(_MfaTemplate); }
            set { SetPropertyValue(_MfaTemplate, value); }
        }

        /// <summary>
        /// Kept only so MigrateProperties can read and clear the deprecated value; MfaTotpSecret
        /// holds the current one.
        /// </summary>
        public string MfaTotpGeneratorSecret
        {
            get { return GetPropertyValue(_MfaTotpGeneratorSecret); }
            set { SetPropertyValue(_MfaTotpGeneratorSecret, value); }
        }

        public string MfaTotpSecret
        {
            get { return GetPropertyValue(_MfaTotpSecret); }
            set { SetPropertyValue(_MfaTotpSecret, value); }
        }

        /// <summary>
        /// Same write-only pattern as Password_AlreadyEncrypted, applied to the MfaTotpSecret
        /// descriptor.
        /// </summary>
        public string MfaTotpSecret_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_MfaTotpSecret, value, true); }
        }

        public string MfaTotpGeneratorLabel
        {
            get { return GetPropertyValue(_MfaTotpGeneratorLabel); }
            set { SetPropertyValue(_MfaTotpGeneratorLabel, value); }
        }

        public string MfaTotpGeneratorIssuer
        {
            get { return GetPropertyValue(_MfaTotpGeneratorIssuer); }
            set { SetPropertyValue(_MfaTotpGeneratorIssuer, value); }
        }
        
        public int MfaTotpGeneratorAlgorithm
        {
            get { return GetPropertyValue(_MfaTotpGeneratorAlgorithm); }
            set { SetPropertyValue(_MfaTotpGeneratorAlgorithm, value); }
        }
        
        public int MfaTotpGeneratorCodeLength
        {
            get { return GetPropertyValue(_MfaTotpGeneratorCodeLength); }
            set { SetPropertyValue(_MfaTotpGeneratorCodeLength, value); }
        }
        
        public int MfaTotpGeneratorSecondsValid
        {
            get { return GetPropertyValue(_MfaTotpGeneratorSecondsValid); }
            set { SetPropertyValue(_MfaTotpGeneratorSecondsValid, value); }
        }

        public string URL
        {
            get { return GetPropertyValue(_URL); }
            set { SetPropertyValue(_URL, value); }
        }

        /// <summary>
        /// Stored as one string array property. The filter used in ListInfoHasAutoFill decides
        /// which entries count as mappings.
        /// </summary>
        public string[] AutoFillMapping
        {
            get { return GetPropertyValue(_AutoFillMapping); }
            set { SetPropertyValue(_AutoFillMapping, value); }
        }

        public int AutoFillDelay
        {
            get { return GetPropertyValue(_AutoFillDelay); }
            set { SetPropertyValue(_AutoFillDelay, value); }
        }

        public bool RetryAutoFillUntilSuccess
        {
            get { return GetPropertyValue(_RetryAutoFillUntilSuccess); }
            set { SetPropertyValue(_RetryAutoFillUntilSuccess, value); }
        }

        public int PrivateKeyMode
        {
            get { return GetPropertyValue(_PrivateKeyMode); }
            set { SetPropertyValue(_PrivateKeyMode, value); }
        }

        public string PrivateKeyPath
        {
            get { return GetPropertyValue(_PrivateKeyPath); }
            set { SetPropertyValue(_PrivateKeyPath, value); }
        }

        /// <summary>
        /// Together with PrivateKeyMode, decides what ListInfoHasPrivateKeyFile reports.
        /// </summary>
        public byte[] PrivateKeyContent
        {
            get { return GetPropertyValue(_PrivateKeyContent); }
            set { SetPropertyValue(_PrivateKeyContent, value); }
        }

        public string Passphrase
        {
            get { return GetPropertyValue(_Passphrase); }
            set { SetPropertyValue(_Passphrase, value); }
        }

        /// <summary>
        /// Same write-only pattern as Password_AlreadyEncrypted, applied to the Passphrase
        /// descriptor.
        /// </summary>
        public string Passphrase_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_Passphrase, value, true); }
        }


        /// <summary>
        /// Runs from the constructor and points this instance at the merged static property and
        /// password registries.
        /// </summary>
        protected override void InitializeProperties()
        {
            // The base call runs first, so the two assignments below are the last writes in this
            // method and the merged sets are what stays registered.
            base.InitializeProperties();

            // The merge is done once per process. Later instances skip it and reuse the cached
            // dictionary.
            if (AllProperties == null)
            {
                // The base dictionary is copied, so adding local entries leaves the base class's
                // static dictionary unchanged.
                var tmp = new Dictionary<string, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
                foreach (var prop in LocalProperties.ToList())
                {
                    // The indexer is used instead of Add, so a local descriptor whose name matches
                    // a base one replaces it instead of throwing.
                    tmp[prop.Key] = prop.Value;
                }
                AllProperties = tmp;
            }
            // Every instance is given the same shared dictionary object rather than its own copy.
            RegisteredProperties = AllProperties;

            // Same lazy copy-then-overlay pattern as above, for the password descriptors.
            if (PasswordProperties == null)
            {
                var tmp = new Dictionary<string, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
                foreach (var prop in LocalPasswordProperties.ToList())
                {
                    tmp[prop.Key] = prop.Value;
                }
                PasswordProperties = tmp;
            }
            // Registers the merged password set, which holds the base class's entries plus
            // Password, MfaTotpSecret and Passphrase.
            RegisteredPasswordProperties = PasswordProperties;
        }
        #endregion
    }
}
