/*
 * Defines a link object with two stored settings, a mode and a target ID, both read and written
 * through the inherited property accessors; in mode 0 the target is looked up in the owning store.
 * On first construction the class merges its own property definitions with the RoyalBase table
 * into static dictionaries, and every later instance reuses those same tables.
 */
namespace TaltaBex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class RoyalLink : RoyalBase
    {
        
        public const string ObjectTypeName = "RoyalLink";
        public const string ObjectTypeFullName = "Link";
        public const string ObjectTypeShortName = "Link";

        // Constructor
        
        public RoyalLink(RoyalStore royalStore) : base(royalStore)
        {
            // Runs the override below so this instance's registered tables include the two link
            // properties.
            InitializeProperties();
        }		
        
        public override string ObjectTypeFull => ObjectTypeFullName;

        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectType => ObjectTypeName;

        /// <summary>
        /// Appends this type's name to the base hierarchy path, so the path grows by one segment
        /// per class level.
        /// </summary>
        public override string ObjectTypeHierarchy => $"{base.ObjectTypeHierarchy}/{ObjectTypeName}";

        // Public Properties

        public RoyalBase LinkedObject
        {
            get
            {
                RoyalBase result = null;
                
                // Only mode 0 resolves a target; any other mode yields null, and so does an ID
                // that matches no object outside the trashcan.
                if (LinkMode == 0)
                {
                    result = Store.GetObjectByID(LinkedObjectID, ObjectScopes.ExcludeTrashcan);
                }

                return result;
            }
        }

        // Common Properties
        // -----------------
        
        // Category General
        // ----------------
        public int LinkMode
        {
            get => GetPropertyValue<int>(_LinkMode);
            set => SetPropertyValue(_LinkMode, value);
        }

        public Guid LinkedObjectID
        {
            get => GetPropertyValue<Guid>(_LinkedObjectID);
            set => SetPropertyValue(_LinkedObjectID, value);
        }

        // Properties
        // ----------
        private static readonly RoyalProperty<int> _LinkMode = new RoyalProperty<int>(nameof(LinkMode))
        {
            DefaultValue = 0,
            Category = "General",
            FriendlyName = "Link Mode", 
            SortOrder = 10, 
            IsCommonField = true
        };

        private static readonly RoyalProperty<Guid> _LinkedObjectID = new RoyalProperty<Guid>(nameof(LinkedObjectID))
        {
            DefaultValue = Guid.Empty,
            Category = "General",
            FriendlyName = "Linked Object ID", 
            SortOrder = 20, 
            IsCommonField = true
        };

        /// <summary>
        /// Keys come from nameof so they match the property names the accessors above pass around.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties =
            new Dictionary<string, RoyalPropertyBase>()
            {
                { nameof(LinkMode), _LinkMode },
                { nameof(LinkedObjectID), _LinkedObjectID }
            };

        /// <summary>
        /// This static hides RoyalBase.AllProperties, which is why the base table is named with its
        /// class below; it stays null until the first instance is built.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<string, RoyalPasswordProperty>();

        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        protected override void InitializeProperties()
        {
            // The base call runs first so the assignments below replace whatever tables the base
            // registered.
            base.InitializeProperties();


            // Properties
            if (AllProperties == null)
            {
                var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);

                // Indexer assignment lets a local definition replace a base entry with the same
                // key, where Add would throw instead.
                foreach (var keyValuePair in LocalProperties.ToList()) allProperties[keyValuePair.Key] = keyValuePair.Value;

                AllProperties = allProperties;
            }

            // All instances share this one dictionary object rather than a copy.
            RegisteredProperties = AllProperties;


            // Password Properties
            if (PasswordProperties == null)
            {
                var allPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);

                foreach (var keyValuePair in LocalPasswordProperties.ToList()) allPasswordProperties[keyValuePair.Key] = keyValuePair.Value;

                PasswordProperties = allPasswordProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }

    }
}
