/*
 * Implements the trash folder. Objects in it are later either flattened and aged out by
 * TakeOutTheTrash or removed at once by PurgeTrash, and every move and deletion is delegated to
 * the store. TakeOutTheTrash first lifts the contents of each folder in the trash up to the trash
 * itself and deletes those folders. It then deletes each remaining object whose Modified time is
 * older than the document's retention period. The trash refuses delete, duplicate, edit and
 * rename, and reports IsTrash as true.
 */
using Microsoft.Extensions.Logging;
using RoyalApps.Extensions.Logging;

namespace TaltaBex;

public class RoyalTrash : RoyalFolder
{
    public const string ObjectTypeName = "RoyalTrash";
    public const string ObjectTypeFullName = "Deleted Objects";
    public const string ObjectTypeShortName = "Trash";

    public RoyalTrash(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    #region Trash Related

    /// <summary>
    /// Membership is decided by the object's own IsInFolder test against this trash.
    /// </summary>
    public bool ContainsRoyalObject(RoyalBase obj)
    {
        return obj.IsInFolder(this);
    }

    /// <summary>
    /// Returns at once when GetDocument gives null. Otherwise the document's IsLoading is set for
    /// the length of the cleanup and cleared at the end.
    /// </summary>
    public void TakeOutTheTrash()
    {
        DallaRex? dallaRex = GetDocument();
        if (dallaRex is null)
            return;

        dallaRex.IsLoading = true;

        // Retention is capped at 999 days, so a setting of 1500 behaves like 999.
        int nTrashcanRetentionDays = dallaRex.DeletedObjectRetention;
        if (nTrashcanRetentionDays > 999)
            nTrashcanRetentionDays = 999;

        // Step 1. Delete folders flagged for deletion
        var flaggedFolders = new List<RoyalBase>();
        var movedList = new List<RoyalBase>();
        // Only direct children are scanned here, but each folder found is expanded recursively.
        // Nested folders at any depth are thus collected for deletion, and all their contents for
        // moving.
        foreach (RoyalBase childObject in GetChildren(false, ObjectScopes.IncludeTrashcan))
        {
            if (childObject is RoyalFolder royalFolder)
            {
                flaggedFolders.Add(royalFolder);

                List<RoyalBase> lstChildren = royalFolder.GetChildren(true, ObjectScopes.IncludeTrashcan);

                foreach (RoyalBase childInFolder in lstChildren)
                {
                    movedList.Add(childInFolder);
                    if (childInFolder is RoyalFolder folder)
                    {
                        flaggedFolders.Add(folder);
                    }
                }
            }
        }

        Store.Logger?.Scope("Store")
            .WithDetails(string.Join(";", movedList.Select(o => string.Format("{0} ({1})", o.ID, o.Name))))
            .LogTrace("Move objects to trash");
        // Everything collected, nested folders included, is moved directly under this trash before
        // the folders are deleted. Each folder is therefore deleted only after its contents have
        // been moved out of it.
        Store.MoveTo(movedList, this);

        foreach (RoyalBase obj in flaggedFolders)
        {
            Store.Logger?.Scope("Store").LogTrace("Delete folders");
            Store.DeleteRoyalObject(obj);
        }
        // The list is emptied and reused to collect aged objects in step 2.
        flaggedFolders.Clear();

        // Step 2. Delete objects exceeding retention days
        foreach (RoyalBase childObject in GetChildren(true, ObjectScopes.IncludeTrashcan))
        {
            // With 30 retention days, an object last modified 31 days ago is deleted and one
            // modified 29 days ago stays. With 0 days, any object modified before now qualifies.
            if (childObject.Modified < DateTime.Now.AddDays(-nTrashcanRetentionDays))
                flaggedFolders.Add(childObject);
        }

        foreach (RoyalBase obj in flaggedFolders)
        {
            Store.Logger?.Scope("Store").LogTrace("Delete objects");
            Store.DeleteRoyalObject(obj);
        }

        dallaRex.IsLoading = false;
    }

    public void PurgeTrash()
    {
        // Iterates over a copy of the child list, so deletions inside the loop cannot disturb the
        // enumeration. Only direct children are handed to DeleteRoyalObject.
        foreach (RoyalBase childObject in GetChildren(false, ObjectScopes.IncludeTrashcan).ToList())
            Store.DeleteRoyalObject(childObject);
    }

    #endregion

    #region Object-Type Properties
    public override bool IsTrash => true;

    public override bool CanDelete => false;

    public override bool CanDuplicate => false;

    public override bool CanEdit => false;

    public override bool CanRename => false;

    public override int RoyalObjectTypeSortOrder => 100;

    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeFull => ObjectTypeFullName;

    public override string ObjectTypeShort => ObjectTypeShortName;

    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;
    #endregion

    #region Properties
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
    {
    };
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
            var allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalFolder.AllProperties);
            foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                allProperties[property.Key] = property.Value;
            AllProperties = allProperties;
        }

        // Register possible properties (used in the property handler)
        RegisteredProperties = AllProperties;

        if (PasswordProperties is null)
        {
            var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalFolder.PasswordProperties);
            foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                passwordProperties[property.Key] = property.Value;
            PasswordProperties = passwordProperties;
        }
        RegisteredPasswordProperties = PasswordProperties;
    }

    #endregion
}
