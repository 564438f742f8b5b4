/*
 * Describes a TeamViewer connection object. It adds four stored settings (dashboard flag,
 * password, encode flag, connection type) to those inherited from RoyalConnection, and it reports
 * its own type names. Each setting is a static RoyalProperty descriptor, and its value is read and
 * written only through GetPropertyValue and SetPropertyValue. The constructor calls
 * InitializeProperties, which builds the merged property and password tables once per type and
 * points this instance at them. ListInfoConnectionType turns the numeric connection type into a
 * display name.
 */
namespace TaltaBex;

public class RoyalTeamViewerConnection : RoyalConnection
{
    /// <summary>
    /// Type identity strings returned by the ObjectType overrides below. ObjectTypeName is also the
    /// segment appended to the hierarchy path.
    /// </summary>
    public const string ObjectTypeName = "RoyalTeamViewerConnection";
    public const string ObjectTypeFullName = "TeamViewer Connection";
    public const string ObjectTypeShortName = "TeamViewer";

    /// <summary>
    /// Key and display-name pairs, one per connection type. ListInfoConnectionType below uses only
    /// the display names, mapping the numbers 0 to 5 onto them.
    /// </summary>
    public const string CONNECTION_TYPE_REMOTECONTROL_KEY = "control";
    public const string CONNECTION_TYPE_REMOTECONTROL_NAME = "Remote Control";

    public const string CONNECTION_TYPE_FILETRANSFER_KEY = "fileTransfer";
    public const string CONNECTION_TYPE_FILETRANSFER_NAME = "File Transfer";

    public const string CONNECTION_TYPE_MEETING_KEY = "meeting";
    public const string CONNECTION_TYPE_MEETING_NAME = "Meeting";

    public const string CONNECTION_TYPE_VPN_KEY = "vpn";
    public const string CONNECTION_TYPE_VPN_NAME = "VPN";

    public const string CONNECTION_TYPE_MANAGEMENTCONSOLE_NAME = "Management Console";

    public const string CONNECTION_TYPE_PROMPTFORTYPE_NAME = "Prompt for Type";

    /// <summary>
    /// InitializeProperties runs after the base constructor, so this instance's registered tables
    /// end up as the TeamViewer ones.
    /// </summary>
    public RoyalTeamViewerConnection(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    #region Object-Type Properties

    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeFull => ObjectTypeFullName;

    public override string ObjectTypeShort => ObjectTypeShortName;

    /// <summary>
    /// Appends "/RoyalTeamViewerConnection" to the parent's path, so the last segment names this
    /// type.
    /// </summary>
    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

    public override int RoyalObjectTypeSortOrder => 1250;

    #endregion

    #region Properties

    /// <summary>
    /// Static descriptor shared by all instances; the value itself lives behind the base accessors
    /// used by the property below.
    /// </summary>
    private static readonly RoyalProperty<bool> _DashboardShowManagementConsole = new RoyalProperty<bool>(
       nameof(DashboardShowManagementConsole),
       false)
    {
        DefaultValue = false,
        Category = "Dashboard",
        FriendlyName = "Show Team Viewer Management Console in Dashboard",
        SortOrder = 10,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public bool DashboardShowManagementConsole
    {
        get => GetPropertyValue(_DashboardShowManagementConsole);
        set => SetPropertyValue(_DashboardShowManagementConsole, value);
    }

    private static readonly RoyalPasswordProperty _TeamViewerPassword = new RoyalPasswordProperty(
        nameof(TeamViewerPassword))
    {
        DefaultValue = string.Empty,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Team Viewer Password",
        SortOrder = 105,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public string? TeamViewerPassword
    {
        get => GetPropertyValue(_TeamViewerPassword);
        set => SetPropertyValue(_TeamViewerPassword, value);
    }
    /// <summary>
    /// Write-only companion to TeamViewerPassword. It targets the same descriptor but goes through
    /// SetPasswordPropertyValue with its flag set to true, so either setter changes the one stored
    /// password.
    /// </summary>
    public string? TeamViewerPassword_AlreadyEncrypted
    {
        set => SetPasswordPropertyValue(_TeamViewerPassword, value, true);
    }

    private static readonly RoyalProperty<bool> _EncodePassword = new RoyalProperty<bool>(
       nameof(EncodePassword),
       false)
    {
        DefaultValue = true,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Encode Password",
        SortOrder = 106,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public bool EncodePassword
    {
        get => GetPropertyValue(_EncodePassword);
        set => SetPropertyValue(_EncodePassword, value);
    }

    /// <summary>
    /// Holds a number, not one of the key strings. ListInfoConnectionType maps it, and the default
    /// 0 shows as Remote Control.
    /// </summary>
    private static readonly RoyalProperty<int> _TeamViewerConnectionType = new RoyalProperty<int>(
       nameof(TeamViewerConnectionType),
       false)
    {
        DefaultValue = 0,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Team Viewer Connection Type",
        SortOrder = 106,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public int TeamViewerConnectionType
    {
        get => GetPropertyValue(_TeamViewerConnectionType);
        set => SetPropertyValue(_TeamViewerConnectionType, value);
    }

    /// <summary>
    /// Entries keyed by property name. InitializeProperties overlays them onto the RoyalConnection
    /// table, so a name that also exists there is replaced by the descriptor given here.
    /// </summary>
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
    {
        { nameof(DashboardShowManagementConsole), _DashboardShowManagementConsole },
        { nameof(TeamViewerPassword), _TeamViewerPassword },
        { nameof(EncodePassword), _EncodePassword },
        { nameof(TeamViewerConnectionType), _TeamViewerConnectionType },
    };
    /// <summary>
    /// Merged table for this type, built on the first InitializeProperties call and reused by every
    /// later instance. It hides the RoyalConnection field of the same name, which is why the merge
    /// names that class explicitly.
    /// </summary>
    protected static Dictionary<string, RoyalPropertyBase>? AllProperties = null;

    #endregion

    #region Password-Type Properties

    /// <summary>
    /// TeamViewerPassword is also listed in LocalProperties, so it is registered both as an
    /// ordinary property and as a password property.
    /// </summary>
    private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new()
    {
        { nameof(TeamViewerPassword), _TeamViewerPassword },
    };
    protected static Dictionary<string, RoyalPasswordProperty>? PasswordProperties = null;

    #endregion

    #region Properties related

    /// <summary>
    /// The base call runs first, so the assignments made here decide what this instance finally
    /// registers.
    /// </summary>
    protected override void InitializeProperties()
    {
        base.InitializeProperties();

        if (AllProperties is null)
        {
            // Copying the parent table means adding local entries never alters RoyalConnection's
            // shared dictionary. Indexer assignment, unlike Add, lets a local entry override a
            // parent one without throwing.
            var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
            foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                allProperties[property.Key] = property.Value;
            AllProperties = allProperties;
        }

        // Register possible properties (used in the property handler)
        RegisteredProperties = AllProperties;

        // Same build-once merge for passwords: the result is the RoyalConnection password table
        // plus TeamViewerPassword.
        if (PasswordProperties is null)
        {
            var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
            foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                passwordProperties[property.Key] = property.Value;
            PasswordProperties = passwordProperties;
        }

        RegisteredPasswordProperties = PasswordProperties;
    }

    #endregion

    protected override string ListInfoConnectionType
    {
        get
        {
            // For example, 3 yields "VPN" and 4 yields "Management Console", while 6 or -1 fall
            // through to an empty string.
            return TeamViewerConnectionType switch
            {
                0 => CONNECTION_TYPE_REMOTECONTROL_NAME,
                1 => CONNECTION_TYPE_FILETRANSFER_NAME,
                2 => CONNECTION_TYPE_MEETING_NAME,
                3 => CONNECTION_TYPE_VPN_NAME,
                4 => CONNECTION_TYPE_MANAGEMENTCONSOLE_NAME,
                5 => CONNECTION_TYPE_PROMPTFORTYPE_NAME,
                _ => string.Empty,
            };
        }
    }
}
