/*
 * Describes a connection that runs an external application, given a command, its arguments and a
 * working directory. Each setting is declared once as a static RoyalProperty with a default,
 * category, display name and sort order. A typed instance property reads and writes each setting
 * through the base class's GetPropertyValue and SetPropertyValue. The constructor runs
 * InitializeProperties, which merges these descriptors with the base RoyalConnection maps into
 * static dictionaries shared by all instances, built on first use. ToClipboardString turns
 * Command, WorkingDirectory and Arguments into a Windows command line, which is also the list info
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TaltaBex
{

  /// <summary>
  /// Connection type for an external application; every setting it adds sits in the base class's
  /// property store, keyed by the static descriptors below.
  /// </summary>
  public class RoyalAppConnection : RoyalConnection
  {

    #region Public Member Variables

    /// <summary>
    /// Descriptors are static and readonly, so every instance shares them. Per-connection values go
    /// through GetPropertyValue and SetPropertyValue, not through these objects.
    /// </summary>
    private static readonly RoyalProperty<bool> _StartUnattached = new RoyalProperty<bool>("StartUnattached", false)
    {
      DefaultValue = false,
      Category = "Advanced",
      FriendlyName = "Start Unattached",
      SortOrder = 130
    };

    private static readonly RoyalProperty<bool> _StartHidden = new RoyalProperty<bool>("StartHidden", false)
    {
      DefaultValue = false,
      Category = "Advanced",
      FriendlyName = "Start Hidden",
      SortOrder = 140
    };

    private static readonly RoyalProperty<bool> _RunElevated = new RoyalProperty<bool>("RunElevated", false)
    {
      DefaultValue = false,
      Category = "Advanced",
      FriendlyName = "Run Elevated",
      SortOrder = 145
    };

    private static readonly RoyalProperty<bool> _UseCredentials = new RoyalProperty<bool>("UseCredentials", false)
    {
      DefaultValue = false,
      Category = "Advanced",
      FriendlyName = "Use Credentials",
      SortOrder = 150
    };

    /// <summary>
    /// Unlike most boolean settings here, LoadProfile starts out true.
    /// </summary>
    private static readonly RoyalProperty<bool> _LoadProfile = new RoyalProperty<bool>("LoadProfile", false)
    {
      DefaultValue = true,
      Category = "Advanced",
      FriendlyName = "Load Profile",
      SortOrder = 160
    };

    private static readonly RoyalProperty<int> _MinWaitTime = new RoyalProperty<int>("MinWaitTime", false)
    {
      DefaultValue = 0,
      Category = "Advanced",
      FriendlyName = "Minimum Wait Time",
      SortOrder = 170
    };

    /// <summary>
    /// MaxWaitTime defaults to 10 and MinWaitTime to 0; nothing in this class checks that the
    /// minimum stays at or below the maximum.
    /// </summary>
    private static readonly RoyalProperty<int> _MaxWaitTime = new RoyalProperty<int>("MaxWaitTime", false)
    {
      DefaultValue = 10,
      Category = "Advanced",
      FriendlyName = "Maximum Wait Time",
      SortOrder = 180
    };

    private static readonly RoyalProperty<string> _WindowTitleMatchString = new RoyalProperty<string>("WindowTitleMatchString", false)
    {
      DefaultValue = string.Empty,
      Category = "Advanced",
      FriendlyName = "Window Title Match",
      SortOrder = 190
    };

    private static readonly RoyalProperty<int> _WindowTitleMatchSkip = new RoyalProperty<int>("WindowTitleMatchSkip", false)
    {
      DefaultValue = 0,
      Category = "Advanced",
      FriendlyName = "Window Title Matches to Skip",
      SortOrder = 195
    };

    private static readonly RoyalProperty<string> _ProcessNameToTrack = new RoyalProperty<string>("ProcessNameToTrack", false)
    {
      DefaultValue = string.Empty,
      Category = "Advanced",
      FriendlyName = "Process Name to Track",
      SortOrder = 200
    };

    private static readonly RoyalProperty<string> _CommandLineMatchString = new RoyalProperty<string>("CommandLineMatchString", false)
    {
      DefaultValue = string.Empty,
      Category = "Advanced",
      FriendlyName = "Command Line Match",
      SortOrder = 210
    };

    /// <summary>
    /// KillOnDisconnect is on by default, like LoadProfile and DashboardAutoShowWindows.
    /// </summary>
    private static readonly RoyalProperty<bool> _KillOnDisconnect = new RoyalProperty<bool>("KillOnDisconnect", false)
    {
      DefaultValue = true,
      Category = "Advanced",
      FriendlyName = "Kill on Disconnect",
      SortOrder = 220
    };

    private static readonly RoyalProperty<bool> _UsePortForLocalForwarding = new RoyalProperty<bool>("UsePortForLocalForwarding", false)
    {
      DefaultValue = false,
      Category = "Advanced",
      FriendlyName = "Use Port for local forwarding",
      SortOrder = 230
    };

    /// <summary>
    /// The two Dashboard settings sort within their own "Dashboard" category, so their SortOrder
    /// values 10 and 20 restart the numbering used under "Advanced".
    /// </summary>
    private static readonly RoyalProperty<bool> _DashboardAutoShowWindows = new RoyalProperty<bool>("DashboardAutoShowWindows", false)
    {
      DefaultValue = true,
      Category = "Dashboard",
      FriendlyName = "Automatically Retrieve Process Information",
      SortOrder = 10
    };

    private static readonly RoyalProperty<bool> _DashboardFilterProcesses = new RoyalProperty<bool>("DashboardFilterProcesses", false)
    {
      DefaultValue = false,
      Category = "Dashboard",
      FriendlyName = "Show only Processes matching Command",
      SortOrder = 20
    };

    /// <summary>
    /// Command, Arguments, WorkingDirectory and Port are marked IsCommonField; ToClipboardString
    /// builds its command line from the first three.
    /// </summary>
    private static readonly RoyalProperty<string> _Command = new RoyalProperty<string>("Command", false)
    {
      DefaultValue = string.Empty,
      Category = "General",
      FriendlyName = "Command",
      SortOrder = 110,
      IsCommonField = true
    };

    private static readonly RoyalProperty<string> _Arguments = new RoyalProperty<string>("Arguments", false)
    {
      DefaultValue = string.Empty,
      Category = "General",
      FriendlyName = "Arguments",
      SortOrder = 120,
      IsCommonField = true
    };

    private static readonly RoyalProperty<string> _WorkingDirectory = new RoyalProperty<string>("WorkingDirectory", false)
    {
      DefaultValue = string.Empty,
      Category = "General",
      FriendlyName = "Working Directory",
      SortOrder = 130,
      IsCommonField = true
    };

    private static readonly RoyalProperty<int> _EmbedMethod = new RoyalProperty<int>("EmbedMethod", false)
    {
      DefaultValue = 0,
      Category = "General",
      FriendlyName = "Embed Method",
      SortOrder = 135
    };

    /// <summary>
    /// Port has the same SortOrder, 135, as EmbedMethod, and both sit in the "General" category.
    /// </summary>
    private static readonly RoyalProperty<int> _Port = new RoyalProperty<int>("Port", false)
    {
      DefaultValue = 0,
      Category = "General",
      FriendlyName = "Port",
      SortOrder = 135,
      IsCommonField = true
    };

    private static readonly RoyalProperty<bool> _DoNotStart = new RoyalProperty<bool>("DoNotStart", false)
    {
      DefaultValue = false,
      Category = "General",
      FriendlyName = "Don't Start Command",
      SortOrder = 140
    };

    /// <summary>
    /// Maps each key to its descriptor, and each key matches the name passed to that descriptor's
    /// constructor. InitializeProperties merges these entries over the base class map, so a key
    /// equal to a base key replaces the base descriptor in AllProperties.
    /// </summary>
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
    {
      { "StartUnattached", _StartUnattached },
      { "StartHidden", _StartHidden },
      { "UseCredentials", _UseCredentials },
      { "LoadProfile", _LoadProfile },
      { "MinWaitTime", _MinWaitTime },
      { "MaxWaitTime", _MaxWaitTime },
      { "WindowTitleMatchString", _WindowTitleMatchString },
      { "WindowTitleMatchSkip", _WindowTitleMatchSkip },
      { "ProcessNameToTrack", _ProcessNameToTrack },
      { "CommandLineMatchString", _CommandLineMatchString },
      { "KillOnDisconnect", _KillOnDisconnect },
      { "UsePortForLocalForwarding", _UsePortForLocalForwarding },
      { "RunElevated", _RunElevated },
      { "DashboardAutoShowWindows", _DashboardAutoShowWindows },
      { "DashboardFilterProcesses", _DashboardFilterProcesses },
      { "Command", _Command },
      { "Arguments", _Arguments },
      { "WorkingDirectory", _WorkingDirectory },
      { "EmbedMethod", _EmbedMethod },
      { "Port", _Port },
      { "DoNotStart", _DoNotStart }
    };

    /// <summary>
    /// Static field that hides RoyalConnection.AllProperties; it stays null until the first
    /// instance's InitializeProperties builds the merged map, which later instances then reuse.
    /// </summary>
    protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

    /// <summary>
    /// Has no entries, so this class adds no password properties of its own to the merged map.
    /// </summary>
    private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
    /// <summary>
    /// Shared merged password map, filled lazily in the same way as AllProperties.
    /// </summary>
    protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
    #endregion

    #region Constructors

    /// <summary>
    /// The base constructor runs first, then InitializeProperties registers the merged property
    /// maps on this instance.
    /// </summary>
    public RoyalAppConnection(RoyalStore royalStore) : base(royalStore)
    {
      InitializeProperties();
    }

    #endregion

    #region Object Type Properties

    public const string ObjectTypeName = "RoyalAppConnection";
    public override string ObjectType => ObjectTypeName;

    public const string ObjectTypeFullName = "External Application";
    public override string ObjectTypeFull => ObjectTypeFullName;

    public const string ObjectTypeShortName = "External Application";
    public override string ObjectTypeShort => ObjectTypeShortName;

    /// <summary>
    /// Appends "/RoyalAppConnection" to the base hierarchy string, so the path shows this type
    /// beneath its parent types.
    /// </summary>
    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectType;

    /// <summary>
    /// Uses the store's platform, because ToClipboardString is called without an override here; on
    /// any platform other than Windows the result is empty.
    /// </summary>
    protected override string ListInfoURIString
    {
      get { return ToClipboardString(); }
    }

    /// <summary>
    /// Only Windows gets a command line; every other resolved platform returns string.Empty.
    /// Passing Platforms.Undefined, the default, falls back to Store.Platform.
    /// </summary>
    public string ToClipboardString(Platforms overridePlatform = Platforms.Undefined)
    {
      string ConnectionCommandLine = string.Empty;
      Platforms currentPlatform = (overridePlatform == Platforms.Undefined) ? Store.Platform : overridePlatform;
      if (currentPlatform == Platforms.Windows)
      {
        // A working directory that is null, empty or whitespace counts as absent. With
        // WorkingDirectory "work" and Command "app.exe", the result is cd "work" & "app.exe";
        // without it, the result is just "app.exe" in quotes.
        if (!string.IsNullOrWhiteSpace(WorkingDirectory))
          ConnectionCommandLine = string.Format("cd \"{0}\" & \"{1}\"", WorkingDirectory, Command);
        else
          ConnectionCommandLine = string.Format("\"{0}\"", Command);

        // Arguments go in after a single space, as they are and without quotes. Example: adding
        // Arguments "-v" to the case above gives cd "work" & "app.exe" -v.
        if (!string.IsNullOrWhiteSpace(Arguments))
          ConnectionCommandLine += string.Format(" {0}", Arguments);
      }
      return ConnectionCommandLine;
    }

    /// <summary>
    /// Used to order this object type among other types; the value is 1500.
    /// </summary>
    public override int RoyalObjectTypeSortOrder => 1500;

    #endregion

    #region Base Connection Member Variables

    /// <summary>
    /// Every property below follows one pattern: the getter and setter pass the matching static
    /// descriptor to the base class, which supplies the stored value or, as far as this class
    /// shows, the descriptor's default.
    /// </summary>
    public bool StartUnattached
    {
      get { return GetPropertyValue<bool>(_StartUnattached); }
      set { SetPropertyValue(_StartUnattached, value); }
    }

    public bool StartHidden
    {
      get { return GetPropertyValue<bool>(_StartHidden); }
      set { SetPropertyValue(_StartHidden, value); }
    }

    public bool RunElevated
    {
      get { return GetPropertyValue<bool>(_RunElevated); }
      set { SetPropertyValue(_RunElevated, value); }
    }

    public bool UseCredentials
    {
      get { return GetPropertyValue<bool>(_UseCredentials); }
      set { SetPropertyValue(_UseCredentials, value); }
    }

    public bool LoadProfile
    {
      get { return GetPropertyValue<bool>(_LoadProfile); }
      set { SetPropertyValue(_LoadProfile, value); }
    }

    /// <summary>
    /// MinWaitTime and MaxWaitTime are plain ints here; no unit or range is enforced in this class.
    /// </summary>
    public int MinWaitTime
    {
      get { return GetPropertyValue<int>(_MinWaitTime); }
      set { SetPropertyValue(_MinWaitTime, value); }
    }

    public int MaxWaitTime
    {
      get { return GetPropertyValue<int>(_MaxWaitTime); }
      set { SetPropertyValue(_MaxWaitTime, value); }
    }

    public string WindowTitleMatchString
    {
      get { return GetPropertyValue<string>(_WindowTitleMatchString); }
      set { SetPropertyValue(_WindowTitleMatchString, value); }
    }

    /// <summary>
    /// A count of window title matches to skip; the default is 0, and negative values are not
    /// rejected here.
    /// </summary>
    public int WindowTitleMatchSkip
    {
      get { return GetPropertyValue<int>(_WindowTitleMatchSkip); }
      set { SetPropertyValue(_WindowTitleMatchSkip, value); }
    }

    public string ProcessNameToTrack
    {
      get { return GetPropertyValue<string>(_ProcessNameToTrack); }
      set { SetPropertyValue(_ProcessNameToTrack, value); }
    }

    public string CommandLineMatchString
    {
      get { return GetPropertyValue<string>(_CommandLineMatchString); }
      set { SetPropertyValue(_CommandLineMatchString, value); }
    }

    public bool KillOnDisconnect
    {
      get { return GetPropertyValue<bool>(_KillOnDisconnect); }
      set { SetPropertyValue(_KillOnDisconnect, value); }
    }

    public bool UsePortForLocalForwarding
    {
      get { return GetPropertyValue<bool>(_UsePortForLocalForwarding); }
      set { SetPropertyValue(_UsePortForLocalForwarding, value); }
    }

    public bool DashboardAutoShowWindows
    {
      get { return GetPropertyValue<bool>(_DashboardAutoShowWindows); }
      set { SetPropertyValue(_DashboardAutoShowWindows, value); }
    }

    public bool DashboardFilterProcesses
    {
      get { return GetPropertyValue<bool>(_DashboardFilterProcesses); }
      set { SetPropertyValue(_DashboardFilterProcesses, value); }
    }

    public string Command
    {
      get { return GetPropertyValue<string>(_Command); }
      set { SetPropertyValue(_Command, value); }
    }

    public string Arguments
    {
      get { return GetPropertyValue<string>(_Arguments); }
      set { SetPropertyValue(_Arguments, value); }
    }

    public string WorkingDirectory
    {
      get { return GetPropertyValue<string>(_WorkingDirectory); }
      set { SetPropertyValue(_WorkingDirectory, value); }
    }

    /// <summary>
    /// EmbedMethod is stored as an int with default 0; this class gives no meaning to its values.
    /// </summary>
    public int EmbedMethod
    {
      get { return GetPropertyValue<int>(_EmbedMethod); }
      set { SetPropertyValue(_EmbedMethod, value); }
    }

    public int Port
    {
      get { return GetPropertyValue<int>(_Port); }
      set { SetPropertyValue(_Port, value); }
    }

    public bool DoNotStart
    {
      get { return GetPropertyValue<bool>(_DoNotStart); }
      set { SetPropertyValue(_DoNotStart, value); }
    }

    #endregion

    #region Overrides
    /// <summary>
    /// The base call has to run first: it sets up the base registrations, and this method then
    /// overwrites RegisteredProperties and RegisteredPasswordProperties with the merged maps.
    /// </summary>
    protected override void InitializeProperties()
    {
      // pay attention to the order of these checks! 
      base.InitializeProperties();
      // The merged map is built only once, when the first instance is constructed; later instances
      // skip the block and reuse it.
      if (AllProperties == null)
      {
        // Copies the base map into a new dictionary so that merging local entries leaves
        // RoyalConnection.AllProperties unchanged.
        Dictionary<string, RoyalPropertyBase> _allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
        var localProperties = LocalProperties.ToList();

        // The indexer assignment adds new keys and overwrites duplicates, so a local descriptor
        // wins over a base descriptor with the same key.
        foreach (KeyValuePair<string, RoyalPropertyBase> _property in localProperties)
          _allProperties[_property.Key] = _property.Value;
        // The static field is assigned only once the merge has finished, so the null check above
        // never sees a partly filled map.
        AllProperties = _allProperties;
      }
      // Every instance points at the same shared dictionary, not a copy of its own.
      RegisteredProperties = AllProperties;

      if (PasswordProperties == null)
      {
        // Same copy-then-merge as above; since LocalPasswordProperties is empty, the result holds
        // the same entries as RoyalConnection.PasswordProperties.
        Dictionary<string, RoyalPasswordProperty> _allProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
        // The Select rebuilds each pair unchanged, and ToList takes a snapshot before the loop
        // writes into the new dictionary.
        var localPasswordProperties = LocalPasswordProperties.Select(kvp => new KeyValuePair<string, RoyalPasswordProperty>(kvp.Key, kvp.Value)).ToList();
        foreach (KeyValuePair<string, RoyalPasswordProperty> _property in localPasswordProperties)
          _allProperties[_property.Key] = _property.Value;
        PasswordProperties = _allProperties;
      }
      // Registers the shared merged password map on this instance, just as RegisteredProperties
      // was set above.
      RegisteredPasswordProperties = PasswordProperties;
    }
    #endregion
  }
}
