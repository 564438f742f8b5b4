/*
 * Declares the VMware management type, a RoyalManagementConnection with five extra settings: an
 * SSH port, a management object reference string, an HTTPS flag, a service port and a flag for
 * ignoring certificate errors. Each setting is a static descriptor read and written through the
 * base GetPropertyValue and SetPropertyValue, grouped in the General or Advanced category with its
 * own default. The constructor calls InitializeProperties, which builds the merged property table
 * once per type from the parent table plus these five entries and registers it on the instance.
 * The password table is an unchanged copy of the parent's.
 */
namespace TaltaBex;

public class RoyalVMwareConnection : RoyalManagementConnection
{
    public const string ObjectTypeName = "RoyalVMwareConnection";
    public const string ObjectTypeFullName = "VMware Management";
    public const string ObjectTypeShortName = "VMware";

    public RoyalVMwareConnection(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    #region Object-Type Properties

    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeFull => ObjectTypeFullName;
    
    public override string ObjectTypeShort => ObjectTypeShortName;

    /// <summary>
    /// Appends "/RoyalVMwareConnection" to the parent's hierarchy path.
    /// </summary>
    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

    public override int RoyalObjectTypeSortOrder => 5600;

    #endregion

    #region Properties

    /// <summary>
    /// Defaults to 22 and is kept separate from ServicePort; nothing here checks the range of
    /// either port.
    /// </summary>
    private static readonly RoyalProperty<int> _SSHPort = new RoyalProperty<int>(
       nameof(SSHPort),
       false)
    {
        DefaultValue = 22,
        Category = RoyalStore.PROP_CATEGORY_ADVANCED,
        FriendlyName = "SSH Port",
        SortOrder = 10,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public int SSHPort
    {
        get => GetPropertyValue(_SSHPort);
        set => SetPropertyValue(_SSHPort, value);
    }

    /// <summary>
    /// Plain string with an empty default; this class neither parses nor checks its format.
    /// </summary>
    private static readonly RoyalProperty<string> _MoRef = new RoyalProperty<string>(
       nameof(MoRef),
       false)
    {
        DefaultValue = string.Empty,
        Category = RoyalStore.PROP_CATEGORY_ADVANCED,
        FriendlyName = "Management Object Reference",
        SortOrder = 20,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public string? MoRef
    {
        get => GetPropertyValue(_MoRef);
        set => SetPropertyValue(_MoRef, value);
    }

    /// <summary>
    /// UseHttps and ServicePort are independent: turning HTTPS off leaves ServicePort at whatever
    /// it holds, 443 by default.
    /// </summary>
    private static readonly RoyalProperty<bool> _UseHttps = new RoyalProperty<bool>(
       nameof(UseHttps),
       false)
    {
        DefaultValue = true,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Use HTTPS",
        SortOrder = 100,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public bool UseHttps
    {
        get => GetPropertyValue(_UseHttps);
        set => SetPropertyValue(_UseHttps, value);
    }

    private static readonly RoyalProperty<int> _ServicePort = new RoyalProperty<int>(
       nameof(ServicePort),
       false)
    {
        DefaultValue = 443,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Service Port",
        SortOrder = 105,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public int ServicePort
    {
        get => GetPropertyValue(_ServicePort);
        set => SetPropertyValue(_ServicePort, value);
    }

    /// <summary>
    /// Defaults to true; this class only stores the flag.
    /// </summary>
    private static readonly RoyalProperty<bool> _IgnoreCertificateErrors = new RoyalProperty<bool>(
       nameof(IgnoreCertificateErrors),
       false)
    {
        DefaultValue = true,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Ignore Certificate Errors",
        SortOrder = 108,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public bool IgnoreCertificateErrors
    {
        get => GetPropertyValue(_IgnoreCertificateErrors);
        set => SetPropertyValue(_IgnoreCertificateErrors, value);
    }

    /// <summary>
    /// Keyed by property name. Overlaying these onto the RoyalManagementConnection table replaces
    /// any parent entry with the same name.
    /// </summary>
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
    {
        { nameof(SSHPort), _SSHPort },
        { nameof(MoRef), _MoRef },
        { nameof(UseHttps), _UseHttps },
        { nameof(ServicePort), _ServicePort },
        { nameof(IgnoreCertificateErrors), _IgnoreCertificateErrors },
    };
    /// <summary>
    /// Built on the first InitializeProperties call and then shared by every instance. It hides the
    /// parent's field of the same name, which is why the merge names RoyalManagementConnection
    /// explicitly.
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
            // Copying first keeps the parent's shared dictionary unmodified when the five local
            // entries are added.
            var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);
            foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                allProperties[property.Key] = property.Value;
            AllProperties = allProperties;
        }

        // Register possible properties (used in the property handler)
        RegisteredProperties = AllProperties;

        // There are no local password properties, so this type registers a copy of the parent's
        // password table.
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
