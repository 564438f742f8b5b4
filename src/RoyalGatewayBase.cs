/*
 * Defines a configuration element for SSH gateway settings: host, port, fingerprint, credentials,
 * a link to another gateway and lists of allowed algorithms. The element cannot connect and cannot
 * hold children. Each setting is a static descriptor that fixes its key, default, category and
 * display data once per class. Each instance property reads or writes its value by passing that
 * descriptor to GetPropertyValue or SetPropertyValue. The constructor calls InitializeProperties,
 * which on first use merges the parent's property and password tables with the local ones into
 * static caches, then points this instance's registered tables at those caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// The registered descriptors of this type are the parent's plus the sixteen in
    /// LocalProperties; a local key equal to a parent key replaces the parent's descriptor in the
    /// merged table.
    /// </summary>
    public class RoyalGatewayBase : RoyalConfigElement
    {
        /// <summary>
        /// ObjectType returns this name, and ObjectTypeHierarchy appends it to the inherited path,
        /// so changing it changes both.
        /// </summary>
        public const string ObjectTypeName = "RoyalGatewayBase";
        /// <summary>
        /// ObjectTypeFull and ObjectTypeShort return these two display names.
        /// </summary>
        public const string ObjectTypeFullName = "Gateway Base Object";
        public const string ObjectTypeShortName = "Gateway Base";

        /// <summary>
        /// Every descriptor takes its property's nameof as key, so renaming a property keeps the
        /// key, the LocalProperties entry and the accessor in step; every non-password descriptor
        /// here passes false as the second argument.
        /// </summary>
        private static readonly RoyalProperty<string> SecureGatewayFingerprintProperty = new RoyalProperty<string>(
            nameof(SecureGatewayFingerprint),
            false
        ) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Fingerprint", SortOrder = 0, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Host and username default to an empty string, like the fingerprint above.
        /// </summary>
        private static readonly RoyalProperty<string> SecureGatewayHostProperty = new RoyalProperty<string>(
            nameof(SecureGatewayHost),
            false
        ) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Host Name", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The default is 22, the standard SSH port; the other int settings in this class default
        /// to 0.
        /// </summary>
        private static readonly RoyalProperty<int> SecureGatewayPortProperty = new RoyalProperty<int>(
            nameof(SecureGatewayPort),
            false
        ) { DefaultValue = 22, Category = "Gateway", FriendlyName = "Gateway Port", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The credential mode is a plain int with default 0; accessors below do not check its
        /// range.
        /// </summary>
        private static readonly RoyalProperty<int> SecureGatewayCredentialModeProperty = new RoyalProperty<int>(
            nameof(SecureGatewayCredentialMode),
            false
        ) { DefaultValue = 0, Category = "Gateway", FriendlyName = "Gateway Credential Mode", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<string> SecureGatewayUsernameProperty = new RoyalProperty<string>(
            nameof(SecureGatewayUsername),
            false
        ) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Username", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The password uses RoyalPasswordProperty, whose constructor takes only the key. It is
        /// also the single entry of LocalPasswordProperties, so it appears in both merged tables.
        /// </summary>
        private static readonly RoyalPasswordProperty SecureGatewayPasswordProperty = new RoyalPasswordProperty(
            nameof(SecureGatewayPassword)
        ) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Password", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// IsIdReferenceField is true only here and on DependsOnSecureGatewayIDProperty, the two
        /// Guid settings, and both default to Guid.Empty.
        /// </summary>
        private static readonly RoyalProperty<Guid> SecureGatewayCredentialIDProperty = new RoyalProperty<Guid>(
            nameof(SecureGatewayCredentialID),
            false
        ) { DefaultValue = Guid.Empty, Category = "Gateway", FriendlyName = "Gateway Credential ID", SortOrder = 60, IsCommonField = false, IsIdReferenceField = true, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The credential name sits next to the credential ID at SortOrder 70 and defaults to an
        /// empty string.
        /// </summary>
        private static readonly RoyalProperty<string> SecureGatewayCredentialNameProperty = new RoyalProperty<string>(
            nameof(SecureGatewayCredentialName),
            false
        ) { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Credential Name", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Defaults to false, the last of the Gateway settings in the 0 to 80 run.
        /// </summary>
        private static readonly RoyalProperty<bool> SecureGatewayPreferKeyboardInteractiveOverPasswordAuthenticationProperty = new RoyalProperty<bool>(
            nameof(SecureGatewayPreferKeyboardInteractiveOverPasswordAuthentication),
            false
        ) { DefaultValue = false, Category = "Gateway", FriendlyName = "Prefer Keyboard Interactive Over Password Authentication", SortOrder = 80, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// SortOrder 100 puts it after the other Gateway settings, which use 0 to 80.
        /// </summary>
        private static readonly RoyalProperty<Guid> DependsOnSecureGatewayIDProperty = new RoyalProperty<Guid>(
            nameof(DependsOnSecureGatewayID),
            false
        ) { DefaultValue = Guid.Empty, Category = "Gateway", FriendlyName = "Depends on Secure Gateway", SortOrder = 100, IsCommonField = false, IsIdReferenceField = true, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// SSHAuthAgent and UseStrictKeyExchange sit in the Security category at 85 and 87. Strict
        /// key exchange is the only bool in this class that defaults to true.
        /// </summary>
        private static readonly RoyalProperty<int> SSHAuthAgentProperty = new RoyalProperty<int>(
            nameof(SSHAuthAgent),
            false
        ) { DefaultValue = 0, Category = "Security", FriendlyName = "SSH Authentication Agent", SortOrder = 85, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> UseStrictKeyExchangeProperty = new RoyalProperty<bool>(
            nameof(UseStrictKeyExchange),
            false
        ) { DefaultValue = true, Category = "Security", FriendlyName = "Use Strict Key Exchange", SortOrder = 87, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The four algorithm lists default to an empty array rather than null and carry SortOrder
        /// 360, 380, 400 and 420.
        /// </summary>
        private static readonly RoyalProperty<string[]> SecureGatewayEncryptionKeyAlgorithmsProperty = new RoyalProperty<string[]>(
            nameof(SecureGatewayEncryptionKeyAlgorithms),
            false
        ) { DefaultValue = new string[0], Category = "Security", FriendlyName = "Encryption Key Algorithms", SortOrder = 360, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<string[]> SecureGatewayHostKeyAlgorithmsProperty = new RoyalProperty<string[]>(
            nameof(SecureGatewayHostKeyAlgorithms),
            false
        ) { DefaultValue = new string[0], Category = "Security", FriendlyName = "Encryption Key Algorithms", SortOrder = 380, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<string[]> SecureGatewayKeyExchangeAlgorithmsProperty = new RoyalProperty<string[]>(
            nameof(SecureGatewayKeyExchangeAlgorithms),
            false
        ) { DefaultValue = new string[0], Category = "Security", FriendlyName = "Key Exchange Algorithms", SortOrder = 400, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<string[]> SecureGatewayMacAlgorithmsProperty = new RoyalProperty<string[]>(
            nameof(SecureGatewayMacAlgorithms),
            false
        ) { DefaultValue = new string[0], Category = "Security", FriendlyName = "MAC Algorithms", SortOrder = 420, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Maps each property name to its descriptor. InitializeProperties writes these entries
        /// over a copy of the parent's table, so each key must match the name the accessor uses.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { nameof(SecureGatewayFingerprint), SecureGatewayFingerprintProperty },
            { nameof(SecureGatewayHost), SecureGatewayHostProperty },
            { nameof(SecureGatewayPort), SecureGatewayPortProperty },
            { nameof(SecureGatewayCredentialMode), SecureGatewayCredentialModeProperty },
            { nameof(SecureGatewayUsername), SecureGatewayUsernameProperty },
            { nameof(SecureGatewayPassword), SecureGatewayPasswordProperty },
            { nameof(SecureGatewayCredentialID), SecureGatewayCredentialIDProperty },
            { nameof(SecureGatewayCredentialName), SecureGatewayCredentialNameProperty },
            { nameof(SecureGatewayPreferKeyboardInteractiveOverPasswordAuthentication), SecureGatewayPreferKeyboardInteractiveOverPasswordAuthenticationProperty },
            { nameof(DependsOnSecureGatewayID), DependsOnSecureGatewayIDProperty },
            { nameof(SSHAuthAgent), SSHAuthAgentProperty },
            { nameof(UseStrictKeyExchange), UseStrictKeyExchangeProperty },
            { nameof(SecureGatewayEncryptionKeyAlgorithms), SecureGatewayEncryptionKeyAlgorithmsProperty },
            { nameof(SecureGatewayHostKeyAlgorithms), SecureGatewayHostKeyAlgorithmsProperty },
            { nameof(SecureGatewayKeyExchangeAlgorithms), SecureGatewayKeyExchangeAlgorithmsProperty },
            { nameof(SecureGatewayMacAlgorithms), SecureGatewayMacAlgorithmsProperty }
        };

        /// <summary>
        /// Hides the parent's static field of the same name, giving this class its own merged
        /// table. It stays null until the first InitializeProperties call fills it, and later calls
        /// reuse it.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Holds only the gateway password, which is merged on top of the parent's password
        /// descriptors.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
            { nameof(SecureGatewayPassword), SecureGatewayPasswordProperty }
        };

        /// <summary>
        /// A null-until-first-use cache for the merged password table, built the same way as
        /// AllProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        public RoyalGatewayBase(
            RoyalStore royalStore
        ) : base(
            royalStore
        )
        {
            // Runs after the base constructor, so once construction finishes this instance's
            // registered tables include the gateway descriptors.
            this.InitializeProperties();
        }

        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        /// <summary>
        /// Appends this type to the inherited path; with a base path P the result is
        /// P/RoyalGatewayBase.
        /// </summary>
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

        // GENERAL

        public override bool CanAddConnection => false;
        public override bool CanAddFolder => false;
        public override bool CanAddConfigElement => false;
        /// <summary>
        /// Editing and advanced editing are allowed for every gateway element, including default
        /// settings and plugin overrides that cannot be deleted or renamed.
        /// </summary>
        public override bool CanAdvancedEdit => true;
        public override bool CanConnect => false;

        public override bool CanDelete
        {
            get
            {
                // Default settings and plugin overrides cannot be deleted; every other gateway
                // element can. CanDuplicate and CanRename below apply the same test.
                if (this.IsDefaultSetting || this.IsPluginOverride)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool CanDuplicate
        {
            get
            {
                if (this.IsDefaultSetting || this.IsPluginOverride)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool CanEdit => true;

        public override bool CanHaveChildren => false;

        public override bool CanRename
        {
            get
            {
                if (this.IsDefaultSetting || this.IsPluginOverride)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool CanSort => false;
        public override bool HasChildren => false;

        public override bool HasSibling
        {
            get
            {
                return base.HasSibling;
            }
        }

        public override bool IsConnected
        {
            get
            {
                // Reads always report false for this element. The setter still forwards to the
                // base, so the base keeps the value, but it cannot be seen through this property.
                return false;
            }

            set
            {
                base.IsConnected = value;
            }
        }

        // GATEWAY

        public string SecureGatewayFingerprint
        {
            // Every accessor below passes its static descriptor to the inherited GetPropertyValue
            // or SetPropertyValue, so value storage lives in the base class and not in fields
            // here.
            get { return GetPropertyValue<string>(SecureGatewayFingerprintProperty); }
            set { SetPropertyValue(SecureGatewayFingerprintProperty, value); }
        }

        public string SecureGatewayHost
        {
            get { return GetPropertyValue<string>(SecureGatewayHostProperty); }
            set { SetPropertyValue(SecureGatewayHostProperty, value); }
        }

        public int SecureGatewayPort
        {
            get { return GetPropertyValue<int>(SecureGatewayPortProperty); }
            set { SetPropertyValue(SecureGatewayPortProperty, value); }
        }

        public int SecureGatewayCredentialMode
        {
            get { return GetPropertyValue<int>(SecureGatewayCredentialModeProperty); }
            set { SetPropertyValue(SecureGatewayCredentialModeProperty, value); }
        }

        public string SecureGatewayUsername
        {
            get { return GetPropertyValue<string>(SecureGatewayUsernameProperty); }
            set { SetPropertyValue(SecureGatewayUsernameProperty, value); }
        }

        public string SecureGatewayPassword
        {
            get { return GetPropertyValue<string>(SecureGatewayPasswordProperty); }
            set { SetPropertyValue(SecureGatewayPasswordProperty, value); }
        }

        /// <summary>
        /// Write-only companion of SecureGatewayPassword. It stores into the same descriptor but
        /// goes through SetPasswordPropertyValue with the flag set to true; reading the value goes
        /// through SecureGatewayPassword.
        /// </summary>
        public string SecureGatewayPassword_AlreadyEncrypted
        {
            set
            {
                this.SetPasswordPropertyValue(
                    SecureGatewayPasswordProperty,
                    value,
                    true
                );
            }
        }

        public Guid SecureGatewayCredentialID
        {
            get { return GetPropertyValue<Guid>(SecureGatewayCredentialIDProperty); }
            set { SetPropertyValue(SecureGatewayCredentialIDProperty, value); }
        }

        public string SecureGatewayCredentialName
        {
            get { return GetPropertyValue<string>(SecureGatewayCredentialNameProperty); }
            set { SetPropertyValue(SecureGatewayCredentialNameProperty, value); }
        }

        public bool SecureGatewayPreferKeyboardInteractiveOverPasswordAuthentication
        {
            get { return GetPropertyValue<bool>(SecureGatewayPreferKeyboardInteractiveOverPasswordAuthenticationProperty); }
            set { SetPropertyValue(SecureGatewayPreferKeyboardInteractiveOverPasswordAuthenticationProperty, value); }
        }

        public Guid DependsOnSecureGatewayID
        {
            get { return GetPropertyValue<Guid>(DependsOnSecureGatewayIDProperty); }
            set { SetPropertyValue(DependsOnSecureGatewayIDProperty, value); }
        }

        public int SSHAuthAgent
        {
            get { return GetPropertyValue<int>(SSHAuthAgentProperty); }
            set { SetPropertyValue(SSHAuthAgentProperty, value); }
        }

        public bool UseStrictKeyExchange
        {
            get { return GetPropertyValue<bool>(UseStrictKeyExchangeProperty); }
            set { SetPropertyValue(UseStrictKeyExchangeProperty, value); }
        }

        /// <summary>
        /// The four algorithm accessors get and set string[] values through their descriptors,
        /// following the same pattern as the scalar settings.
        /// </summary>
        public string[] SecureGatewayEncryptionKeyAlgorithms
        {
            get { return GetPropertyValue<string[]>(SecureGatewayEncryptionKeyAlgorithmsProperty); }
            set { SetPropertyValue(SecureGatewayEncryptionKeyAlgorithmsProperty, value); }
        }

        public string[] SecureGatewayHostKeyAlgorithms
        {
            get { return GetPropertyValue<string[]>(SecureGatewayHostKeyAlgorithmsProperty); }
            set { SetPropertyValue(SecureGatewayHostKeyAlgorithmsProperty, value); }
        }

        public string[] SecureGatewayKeyExchangeAlgorithms
        {
            get { return GetPropertyValue<string[]>(SecureGatewayKeyExchangeAlgorithmsProperty); }
            set { SetPropertyValue(SecureGatewayKeyExchangeAlgorithmsProperty, value); }
        }

        public string[] SecureGatewayMacAlgorithms
        {
            get { return GetPropertyValue<string[]>(SecureGatewayMacAlgorithmsProperty); }
            set { SetPropertyValue(SecureGatewayMacAlgorithmsProperty, value); }
        }

        protected override void InitializeProperties()
        {
            // Calls the base first so the parent registers its tables before
            // RoyalConfigElement.AllProperties is read below. If that field were still null, the
            // Dictionary copy constructor would throw ArgumentNullException.
            base.InitializeProperties();

            if (AllProperties == null)
            {
                // Names the parent field explicitly because the unqualified AllProperties here
                // means this class's hiding field. Copying leaves the parent's table unchanged.
                // The indexer assignment below replaces a duplicate key where Add would throw; for
                // example, a parent entry for SecureGatewayHost would end up as
                // SecureGatewayHostProperty.
                var tmpAllProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
                foreach (var item in LocalProperties.ToList())
                {
                    tmpAllProperties[item.Key] = item.Value;
                }
                // Assigns the cache only after the merge loop completes, so this field goes from
                // null straight to the finished table.
                AllProperties = tmpAllProperties;
            }

            // Overwrites the table that the base call registered, so this instance ends up with
            // the merged one.
            this.RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                // Repeats the merge for password descriptors, starting from
                // RoyalConfigElement.PasswordProperties, which adds SecureGatewayPassword to the
                // inherited set.
                var tmpPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
                foreach (var item in LocalPasswordProperties.ToList())
                {
                    tmpPasswordProperties[item.Key] = item.Value;
                }
                PasswordProperties = tmpPasswordProperties;
            }

            // Like RegisteredProperties above, this replaces the password set registered by the
            // base call.
            this.RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
