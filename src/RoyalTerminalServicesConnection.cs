/*
 * Declares the Terminal Services management type, a RoyalManagementConnection that adds no
 * properties of its own. It differs from the parent only in its type names, its hierarchy segment
 * and its sort order of 5100. Its InitializeProperties still builds per-type static tables, which
 * end up as copies of the RoyalManagementConnection tables because both local dictionaries are
 * empty.
 */
namespace TaltaBex;

public class RoyalTerminalServicesConnection : RoyalManagementConnection
{
    public const string ObjectTypeName = "RoyalTerminalServicesConnection";
    public const string ObjectTypeFullName = "Terminal Services Management";
    public const string ObjectTypeShortName = "Terminal Services";

    public RoyalTerminalServicesConnection(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    #region Object-Type Properties

    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeFull => ObjectTypeFullName;
    
    public override string ObjectTypeShort => ObjectTypeShortName;

    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

    public override int RoyalObjectTypeSortOrder => 5100;

    #endregion

    #region Properties

    /// <summary>
    /// Empty, so the merged table holds exactly the parent's entries; adding a descriptor here is
    /// enough to register it for this type.
    /// </summary>
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
    {
    };
    /// <summary>
    /// Built once and shared by every instance of this type. It hides the parent's field of the
    /// same name, hence the qualified reads in InitializeProperties.
    /// </summary>
    protected static Dictionary<string, RoyalPropertyBase>? AllProperties = null;

    #endregion

    #region Password-Type Properties

    private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new()
    {
    };
    protected static Dictionary<string, RoyalPasswordProperty>? PasswordProperties = null;

    #endregion

    #region Properties related

    protected override void InitializeProperties()
    {
        base.InitializeProperties();

        if (AllProperties is null)
        {
            // Copying leaves RoyalManagementConnection's shared dictionary untouched, even though
            // nothing is added here.
            var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);
            foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                allProperties[property.Key] = property.Value;
            AllProperties = allProperties;
        }

        // Register possible properties (used in the property handler)
        RegisteredProperties = AllProperties;

        if (PasswordProperties is null)
        {
            var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);
            foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                passwordProperties[property.Key] = property.Value;
            PasswordProperties = passwordProperties;
        }
        RegisteredPasswordProperties = PasswordProperties;
    }

    #endregion
}
