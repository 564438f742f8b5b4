/*
 * Defines a performance-view connection type: a set of typed chart, sampling, color and dashboard
 * settings layered on the base connection's settings. Each setting is a static RoyalProperty
 * descriptor holding name, default, category and sort order, plus an instance property that reads
 * and writes it through GetPropertyValue and SetPropertyValue. The constructor calls
 * InitializeProperties, which builds a merged table of base and local descriptors once per
 * process, caches it in static fields, and points every instance's RegisteredProperties at that
 * shared table. Password properties follow the same merge path, although this type adds none of
 * its own.
 */
using System.Linq;
using System.Collections.Generic;

namespace TaltaBex
{
    /// <summary>
    /// Inherits its storage and property machinery from RoyalConnection and adds only descriptors
    /// and the type identity members.
    /// </summary>
    public class RoyalPerformanceConnection : RoyalConnection
    {
        /// <summary>
        /// The identifier returned by ObjectType and appended to the type hierarchy path.
        /// </summary>
        public const string ObjectTypeName = "RoyalPerformanceConnection";
        public const string ObjectTypeFullName = "Performance View";
        public const string ObjectTypeShortName = "Performance View";

        /// <summary>
        /// The base constructor runs first, so RoyalConnection's own setup is done before this
        /// type's registration replaces the registered tables.
        /// </summary>
        public RoyalPerformanceConnection(RoyalStore royalStore) : base(royalStore)
        {
            this.InitializeProperties();
        }

        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        /// <summary>
        /// Extends the base hierarchy path by one segment, so a base value of "A" yields
        /// "A/RoyalPerformanceConnection"; callers can tell this type apart from other connections
        /// by the last segment.
        /// </summary>
        public override string ObjectTypeHierarchy
        {
            get
            {
                return base.ObjectTypeHierarchy + "/" + ObjectTypeName;
            }
        }

        /// <summary>
        /// A fixed ordering key for this object type, overriding the base value.
        /// </summary>
        public override int RoyalObjectTypeSortOrder { get { return 1600; } }

        #region Properties
        /// <summary>
        /// Each descriptor is static and shared by all instances; the per-instance value lives
        /// wherever GetPropertyValue and SetPropertyValue keep it. The initializer sets
        /// DefaultValue, which here differs from the false passed to the constructor.
        /// </summary>
        private readonly static RoyalProperty<bool> _ShowCounterList = new RoyalProperty<bool>("ShowCounterList", false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Show Counter List", SortOrder = 10 };
        public bool ShowCounterList { get { return this.GetPropertyValue<bool>(_ShowCounterList); } set { this.SetPropertyValue(_ShowCounterList, value); } }

        private readonly static RoyalProperty<bool> _ShowChartLegend = new RoyalProperty<bool>("ShowChartLegend", false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Show Chart Legend", SortOrder = 20 };
        public bool ShowChartLegend { get { return this.GetPropertyValue<bool>(_ShowChartLegend); } set { this.SetPropertyValue(_ShowChartLegend, value); } }

        private readonly static RoyalProperty<bool> _SampleAutomatically = new RoyalProperty<bool>("SampleAutomatically", false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Sample Automatically", SortOrder = 30 };
        public bool SampleAutomatically { get { return this.GetPropertyValue<bool>(_SampleAutomatically); } set { this.SetPropertyValue(_SampleAutomatically, value); } }

        /// <summary>
        /// The value is a plain int with no range check in this class, so zero or negative values
        /// pass through to whatever reads them.
        /// </summary>
        private readonly static RoyalProperty<int> _UpdateInterval = new RoyalProperty<int>("UpdateInterval", false) { DefaultValue = 1, Category = "Advanced", FriendlyName = "Update Interval", SortOrder = 40 };
        public int UpdateInterval { get { return this.GetPropertyValue<int>(_UpdateInterval); } set { this.SetPropertyValue(_UpdateInterval, value); } }

        private readonly static RoyalProperty<int> _NumberOfSamples = new RoyalProperty<int>("NumberOfSamples", false) { DefaultValue = 120, Category = "Advanced", FriendlyName = "Number of Samples", SortOrder = 50 };
        public int NumberOfSamples { get { return this.GetPropertyValue<int>(_NumberOfSamples); } set { this.SetPropertyValue(_NumberOfSamples, value); } }

        /// <summary>
        /// Stored as an int code with default 0; the setter accepts any int.
        /// </summary>
        private readonly static RoyalProperty<int> _PollingTimeoutStrategy = new RoyalProperty<int>("PollingTimeoutStrategy", false) { DefaultValue = 0, Category = "Advanced", FriendlyName = "Polling Timeout Strategy", SortOrder = 60 };
        public int PollingTimeoutStrategy { get { return this.GetPropertyValue<int>(_PollingTimeoutStrategy); } set { this.SetPropertyValue(_PollingTimeoutStrategy, value); } }

        /// <summary>
        /// Colors are kept as hex strings in "#RRGGBB" form, and no format check is made when one
        /// is set.
        /// </summary>
        private readonly static RoyalProperty<string> _ChartBackground1 = new RoyalProperty<string>("ChartBackground1", false) { DefaultValue = "#FFFFFF", Category = "Colors", FriendlyName = "Chart Background Color 1", SortOrder = 10 };
        public string ChartBackground1 { get { return this.GetPropertyValue<string>(_ChartBackground1); } set { this.SetPropertyValue(_ChartBackground1, value); } }

        private readonly static RoyalProperty<string> _ChartBackground2 = new RoyalProperty<string>("ChartBackground2", false) { DefaultValue = "#F5F5F5", Category = "Colors", FriendlyName = "Chart Background Color 2", SortOrder = 20 };
        public string ChartBackground2 { get { return this.GetPropertyValue<string>(_ChartBackground2); } set { this.SetPropertyValue(_ChartBackground2, value); } }

        /// <summary>
        /// Unlike the color fields beside it, this holds a name rather than a hex value.
        /// </summary>
        private readonly static RoyalProperty<string> _AppearanceName = new RoyalProperty<string>("AppearanceName", false) { DefaultValue = "Default", Category = "Colors", FriendlyName = "Appearance", SortOrder = 30 };
        public string AppearanceName { get { return this.GetPropertyValue<string>(_AppearanceName); } set { this.SetPropertyValue(_AppearanceName, value); } }

        private readonly static RoyalProperty<string> _TimeBarColor = new RoyalProperty<string>("TimeBarColor", false) { DefaultValue = "#FF9999", Category = "Colors", FriendlyName = "Time Bar Color", SortOrder = 40 };
        public string TimeBarColor { get { return this.GetPropertyValue<string>(_TimeBarColor); } set { this.SetPropertyValue(_TimeBarColor, value); } }

        /// <summary>
        /// Hidden from the editable list by IsHiddenProperty; its default is an empty array rather
        /// than null, so a fresh object reports no counters.
        /// </summary>
        private readonly static RoyalProperty<string[]> _CounterList = new RoyalProperty<string[]>("CounterList", false) { DefaultValue = new string[0], Category = "Counter List", FriendlyName = "Counter List", SortOrder = 5, IsHiddenProperty = true };
        public string[] CounterList { get { return this.GetPropertyValue<string[]>(_CounterList); } set { this.SetPropertyValue(_CounterList, value); } }

        /// <summary>
        /// The dashboard settings are separate from ShowChartLegend and SampleAutomatically, so one
        /// chart can behave differently in the dashboard than in its own view.
        /// </summary>
        private readonly static RoyalProperty<bool> _DashboardShowChartLegend = new RoyalProperty<bool>("DashboardShowChartLegend", false) { DefaultValue = false, Category = "Dashboard", FriendlyName = "Show Chart Legend in Dashboard", SortOrder = 20 };
        public bool DashboardShowChartLegend { get { return this.GetPropertyValue<bool>(_DashboardShowChartLegend); } set { this.SetPropertyValue(_DashboardShowChartLegend, value); } }

        private readonly static RoyalProperty<bool> _DashboardSampleAutomatically = new RoyalProperty<bool>("DashboardSampleAutomatically", false) { DefaultValue = false, Category = "Dashboard", FriendlyName = "Sample Automatically in Dashboard", SortOrder = 30 };
        public bool DashboardSampleAutomatically { get { return this.GetPropertyValue<bool>(_DashboardSampleAutomatically); } set { this.SetPropertyValue(_DashboardSampleAutomatically, value); } }

        /// <summary>
        /// Its friendly name is "Scroll Mode" though the key is DataCollectionMode; the key is what
        /// the registration table uses, so renaming the display text is free but renaming the key
        /// is not.
        /// </summary>
        private readonly static RoyalProperty<int> _DataCollectionMode = new RoyalProperty<int>("DataCollectionMode", false) { DefaultValue = 0, Category = "Display Options", FriendlyName = "Scroll Mode", SortOrder = 10 };
        public int DataCollectionMode { get { return this.GetPropertyValue<int>(_DataCollectionMode); } set { this.SetPropertyValue(_DataCollectionMode, value); } }

        /// <summary>
        /// Empty-string defaults mean a new object starts with no title and no axis caption rather
        /// than null.
        /// </summary>
        private readonly static RoyalProperty<string> _ChartTitle = new RoyalProperty<string>("ChartTitle", false) { DefaultValue = string.Empty, Category = "Display Options", FriendlyName = "Chart Title", SortOrder = 20 };
        public string ChartTitle { get { return this.GetPropertyValue<string>(_ChartTitle); } set { this.SetPropertyValue(_ChartTitle, value); } }

        private readonly static RoyalProperty<string> _VerticalAxis = new RoyalProperty<string>("VerticalAxis", false) { DefaultValue = string.Empty, Category = "Display Options", FriendlyName = "Vertical Axis Caption", SortOrder = 30 };
        public string VerticalAxis { get { return this.GetPropertyValue<string>(_VerticalAxis); } set { this.SetPropertyValue(_VerticalAxis, value); } }

        private readonly static RoyalProperty<bool> _ShowVerticalGrid = new RoyalProperty<bool>("ShowVerticalGrid", false) { DefaultValue = false, Category = "Display Options", FriendlyName = "Show Vertical Grid", SortOrder = 40 };
        public bool ShowVerticalGrid { get { return this.GetPropertyValue<bool>(_ShowVerticalGrid); } set { this.SetPropertyValue(_ShowVerticalGrid, value); } }

        private readonly static RoyalProperty<bool> _ShowHorizontalGrid = new RoyalProperty<bool>("ShowHorizontalGrid", false) { DefaultValue = true, Category = "Display Options", FriendlyName = "Show Horizontal Grid", SortOrder = 50 };
        public bool ShowHorizontalGrid { get { return this.GetPropertyValue<bool>(_ShowHorizontalGrid); } set { this.SetPropertyValue(_ShowHorizontalGrid, value); } }

        private readonly static RoyalProperty<bool> _ShowVerticalScaleNumbers = new RoyalProperty<bool>("ShowVerticalScaleNumbers", false) { DefaultValue = true, Category = "Display Options", FriendlyName = "Show Vertical Scale Numbers", SortOrder = 60 };
        public bool ShowVerticalScaleNumbers { get { return this.GetPropertyValue<bool>(_ShowVerticalScaleNumbers); } set { this.SetPropertyValue(_ShowVerticalScaleNumbers, value); } }

        private readonly static RoyalProperty<bool> _ShowTimeAxisLabels = new RoyalProperty<bool>("ShowTimeAxisLabels", false) { DefaultValue = true, Category = "Display Options", FriendlyName = "Show Time Axis Labels", SortOrder = 70 };
        public bool ShowTimeAxisLabels { get { return this.GetPropertyValue<bool>(_ShowTimeAxisLabels); } set { this.SetPropertyValue(_ShowTimeAxisLabels, value); } }

        private readonly static RoyalProperty<bool> _AutomaticVerticalScale = new RoyalProperty<bool>("AutomaticVerticalScale", false) { DefaultValue = true, Category = "Display Options", FriendlyName = "Automatic Vertical Scale", SortOrder = 80 };
        public bool AutomaticVerticalScale { get { return this.GetPropertyValue<bool>(_AutomaticVerticalScale); } set { this.SetPropertyValue(_AutomaticVerticalScale, value); } }

        /// <summary>
        /// The max and min bounds are independent settings, and nothing here keeps MinVerticalScale
        /// below MaxVerticalScale.
        /// </summary>
        private readonly static RoyalProperty<int> _MaxVerticalScale = new RoyalProperty<int>("MaxVerticalScale", false) { DefaultValue = 100, Category = "Display Options", FriendlyName = "Max. Vertical Scale", SortOrder = 90 };
        public int MaxVerticalScale { get { return this.GetPropertyValue<int>(_MaxVerticalScale); } set { this.SetPropertyValue(_MaxVerticalScale, value); } }

        private readonly static RoyalProperty<int> _MinVerticalScale = new RoyalProperty<int>("MinVerticalScale", false) { DefaultValue = 0, Category = "Display Options", FriendlyName = "Min. Vertical Scale", SortOrder = 100 };
        public int MinVerticalScale { get { return this.GetPropertyValue<int>(_MinVerticalScale); } set { this.SetPropertyValue(_MinVerticalScale, value); } }

        /// <summary>
        /// Both point marker settings are hidden and default to 0.
        /// </summary>
        private readonly static RoyalProperty<int> _PointMarkerKind = new RoyalProperty<int>("PointMarkerKind", false) { DefaultValue = 0, Category = "Display Options", FriendlyName = "Point Marker Type", SortOrder = 110, IsHiddenProperty = true };
        public int PointMarkerKind { get { return this.GetPropertyValue<int>(_PointMarkerKind); } set { this.SetPropertyValue(_PointMarkerKind, value); } }

        private readonly static RoyalProperty<int> _PointMarkerSize = new RoyalProperty<int>("PointMarkerSize", false) { DefaultValue = 0, Category = "Display Options", FriendlyName = "Point Marker Size", SortOrder = 120, IsHiddenProperty = true };
        public int PointMarkerSize { get { return this.GetPropertyValue<int>(_PointMarkerSize); } set { this.SetPropertyValue(_PointMarkerSize, value); } }
        #endregion Properties

        #region Registered Properties
        /// <summary>
        /// Maps each key to its descriptor; only descriptors listed here get merged into the
        /// registered table, so a new property needs an entry as well as its field. Static
        /// initializers run in textual order, so the descriptor fields above must stay declared
        /// before this dictionary or their entries would be null.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            //---------------------------------- Advanced.category ----------------------------------
            { "ShowCounterList", _ShowCounterList },
            { "ShowChartLegend", _ShowChartLegend },
            { "SampleAutomatically", _SampleAutomatically },
            { "UpdateInterval", _UpdateInterval },
            { "NumberOfSamples", _NumberOfSamples },
            { "PollingTimeoutStrategy", _PollingTimeoutStrategy },
            //---------------------------------- Colors.category ----------------------------------
            { "ChartBackground1", _ChartBackground1 },
            { "ChartBackground2", _ChartBackground2 },
            { "AppearanceName", _AppearanceName },
            { "TimeBarColor", _TimeBarColor },
            //---------------------------------- Counter List.category ----------------------------------
            { "CounterList", _CounterList },
            //---------------------------------- Dashboard.category ----------------------------------
            { "DashboardShowChartLegend", _DashboardShowChartLegend },
            { "DashboardSampleAutomatically", _DashboardSampleAutomatically },
            //---------------------------------- Display Options.category ----------------------------------
            { "DataCollectionMode", _DataCollectionMode },
            { "ChartTitle", _ChartTitle },
            { "VerticalAxis", _VerticalAxis },
            { "ShowVerticalGrid", _ShowVerticalGrid },
            { "ShowHorizontalGrid", _ShowHorizontalGrid },
            { "ShowVerticalScaleNumbers", _ShowVerticalScaleNumbers },
            { "ShowTimeAxisLabels", _ShowTimeAxisLabels },
            { "AutomaticVerticalScale", _AutomaticVerticalScale },
            { "MaxVerticalScale", _MaxVerticalScale },
            { "MinVerticalScale", _MinVerticalScale },
            { "PointMarkerKind", _PointMarkerKind },
            { "PointMarkerSize", _PointMarkerSize },
        };
        
        /// <summary>
        /// This static field hides RoyalConnection.AllProperties, which is why the merge names the
        /// base table explicitly. It stays null until the first instance is initialized and is then
        /// shared by all instances.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Called from the constructor. The base call comes first so that the assignments below
        /// overwrite whatever the base set for RegisteredProperties and
        /// RegisteredPasswordProperties.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // The merge runs only while the cache is null, so later instances reuse the same
            // dictionary object instead of rebuilding it.
            if (AllProperties == null)
            {
                // Copies the base table instead of editing it, so RoyalConnection and its other
                // subclasses keep their own registered set.
                var temp = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                foreach (var pair in LocalProperties.ToList())
                {
                    // Indexer assignment rather than Add means a local key that repeats a base key
                    // replaces the base descriptor instead of throwing; for example, a base
                    // "ShowChartLegend" would give way to the local one.
                    temp[pair.Key] = pair.Value;
                }
                // The cache is published only after the copy is fully filled, so it is never seen
                // partly built through this field.
                AllProperties = temp;
            }
            // Every instance gets a reference to the same shared table, not a copy of it.
            RegisteredProperties = AllProperties;

            // Same copy-and-override merge as above, starting from the base password table and its
            // null check.
            if (PasswordProperties == null)
            {
                var temp = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var pair in LocalPasswordProperties.ToList())
                {
                    temp[pair.Key] = pair.Value;
                }
                PasswordProperties = temp;
            }
            // With no local password properties, the registered password table holds exactly the
            // base entries, but it is still a separate dictionary from the base one.
            RegisteredPasswordProperties = PasswordProperties;
        }
        
        /// <summary>
        /// Empty, so this type registers no password properties of its own; entries added here
        /// would enter the merge in InitializeProperties.
        /// </summary>
        private readonly static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
        };
        
        /// <summary>
        /// Hides the base PasswordProperties in the same way AllProperties does, and is filled on
        /// first initialization.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
        #endregion Registered Properties
    }
}
