/*
 * Models a to-do item: a leaf object under RoyalBase that holds a numeric Status and refuses
 * children, connections and sorting. Delete, duplicate and rename are allowed unless the item is a
 * default setting or a plugin override, while edit and advanced edit are always allowed.
 * InitializeProperties merges Status into the RoyalBase property table once per type and registers
 * the result on each instance. The password table is an unchanged copy of the RoyalBase one.
 */
using Microsoft.Extensions.Logging;
using RoyalApps.Extensions.Logging;

namespace TaltaBex;

public class RoyalToDo : RoyalBase
{
    public const string ObjectTypeName = "RoyalToDo";
    public const string ObjectTypeFullName = "To-Do";
    public const string ObjectTypeShortName = "To-Do";

    public RoyalToDo(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    #region Object-Type Properties

    public override string ObjectTypeFull => ObjectTypeFullName;

    public override string ObjectTypeShort => ObjectTypeShortName;

    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;

    public override bool CanAddConnection => false;

    public override bool CanAddFolder => false;

    public override bool CanAddConfigElement => false;

    public override bool CanAdvancedEdit => true;

    public override bool CanConnect => false;

    /// <summary>
    /// False when either IsDefaultSetting or IsPluginOverride is true; the same rule governs
    /// CanDuplicate and CanRename below.
    /// </summary>
    public override bool CanDelete => !(IsDefaultSetting || IsPluginOverride);

    public override bool CanDuplicate => !(IsDefaultSetting || IsPluginOverride);

    public override bool CanEdit => true;

    public override bool CanHaveChildren => false;

    public override bool CanRename => !(IsDefaultSetting || IsPluginOverride);

    public override bool CanSort => false;

    public override bool HasChildren => false;

    /// <summary>
    /// Reads always return false, but writes still reach the base property. Setting it to true
    /// therefore changes base state without changing what this getter reports.
    /// </summary>
    public override bool IsConnected { get => false; set => base.IsConnected = value; }



    #endregion

    #region Properties
    /// <summary>
    /// Stored as a plain integer with default 0; no range is enforced here. Marked as a common
    /// field.
    /// </summary>
    private static readonly RoyalProperty<int> _Status = new RoyalProperty<int>(
        nameof(Status),
        false)
    {
        DefaultValue = 0,
        Category = RoyalStore.PROP_CATEGORY_GENERAL,
        FriendlyName = "Status",
        SortOrder = 10,
        IsCommonField = true,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false,
    };
    public int Status
    {
        get => GetPropertyValue(_Status);
        set => SetPropertyValue(_Status, value);
    }

    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
    {
        { nameof(Status), _Status },
    };
    /// <summary>
    /// Built on first use and shared by every to-do instance; it hides RoyalBase's field of the
    /// same name.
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
            // Copies the RoyalBase table and overlays Status, leaving the shared parent dictionary
            // unmodified.
            var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);
            foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                allProperties[property.Key] = property.Value;
            AllProperties = allProperties;
        }

        // Register possible properties (used in the property handler)
        RegisteredProperties = AllProperties;

        if (PasswordProperties is null)
        {
            // There are no local password properties, so this yields a plain copy of the RoyalBase
            // password table.
            var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);
            foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                passwordProperties[property.Key] = property.Value;
            PasswordProperties = passwordProperties;
        }
        RegisteredPasswordProperties = PasswordProperties;
    }

    #endregion
}
