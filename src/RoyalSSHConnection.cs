/*
 * Adds an SSH connection type whose private key file and passphrase join the connection's
 * registered properties. Each instance's constructor runs InitializeProperties, which takes
 * RoyalConnection's tables and, on first use only, builds this type's merged property and
 * password-property dictionaries in static fields that every later instance then shares.
 */
namespace TaltaBex;

/// <summary>
/// SSH terminal connection. Besides the connection settings it keeps its own private key file and
/// passphrase, which the effective credential falls back to when the credential has none.
/// </summary>
public class RoyalSSHConnection : RoyalConnection
{
    public const string ObjectTypeName = "RoyalSSHConnection";
    public const string ObjectTypeFullName = "SSH Connection";
    public const string ObjectTypeShortName = "SSH";

    public RoyalSSHConnection(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    #region Object-Type Properties

    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeFull => ObjectTypeFullName;

    public override string ObjectTypeShort => ObjectTypeShortName;

    /// <summary>
    /// Extends the inherited hierarchy path, giving RoyalConnection's path followed by
    /// /RoyalSSHConnection.
    /// </summary>
    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

    #endregion

    #region Properties

    private static readonly RoyalProperty<string> _PrivateKeyPath = new RoyalProperty<string>("PrivateKeyPath", false)
    {
        DefaultValue = string.Empty,
        Category = "Private Key",
        FriendlyName = "Private Key File",
        SortOrder = 10
    };

    /// <summary>
    /// A password property, so it is listed in both the general and the password registries below.
    /// </summary>
    private static readonly RoyalPasswordProperty _Passphrase = new RoyalPasswordProperty("Passphrase")
    {
        DefaultValue = string.Empty,
        Category = "Private Key",
        FriendlyName = "Passphrase",
        SortOrder = 20
    };

    /// <summary>
    /// Keys repeat the names given to each property's constructor; keep the two in step when
    /// renaming.
    /// </summary>
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
    {
        { "PrivateKeyPath", _PrivateKeyPath },
        { "Passphrase", _Passphrase }
    };
    /// <summary>
    /// Hides RoyalConnection.AllProperties and stays null until the first InitializeProperties call
    /// fills it.
    /// </summary>
    protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

    private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
    {
        { "Passphrase", _Passphrase }
    };
    protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

    public string PrivateKeyPath
    {
        get => GetPropertyValue(_PrivateKeyPath);
        set => SetPropertyValue(_PrivateKeyPath, value);
    }

    public string Passphrase
    {
        get => GetPropertyValue(_Passphrase);
        set => SetPropertyValue(_Passphrase, value);
    }

    #endregion

    /// <summary>
    /// base.InitializeProperties runs first so the inherited registrations are set before this
    /// override replaces them with the merged tables.
    /// </summary>
    protected override void InitializeProperties()
    {
        base.InitializeProperties();

        if (AllProperties is null)
        {
            // Starts from a copy, so the inherited table is left unchanged; a local entry with an
            // inherited key overwrites it instead of throwing.
            var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
            foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                allProperties[property.Key] = property.Value;
            AllProperties = allProperties;
        }

        // Every instance points at the same shared dictionary, not a copy of its own.
        RegisteredProperties = AllProperties;

        if (PasswordProperties is null)
        {
            var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
            foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                passwordProperties[property.Key] = property.Value;
            PasswordProperties = passwordProperties;
        }
        RegisteredPasswordProperties = PasswordProperties;
    }
}
