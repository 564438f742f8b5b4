/*
 * Defines a credential type that adds no properties of its own. It registers RoyalCredential's
 * merged property and password maps, copied once into static fields shared by every instance, and
 * can find the dynamic folder that contains it by walking its parent chain.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalDynamicCredential : RoyalCredential
    {
        // static property object code templates start
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
        };

        /// <summary>
        /// Contains all properties that belong to this class and inherited classes.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Empty, like LocalProperties, so both merged maps equal copies of RoyalCredential's.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
        };

        /// <summary>
        /// Contains all password properties that belong to this class and inherited classes.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        // static property object code templates start


            public const string ObjectTypeName = "RoyalDynamicCredential";
        public const string ObjectTypeFullName = "Dynamic Credential";
        public const string ObjectTypeShortName = "Dynamic Credential";
            /// <summary>
            /// The constructor sets the registered maps to this type's merged maps.
            /// </summary>
            public RoyalDynamicCredential(RoyalStore royalStore) : base(royalStore)
        {
            InitializeProperties();
        }

        #region RoyalBase Interface

        public override string ObjectType => ObjectTypeName;

        public override string ObjectTypeFull => ObjectTypeFullName;

        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Produces the base chain followed by "/RoyalDynamicCredential".
        /// </summary>
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectType;

        #endregion

        public RoyalDynamicFolder GetContainingDynamicFolder()
        {
            var hierarchyList = GetParentsRecursive();
            // A null or empty parent list returns null.
            if (hierarchyList == null || hierarchyList.Count <= 0)
            {
                return null;
            }

            // Returns the first RoyalDynamicFolder in the order GetParentsRecursive returns the
            // parents, or null if there is none.
            foreach (var rf in hierarchyList)
            {
                var rdf = rf as RoyalDynamicFolder;
                if (rdf != null)
                {
                    return rdf;
                }
            }

            return null;
        }

        protected override void InitializeProperties()
        {
            // The base runs first, so the assignments below set the final registered maps.
            base.InitializeProperties();

            // Built on the first construction and shared by every instance afterwards.
            if (AllProperties == null)
            {
                // Merge RoyalFolders RegisteredProperties and local properties
                var allProps = new Dictionary<string, RoyalPropertyBase>(RoyalCredential.AllProperties);
                // Entries here would replace base entries with the same key.
                foreach (var kvp in LocalProperties.ToList())
                    allProps[kvp.Key] = kvp.Value;

                AllProperties = allProps;
            }
            RegisteredProperties = AllProperties;

            //
            // password properties
            //
            if (PasswordProperties == null)
            {
                // Merge RoyalFolders RegisteredProperties and local properties
                var allPasswordProps = new Dictionary<string, RoyalPasswordProperty>(RoyalCredential.PasswordProperties);
                foreach (var kvp in LocalPasswordProperties.ToList())
                    allPasswordProps[kvp.Key] = kvp.Value;

                PasswordProperties = allPasswordProps;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
