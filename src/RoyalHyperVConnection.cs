/*
 * Extends the management connection type with three bool settings: performance retrieval, CIM use
 * and enhanced session mode. Each is stored through a static descriptor and read or written with
 * GetPropertyValue and SetPropertyValue. The constructor calls InitializeProperties, which merges
 * RoyalManagementConnection's tables with the local ones once into static caches and registers
 * them on the instance. No password settings are added, so the password table has the same entries
 * as the parent's.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalHyperVConnection : RoyalManagementConnection
    {
        public const string ObjectTypeName = "RoyalHyperVConnection";
        public const string ObjectTypeFullName = "Hyper-V Management";
        public const string ObjectTypeShortName = "Hyper-V";

        /// <summary>
        /// All three settings default to false. Performance retrieval is in Display Options; the
        /// other two are in General at SortOrder 100 and 110.
        /// </summary>
        private static readonly RoyalProperty<bool> HyperVPerformanceInfoProperty = new RoyalProperty<bool>(
            nameof(HyperVPerformanceInfo),
            false
        ) { DefaultValue = false, Category = "Display Options", FriendlyName = "Retrieve Hyper-V Performance Information", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> UseCIMProperty = new RoyalProperty<bool>(
            nameof(UseCIM),
            false
        ) { DefaultValue = false, Category = "General", FriendlyName = "Use CIM", SortOrder = 100, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> HyperVEnhancedSessionModeProperty = new RoyalProperty<bool>(
            nameof(HyperVEnhancedSessionMode),
            false
        ) { DefaultValue = false, Category = "General", FriendlyName = "Enhanced Session Mode", SortOrder = 110, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { nameof(HyperVPerformanceInfo), HyperVPerformanceInfoProperty },
            { nameof(UseCIM), UseCIMProperty },
            { nameof(HyperVEnhancedSessionMode), HyperVEnhancedSessionModeProperty }
        };

        /// <summary>
        /// Hides the parent's static table so this type has its own merged cache, filled on the
        /// first InitializeProperties call and reused afterwards.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Empty, so the password merge loop adds nothing to the copied parent table.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
        };

        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        public RoyalHyperVConnection(
            RoyalStore royalStore
        ) : base(
            royalStore
        )
        {
            this.InitializeProperties();
        }

        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;
        /// <summary>
        /// Sort value 5000; the other two types here do not override RoyalObjectTypeSortOrder.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 5000;

        // DISPLAY OPTIONS

        public bool HyperVPerformanceInfo
        {
            get { return GetPropertyValue<bool>(HyperVPerformanceInfoProperty); }
            set { SetPropertyValue(HyperVPerformanceInfoProperty, value); }
        }


        // GENERAL

        public bool UseCIM
        {
            get { return GetPropertyValue<bool>(UseCIMProperty); }
            set { SetPropertyValue(UseCIMProperty, value); }
        }

        public bool HyperVEnhancedSessionMode
        {
            get { return GetPropertyValue<bool>(HyperVEnhancedSessionModeProperty); }
            set { SetPropertyValue(HyperVEnhancedSessionModeProperty, value); }
        }

        protected override void InitializeProperties()
        {
            // Calls the base first so RoyalManagementConnection's tables exist before they are
            // copied. A null source would make the Dictionary copy constructor throw
            // ArgumentNullException.
            base.InitializeProperties();

            if (AllProperties == null)
            {
                // Copies the parent's table and writes the local descriptors over it by key, so a
                // parent entry with the same name is replaced and the parent's own table is not
                // changed.
                var tmpAllProperties = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);
                foreach (var item in LocalProperties.ToList())
                {
                    tmpAllProperties[item.Key] = item.Value;
                }
                AllProperties = tmpAllProperties;
            }

            // Replaces the registration made by the base call with this type's merged table.
            this.RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var tmpPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);
                foreach (var item in LocalPasswordProperties.ToList())
                {
                    tmpPasswordProperties[item.Key] = item.Value;
                }
                PasswordProperties = tmpPasswordProperties;
            }

            this.RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
