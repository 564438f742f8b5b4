/*
 * Defines an information element directly under RoyalBase that cannot connect, hold children or be
 * sorted. It carries two settings, a dashboard display mode and a template identifier, each a
 * static descriptor accessed through GetPropertyValue and SetPropertyValue. The constructor's
 * InitializeProperties call merges RoyalBase's property and password tables with the local ones
 * once, caches the result statically and registers it on the instance. Default settings and plugin
 * overrides cannot be deleted, duplicated or renamed.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalInformation : RoyalBase
    {
        public const string ObjectTypeName = "RoyalInformation";
        public const string ObjectTypeFullName = "Information";
        public const string ObjectTypeShortName = "Information";

        /// <summary>
        /// The display mode is an int defaulting to 0 in the Dashboard category; its accessors do
        /// not check the range.
        /// </summary>
        private static readonly RoyalProperty<int> DashboardDisplayModeProperty = new RoyalProperty<int>(
            nameof(DashboardDisplayMode),
            false
        ) { DefaultValue = 0, Category = "Dashboard", FriendlyName = "Dashboard Display Mode", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// TemplateID is the only descriptor in these files with IsCommonField set to true. It
        /// defaults to an empty string and sits in General at SortOrder 0.
        /// </summary>
        private static readonly RoyalProperty<string> TemplateIDProperty = new RoyalProperty<string>(
            nameof(TemplateID),
            false
        ) { DefaultValue = string.Empty, Category = "General", FriendlyName = "Template ID", SortOrder = 0, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Its two keys are written over a copy of RoyalBase's table, so they must match the
        /// accessor names below.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { nameof(DashboardDisplayMode), DashboardDisplayModeProperty },
            { nameof(TemplateID), TemplateIDProperty }
        };

        /// <summary>
        /// Hides RoyalBase's static table; it stays null until the first InitializeProperties call
        /// fills it and is reused afterwards.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// No password settings here, so the merged password table holds only RoyalBase's entries.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
        };

        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        public RoyalInformation(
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
        /// <summary>
        /// With a base path P, the result is P/RoyalInformation.
        /// </summary>
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

        // GENERAL

        public override bool CanAddConnection => false;
        public override bool CanAddFolder => false;
        public override bool CanAddConfigElement => false;
        public override bool CanAdvancedEdit => true;
        public override bool CanConnect => false;

        public override bool CanDelete
        {
            get
            {
                // Default settings and plugin-override elements cannot be deleted. CanDuplicate
                // and CanRename below repeat the same test, while CanEdit and CanAdvancedEdit stay
                // true for every element.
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
                // Always reports not connected; the setter still passes the value on to the base.
                return false;
            }

            set
            {
                base.IsConnected = value;
            }
        }

        // DASHBOARD OPTIONS

        public int DashboardDisplayMode
        {
            get { return GetPropertyValue<int>(DashboardDisplayModeProperty); }
            set { SetPropertyValue(DashboardDisplayModeProperty, value); }
        }

        public string TemplateID
        {
            get { return GetPropertyValue<string>(TemplateIDProperty); }
            set { SetPropertyValue(TemplateIDProperty, value); }
        }

        protected override void InitializeProperties()
        {
            // Calls the base first so RoyalBase's static tables are filled before they are copied
            // below. A null source would throw ArgumentNullException in the Dictionary copy
            // constructor.
            base.InitializeProperties();

            if (AllProperties == null)
            {
                // Writes the local entries by key over the copy, so a RoyalBase descriptor with
                // the same name is replaced and the shared parent table is left unchanged.
                var tmpAllProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);
                foreach (var item in LocalProperties.ToList())
                {
                    tmpAllProperties[item.Key] = item.Value;
                }
                AllProperties = tmpAllProperties;
            }

            // Overrides the tables the base call registered with this type's merged caches; the
            // password line below does the same.
            this.RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var tmpPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);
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
