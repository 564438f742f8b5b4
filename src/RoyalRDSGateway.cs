/*
 * Defines a Remote Desktop Gateway configuration object kept in a RoyalStore. Its gateway settings
 * (host, transport type, credential sharing, logon method, credential ID and name, username,
 * password and access token) are static property descriptors read and written through instance
 * accessors. The constructor calls InitializeProperties, which on first use merges the base
 * class's property tables with this class's local tables into shared static dictionaries and
 * points each instance at them. List getters turn stored values into display strings. Credential
 * assignment links a RoyalCredential by ID under logon method 4, while IsCredentialAssigned also
 * accepts method 5 matched by name.
 */
namespace TaltaBex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CytaTro.Utils;

    public class RoyalRDSGateway : RoyalConfigElement
    {
        public const string ObjectTypeName = "RoyalRDSGateway";
        public const string ObjectTypeFullName = "Remote Desktop Gateway";
        public const string ObjectTypeShortName = "Remote Desktop Gateway";

        /// <summary>
        /// Raw key-value store key read by ListInfoPassword; it equals the name given to the
        /// password property below.
        /// </summary>
        private const string GatewayPasswordKey = "GatewayPassword";
        /// <summary>
        /// Property name under which other objects store the ID of the gateway they use;
        /// GetAssignedObjectList filters on it.
        /// </summary>
        private const string RDSGatewayIDKey = "RDSGatewayID";

        #region Object Type

        public RoyalRDSGateway(RoyalStore royalStore) :
            base(royalStore)
        {
            InitializeProperties();
        }

        public override string ObjectType { get { return ObjectTypeName; } }

        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }

        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

        /// <summary>
        /// Appends this type to the parent's path, giving the base value followed by
        /// "/RoyalRDSGateway".
        /// </summary>
        public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; } }

        public override int RoyalObjectTypeSortOrder { get { return 20000; } }

        #endregion

        #region List

        protected override string ListInfoURIString { get { return GatewayHostName; } }

        protected override string ListInfoPortString
        {
            get
            {
                var hostName = GatewayHostName;
                // The host setting may carry a port; -1 is the fallback, and any result not above
                // zero, including that fallback, gives an empty string instead of a port.
                int port = hostName.GetPort(-1);
                return port > 0 ? port.ToString() : string.Empty;
            }
        }

        protected override string ListInfoPassword
        {
            get
            {
                // Reads the stored value by key instead of through the GatewayPassword accessor
                // and reports only whether it is non-empty; a missing key and an empty value both
                // give the readable form of false.
                return KeyValueStoreContainsKey(GatewayPasswordKey)
                    ? (KeyValueStoreGet(GatewayPasswordKey).Length > 0).ToHumanReadableString()
                    : false.ToHumanReadableString();
            }
        }

        protected override string ListInfoUserName { get { return GatewayUserName; } }

        #endregion

        #region IAssigner

        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            // Logon method 4 matches the credential by ID and method 5 by name; any other method,
            // including the default 0, reports no assignment.
            return (GatewayCredentialMode == 4 && GatewayCredentialID == credential.ID) ||
                (GatewayCredentialMode == 5 && GatewayCredentialName == credential.Name);
        }

        public IEnumerable<RoyalBase> GetAssignedObjectList()
        {
            // Scans every non-trash object in the store, drops DallaRex instances and ad-hoc
            // objects, and keeps those whose RDSGatewayID equals this ID; objects lacking the
            // property read as Guid.Empty. The Where is deferred, so each enumeration repeats the
            // scan.
            return Store
                .GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any, null)
                .Where(o => !(o is DallaRex) && !o.IsAdHoc && o.GetPropertyValue<Guid>(RDSGatewayIDKey, Guid.Empty) == ID);
        }

        public override bool CanAssignObject(RoyalBase objectToBeAssigned)
        {
            // Default-setting, dynamic, ad-hoc, trashed or plugin-override gateways accept
            // nothing, and neither does a candidate that refuses assignment; otherwise only
            // credentials qualify.
            if ( IsDefaultSetting || IsDynamicObject || IsAdHoc || IsTrash || IsPluginOverride ||
                !objectToBeAssigned.CanBeAssignedToAnotherObject)
            {
                return false;
            }
            return (objectToBeAssigned is RoyalCredential);
        }

        public override bool AssignObject(RoyalBase objectToBeAssigned)
        {
            if (CanAssignObject(objectToBeAssigned))
            {
                var targetID = objectToBeAssigned.ID;
                var cred = objectToBeAssigned as RoyalCredential;
                if (cred != null)
                {
                    // Method 4 makes IsCredentialAssigned match this credential by ID;
                    // GatewayCredentialName is left unchanged.
                    GatewayCredentialMode = 4;
                    GatewayCredentialID = targetID;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// ListInfoURIString shows this value as is, and ListInfoPortString extracts any port from
        /// it.
        /// </summary>
        private static readonly RoyalProperty<string> _GatewayHostName = new RoyalProperty<string>("GatewayHostName")
        {
            DefaultValue = string.Empty,
            Category = "Gateway",
            FriendlyName = "Gateway Server",
            SortOrder = 10,
        };
        public string GatewayHostName { get { return this.GetPropertyValue(_GatewayHostName); } set { SetPropertyValue(_GatewayHostName, value); } }

        private static readonly RoyalProperty<int> _GatewayTransportType = new RoyalProperty<int>("GatewayTransportType")
        {
            DefaultValue = 0,
            Category = "Gateway",
            FriendlyName = "Gateway Transport Type",
            SortOrder = 20,
        };
        public int GatewayTransportType { get { return this.GetPropertyValue(_GatewayTransportType); } set { SetPropertyValue(_GatewayTransportType, value); } }

        private static readonly RoyalProperty<bool> _GatewayCredentialSharing = new RoyalProperty<bool>("GatewayCredentialSharing")
        {
            DefaultValue = false,
            Category = "Gateway",
            FriendlyName = "Gateway Credential Sharing",
            SortOrder = 25,
        };
        public bool GatewayCredentialSharing { get { return this.GetPropertyValue(_GatewayCredentialSharing); } set { SetPropertyValue(_GatewayCredentialSharing, value); } }

        /// <summary>
        /// Logon method code; 4 means a credential referenced by ID and 5 a credential referenced
        /// by name, as IsCredentialAssigned and AssignObject use them.
        /// </summary>
        private static readonly RoyalProperty<int> _GatewayCredentialMode = new RoyalProperty<int>("GatewayCredentialMode")
        {
            DefaultValue = 0,
            Category = "Gateway",
            FriendlyName = "Logon Method",
            SortOrder = 30,
        };
        public int GatewayCredentialMode { get { return this.GetPropertyValue(_GatewayCredentialMode); } set { SetPropertyValue(_GatewayCredentialMode, value); } }

        /// <summary>
        /// Flagged as an ID reference because it holds another object's ID, the one AssignObject
        /// sets.
        /// </summary>
        private static readonly RoyalProperty<Guid> _GatewayCredentialID = new RoyalProperty<Guid>("GatewayCredentialID")
        {
            DefaultValue = Guid.Empty,
            Category = "Gateway",
            FriendlyName = "Credential ID",
            SortOrder = 40,
            IsIdReferenceField = true,
        };
        public Guid GatewayCredentialID { get { return this.GetPropertyValue(_GatewayCredentialID); } set { SetPropertyValue(_GatewayCredentialID, value); } }

        private static readonly RoyalProperty<string> _GatewayCredentialName = new RoyalProperty<string>("GatewayCredentialName")
        {
            DefaultValue = string.Empty,
            Category = "Gateway",
            FriendlyName = "Credential Name",
            SortOrder = 50,
        };
        public string GatewayCredentialName { get { return this.GetPropertyValue(_GatewayCredentialName); } set { SetPropertyValue(_GatewayCredentialName, value); } }

        private static readonly RoyalProperty<string> _GatewayUserName = new RoyalProperty<string>("GatewayUserName")
        {
            DefaultValue = string.Empty,
            Category = "Gateway",
            FriendlyName = "Gateway Username",
            SortOrder = 60,
        };
        public string GatewayUserName { get { return this.GetPropertyValue(_GatewayUserName); } set { SetPropertyValue(_GatewayUserName, value); } }

        private static readonly RoyalPasswordProperty _GatewayPassword = new RoyalPasswordProperty("GatewayPassword")
        {
            DefaultValue = string.Empty,
            Category = "Gateway",
            FriendlyName = "Gateway Password",
            SortOrder = 70,
        };
        public string GatewayPassword { get { return this.GetPropertyValue(_GatewayPassword); } set { SetPropertyValue(_GatewayPassword, value); } }
        /// <summary>
        /// Write-only; passes isAlreadyEncrypted: true so a value that is already encrypted is
        /// stored as given.
        /// </summary>
        public string GatewayPassword_AlreadyEncrypted { set { SetPasswordPropertyValue(_GatewayPassword, value, isAlreadyEncrypted: true); } }

        private static readonly RoyalPasswordProperty _GatewayAccessToken = new RoyalPasswordProperty("GatewayAccessToken")
        {
            DefaultValue = string.Empty,
            Category = "Gateway",
            FriendlyName = "Gateway Access Token",
            SortOrder = 80,
        };
        public string GatewayAccessToken { get { return this.GetPropertyValue(_GatewayAccessToken); } set { SetPropertyValue(_GatewayAccessToken, value); } }
        /// <summary>
        /// Same as the password setter above, for the access token.
        /// </summary>
        public string GatewayAccessToken_AlreadyEncrypted { set { SetPasswordPropertyValue(_GatewayAccessToken, value, isAlreadyEncrypted: true); } }

        #endregion

        #region Register Properties

        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // Runs only for the first instance of this type, since the result is kept in a static
            // field; every later instance reuses the same dictionary.
            if (AllProperties == null)
            {
                // Copies the base table so the base class's shared dictionary is not changed;
                // local entries then overwrite base entries with the same key.
                var d = new Dictionary<string, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
                foreach (var pair in LocalProperties.ToList())
                {
                    d[pair.Key] = pair.Value;
                }
                AllProperties = d;
            }

            // Every instance gets the same shared dictionary reference.
            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var d = new Dictionary<string, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
                foreach (var pair in LocalPasswordProperties.ToList())
                {
                    d[pair.Key] = pair.Value;
                }
                PasswordProperties = d;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }

        /// <summary>
        /// All nine gateway properties, including the two password-type ones that
        /// LocalPasswordProperties lists again.
        /// </summary>
        static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            { _GatewayHostName.Name, _GatewayHostName },
            { _GatewayTransportType.Name, _GatewayTransportType },
            { _GatewayCredentialSharing.Name, _GatewayCredentialSharing },
            { _GatewayCredentialMode.Name, _GatewayCredentialMode },
            { _GatewayCredentialID.Name, _GatewayCredentialID },
            { _GatewayCredentialName.Name, _GatewayCredentialName },
            { _GatewayUserName.Name, _GatewayUserName },
            { _GatewayPassword.Name, _GatewayPassword },
            { _GatewayAccessToken.Name, _GatewayAccessToken },
        };
        /// <summary>
        /// Null until the first constructor runs. It hides the base class's static of the same
        /// name, which is why the base table is reached as RoyalConfigElement.AllProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
            { _GatewayPassword.Name, _GatewayPassword },
            { _GatewayAccessToken.Name, _GatewayAccessToken },
        };
        /// <summary>
        /// Built once, like AllProperties, from RoyalConfigElement.PasswordProperties plus the two
        /// local password properties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #endregion
    }
}
