/*
 * Defines a Secure Gateway configuration object that builds on RoyalGatewayBase and adds one Omit
 * Domain credential setting. The constructor calls InitializeProperties, which on first use merges
 * RoyalGatewayBase's property tables with the local ones into static dictionaries shared by all
 * instances. List getters show host, port, username and whether a password is stored. A
 * RoyalCredential is assigned by ID under credential mode 2, and store objects referencing this
 * gateway are found through their SecureGatewayID property.
 */
namespace TaltaBex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CytaTro.Utils;

    public class RoyalSecureGateway : RoyalGatewayBase
    {
        public const string ObjectTypeName = "RoyalSecureGateway";
        public const string ObjectTypeFullName = "Secure Gateway";
        public const string ObjectTypeShortName = "Secure Gateway";

        /// <summary>
        /// Raw key-value store key checked by ListInfoPassword.
        /// </summary>
        private const string SecureGatewayPasswordKey = "SecureGatewayPassword";
        private const string SecureGatewayIDKey = "SecureGatewayID";

        #region Object Type

        public RoyalSecureGateway(RoyalStore royalStore) :
            base(royalStore)
        {
            InitializeProperties();
        }

        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }

        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

        public override string ObjectType { get { return ObjectTypeName; } }

        public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; } }

        #endregion

        #region List

        protected override string ListInfoURIString { get { return SecureGatewayHost; } }

        /// <summary>
        /// Converted with ToString and no filtering, so a zero or negative port is still shown,
        /// unlike the empty string the Remote Desktop Gateway returns.
        /// </summary>
        protected override string ListInfoPortString { get { return SecureGatewayPort.ToString(); } }

        protected override string ListInfoPassword
        {
            get
            {
                // A missing key and an empty stored value both give the readable form of false.
                return KeyValueStoreContainsKey(SecureGatewayPasswordKey)
                    ? (KeyValueStoreGet(SecureGatewayPasswordKey).Length > 0).ToHumanReadableString()
                    : false.ToHumanReadableString();
            }
        }

        protected override string ListInfoUserName { get { return SecureGatewayUsername; } }

        #endregion

        #region IAssigner

        /// <summary>
        /// Compares only the credential ID and ignores SecureGatewayCredentialMode.
        /// </summary>
        public override bool IsCredentialAssigned(RoyalCredential credential) { return SecureGatewayCredentialID == credential.ID; }

        public IEnumerable<RoyalBase> GetAssignedObjectList()
        {
            // Same scan as the Remote Desktop Gateway, keyed on SecureGatewayID: excludes trash,
            // DallaRex and ad-hoc objects, and re-runs on each enumeration.
            return Store
                .GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any, null)
                .Where(o => !(o is DallaRex) && !o.IsAdHoc && o.GetPropertyValue<Guid>(SecureGatewayIDKey, Guid.Empty) == ID);
        }

        public override int RoyalObjectTypeSortOrder { get { return 10050; } }

        public override bool CanAssignObject(RoyalBase objectToBeAssigned)
        {
            // Same refusal rules as the Remote Desktop Gateway; only credentials can be assigned.
            if (IsDefaultSetting || IsDynamicObject || IsAdHoc || IsTrash || IsPluginOverride ||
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
                    // Mode 2 is the code this type uses for a credential referenced by ID.
                    SecureGatewayCredentialMode = 2;
                    SecureGatewayCredentialID = targetID;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Credentials

        private static readonly RoyalProperty<bool> _CredentialOmitDomain = new RoyalProperty<bool>("CredentialOmitDomain")
        {
            DefaultValue = false,
            Category = "Credentials",
            FriendlyName = "Omit Domain",
            SortOrder = 15,
        };
        public bool CredentialOmitDomain { get { return this.GetPropertyValue(_CredentialOmitDomain); } set { SetPropertyValue(_CredentialOmitDomain, value); } }

        #endregion

        #region Register Properties

        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // Runs once per type because of the static cache; local entries overwrite base entries
            // with the same key.
            if (AllProperties == null)
            {
                var d = new Dictionary<string, RoyalPropertyBase>(RoyalGatewayBase.AllProperties);
                foreach (var pair in LocalProperties.ToList())
                {
                    d[pair.Key] = pair.Value;
                }
                AllProperties = d;
            }

            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var d = new Dictionary<string, RoyalPasswordProperty>(RoyalGatewayBase.PasswordProperties);
                foreach (var pair in LocalPasswordProperties.ToList())
                {
                    d[pair.Key] = pair.Value;
                }
                PasswordProperties = d;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }

        static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            { _CredentialOmitDomain.Name, _CredentialOmitDomain },
        };
        /// <summary>
        /// Hides RoyalGatewayBase's static of the same name, which is why the base table is
        /// qualified with its class name.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Empty, so PasswordProperties ends up as a plain copy of RoyalGatewayBase's password
        /// table.
        /// </summary>
        static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
        };
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #endregion
    }
}
