/*
 * Defines the stored settings of a PowerShell connection. Each setting is a static RoyalProperty
 * descriptor plus a typed instance property that reads and writes it through the inherited
 * GetPropertyValue and SetPropertyValue. The constructor calls InitializeProperties. On first use,
 * that method merges the base class's property and password-property tables with this class's
 * local ones into static dictionaries shared by every instance, then points the instance's
 * registered tables at them. Script parameters are kept as one serialized string in Parameters,
 * which GetParamterConfig and SetParameterConfig convert to and from a ParamConfig object.
 * GetCustomColor maps an index from 0 to 15 onto the sixteen palette properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace TaltaBex
{
    /// <summary>
    /// Extends RoyalManagementConnection with PowerShell-specific settings. All the settings it
    /// adds are listed in LocalProperties, and each one surfaces as a typed property further down.
    /// </summary>
    public class RoyalPowerShellConnection : RoyalManagementConnection
    {
        #region Static

        /// <summary>
        /// Returned by the ObjectType override and appended by ObjectTypeHierarchy, so changing it
        /// changes both values.
        /// </summary>
        public const string ObjectTypeName = "RoyalPowerShellConnection";
        public const string ObjectTypeFullName = "PowerShell Connection";
        public const string ObjectTypeShortName = "PowerShell";

        /// <summary>
        /// In the Advanced group, UseHTTPS, IgnoreCertificateErrors and ConfigurationName carry
        /// sort orders 10, 20 and 30. Their defaults are false, false and an empty string.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseHTTPS = new RoyalProperty<bool>("UseHTTPS", false)
        { DefaultValue = false, Category = "Advanced", FriendlyName = "Use HTTPS", SortOrder = 10 };
        private static readonly RoyalProperty<bool> _IgnoreCertificateErrors = new RoyalProperty<bool>("IgnoreCertificateErrors", false)
        { DefaultValue = false, Category = "Advanced", FriendlyName = "Ignore Certificate Errors", SortOrder = 20 };
        private static readonly RoyalProperty<string> _ConfigurationName = new RoyalProperty<string>("ConfigurationName", false)
        { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Configuration Name", SortOrder = 30 };

        #region Colors

        /// <summary>
        /// TextColor and BackgroundColor are plain integers with defaults 7 and 0. They are
        /// separate from the sixteen string palette entries below.
        /// </summary>
        private static readonly RoyalProperty<int> _TextColor = new RoyalProperty<int>("TextColor", false)
        { DefaultValue = 7, Category = "Colors", FriendlyName = "Text Color", SortOrder = 10 };
        private static readonly RoyalProperty<int> _BackgroundColor = new RoyalProperty<int>("BackgroundColor", false)
        { DefaultValue = 0, Category = "Colors", FriendlyName = "Background Color", SortOrder = 20 };

        // Custom Colors
        private static readonly RoyalProperty<string> _CustomPalette0Black = new RoyalProperty<string>("CustomPalette0Black", false)
        { DefaultValue = "#0C0C0C", Category = "Colors", FriendlyName = "Black", SortOrder = 100 };
        /// <summary>
        /// Each palette entry stores a colour as a "#RRGGBB" string. Its position in
        /// GetCustomColor's switch comes from the number in its key, not from its sort order.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomPalette1DarkBlue = new RoyalProperty<string>("CustomPalette1DarkBlue", false)
        { DefaultValue = "#0037DA", Category = "Colors", FriendlyName = "Dark Blue", SortOrder = 110 };
        private static readonly RoyalProperty<string> _CustomPalette2DarkGreen = new RoyalProperty<string>("CustomPalette2DarkGreen", false)
        { DefaultValue = "#13A10E", Category = "Colors", FriendlyName = "Dark Green", SortOrder = 120 };
        private static readonly RoyalProperty<string> _CustomPalette3DarkCyan = new RoyalProperty<string>("CustomPalette3DarkCyan", false)
        { DefaultValue = "#3A96DD", Category = "Colors", FriendlyName = "Dark Cyan", SortOrder = 130 };
        private static readonly RoyalProperty<string> _CustomPalette4DarkRed = new RoyalProperty<string>("CustomPalette4DarkRed", false)
        { DefaultValue = "#C50F1F", Category = "Colors", FriendlyName = "Dark Red", SortOrder = 140 };
        private static readonly RoyalProperty<string> _CustomPalette5DarkMagenta = new RoyalProperty<string>("CustomPalette5DarkMagenta", false)
        { DefaultValue = "#881798", Category = "Colors", FriendlyName = "Dark Magenta", SortOrder = 150 };
        private static readonly RoyalProperty<string> _CustomPalette6DarkYellow = new RoyalProperty<string>("CustomPalette6DarkYellow", false)
        { DefaultValue = "#C19C00", Category = "Colors", FriendlyName = "Dark Yellow", SortOrder = 160 };
        /// <summary>
        /// The key stays CustomPalette7Gray while the displayed name is White. Renaming the key
        /// would change the stored property name and the matching LocalProperties entry.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomPalette7Gray = new RoyalProperty<string>("CustomPalette7Gray", false)
        { DefaultValue = "#CCCCCC", Category = "Colors", FriendlyName = "White", SortOrder = 170 };
        /// <summary>
        /// The sort orders jump from 170 to 200 here, which puts the eight bright entries after the
        /// eight dark ones in the Colors group.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomPalette8DarkGray = new RoyalProperty<string>("CustomPalette8DarkGray", false)
        { DefaultValue = "#767676", Category = "Colors", FriendlyName = "Bright Black", SortOrder = 200 };
        private static readonly RoyalProperty<string> _CustomPalette9Blue = new RoyalProperty<string>("CustomPalette9Blue", false)
        { DefaultValue = "#3B78FF", Category = "Colors", FriendlyName = "Bright Blue", SortOrder = 210 };
        private static readonly RoyalProperty<string> _CustomPalette10Green = new RoyalProperty<string>("CustomPalette10Green", false)
        { DefaultValue = "#16C60C", Category = "Colors", FriendlyName = "Bright Green", SortOrder = 220 };
        private static readonly RoyalProperty<string> _CustomPalette11Cyan = new RoyalProperty<string>("CustomPalette11Cyan", false)
        { DefaultValue = "#61D6D6", Category = "Colors", FriendlyName = "Bright Cyan", SortOrder = 230 };
        private static readonly RoyalProperty<string> _CustomPalette12Red = new RoyalProperty<string>("CustomPalette12Red", false)
        { DefaultValue = "#E74856", Category = "Colors", FriendlyName = "Bright Red", SortOrder = 240 };
        private static readonly RoyalProperty<string> _CustomPalette13Magenta = new RoyalProperty<string>("CustomPalette13Magenta", false)
        { DefaultValue = "#B4009E", Category = "Colors", FriendlyName = "Bright Magenta", SortOrder = 250 };
        private static readonly RoyalProperty<string> _CustomPalette14Yellow = new RoyalProperty<string>("CustomPalette14Yellow", false)
        { DefaultValue = "#F9F1A5", Category = "Colors", FriendlyName = "Bright Yellow", SortOrder = 260 };
        private static readonly RoyalProperty<string> _CustomPalette15White = new RoyalProperty<string>("CustomPalette15White", false)
        { DefaultValue = "#F2F2F2", Category = "Colors", FriendlyName = "Bright White", SortOrder = 270 };

        #endregion

        #region Display

        /// <summary>
        /// The two display options with the lowest sort orders, 5 and 6. They come before the font
        /// settings.
        /// </summary>
        private static readonly RoyalProperty<int> _DefaultOutput = new RoyalProperty<int>("DefaultOutput", false)
        { DefaultValue = 0, Category = "Display Options", FriendlyName = "Default Output", SortOrder = 5 };
        private static readonly RoyalProperty<bool> _ShowScriptPanel = new RoyalProperty<bool>("ShowScriptPanel", false)
        { DefaultValue = false, Category = "Display Options", FriendlyName = "Show Script Panel", SortOrder = 6 };
        private static readonly RoyalProperty<string> _Font = new RoyalProperty<string>("Font", false)
        { DefaultValue = "Courier New", Category = "Display Options", FriendlyName = "Output Stream Font", SortOrder = 10 };
        /// <summary>
        /// The font and font size each have a separate macOS setting with its own default: Monaco
        /// at 12 points against Courier New at 10.
        /// </summary>
        private static readonly RoyalProperty<string> _FontOSX = new RoyalProperty<string>("FontOSX", false)
        { DefaultValue = "Monaco", Category = "Display Options", FriendlyName = "Output Stream Font macOS", SortOrder = 11 };
        private static readonly RoyalProperty<int> _FontSize = new RoyalProperty<int>("FontSize", false)
        { DefaultValue = 10, Category = "Display Options", FriendlyName = "Output Stream Font Size", SortOrder = 20 };
        private static readonly RoyalProperty<int> _FontSizeOSX = new RoyalProperty<int>("FontSizeOSX", false)
        { DefaultValue = 12, Category = "Display Options", FriendlyName = "Output Stream Font Size macOS", SortOrder = 21 };
        /// <summary>
        /// Shown under the friendly name Line Buffer, with a default of 5000.
        /// </summary>
        private static readonly RoyalProperty<int> _HistoryMaxLength = new RoyalProperty<int>("HistoryMaxLength", false)
        { DefaultValue = 5000, Category = "Display Options", FriendlyName = "Line Buffer", SortOrder = 30 };
        /// <summary>
        /// BufferWidthMode and CustomBufferWidth are independent integer properties, defaulting to
        /// 0 and 120.
        /// </summary>
        private static readonly RoyalProperty<int> _BufferWidthMode = new RoyalProperty<int>("BufferWidthMode", false)
        { DefaultValue = 0, Category = "Display Options", FriendlyName = "Buffer Width Mode", SortOrder = 40 };
        private static readonly RoyalProperty<int> _CustomBufferWidth = new RoyalProperty<int>("CustomBufferWidth", false)
        { DefaultValue = 120, Category = "Display Options", FriendlyName = "Custom Buffer Width", SortOrder = 50 };

        #endregion

        /// <summary>
        /// The only descriptor in this class with IsCommonField set. Its default port is 0.
        /// </summary>
        private static readonly RoyalProperty<int> _Port = new RoyalProperty<int>("Port", false)
        { DefaultValue = 0, Category = "General", FriendlyName = "Port", SortOrder = 10, IsCommonField = true };

        /// <summary>
        /// Script and Parameters form the Script group. Parameters holds the serialized ParamConfig
        /// text, not individual values.
        /// </summary>
        private static readonly RoyalProperty<string> _Script = new RoyalProperty<string>("Script", false)
        { DefaultValue = string.Empty, Category = "Script", FriendlyName = "Script", SortOrder = 10 };
        private static readonly RoyalProperty<string> _Parameters = new RoyalProperty<string>("Parameters", false)
        { DefaultValue = string.Empty, Category = "Script", FriendlyName = "Parameters", SortOrder = 30 };

        /// <summary>
        /// Maps each key, which repeats the name given to its descriptor, to that descriptor.
        /// InitializeProperties copies these entries into AllProperties, so a new setting needs
        /// both a descriptor and an entry here. A duplicate key would make the collection
        /// initializer throw when the type is initialized.
        /// </summary>
        static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>{
            { "UseHTTPS", _UseHTTPS },
            { "IgnoreCertificateErrors", _IgnoreCertificateErrors },
            { "ConfigurationName", _ConfigurationName },
            { "TextColor", _TextColor },
            { "BackgroundColor", _BackgroundColor },
            { "CustomPalette0Black", _CustomPalette0Black },
            { "CustomPalette1DarkBlue", _CustomPalette1DarkBlue },
            { "CustomPalette2DarkGreen", _CustomPalette2DarkGreen },
            { "CustomPalette3DarkCyan", _CustomPalette3DarkCyan },
            { "CustomPalette4DarkRed", _CustomPalette4DarkRed },
            { "CustomPalette5DarkMagenta", _CustomPalette5DarkMagenta },
            { "CustomPalette6DarkYellow", _CustomPalette6DarkYellow },
            { "CustomPalette7Gray", _CustomPalette7Gray },
            { "CustomPalette8DarkGray", _CustomPalette8DarkGray },
            { "CustomPalette9Blue", _CustomPalette9Blue },
            { "CustomPalette10Green", _CustomPalette10Green },
            { "CustomPalette11Cyan", _CustomPalette11Cyan },
            { "CustomPalette12Red", _CustomPalette12Red },
            { "CustomPalette13Magenta", _CustomPalette13Magenta },
            { "CustomPalette14Yellow", _CustomPalette14Yellow },
            { "CustomPalette15White", _CustomPalette15White },
            { "DefaultOutput", _DefaultOutput },
            { "Font", _Font },
            { "FontOSX", _FontOSX },
            { "FontSize", _FontSize },
            { "FontSizeOSX", _FontSizeOSX },
            { "HistoryMaxLength", _HistoryMaxLength },
            { "BufferWidthMode", _BufferWidthMode },
            { "CustomBufferWidth", _CustomBufferWidth },
            { "ShowScriptPanel", _ShowScriptPanel },
            { "Port", _Port },
            { "Script", _Script },
            { "Parameters", _Parameters }
        };
        /// <summary>
        /// Null until the first instance is constructed, then holds the merged base-plus-local
        /// table shared by all instances. It shadows the base class's member of the same name,
        /// which is why InitializeProperties writes RoyalManagementConnection.AllProperties
        /// explicitly.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
        /// <summary>
        /// Empty, so the merged PasswordProperties table ends up as a copy of the base class's
        /// password properties.
        /// </summary>
        static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
        /// <summary>
        /// Filled lazily by InitializeProperties, in the same way as AllProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
        #endregion

        /// <summary>
        /// The base constructor runs first. InitializeProperties then installs this class's merged
        /// tables, so typed properties can be read right after construction.
        /// </summary>
        public RoyalPowerShellConnection(RoyalStore royalStore) : base(royalStore)
        {
            InitializeProperties();
        }

        /// <summary>
        /// Container that is serialized into, and deserialized from, the Parameters string.
        /// </summary>
        public class ParamConfig
        {
            public List<ParamConfigItem> ParamConfigItems { get; set; }

            public ParamConfig()
            {
                // Starts with an empty list so the object can be used right away.
                // GetParamConfigString reads Count on this list and expects it to be non-null.
                ParamConfigItems = new List<ParamConfigItem>();
            }
        }

        /// <summary>
        /// One entry of the parameter configuration. Its three string fields are serialized as they
        /// stand.
        /// </summary>
        public class ParamConfigItem
        {
            public string ParameterName { get; set; }
            public string Value { get; set; }
            public string TestValue { get; set; }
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
            get
            {
                // Appends this type's name to the base hierarchy. For example, if the base returns
                // "A/B", the result is "A/B/RoyalPowerShellConnection".
                return base.ObjectTypeHierarchy + "/" + ObjectTypeName;
            }
        }
        public override int RoyalObjectTypeSortOrder
        {
            // A fixed sort value for this object type.
            get { return 5500; }
        }

        /// <summary>
        /// Get custom palette color
        /// </summary>
        /// <param name="colorIndex">Color index (0-15, in this order: Black, Dark Blue, Dark Green, 
        /// Dark Cyan, Dark Red, Dark Magenta, Dark Yellow, Gray, 
        /// Dark Gray, Blue, Green, Cyan,
        /// Red, Magenta, Yellow, White)</param>
        public string GetCustomColor(int colorIndex)
        {
            // Returns the stored string of the matching palette property, so an edited colour wins
            // over its default. Any index outside 0 to 15, such as -1 or 16, gives null instead of
            // throwing, so callers must handle null.
            switch (colorIndex)
            {
                case 0: return CustomPalette0Black;
                case 1: return CustomPalette1DarkBlue;
                case 2: return CustomPalette2DarkGreen;
                case 3: return CustomPalette3DarkCyan;
                case 4: return CustomPalette4DarkRed;
                case 5: return CustomPalette5DarkMagenta;
                case 6: return CustomPalette6DarkYellow;
                // Index 7 reads CustomPalette7Gray, which is displayed as White and defaults to
                // "#CCCCCC".
                case 7: return CustomPalette7Gray;
                case 8: return CustomPalette8DarkGray;
                case 9: return CustomPalette9Blue;
                case 10: return CustomPalette10Green;
                case 11: return CustomPalette11Cyan;
                case 12: return CustomPalette12Red;
                case 13: return CustomPalette13Magenta;
                case 14: return CustomPalette14Yellow;
                case 15: return CustomPalette15White;
                default: return null;
            }
        }

        public ParamConfig GetParamterConfig()
        {
            // A null, empty or whitespace-only Parameters string yields a fresh ParamConfig with
            // an empty item list, so callers never get null on this path.
            if (string.IsNullOrWhiteSpace(Parameters))
            {
                return new ParamConfig();
            }
            // Otherwise the stored text is passed to DallaRexHelper.Deserialize, and its result is
            // returned as given.
            return DallaRexHelper.Deserialize<ParamConfig>(Parameters);
        }

        public void SetParameterConfig(ParamConfig config)
        {
            // Stores the serialized form. Passing null or a config with no items stores an empty
            // string, which GetParamterConfig turns back into an empty ParamConfig.
            Parameters = GetParamConfigString(config);
        }

        public static string GetParamConfigString(ParamConfig config)
        {
            // Null and an empty item list give the same result, so the two can't be told apart
            // once stored. The check on config comes first because the Count read would fail on a
            // null config.
            if (config == null || config.ParamConfigItems.Count == 0)
            {
                return string.Empty;
            }
            // Only configs with at least one item reach the serializer.
            return DallaRexHelper.Serialize<ParamConfig>(config);
        }

        public bool UseHTTPS
        {
            // Every typed property follows this pattern. The static descriptor identifies the
            // setting, and the getter's generic type must match the descriptor's type.
            get { return GetPropertyValue<bool>(_UseHTTPS); }
            set { SetPropertyValue(_UseHTTPS, value); }
        }
        public bool IgnoreCertificateErrors
        {
            get { return GetPropertyValue<bool>(_IgnoreCertificateErrors); }
            set { SetPropertyValue(_IgnoreCertificateErrors, value); }
        }
        public string ConfigurationName
        {
            get { return GetPropertyValue<string>(_ConfigurationName); }
            set { SetPropertyValue(_ConfigurationName, value); }
        }
        public int TextColor
        {
            get { return GetPropertyValue<int>(_TextColor); }
            set { SetPropertyValue(_TextColor, value); }
        }
        public int BackgroundColor
        {
            get { return GetPropertyValue<int>(_BackgroundColor); }
            set { SetPropertyValue(_BackgroundColor, value); }
        }
        /// <summary>
        /// The sixteen palette properties below are what GetCustomColor returns, one per index.
        /// </summary>
        public string CustomPalette0Black
        {
            get { return GetPropertyValue<string>(_CustomPalette0Black); }
            set { SetPropertyValue(_CustomPalette0Black, value); }
        }
        public string CustomPalette1DarkBlue
        {
            get { return GetPropertyValue<string>(_CustomPalette1DarkBlue); }
            set { SetPropertyValue(_CustomPalette1DarkBlue, value); }
        }
        public string CustomPalette2DarkGreen
        {
            get { return GetPropertyValue<string>(_CustomPalette2DarkGreen); }
            set { SetPropertyValue(_CustomPalette2DarkGreen, value); }
        }
        public string CustomPalette3DarkCyan
        {
            get { return GetPropertyValue<string>(_CustomPalette3DarkCyan); }
            set { SetPropertyValue(_CustomPalette3DarkCyan, value); }
        }
        public string CustomPalette4DarkRed
        {
            get { return GetPropertyValue<string>(_CustomPalette4DarkRed); }
            set { SetPropertyValue(_CustomPalette4DarkRed, value); }
        }
        public string CustomPalette5DarkMagenta
        {
            get { return GetPropertyValue<string>(_CustomPalette5DarkMagenta); }
            set { SetPropertyValue(_CustomPalette5DarkMagenta, value); }
        }
        public string CustomPalette6DarkYellow
        {
            get { return GetPropertyValue<string>(_CustomPalette6DarkYellow); }
            set { SetPropertyValue(_CustomPalette6DarkYellow, value); }
        }
        public string CustomPalette7Gray
        {
            get { return GetPropertyValue<string>(_CustomPalette7Gray); }
            set { SetPropertyValue(_CustomPalette7Gray, value); }
        }
        public string CustomPalette8DarkGray
        {
            get { return GetPropertyValue<string>(_CustomPalette8DarkGray); }
            set { SetPropertyValue(_CustomPalette8DarkGray, value); }
        }
        public string CustomPalette9Blue
        {
            get { return GetPropertyValue<string>(_CustomPalette9Blue); }
            set { SetPropertyValue(_CustomPalette9Blue, value); }
        }
        public string CustomPalette10Green
        {
            get { return GetPropertyValue<string>(_CustomPalette10Green); }
            set { SetPropertyValue(_CustomPalette10Green, value); }
        }
        public string CustomPalette11Cyan
        {
            get { return GetPropertyValue<string>(_CustomPalette11Cyan); }
            set { SetPropertyValue(_CustomPalette11Cyan, value); }
        }
        public string CustomPalette12Red
        {
            get { return GetPropertyValue<string>(_CustomPalette12Red); }
            set { SetPropertyValue(_CustomPalette12Red, value); }
        }
        public string CustomPalette13Magenta
        {
            get { return GetPropertyValue<string>(_CustomPalette13Magenta); }
            set { SetPropertyValue(_CustomPalette13Magenta, value); }
        }
        public string CustomPalette14Yellow
        {
            get { return GetPropertyValue<string>(_CustomPalette14Yellow); }
            set { SetPropertyValue(_CustomPalette14Yellow, value); }
        }
        public string CustomPalette15White
        {
            get { return GetPropertyValue<string>(_CustomPalette15White); }
            set { SetPropertyValue(_CustomPalette15White, value); }
        }
        public int DefaultOutput
        {
            get { return GetPropertyValue<int>(_DefaultOutput); }
            set { SetPropertyValue(_DefaultOutput, value); }
        }
        public bool ShowScriptPanel
        {
            get { return GetPropertyValue<bool>(_ShowScriptPanel); }
            set { SetPropertyValue(_ShowScriptPanel, value); }
        }
        public string Font
        {
            get { return GetPropertyValue<string>(_Font); }
            set { SetPropertyValue(_Font, value); }
        }
        public string FontOSX
        {
            get { return GetPropertyValue<string>(_FontOSX); }
            set { SetPropertyValue(_FontOSX, value); }
        }
        public int FontSize
        {
            get { return GetPropertyValue<int>(_FontSize); }
            set { SetPropertyValue(_FontSize, value); }
        }
        public int FontSizeOSX
        {
            get { return GetPropertyValue<int>(_FontSizeOSX); }
            set { SetPropertyValue(_FontSizeOSX, value); }
        }
        public int HistoryMaxLength
        {
            get { return GetPropertyValue<int>(_HistoryMaxLength); }
            set { SetPropertyValue(_HistoryMaxLength, value); }
        }
        public int BufferWidthMode
        {
            get { return GetPropertyValue<int>(_BufferWidthMode); }
            set { SetPropertyValue(_BufferWidthMode, value); }
        }
        public int CustomBufferWidth
        {
            get { return GetPropertyValue<int>(_CustomBufferWidth); }
            set { SetPropertyValue(_CustomBufferWidth, value); }
        }
        /// <summary>
        /// Port is read and written as an int through its descriptor, with 0 as the default.
        /// </summary>
        public int Port
        {
            get { return GetPropertyValue<int>(_Port); }
            set { SetPropertyValue(_Port, value); }
        }
        public string Script
        {
            get { return GetPropertyValue<string>(_Script); }
            set { SetPropertyValue(_Script, value); }
        }

        /// <summary>
        /// The raw serialized text. GetParamterConfig and SetParameterConfig are the typed way to
        /// read and change it.
        /// </summary>
        public string Parameters
        {
            get { return GetPropertyValue<string>(_Parameters); }
            set { SetPropertyValue(_Parameters, value); }
        }

        /// <summary>
        /// Runs from the constructor for every instance. The merge itself happens only while the
        /// static tables are still null, and every later instance reuses the result.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs before the merge. The copy below reads RoyalManagementConnection.AllProperties,
            // and the Dictionary copy constructor throws ArgumentNullException if that is still
            // null.
            base.InitializeProperties();

            if (AllProperties == null)
            {
                // Copies the base table so that adding local entries leaves the base class's
                // dictionary unchanged.
                Dictionary<string, RoyalPropertyBase> temp = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);
                foreach (KeyValuePair<string, RoyalPropertyBase> item in LocalProperties.ToList())
                {
                    // Assignment by indexer means a local descriptor replaces a base entry with
                    // the same key instead of throwing, as Add would.
                    temp[item.Key] = item.Value;
                }
                // Published only after it is fully built, so later instances see the complete
                // merged table.
                AllProperties = temp;
            }

            // Replaces whatever the base call registered. Every instance points at the same
            // dictionary object.
            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                // Same merge for password properties. Since the local table is empty, this is a
                // copy of the base class's password properties.
                Dictionary<string, RoyalPasswordProperty> temp = new Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);
                foreach (KeyValuePair<string, RoyalPasswordProperty> item in LocalPasswordProperties.ToList())
                {
                    temp[item.Key] = item.Value;
                }
                PasswordProperties = temp;
            }

            // Like RegisteredProperties, this replaces the base registration with the shared
            // merged table.
            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
