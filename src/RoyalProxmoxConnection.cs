/*
 * Adds seven settings to the property set inherited from RoyalManagementConnection: SSH port,
 * authentication mode, API token ID and secret, HTTPS use, API port and certificate-error
 * handling. Each public wrapper reads or writes its value through the base
 * GetPropertyValue/SetPropertyValue calls, keyed by a static descriptor. The constructor calls
 * InitializeProperties. The first time that runs, it builds static dictionaries that merge the
 * base descriptors with the local ones. Every instance then points its registered property and
 * password tables at those same shared dictionaries.
 */
using System;

namespace TaltaBex
{
    public class RoyalProxmoxConnection : RoyalManagementConnection
    {
        #region Object Info

        public const string ObjectTypeName = "RoyalProxmoxConnection";
        public const string ObjectTypeFullName = "Proxmox VE Management";
        public const string ObjectTypeShortName = "Proxmox";
        /// <summary>
        /// InitializeProperties runs once the base constructor has finished, so the registered
        /// tables include the local descriptors before any wrapper is read or written.
        /// </summary>
        public RoyalProxmoxConnection(RoyalStore royalStore)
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
            get { return ObjectTypeFullName; }
        }

        public override string ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        public override string ObjectTypeHierarchy
        {
            // The result is the base path with this type's name appended after a slash, so it ends
            // in "/RoyalProxmoxConnection".
            get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; }
        }

        public override int RoyalObjectTypeSortOrder
        {
            get { return 5650; }
        }

        #endregion

        #region Properties

        #region Property Wrappers

        public Int32 SSHPort
        {
            get { return GetPropertyValue<Int32>(_SSHPort); }
            set { SetPropertyValue(_SSHPort, value); }
        }

        public Int32 AuthenticationMode
        {
            get { return GetPropertyValue<Int32>(_AuthenticationMode); }
            set { SetPropertyValue(_AuthenticationMode, value); }
        }

        public String ApiTokenId
        {
            get { return GetPropertyValue<String>(_ApiTokenId); }
            set { SetPropertyValue(_ApiTokenId, value); }
        }

        public String ApiTokenSecret
        {
            get { return GetPropertyValue<String>(_ApiTokenSecret); }
            set { SetPropertyValue(_ApiTokenSecret, value); }
        }

        /// <summary>
        /// This property is write-only. It stores into the same descriptor as ApiTokenSecret, but
        /// through SetPasswordPropertyValue with the flag set to true, while the ApiTokenSecret
        /// setter uses the plain SetPropertyValue path.
        /// </summary>
        public String ApiTokenSecret_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_ApiTokenSecret, value, true); }
        }

        public Boolean UseHttps
        {
            get { return GetPropertyValue<Boolean>(_UseHttps); }
            set { SetPropertyValue(_UseHttps, value); }
        }

        public Int32 ApiPort
        {
            get { return GetPropertyValue<Int32>(_ApiPort); }
            set { SetPropertyValue(_ApiPort, value); }
        }

        public Boolean IgnoreCertificateErrors
        {
            get { return GetPropertyValue<Boolean>(_IgnoreCertificateErrors); }
            set { SetPropertyValue(_IgnoreCertificateErrors, value); }
        }

        #endregion

        #region Property Lists

        #region RoyalProperty

        /// <summary>
        /// The descriptors are static readonly, so all instances share them. The shown defaults are
        /// SSH port 22, API port 8006, HTTPS on and certificate errors ignored.
        /// </summary>
        private static readonly RoyalProperty<Int32> _SSHPort = new RoyalProperty<Int32>("SSHPort", false) { DefaultValue = 22, Category = "Advanced", FriendlyName = "SSH Port", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<Int32> _AuthenticationMode = new RoyalProperty<Int32>("AuthenticationMode", false) { DefaultValue = 0, Category = "Authentication", FriendlyName = "Authentication Mode", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<String> _ApiTokenId = new RoyalProperty<String>("ApiTokenId", false) { DefaultValue = string.Empty, Category = "Authentication", FriendlyName = "API Token ID", SortOrder = 115, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<Boolean> _UseHttps = new RoyalProperty<Boolean>("UseHttps", false) { DefaultValue = true, Category = "General", FriendlyName = "Use HTTPS", SortOrder = 100, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<Int32> _ApiPort = new RoyalProperty<Int32>("ApiPort", false) { DefaultValue = 8006, Category = "General", FriendlyName = "API Port", SortOrder = 105, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
        private static readonly RoyalProperty<Boolean> _IgnoreCertificateErrors = new RoyalProperty<Boolean>("IgnoreCertificateErrors", false) { DefaultValue = true, Category = "General", FriendlyName = "Ignore Certificate Errors", SortOrder = 108, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        #endregion

        #region RoyalPasswordProperty

        /// <summary>
        /// ApiTokenSecret is a RoyalPasswordProperty, so it is listed in both LocalProperties and
        /// LocalPasswordProperties and ends up in both merged tables.
        /// </summary>
        private static readonly RoyalPasswordProperty _ApiTokenSecret = new RoyalPasswordProperty("ApiTokenSecret") { DefaultValue = string.Empty, Category = "Authentication", FriendlyName = "API Token Secret", SortOrder = 120, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

        #endregion

        /// <summary>
        /// Each key repeats the name passed to its descriptor's constructor. If a base table has
        /// the same key, this entry replaces the base one during the merge.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<String, RoyalPropertyBase> LocalProperties = new System.Collections.Generic.Dictionary<String, RoyalPropertyBase>
        {
            { "SSHPort", _SSHPort },
            { "AuthenticationMode", _AuthenticationMode },
            { "ApiTokenId", _ApiTokenId },
            { "ApiTokenSecret", _ApiTokenSecret },
            { "UseHttps", _UseHttps },
            { "ApiPort", _ApiPort },
            { "IgnoreCertificateErrors", _IgnoreCertificateErrors }
        };

        /// <summary>
        /// This stays null until the first instance's InitializeProperties fills it. The field
        /// reuses the base class's name, which is why the merge reaches the base table explicitly
        /// as RoyalManagementConnection.AllProperties.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<String, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<String, RoyalPasswordProperty> LocalPasswordProperties = new System.Collections.Generic.Dictionary<String, RoyalPasswordProperty>
        {
            { "ApiTokenSecret", _ApiTokenSecret }
        };

        protected static System.Collections.Generic.Dictionary<String, RoyalPasswordProperty> PasswordProperties = null;

        #endregion

        #endregion

        #region Initialization

        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // Building the table only while the field is null means the merge happens once, and
            // later instances reuse the finished dictionary.
            if (AllProperties == null)
            {
                // The base table is copied into a new dictionary, so the base class's shared
                // dictionary is never modified by the local additions.
                var tempAllProperties = new System.Collections.Generic.Dictionary<String, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

                foreach (var item in System.Linq.Enumerable.ToList(LocalProperties))
                {
                    // Assigning through the indexer, rather than calling Add, lets a local key
                    // overwrite a base key of the same name instead of throwing. For example, a
                    // base "SSHPort" entry would give way to the local descriptor with default 22.
                    tempAllProperties[item.Key] = item.Value;
                }

                // The field is set only after the merge is finished, so it never holds a partly
                // filled dictionary.
                AllProperties = tempAllProperties;
            }
            // This assignment sits outside the null check, so it runs for every instance,
            // including those constructed after the table was built.
            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                // The password table follows the same copy-then-overwrite pattern, starting from
                // the base class's password table.
                var tempPasswordProperties = new System.Collections.Generic.Dictionary<String, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);

                foreach (var item in System.Linq.Enumerable.ToList(LocalPasswordProperties))
                {
                    tempPasswordProperties[item.Key] = item.Value;
                }

                PasswordProperties = tempPasswordProperties;
            }

            // After this line, the registered password table holds the base password descriptors
            // plus ApiTokenSecret.
            RegisteredPasswordProperties = PasswordProperties;
        }
        #endregion
    }
}
