/*
 * Acts as the top-level folder of a store: GetDocument returns the instance itself, and most of
 * its settings are static property descriptors read and written through GetPropertyValue and
 * SetPropertyValue. FileName decides which backing kind the Is...Document checks report.
 * EncryptionMode selects the security interface used to hash passwords and to encode password
 * properties on the document and all its descendants. The trash folder is found or created lazily,
 * with any duplicate trash folders merged into one. Deleted object IDs are cached in a hash set
 * that is written back to a semicolon-joined string property after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Extensions.Logging;
using RoyalApps.Extensions.Logging;

namespace TaltaBex;

/// <summary>
/// Container class for RoyalTS object stores.
/// </summary>
public class DallaRex : RoyalFolder
{
    // static property object code templates start
    private static readonly RoyalProperty<string> _DocumentType = new RoyalProperty<string>("DocumentType")
    {
        DefaultValue = DOCUMENT_TYPE_WORKSPACE,
        Category = "General",
        FriendlyName = "Document Type",
        SortOrder = 100,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = true,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false
    };

    /// <summary>
    /// Hidden; holds the value produced by GeneratePasswordHash, which is empty when no document
    /// password is set.
    /// </summary>
    private static readonly RoyalProperty<string> _PasswordHash = new RoyalProperty<string>("PasswordHash")
    {
        DefaultValue = string.Empty,
        Category = "General",
        FriendlyName = "Encryption",
        SortOrder = 105,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = true,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false
    };

    private static readonly RoyalProperty<bool> _AutoSaveOnClose = new RoyalProperty<bool>("AutoSaveOnClose")
    {
        DefaultValue = false,
        Category = "General",
        FriendlyName = "Save Document on Close",
        SortOrder = 107,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false
    };

    private static readonly RoyalProperty<bool> _AutoSaveAfterChange = new RoyalProperty<bool>("AutoSaveAfterChange")
    {
        DefaultValue = false,
        Category = "General",
        FriendlyName = "Save Document after Change",
        SortOrder = 108,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false
    };

    /// <summary>
    /// The save-related descriptors use SortOrder values 107 to 110 in the General category, so
    /// they are listed together after Document Type (100) and Encryption (105).
    /// </summary>
    private static readonly RoyalProperty<RoyalSaveOption> _SaveOption = new RoyalProperty<RoyalSaveOption>("SaveOption")
    {
        DefaultValue = RoyalSaveOption.AskMeBeforeSave,
        Category = "General",
        FriendlyName = "Save Mode",
        SortOrder = 110,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false
    };

    /// <summary>
    /// Hidden from the property list, unlike the two user-configuration flags that follow it.
    /// </summary>
    private static readonly RoyalProperty<AutoMergeOptions> _AutoMergeOption =
        new RoyalProperty<AutoMergeOptions>("AutoMergeOption")
        {
            DefaultValue = AutoMergeOptions.AlwaysAskToMergeFileAsSoonAsItHasChangedOutsideRoyalTS,
            Category = "General",
            FriendlyName = "Auto Merge Option",
            SortOrder = 120,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            IsMessageProperty = false,
            SkipIsModifiedCheck = false
        };

    private static readonly RoyalProperty<bool> _StoreFolderExpandStateInUserConfig =
        new RoyalProperty<bool>("StoreFolderExpandStateInUserConfig")
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "Store Folder Expand State in User Configuration",
            SortOrder = 120,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            IsMessageProperty = false,
            SkipIsModifiedCheck = false
        };

    private static readonly RoyalProperty<bool> _StoreFavoritesInUserConfig =
        new RoyalProperty<bool>("StoreFavoritesInUserConfig")
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "Store Favorites in User Configuration",
            SortOrder = 130,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            IsMessageProperty = false,
            SkipIsModifiedCheck = false
        };

    /// <summary>
    /// Default of 30; the friendly name gives the unit as days.
    /// </summary>
    private static readonly RoyalProperty<int> _DeletedObjectRetention = new RoyalProperty<int>("DeletedObjectRetention")
    {
        DefaultValue = 30,
        Category = "General",
        FriendlyName = "Deleted Object Retention (in Days)",
        SortOrder = 200,
        IsCommonField = false,
        IsIdReferenceField = false,
        IsHiddenProperty = false,
        IsMessageProperty = false,
        SkipIsModifiedCheck = false
    };

    /// <summary>
    /// Hidden string that persists deleted object IDs as GUID strings joined by ';'; it is read
    /// into DeletedObjectIds on first access and rewritten by SyncDeletedObjectIds.
    /// </summary>
    private static readonly RoyalProperty<string> _DeletedObjectHistory =
        new RoyalProperty<string>("DeletedObjectHistory")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Deleted object history",
            SortOrder = 210,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            IsMessageProperty = false,
            SkipIsModifiedCheck = false
        };

    /// <summary>
    /// An empty value means no lockdown is configured, because IsLockdownConfigured only checks
    /// that the length is greater than zero.
    /// </summary>
    private static readonly RoyalProperty<string> _LockdownPasswordHash =
        new RoyalProperty<string>("LockdownPasswordHash")
        {
            DefaultValue = string.Empty,
            Category = "Security",
            FriendlyName = "Lockdown Password",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            IsMessageProperty = false,
            SkipIsModifiedCheck = false
        };

    /// <summary>
    /// Each element has the form "feature;value" and is parsed by the LockdownFeatures property.
    /// </summary>
    private static readonly RoyalProperty<string[]> _LockdownFeaturesInUse =
        new RoyalProperty<string[]>("LockdownFeaturesInUse")
        {
            DefaultValue = new string[0],
            Category = "Security",
            FriendlyName = "LockdownFeaturesInUse",
            SortOrder = 50,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            IsMessageProperty = false,
            SkipIsModifiedCheck = false
        };

    /// <summary>
    /// Keys match the descriptor names. InitializeProperties copies these over the base folder's
    /// map, so any key that also exists in the base map is replaced by the entry here.
    /// </summary>
    private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties =
        new Dictionary<string, RoyalPropertyBase>
        {
            {"DocumentType", _DocumentType},
            {"SaveOption", _SaveOption},
            {"AutoMergeOption", _AutoMergeOption},
            {"PasswordHash", _PasswordHash},
            {"AutoSaveOnClose", _AutoSaveOnClose},
            {"AutoSaveAfterChange", _AutoSaveAfterChange},
            {"StoreFolderExpandStateInUserConfig", _StoreFolderExpandStateInUserConfig},
            {"StoreFavoritesInUserConfig", _StoreFavoritesInUserConfig},
            {"DeletedObjectRetention", _DeletedObjectRetention},
            {"DeletedObjectHistory", _DeletedObjectHistory},
            {"LockdownPasswordHash", _LockdownPasswordHash},
            {"LockdownFeaturesInUse", _LockdownFeaturesInUse}
        };

    /// <summary>
    /// Contains all properties that belong to this class and inherited classes.
    /// </summary>
    protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

    /// <summary>
    /// Empty, so the merged password map for this type holds the same entries as RoyalFolder's.
    /// </summary>
    private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties =
        new Dictionary<string, RoyalPasswordProperty>();

    /// <summary>
    /// Contains all password properties that belong to this class and inherited classes.
    /// </summary>
    protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
    // static property object code templates start

    private HashSet<Guid> _deletedObjectIds;

    /// <summary>
    /// Built on first access by parsing DeletedObjectHistory. Every later add or union goes to this
    /// set and is then written back to the string property.
    /// </summary>
    private HashSet<Guid> DeletedObjectIds
    {
        get
        {
            if (_deletedObjectIds == null)
            {
                _deletedObjectIds = CreateDeletedObjectIdsHashSet(DeletedObjectHistory);
            }

            return _deletedObjectIds;
        }
    }

    public const string ObjectTypeName = "DallaRex";
    public const string ObjectTypeFullName = "Document";
    public const string ObjectTypeShortName = "Document";

    /// <summary>Document type for regular RoyalTS Documents.</summary>
    public const string DOCUMENT_TYPE_WORKSPACE = "Workspace";

    /// <summary>Document type for core RoyalTS documents that store RoyalTS Application settings.</summary>
    public const string DOCUMENT_TYPE_APPLICATION = "Application";

    /// <summary>Title of new "workspace" type RoyalTS Documents.</summary>
    public const string DEFAULT_DOCUMENT_NAME_WORKSPACE = "New Document";

    /// <summary>Title of "application" type RoyalTS Document.</summary>
    public const string DEFAULT_DOCUMENT_NAME_APPLICATION = "Application";

    private RoyalTrash _trashcan;

    /// <summary>
    /// InitializeProperties points RegisteredProperties and RegisteredPasswordProperties at this
    /// type's merged maps.
    /// </summary>
    public DallaRex(RoyalStore royalStore) : base(royalStore)
    {
        InitializeProperties();
    }

    // DocumentLibraryObjectInterface Interface Members
    public override string ObjectType => ObjectTypeName;

    public override string ObjectTypeFull => ObjectTypeFullName;

    public override string ObjectTypeShort => ObjectTypeShortName;

    /// <summary>
    /// Appends this type's name to the base chain, for example base value + "/DallaRex".
    /// </summary>
    public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectType;

    public bool IsInitialized { get; set; }

    public bool IsLoading { get; set; }

    public bool IsApplicationDocument
    {
        // Only the exact "Application" type string counts; any other value, including the default
        // "Workspace", is treated as a regular document.
        get => DocumentType == DOCUMENT_TYPE_APPLICATION;
    }

    /// <summary>
    /// Returns true if the document is using a KeePass/KeePassX file.
    /// </summary>
    public bool IsKeePassDocument =>
        IsDynamic && FileName != null && FileName.EndsWith(".kdbx", StringComparison.CurrentCultureIgnoreCase);

    /// <summary>
    /// The KeePass, 1Password, LastPass and JSON checks all require IsDynamic. The document store
    /// check below looks only at the "server:" prefix. All of them compare ignoring case under the
    /// current culture.
    /// </summary>
    public bool IsOnePasswordDocument =>
        IsDynamic && !string.IsNullOrEmpty(FileName) && FileName.StartsWith("onepassword", StringComparison.CurrentCultureIgnoreCase);

    public bool IsLastPassDocument =>
        IsDynamic && !string.IsNullOrEmpty(FileName) && FileName.StartsWith("lastpass", StringComparison.CurrentCultureIgnoreCase);

    public bool IsRoyalJSONDocument =>
        IsDynamic && FileName != null && FileName.EndsWith(".rjson", StringComparison.CurrentCultureIgnoreCase);

    public bool IsDocumentStoreDocument => IsDocumentStoreFileName(FileName);

    /// <summary>
    /// Static, so a file name can be tested without an instance; returns false for null or empty
    /// names.
    /// </summary>
    public static bool IsDocumentStoreFileName(string fileName)
    {
        return !string.IsNullOrEmpty(fileName) && fileName.StartsWith("server:", StringComparison.CurrentCultureIgnoreCase);
    }

    public bool IsDocumentStoreReadOnly { get; set; }

    /// <summary>
    /// Application documents hold app settings and are excluded from advanced editing; every other
    /// document type allows it.
    /// </summary>
    public override bool CanAdvancedEdit
    {
        get
        {
            if (IsApplicationDocument)
            {
                return false;
            }

            return true;
        }
    }

    public override bool CanEdit => true;

    /// <summary>
    /// Changed from outside only through ChangeEncryptionMode, which also re-encodes every stored
    /// password value.
    /// </summary>
    public int EncryptionMode { get; internal set; }
    public bool DocumentPasswordChangedAndNotYetSaved { get; internal set; }

    /// <summary>
    /// Plain auto-properties, not registered descriptors, so they are not handled by
    /// GetPropertyValue or SetPropertyValue.
    /// </summary>
    public string FileName { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string PasswordOld { get; set; } = string.Empty;
    public bool PasswordAllowedForReuse { get; set; } = true;
    public string LockdownPassword { get; set; } = string.Empty;

    public override DallaRex GetDocument()
    {
        return this;
    }

    /// <summary>
    /// The document's own ID comes first, followed by every descendant returned by GetChildren for
    /// the scope. With the default scope, items in the trashcan are left out.
    /// </summary>
    public Guid[] GetAllObjectIDs(ObjectScopes scope = ObjectScopes.ExcludeTrashcan)
    {
        var myIDs = new List<Guid> {ID};
        var descandents = GetChildren(true, scope);
        foreach (var obj in descandents)
        {
            myIDs.Add(obj.ID);
        }

        return myIDs.ToArray();
    }

    /// <summary>
    /// Returns the management endpoint that correspnds to the FileName property of the DallaRex.
    /// The method will return NULL if the document is a local document or the management endpoint is not available locally.
    /// </summary>
    /// <returns></returns>
    public RoyalManagementEndpoint GetManagementEndpointFromFileName()
    {
        if (IsDocumentStoreDocument == false)
        {
            return null;
        }

        // For "server:<guid>|rest", Replace removes the prefix and Split takes the text before the
        // first '|'. Guid.Parse throws a FormatException if that text is not a GUID.
        var stringID = FileName.Replace("server:", "").Split('|')[0];
        var id = Guid.Parse(stringID);

        // The as cast yields null both when no object has that ID and when the object is not a
        // management endpoint.
        var endpoint = Store.GetObjectByID(id, ObjectScopes.ExcludeTrashcan) as RoyalManagementEndpoint;

        return endpoint;
    }

    public override bool CanDelete => false;

    public override bool CanDuplicate => false;

    public DallaRexUserConfiguration UserConfiguration { get; set; }

    public IRoyalSecurityInterface SecurityInterface
    {
        get
        {
            // Only the Legacy mode selects the legacy interface; any other EncryptionMode value
            // uses the store's standard interface.
            switch (EncryptionMode)
            {
                case DocumentEncryptionModes.Legacy:
                    return Store.SecurityInterfaceLegacy;
                default:
                    return Store.SecurityInterface;
            }
        }
    }

    public bool VerifyPassword(string password)
    {
        return SecurityInterface.VerifyPassword(this, password);
    }

    public bool VerifyLockdownPassword(string password)
    {
        // Hashes the candidate with the stored hash as the second argument and treats equality
        // with the stored hash as a match. IsCurrentlyLockedDown uses the same comparison.
        return SecurityInterface.GetPasswordHash(password, LockdownPasswordHash) == LockdownPasswordHash;
    }

    public string GeneratePasswordHash()
    {
        // With no document password the stored hash is empty rather than a hash.
        return !string.IsNullOrEmpty(Password) ? SecurityInterface.GetPasswordHash(Password, "") : string.Empty;
    }

    public bool ContainsSensitiveDataButNoEncryptionPassword()
    {
        // True when there is no document password but the security interface still finds at least
        // one encrypted value in this document.
        return (string.IsNullOrEmpty(Password) &&
                !string.IsNullOrEmpty(SecurityInterface.GetFirstEncryptedValue(this, true)));
    }

    /// <summary>
    /// A lazy iterator: the document's own password properties are yielded first, then those of
    /// every descendant, including items in the trashcan. The child list is fetched only when
    /// enumeration reaches that point.
    /// </summary>
    public IEnumerable<Tuple<RoyalBase, RoyalPasswordProperty>> GetAllPasswordProperties()
    {
        // Get all own password properties
        foreach (var prop in RegisteredPasswordProperties.Values)
        {
            yield return new Tuple<RoyalBase, RoyalPasswordProperty>(this, prop);
        }

        // Get all password properties of child objects
        var objs = GetChildren(true, ObjectScopes.IncludeTrashcan);

        foreach (var obj in objs)
        {
            foreach (var sprop in obj.RegisteredPasswordProperties.Values)
            {
                yield return new Tuple<RoyalBase, RoyalPasswordProperty>(obj, sprop);
            }
        }
    }

    /// <summary>
    /// Re-encodes every locally set password value from the old mode to the new one, then
    /// regenerates PasswordHash using the interface for the new mode. Calling it with the current
    /// mode does nothing.
    /// </summary>
    public void ChangeEncryptionMode(int newEncryptionMode)
    {
        var oldEncryptionMode = EncryptionMode;

        if (newEncryptionMode == oldEncryptionMode)
        {
            return;
        }

        // Leaving the Rtsz mode first checks the store signature. A failed check throws before any
        // value or the mode has changed.
        if (oldEncryptionMode == DocumentEncryptionModes.Rtsz)
        {
            var check = Store.VerifySignature();
            if (check == false)
            {
                // there is an integrity error !
                throw new RoyalSecurityException();
            }
        }

        // Rtsz requires a document password; this check also runs before anything is changed.
        if (newEncryptionMode == DocumentEncryptionModes.Rtsz && string.IsNullOrEmpty(Password))
        {
            throw new RoyalSecurityException("Password must not be empty when using EncryptionMode 2 (rtsz, full encrypted).");
        }

        // get all properties 
        var allProperties = GetAllPasswordProperties();

        // change the encryption mode of the document
        foreach (var prop in allProperties)
        {
            var obj = prop.Item1;
            var property = prop.Item2;

            if (obj.PropertyInheritsFromParent(property))
            {
                // property value not set => skip
                continue;
            }

            // get the unencrypted value
            EncryptionMode = oldEncryptionMode;
            // The mode is set back to the old value before each read, because the previous pass
            // left it at the new value. Reading under the old mode decodes the stored value with
            // the old interface.
            var value = obj.GetPropertyValue<string>(property);

            // change encryption mode
            EncryptionMode = newEncryptionMode;
            // Writing under the new mode stores the value through the interface the new mode
            // selects.
            obj.SetPropertyValue(property, value);
        }

        // Sets the final mode even when there were no values to convert, so PasswordHash is
        // computed by the new mode's interface.
        EncryptionMode = newEncryptionMode;
        PasswordHash = GeneratePasswordHash();
    }

    /// <summary>
    /// Reads and rewrites each locally set password value under the current mode and Password, so
    /// values are stored again with the current settings. It then records the password as
    /// PasswordOld, refreshes the hash and flags the change as unsaved.
    /// </summary>
    public void ReEncryptPasswords()
    {
        // get all properties 
        var allProperties = GetAllPasswordProperties();

        // re-encrypt all password values
        foreach (var prop in allProperties)
        {
            var obj = prop.Item1;
            var property = prop.Item2;

            // Inherited values are skipped, as in ChangeEncryptionMode.
            if (obj.PropertyInheritsFromParent(property))
            {
                // property value not set => skip
                continue;
            }

            var value = obj.GetPropertyValue<string>(property);
            obj.SetPropertyValue(property, value);
        }

        // generate new password hash
        PasswordOld = Password;
        PasswordHash = GeneratePasswordHash();
        // Left true here; this class does not reset it.
        DocumentPasswordChangedAndNotYetSaved = true;
    }

    public void InitTrashcan()
    {
        // Only the first call scans the children; later calls reuse the cached folder even if the
        // children have changed since.
        if (_trashcan == null)
        {
            _trashcan = GetTrashcan();
        }
    }

    private RoyalTrash GetTrashcan()
    {
        RoyalTrash trashFolder = null;
        // Only direct children are searched, so a trash folder nested deeper is not found.
        var children = GetChildren(false, ObjectScopes.IncludeTrashcan);

        foreach (var o in children)
        {
            var royalTrashFolder = o as RoyalTrash;
            if (royalTrashFolder != null)
            {
                var roFolder = royalTrashFolder;

                // The first trash folder found is kept. For each later one, its direct children
                // are moved into the kept folder, and it is then deleted if the store still finds
                // it outside the trashcan.
                if (trashFolder != null)
                {
                    // move child items
                    var childchildren = roFolder.GetChildren(false, ObjectScopes.IncludeTrashcan);

                    foreach (var o1 in childchildren)
                    {
                        Store.MoveTo(new[] {o1}, trashFolder);
                    }

                    // remove trash object
                    if (Store.GetObjectByID(roFolder.ID, ObjectScopes.ExcludeTrashcan) != null)
                    {
                        Store.DeleteRoyalObject(roFolder);
                    }
                }
                else
                {
                    trashFolder = roFolder;
                }
            }
        }

        // create default Folder, if no folder exists
        if (trashFolder == null)
        {
            // Created by type name through the store; a result that is not a RoyalTrash throws
            // instead of leaving the document without a trash folder.
            trashFolder = _royalStore.CreateNewRoyalObjectByName("RoyalTrash") as RoyalTrash;
            if (trashFolder == null)
            {
                throw new Exception("Cannot create RoyalTrash object.");
            }

            trashFolder.Name = DEFAULT_FOLDER_NAME_TRASHCAN;

            // The new folder is added as a direct child of the document, where the next scan will
            // find it.
            Add(trashFolder, Guid.Empty);
        }


        return trashFolder;
    }

    public RoyalTrash Trashcan
    {
        get
        {
            // Makes sure the lazy lookup or creation has run before the cached folder is returned.
            InitTrashcan();
            return _trashcan;
        }
    }

    public override void SaveRtsz(XmlWriter xmlWriter, RoyalEventArgs e)
    {
        // Counts all descendants, trash included, and puts the count in the event args before the
        // base class writes the document.
        e.ObjectCount = GetChildren(true, ObjectScopes.IncludeTrashcan).Count;
        base.SaveRtsz(xmlWriter, e);
    }

    public Dictionary<string, string> LockdownFeatures
    {
        get
        {
            // A new dictionary is built on every read, so changes to the returned dictionary are
            // not stored; assign it back through the setter to keep them.
            var result = new Dictionary<string, string>();

            foreach (var lockdownFeature in LockdownFeaturesInUse)
            {
                if (string.IsNullOrEmpty(lockdownFeature))
                {
                    continue;
                }

                // "Export;1" splits into key "Export" and value "1".
                var kvp = lockdownFeature.Split(';');
                result.Add(kvp[0], kvp[1]);
            }

            return result;
        }
        set
        {
            var result = new List<string>();
            foreach (var kvp in value)
            {
                // Each pair is stored as "key;value", the same format the getter splits on.
                result.Add($"{kvp.Key};{kvp.Value}");
            }

            LockdownFeaturesInUse = result.ToArray();
        }
    }

    public bool IsLockdownConfigured()
    {
        return LockdownPasswordHash.Length > 0;
    }

    public bool IsFeatureLockdownConfigured(string feature)
    {
        return LockdownFeatures.ContainsKey(feature);
    }

    /// <summary>
    /// Locked down means a lockdown hash exists and the currently entered LockdownPassword does not
    /// hash to it. Entering the right password lifts the lockdown without clearing the
    /// configuration.
    /// </summary>
    public bool IsCurrentlyLockedDown()
    {
        return (IsLockdownConfigured() &&
                SecurityInterface.GetPasswordHash(LockdownPassword, LockdownPasswordHash) != LockdownPasswordHash);
    }

    #region Deleted Objects

    private void SyncDeletedObjectIds()
    {
        // Rewrites the whole persisted string from the set on every call. The order of the IDs
        // follows the set's enumeration order.
        DeletedObjectHistory = string.Join(";", DeletedObjectIds);
    }

    public void AddDeletedObjectId(Guid id)
    {
        // Guid.Empty is ignored and never recorded.
        if (id == Guid.Empty)
        {
            return;
        }

        // Adding an ID that is already present does not change the set, but the string is still
        // rewritten.
        DeletedObjectIds.Add(id);
        SyncDeletedObjectIds();
    }

    public IEnumerable<Guid> GetDeletedObjectIds()
    {
        return DeletedObjectIds;
    }

    /// <summary>
    /// Accepts the same ';'-separated format as the persisted string; entries that do not parse as
    /// GUIDs are dropped before the union.
    /// </summary>
    public void AddDeletedObjectIds(string ids)
    {
        var hashset = CreateDeletedObjectIdsHashSet(ids);
        DeletedObjectIds.UnionWith(hashset);

        SyncDeletedObjectIds();
    }

    public bool IsObjectIdInDeletedHistory(string id)
    {
        // A string that is not a GUID returns false instead of throwing.
        return Guid.TryParse(id, out var gid) && IsObjectIdInDeletedHistory(gid);
    }

    public bool IsObjectIdInDeletedHistory(Guid id)
    {
        return DeletedObjectIds.Contains(id);
    }

    private HashSet<Guid> CreateDeletedObjectIdsHashSet(string ids)
    {
        var result = new HashSet<Guid>();

        if (string.IsNullOrEmpty(ids))
        {
            return result;
        }

        // RemoveEmptyEntries drops empty segments, so "a;;b" gives two candidates; entries that
        // fail TryParse are skipped.
        var split = ids.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        foreach (var s in split)
        {
            if (Guid.TryParse(s, out var gid))
            {
                result.Add(gid);
            }
        }

        return result;
    }

    /// <summary>
    /// Clears the persisted string and any already built DeletedObjectIds set.
    /// </summary>
    internal void ClearDeletedObjectIds()
    {
        // The null-conditional is needed because the set may not have been built yet. Clearing
        // both the set and the string keeps them in step, so a later rebuild from the string also
        // yields an empty set.
        _deletedObjectIds?.Clear();
        DeletedObjectHistory = string.Empty;
    }

    #endregion

    public IEnumerable<RoyalDynamicFolder> GetAutoReloadDynamicFolderList()
    {
        // GetChildren runs right away, but the type and AutoReloadContents filters run only when
        // the result is enumerated.
        var objs = GetChildren(true, ObjectScopes.ExcludeTrashcan);
        var dynamicFolders = objs.OfType<RoyalDynamicFolder>();

        var filteredFolders = dynamicFolders.Where(df => df.AutoReloadContents);

        return filteredFolders;
    }

    // general property codeblock start

    public string DocumentType
    {
        // Each wrapper from here on passes its static descriptor to GetPropertyValue or
        // SetPropertyValue.
        get => GetPropertyValue(_DocumentType);
        set => SetPropertyValue(_DocumentType, value);
    }

    public string PasswordHash
    {
        get => GetPropertyValue(_PasswordHash);
        set => SetPropertyValue(_PasswordHash, value);
    }

    public bool AutoSaveOnClose
    {
        get => GetPropertyValue(_AutoSaveOnClose);
        set => SetPropertyValue(_AutoSaveOnClose, value);
    }

    public bool AutoSaveAfterChange
    {
        get => GetPropertyValue(_AutoSaveAfterChange);
        set => SetPropertyValue(_AutoSaveAfterChange, value);
    }

    public RoyalSaveOption SaveOption
    {
        get => GetPropertyValue(_SaveOption);
        set => SetPropertyValue(_SaveOption, value);
    }

    public AutoMergeOptions AutoMergeOption
    {
        get => GetPropertyValue(_AutoMergeOption);
        set => SetPropertyValue(_AutoMergeOption, value);
    }

    public bool StoreFolderExpandStateInUserConfig
    {
        get => GetPropertyValue(_StoreFolderExpandStateInUserConfig);
        set => SetPropertyValue(_StoreFolderExpandStateInUserConfig, value);
    }

    public bool StoreFavoritesInUserConfig
    {
        get => GetPropertyValue(_StoreFavoritesInUserConfig);
        set => SetPropertyValue(_StoreFavoritesInUserConfig, value);
    }

    public int DeletedObjectRetention
    {
        get => GetPropertyValue(_DeletedObjectRetention);
        set => SetPropertyValue(_DeletedObjectRetention, value);
    }

    public string DeletedObjectHistory
    {
        get => GetPropertyValue(_DeletedObjectHistory);
        set => SetPropertyValue(_DeletedObjectHistory, value);
    }

    public string LockdownPasswordHash
    {
        get => GetPropertyValue(_LockdownPasswordHash);
        set => SetPropertyValue(_LockdownPasswordHash, value);
    }

    public string[] LockdownFeaturesInUse
    {
        get => GetPropertyValue(_LockdownFeaturesInUse);
        set => SetPropertyValue(_LockdownFeaturesInUse, value);
    }

    public bool DoNotShowEncryptionWarningAnymore { get; set; }


    // general property codeblock end
    protected override void InitializeProperties()
    {
        // The base runs first, so the RegisteredProperties and RegisteredPasswordProperties
        // assignments below are the final ones for a DallaRex.
        base.InitializeProperties();

        // The merged map is static: it is built on the first construction and then shared by all
        // instances.
        if (AllProperties == null)
        {
            // Merge RoyalFolders RegisteredProperties and local properties
            var allProps = new Dictionary<string, RoyalPropertyBase>(RoyalFolder.AllProperties);
            // Entries here overwrite base entries with the same key.
            foreach (var kvp in LocalProperties.ToList())
            {
                allProps[kvp.Key] = kvp.Value;
            }

            AllProperties = allProps;
        }

        // Every instance is given the same dictionary reference, not a copy.
        RegisteredProperties = AllProperties;

        //
        // password properties
        //
        if (PasswordProperties == null)
        {
            // Merge RoyalFolders RegisteredProperties and local properties
            var allPasswordProps = new Dictionary<string, RoyalPasswordProperty>(RoyalFolder.PasswordProperties);
            // LocalPasswordProperties is empty, so this loop adds nothing and the map stays a copy
            // of the base entries.
            foreach (var kvp in LocalPasswordProperties.ToList())
            {
                allPasswordProps[kvp.Key] = kvp.Value;
            }

            PasswordProperties = allPasswordProps;
        }

        RegisteredPasswordProperties = PasswordProperties;
    }
}
