/*
 * Defines a connection type that adds grid, refresh, dashboard and filter settings on top of
 * RoyalConnection and resolves a linked management endpoint by ID for list display. Each setting
 * is a static RoyalProperty definition, carrying category, display name and sort order, and is
 * read and written through the inherited GetPropertyValue and SetPropertyValue. On first
 * construction InitializeProperties merges these definitions with the RoyalConnection table into
 * static dictionaries that every later instance reuses, so the property set is fixed per class
 * rather than per object.
 */
namespace TaltaBex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CytaTro.Utils;

    public class RoyalManagementConnection : RoyalConnection
    {
        public const string ObjectTypeName = "RoyalManagementConnection";
        public const string ObjectTypeFullName = "Management Connection Base Class";
        public const string ObjectTypeShortName = "Management Connection Base";

        // Constructor
        public RoyalManagementConnection(RoyalStore royalStore) : base(royalStore)
        {
            // Installs the merged tables that include the twelve settings declared in this class.
            InitializeProperties();
        }

        // ObjectType
        public override string ObjectType => ObjectTypeName;

        public override string ObjectTypeFull => ObjectTypeFullName;

        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Adds this class's name as one more segment after the RoyalConnection path.
        /// </summary>
        public override string ObjectTypeHierarchy => $"{base.ObjectTypeHierarchy}/{ObjectTypeName}";

        /// <summary>
        /// These two feed list columns: the endpoint flag as readable text and the endpoint name
        /// resolved by the property below.
        /// </summary>
        protected override string ListInfoHasManagementEndpoint => HasManagementEndpoint.ToHumanReadableString();

        protected override string ListInfoManagementEndpointName => EffectiveManagementEndpointName;

        // Public Properties
        public string EffectiveManagementEndpointName
        {
            get
            {
                var result = string.Empty;

                // Yields an empty string, never null, when no endpoint is set, when the ID matches
                // nothing outside the trashcan, or when the object found is not a
                // RoyalManagementEndpoint; the type pattern on the lookup result covers both a
                // null result and a wrong type.
                if (ManagementEndpointID != Guid.Empty)
                    if (
                        Store.GetObjectByID(ManagementEndpointID, ObjectScopes.ExcludeTrashcan) is RoyalManagementEndpoint royalManagementEndpoint)
                        result = royalManagementEndpoint.Name;

                return result;
            }
        }

        // Common Properties
        // -----------------

        // Category Advanced
        // -----------------
        public bool AutoRefresh
        {
            get => GetPropertyValue<bool>(_AutoRefresh);
            set => SetPropertyValue(_AutoRefresh, value);
        }

        public int AutoRefreshIntervalInSeconds
        {
            // The value is a count of seconds and defaults to 60; nothing in this class checks it
            // for zero or negative values.
            get => GetPropertyValue<int>(_AutoRefreshIntervalInSeconds);
            set => SetPropertyValue(_AutoRefreshIntervalInSeconds, value);
        }

        public bool ShowDetailsPanel
        {
            get => GetPropertyValue<bool>(_ShowDetailsPanel);
            set => SetPropertyValue(_ShowDetailsPanel, value);
        }

        public bool MaxColumnWidth
        {
            // Stored as a bool toggle with default false, not as a width number.
            get => GetPropertyValue<bool>(_MaxColumnWidth);
            set => SetPropertyValue(_MaxColumnWidth, value);
        }

        public bool ShowHorizontalLines
        {
            get => GetPropertyValue<bool>(_ShowHorizontalLines);
            set => SetPropertyValue(_ShowHorizontalLines, value);
        }

        public bool ShowVerticalLines
        {
            get => GetPropertyValue<bool>(_ShowVerticalLines);
            set => SetPropertyValue(_ShowVerticalLines, value);
        }

        // Category Dashboard
        // ------------------
        public bool DashboardAutoShowData
        {
            get => GetPropertyValue<bool>(_DashboardAutoShowData);
            set => SetPropertyValue(_DashboardAutoShowData, value);
        }

        public bool DashboardShowDetailsPanel
        {
            get => GetPropertyValue<bool>(_DashboardShowDetailsPanel);
            set => SetPropertyValue(_DashboardShowDetailsPanel, value);
        }

        // Category Filter
        // ---------------
        public string AdvancedFilterString
        {
            get => GetPropertyValue<string>(_AdvancedFilterString);
            set => SetPropertyValue(_AdvancedFilterString, value);
        }

        // Hidden
        // ------
        public int DetailSplitterPosition
        {
            // This and the two grid strings below are in the Hidden category; their definitions
            // set IsHiddenProperty and SkipIsModifiedCheck, with defaults of 400 and empty
            // strings.
            get => GetPropertyValue<int>(_DetailSplitterPosition);
            set => SetPropertyValue(_DetailSplitterPosition, value);
        }

        public string GridCustomization
        {
            get => GetPropertyValue<string>(_GridCustomization);
            set => SetPropertyValue(_GridCustomization, value);
        }

        public string GridCustomizationOSX
        {
            // Kept as its own property, so this layout string is stored apart from
            // GridCustomization; both start empty.
            get => GetPropertyValue<string>(_GridCustomizationOSX);
            set => SetPropertyValue(_GridCustomizationOSX, value);
        }

        // Properties
        // ----------

        // Category Advanced
        // -----------------
        private static readonly RoyalProperty<bool> _AutoRefresh = new RoyalProperty<bool>(nameof(AutoRefresh))
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Auto Refresh",
            SortOrder = 10
        };

        private static readonly RoyalProperty<int> _AutoRefreshIntervalInSeconds =
            new RoyalProperty<int>(nameof(AutoRefreshIntervalInSeconds))
            {
                DefaultValue = 60,
                Category = "Advanced",
                FriendlyName = "Refresh Interval",
                SortOrder = 20
            };

        private static readonly RoyalProperty<bool> _ShowDetailsPanel = new RoyalProperty<bool>(nameof(ShowDetailsPanel))
        {
            DefaultValue = true,
            Category = "Advanced",
            FriendlyName = "Show Details",
            SortOrder = 40
        };

        private static readonly RoyalProperty<bool> _MaxColumnWidth = new RoyalProperty<bool>(nameof(MaxColumnWidth))
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Max. Column Width",
            SortOrder = 50
        };

        private static readonly RoyalProperty<bool> _ShowHorizontalLines =
            new RoyalProperty<bool>(nameof(ShowHorizontalLines))
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Show Horizontal Lines",
                SortOrder = 60
            };

        private static readonly RoyalProperty<bool> _ShowVerticalLines =
            new RoyalProperty<bool>(nameof(ShowVerticalLines))
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Show Vertical Lines",
                SortOrder = 70
            };

        // Category Dashboard
        // ------------------
        private static readonly RoyalProperty<bool> _DashboardAutoShowData =
            new RoyalProperty<bool>(nameof(DashboardAutoShowData))
            {
                DefaultValue = false,
                Category = "Dashboard",
                FriendlyName = "Automatically Show Events",
                SortOrder = 10
            };

        private static readonly RoyalProperty<bool> _DashboardShowDetailsPanel =
            new RoyalProperty<bool>(nameof(DashboardShowDetailsPanel))
            {
                DefaultValue = false,
                Category = "Dashboard",
                FriendlyName = "Show Details",
                SortOrder = 20
            };

        // Category Filter
        // ---------------
        private static readonly RoyalProperty<string> _AdvancedFilterString =
            new RoyalProperty<string>(nameof(AdvancedFilterString))
            {
                DefaultValue = string.Empty,
                Category = "Filter",
                FriendlyName = "Advanced Filter String",
                SortOrder = 110
            };

        // Hidden
        // ------
        private static readonly RoyalProperty<int> _DetailSplitterPosition =
            new RoyalProperty<int>(nameof(DetailSplitterPosition))
            {
                DefaultValue = 400,
                Category = "Hidden",
                FriendlyName = nameof(DetailSplitterPosition),
                SortOrder = 10,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = true
            };

        /// <summary>
        /// GridCustomization and GridCustomizationOSX both carry SortOrder 20 within Hidden, so
        /// sort order alone does not separate them.
        /// </summary>
        private static readonly RoyalProperty<string> _GridCustomization =
            new RoyalProperty<string>(nameof(GridCustomization))
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = nameof(GridCustomization),
                SortOrder = 20,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = true
            };

        private static readonly RoyalProperty<string> _GridCustomizationOSX =
            new RoyalProperty<string>(nameof(GridCustomizationOSX))
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = nameof(GridCustomizationOSX),
                SortOrder = 20,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = true
            };

        /// <summary>
        /// Twelve entries, one per definition above, each keyed by nameof so the key cannot drift
        /// from the property name used by the accessors.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties =
            new Dictionary<string, RoyalPropertyBase>
            {
                {nameof(AutoRefresh), _AutoRefresh},
                {nameof(AutoRefreshIntervalInSeconds), _AutoRefreshIntervalInSeconds},
                {nameof(ShowDetailsPanel), _ShowDetailsPanel},
                {nameof(MaxColumnWidth), _MaxColumnWidth},
                {nameof(ShowHorizontalLines), _ShowHorizontalLines},
                {nameof(ShowVerticalLines), _ShowVerticalLines},
                {nameof(DashboardAutoShowData), _DashboardAutoShowData},
                {nameof(DashboardShowDetailsPanel), _DashboardShowDetailsPanel},
                {nameof(AdvancedFilterString), _AdvancedFilterString},
                {nameof(DetailSplitterPosition), _DetailSplitterPosition},
                {nameof(GridCustomization), _GridCustomization},
                {nameof(GridCustomizationOSX), _GridCustomizationOSX}
            };

        /// <summary>
        /// Hides RoyalConnection.AllProperties, so InitializeProperties must name the base table
        /// with its class; null means the merged table is not built yet.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Empty, so this class adds no password properties and its password table ends up as a
        /// copy of the RoyalConnection one.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<string, RoyalPasswordProperty>();

        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;


        protected override void InitializeProperties()
        {
            // Runs first so the base class registers its tables before this method replaces them
            // with the merged ones.
            base.InitializeProperties();


            // Properties
            if (AllProperties == null)
            {
                // Copies the RoyalConnection table instead of referencing it, so adding local
                // entries leaves the base table untouched; a null base table would make this copy
                // constructor throw.
                var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);

                // Indexer assignment overwrites a base entry with the same key, so a local
                // definition wins over an inherited one.
                foreach (var keyValuePair in LocalProperties.ToList()) allProperties[keyValuePair.Key] = keyValuePair.Value;

                AllProperties = allProperties;
            }

            // Every instance receives the same static dictionary object, not a per-instance copy.
            RegisteredProperties = AllProperties;


            // Password Properties
            if (PasswordProperties == null)
            {
                // Built the same way as the property table, starting from the RoyalConnection
                // password entries.
                var allPasswordProperties =
                    new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);

                foreach (var keyValuePair in LocalPasswordProperties.ToList()) allPasswordProperties[keyValuePair.Key] = keyValuePair.Value;

                PasswordProperties = allPasswordProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
