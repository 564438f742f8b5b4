/*
 * Keeps an ordered list of child objects for one node in a store's object tree, and keeps parent
 * links, position numbers and the store cache consistent as objects come and go. Objects enter
 * through Add or AddInternal, which point the child's ParentID here, can run a licence check that
 * undoes that link on cancel, register new objects in the store cache and assign a PositionNr.
 * Resort then orders the children by PositionNr and renumbers them 2, 4, 6, so a neighbour's
 * number plus or minus one falls between two siblings. Recursive walks over the same list count
 * connections and credentials, collect children and display rows, save, detect changes and re-home
 * children whose ParentID does not point back here. The static property tables are merged once
 * with the base class tables and then shared by every instance.
 */
using RoyalApps.Extensions.Logging;
using CytaTro;
using CytaTro.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace TaltaBex
{
    /// <summary>
    /// A container object in the store tree; subclasses such as RoyalDynamicFolder change how
    /// sorting and saving treat the children.
    /// </summary>
    public class RoyalFolder : RoyalObject
    {
        /// <summary>
        /// Children in display order; after any Resort or Sort, each child's PositionNr equals 2 *
        /// (index + 1).
        /// </summary>
        private readonly List<RoyalBase> _royalObjects;

        #region Properties
        /// <summary>
        /// Its default of false matches InitRequiredFileds, which also resets expansion to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _IsExpanded = new RoyalProperty<bool>(IsExpandedKey, false) { DefaultValue = false, Category = "Folder", FriendlyName = "Folder Expanded", SortOrder = 0, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = true };
        /// <summary>
        /// Marked hidden, unlike the expansion flag, and read and written only through the
        /// IsDynamic property.
        /// </summary>
        private static readonly RoyalProperty<bool> _IsDynamic = new RoyalProperty<bool>("IsDynamic", false) { DefaultValue = false, Category = "Folder", FriendlyName = "Dynamic Folder", SortOrder = 0, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = true, IsMessageProperty = false, SkipIsModifiedCheck = true };

        /// <summary>
        /// Merged over the base class table in InitializeProperties; a key that also exists in the
        /// base table is replaced by the entry here.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { IsExpandedKey, _IsExpanded },
            { "IsDynamic", _IsDynamic }
        };
        /// <summary>
        /// Stays null until the first folder is constructed, then holds the merged table that every
        /// later instance reuses.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Empty, so the merged password table ends up as a copy of the base class table.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
        /// <summary>
        /// Built lazily in InitializeProperties, like AllProperties, and shared by all instances.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
        #endregion

        /// <summary>
        /// The base constructor runs first; the child list must exist before InitializeProperties
        /// and before any Add.
        /// </summary>
        public RoyalFolder(RoyalStore royalStore) : base(royalStore)
        {
            _royalObjects = new List<RoyalBase>(); // compresses memory slightly compared to List<RoyalObject>
            InitializeProperties();
        }

        /// <summary>
        /// An object with no parent is added as new, with caching and the optional licence check,
        /// while an object that already has a parent is handed to Store.MoveTo with this folder as
        /// target. Guid.Empty for royalObjectToInsertAfterId means append at the end. In both
        /// paths, noGuiCallback = true suppresses the ObjectAdded event. An ad hoc folder rejects
        /// folders before anything changes.
        /// </summary>
        public void Add(RoyalBase royalObjectToAdd, Guid royalObjectToInsertAfterId, bool noGuiCallback = false, bool raiseLicenseCheck = true)
        {
            if (IsAdHoc && royalObjectToAdd is RoyalFolder)
            {
                throw new Exception("AdHoc folder does not allow folders to be added");
            }

            // The current parent decides between a fresh insert and a move between folders.
            var currentParent = royalObjectToAdd.GetParent();
            if (currentParent == null)
            {
                AddInternal(false, royalObjectToAdd, royalObjectToInsertAfterId, Guid.Empty, raiseLicenseCheck);
                if (noGuiCallback)
                {
                    return;
                }

                Store.RaiseObjectAdded(new RoyalEventArgs(royalObjectToAdd));
            }
            else
            {
                // The move path passes no insert-before ID, so placement relies only on the
                // insert-after ID.
                Store.MoveTo(royalObjectToAdd, this, royalObjectToInsertAfterId, Guid.Empty, false, true, false, null, out var docsToSave);
                if (noGuiCallback)
                {
                    return;
                }

                Store.RaiseObjectAdded(new RoyalEventArgs(royalObjectToAdd));
            }
        }

        /// <summary>
        /// ParentID is set before the licence check so the check sees the object as part of this
        /// folder. On cancel the link is cleared and an exception is thrown before the list or
        /// cache is touched. If both neighbour IDs are given, the insert-before ID wins. If the
        /// neighbour is not found, the object keeps the append position and no Resort runs.
        /// </summary>
        internal void AddInternal(bool isMoveOperation, RoyalBase royalObjectToAdd, Guid royalObjectToInsertAfterId, Guid royalObjectToInsertBeforeId, bool raiseLicenseCheck = true, bool skipResort = false)
        {
            var ea = new RoyalEventArgs(royalObjectToAdd);

            royalObjectToAdd.ParentID = ID;
            ea.RoyalStore = Store;

            if (raiseLicenseCheck)
            {
                Store.RaiseLicenseCheck(ea); // will not fire the event, but will set the cancel flag based on various internal checks
                if (ea.Cancel)
                {
                    royalObjectToAdd.ParentID = Guid.Empty;
                    throw new Exception("Operation stopped by licence check");
                }
            }

            // Computed before the object joins the list, so the count excludes it: with three
            // children at 2, 4, 6 the new object gets 8.
            var myPosition = GetNextPositionNrForAppend();
            // An object being moved is expected to be in the store cache already, so only fresh
            // inserts register it.
            if (!isMoveOperation)
            {
                Store.RoyalObjectCacheAdd(royalObjectToAdd);
            }

            _royalObjects.Add(royalObjectToAdd);
            var foundPlacement = false;
            if (royalObjectToInsertAfterId != Guid.Empty || royalObjectToInsertBeforeId != Guid.Empty)
            {
                // find position and update stuff
                var placeBefore = royalObjectToInsertBeforeId != Guid.Empty;
                // The lookup includes the trashcan, so a neighbour sitting in the trash still
                // serves as an anchor.
                var placeOrderObject = Store.GetObjectByID(placeBefore ? royalObjectToInsertBeforeId : royalObjectToInsertAfterId, ObjectScopes.IncludeTrashcan);
                if (placeOrderObject != null)
                {
                    // Example: after a neighbour at 6 gives 7, before it gives 5; either odd
                    // number sorts between two even siblings until Resort renumbers.
                    myPosition = placeOrderObject.PositionNr + (placeBefore ? -1 : 1);
                    foundPlacement = true;
                }
            }

            royalObjectToAdd.PositionNr = myPosition;

            // Appends already sit at the end with an even number, so only relative placement needs
            // a resort; skipResort lets a caller batch several inserts and resort once.
            if (foundPlacement && !skipResort)
            {
                Resort();
            }
        }

        /// <summary>
        /// Same licence and cache steps as the ID-based overload, but the caller supplies the
        /// PositionNr and a Resort always follows. An odd number such as 5 lands between the
        /// current 4 and 6. An even number equal to an existing one ties, and List.Sort does not
        /// keep ties in a fixed order.
        /// </summary>
        internal void AddInternal(bool isMoveOperation, RoyalBase royalObjectToAdd, int destinationPositionNr, bool raiseLicenseCheck = true)
        {
            var ea = new RoyalEventArgs(royalObjectToAdd);

            royalObjectToAdd.ParentID = ID;
            ea.RoyalStore = Store;

            if (raiseLicenseCheck)
            {
                Store.RaiseLicenseCheck(ea); // will not fire the event, but will set the cancel flag based on various internal checks
                if (ea.Cancel)
                {
                    royalObjectToAdd.ParentID = Guid.Empty;
                    throw new Exception("Operation stopped by licence check");
                }
            }

            if (!isMoveOperation)
            {
                Store.RoyalObjectCacheAdd(royalObjectToAdd);
            }

            _royalObjects.Add(royalObjectToAdd);

            royalObjectToAdd.PositionNr = destinationPositionNr;
            Resort();
        }

        /// <summary>
        /// Takes a child out for relocation: unlike RemoveInternal it leaves the store cache entry
        /// in place and raises ObjectDeleted. ParentID is cleared only after the event, so handlers
        /// still see the old parent. Throws if the object is not a direct child.
        /// </summary>
        public void RemoveForMove(RoyalBase royalObjectToRemove, bool skipResort = false)
        {
            if (_royalObjects.Contains(royalObjectToRemove))
            {
                _royalObjects.Remove(royalObjectToRemove);
                if (!skipResort)
                {
                    Resort();
                }

                Store.RaiseObjectDeleted(new RoyalEventArgs(royalObjectToRemove));

                royalObjectToRemove.ParentID = Guid.Empty;
            }
            else
            {
                throw new Exception("Object to be deleted not found");
            }
        }

        /// <summary>
        /// Public entry that delegates to RemoveInternal, so no event is raised here.
        /// </summary>
        public void Remove(RoyalBase royalObjectToRemove)
        {
            RemoveInternal(royalObjectToRemove);
        }

        /// <summary>
        /// Removes a direct child, renumbers the rest and drops it from the store cache. The
        /// removed object's ParentID is left unchanged. Throws if the object is not a direct child.
        /// </summary>
        public void RemoveInternal(RoyalBase royalObjectToRemove)
        {
            if (_royalObjects.Contains(royalObjectToRemove))
            {
                _royalObjects.Remove(royalObjectToRemove);
                Resort();
                Store.RoyalObjectCacheRemove(royalObjectToRemove);
            }
            else
            {
                throw new Exception("Object to be deleted not found");
            }
        }
        /// <summary>
        /// The children still carry the old ID in their ParentID, so the pass that follows finds
        /// every one of them not pointing back to this folder.
        /// </summary>
        public void ChangeID(Guid newID)
        {
            ID = newID;

            PlaceOrphansInFosterFolders();
        }

        /// <summary>
        /// Works in two phases. The first pass records each child whose ParentID differs from this
        /// folder's ID, paired with the folder that ID resolves to, and collects subfolders.
        /// Subfolders are processed recursively before any move. Each recorded orphan is then moved
        /// to its recorded folder with Store.MoveToForMerge, keeping its current neighbours' IDs as
        /// placement hints.
        /// </summary>
        internal void PlaceOrphansInFosterFolders()
        {
            // find orphans and put them in containing folder
            // this comes up when we open document B2 that references document B1 and B1 is not open
            // in this scenario B2 depends on the name of B1.rtsz and it is not yet open
            var foundOrphans = new Dictionary<RoyalBase, RoyalFolder>();
            var folders = new List<RoyalFolder>();
            // Moves are not made inside this loop: changing a List<T> while a foreach enumerates
            // it throws InvalidOperationException.
            foreach (var royalObject in _royalObjects)
            {
                if (royalObject.ParentID != ID)
                {
                    // parentId does not point back to this folder, try to add it back in
                    var needParentObject = (RoyalFolder)Store.GetObjectByID(royalObject.ParentID, ObjectScopes.IncludeTrashcan);
                    royalObject.ParentID = ID; // fix the object, bypass checks

                    foundOrphans.Add(royalObject, needParentObject); // we need to process these later though!
                }

                // check for children of this object (if itself is a folder)
                if (royalObject is RoyalFolder)
                {
                    folders.Add((RoyalFolder)royalObject);
                }
            }

            // call children
            foreach (var royalFolder in folders)
            {
                royalFolder.PlaceOrphansInFosterFolders();
            }

            // process orphaned objects we previously found on this folder
            // now we do this at the end, this way we do not interfere with previous list that we generated
            // if fetching these objects, there might be more orphans on the folder
            foreach (var orphan in foundOrphans)
            {
                var royalObject = orphan.Key;
                var needParentObject = orphan.Value;

                Store.Logger?.Scope("Store").WithDetails(string.Format("Object to move: {0} ({1}){2}Folder: {3} ({4})", royalObject.ID, royalObject.Name, Environment.NewLine, needParentObject?.ID.ToString() ?? "N/A", needParentObject?.Name ?? "N/A")).LogTrace("Move object to folder");
                // orphan has no parent, move it back to folder
                var previousPositionNr = royalObject.PositionNr;
                // Neighbour IDs are read before the move, while the object still sits in this
                // folder's list.
                var prevObjectId = royalObject.GetPrevObjectID();
                var nextObjectId = royalObject.GetNextObjectID();
                Store.MoveToForMerge(royalObject, needParentObject, prevObjectId, nextObjectId);
                royalObject.PositionNr = previousPositionNr - 1; // make it appear first in the list
            }
        }

        /// <summary>
        /// Walks depth-first and lists a folder before its descendants. It iterates over an array
        /// snapshot, so changes to the children during the walk do not break enumeration. With
        /// ExcludeTrashcan, an object in the trash is skipped together with its whole subtree,
        /// because the recursion comes after the continue.
        /// </summary>
        public List<Type> GetRoyalObject<Type>(ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan) where Type : RoyalBase
        {
            var list = new List<Type>();

            var roylObjectSnapshot = _royalObjects.ToArray();
            foreach (var royalObject in roylObjectSnapshot)
            {
                if (objectScope == ObjectScopes.ExcludeTrashcan && royalObject.IsInTrash()) // we can ignore objects that are in trash
                {
                    // skip this object, we are only looking for open objects
                    continue;
                }

                if (royalObject is Type)
                {
                    list.Add((Type)royalObject);
                }

                if (royalObject is RoyalFolder)
                {
                    list.AddRange(((RoyalFolder)royalObject).GetRoyalObject<Type>(objectScope));
                }
            }

            return list;
        }

        /// <summary>
        /// Iterates the live list, parent before descendants. Under ExcludeTrashcan the RoyalTrash
        /// object itself is dropped along with its subtree. An ad hoc folder with no
        /// RoyalConnection anywhere below it is skipped entirely. RoyalApplicationSetting objects
        /// are left out of the result, but their subtrees are still walked when recursive is set.
        /// </summary>
        public List<RoyalBase> GetChildren(bool recursive, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            var list = new List<RoyalBase>();

            foreach (var royalObject in _royalObjects)
            {
                if (objectScope == ObjectScopes.ExcludeTrashcan && (royalObject.IsInTrash() || royalObject is RoyalTrash)) // we can ignore objects that are in trash
                {
                    // skip this object, we are only looking for open objects
                    continue;
                }

                // skip "empty" folders
                if (royalObject is RoyalFolder && royalObject.IsAdHoc && !((RoyalFolder)royalObject).HasChildrenOfType<RoyalConnection>())
                {
                    continue;
                }

                if (!(royalObject is RoyalApplicationSetting))
                {
                    list.Add(royalObject);
                }

                // check for children of this object (if itself is a folder)
                if (recursive && royalObject is RoyalFolder)
                {
                    list.AddRange(((RoyalFolder)royalObject).GetChildren(recursive, objectScope));
                }
            }

            return list;
        }

        /// <summary>
        /// Counts connections that are not default settings, connection templates or plugin
        /// overrides, over the whole subtree. It does not descend into a RoyalTrash.
        /// </summary>
        public int GetConnectionCount()
        {
            var count = 0;
            foreach (var royalObject in _royalObjects)
            {
                if (royalObject is RoyalConnection && !((RoyalConnection)royalObject).IsDefaultSetting && !((RoyalConnection)royalObject).IsConnectionTemplate && !((RoyalConnection)royalObject).IsPluginOverride)
                {
                    count++;
                }

                if (!(royalObject is RoyalTrash))
                {
                    if (royalObject is RoyalFolder)
                    {
                        count += ((RoyalFolder)royalObject).GetConnectionCount();
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Counts credentials that are not default settings across the subtree, without descending
        /// into a RoyalTrash.
        /// </summary>
        public int GetCredentialCount()
        {
            var count = 0;
            foreach (var royalObject in _royalObjects)
            {
                if (royalObject is RoyalCredential && !((RoyalCredential)royalObject).IsDefaultSetting)
                {
                    count++;
                }

                if (!(royalObject is RoyalTrash))
                {
                    if (royalObject is RoyalFolder)
                    {
                        count += ((RoyalFolder)royalObject).GetCredentialCount();
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Adds to the caller's counters rather than resetting them, so the caller starts both at
        /// zero. Only default settings and plugin overrides are excluded here; templates are
        /// counted. The connected count is always a subset of the connection count.
        /// </summary>
        public void GetConnectionAndConnectedCount(ref int connectionCount, ref int connectedConnectionCount)
        {
            foreach (var royalObject in _royalObjects)
            {
                if (royalObject is RoyalConnection && !((RoyalConnection)royalObject).IsDefaultSetting && !((RoyalConnection)royalObject).IsPluginOverride)
                {
                    connectionCount++;
                    if (royalObject.IsConnected)
                    {
                        connectedConnectionCount++;
                    }
                }
                if (!(royalObject is RoyalTrash))
                {
                    if (royalObject is RoyalFolder)
                    {
                        ((RoyalFolder)royalObject).GetConnectionAndConnectedCount(ref connectionCount, ref connectedConnectionCount);
                    }
                }
            }
        }

        #region Saving
        /// <summary>
        /// Writes this folder first and then its children, so every parent entry precedes its
        /// descendants in kvpList. An ad hoc folder skips itself and its whole subtree.
        /// </summary>
        internal override void Save(List<DocumentKeyValuePair> kvpList)
        {
            if (IsAdHoc)  // Ad Hoc folder does not get saved
            {
                return;
            }

            // save self
            base.Save(kvpList);

            // save royal objects
            if (ShouldSaveChildren)
            {
                foreach (var royalObject in _royalObjects)
                {
                    royalObject.Save(kvpList);
                }
            }
        }

        /// <summary>
        /// Same order and the same ad hoc and dynamic-folder rules as Save, written to the XML
        /// writer instead of the key/value list.
        /// </summary>
        public override void SaveRtsz(XmlWriter xmlWriter, RoyalEventArgs e)
        {
            if (IsAdHoc)  // Ad Hoc folder does not get saved
            {
                return;
            }

            // save self
            base.SaveRtsz(xmlWriter, e);

            // save royal objects
            if (ShouldSaveChildren)
            {
                foreach (var royalObject in _royalObjects)
                {
                    royalObject.SaveRtsz(xmlWriter, e);
                }
            }
        }
        #endregion Saving

        /// <summary>
        /// Every non-dynamic folder returns true; a RoyalDynamicFolder needs both flags set before
        /// its contents are written.
        /// </summary>
        internal bool ShouldSaveChildren
        {
            get
            {
                var dynFolder = this as RoyalDynamicFolder;
                // this is going to check the RoyalFolder.IsDynamic == true and PersistContentsAllowed == true (version more than defined)
                return dynFolder == null || (dynFolder.PersistContents && dynFolder.PersistContentsAllowed);
            }
        }

        /// <summary>
        /// Reaches every child regardless of ShouldSaveChildren, so unsaved dynamic contents are
        /// also updated.
        /// </summary>
        public override void UpdateSavedToDiskStatus()
        {
            base.UpdateSavedToDiskStatus();
            foreach (var royalObject in _royalObjects)
            {
                royalObject.UpdateSavedToDiskStatus();
            }
        }

        public override void InitRequiredFileds()
        {
            base.InitRequiredFileds();
            // Goes through the IsExpanded setter, so the reset may land in user configuration
            // rather than in the property.
            IsExpanded = false;
        }

        #region Stuff
        public const string IsExpandedKey = "IsExpanded";

        #region ObjectType Name

        public const string ObjectTypeName = "RoyalFolder";
        public override string ObjectType => ObjectTypeName;
        public const string ObjectTypeFullName = "Folder";

        public override string ObjectTypeFull => ObjectTypeFullName;
        public const string ObjectTypeShortName = "Folder";
        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Appends "/RoyalFolder" to whatever path the base class builds, so subclasses can extend
        /// the chain the same way.
        /// </summary>
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;
        #endregion

        #endregion

        /// <summary>
        /// Depth-first search that returns at the first match. It also looks inside the trash and
        /// ad hoc folders, and in the worst case it walks the whole subtree on every call.
        /// </summary>
        public bool HasChildrenOfType<Type>() where Type : RoyalBase
        {
            foreach (var royalObject in _royalObjects)
            {
                if (royalObject is Type)
                {
                    return true;
                }

                if (royalObject is RoyalFolder)
                {
                    if (((RoyalFolder)royalObject).HasChildrenOfType<Type>())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region Folder Properties

        /// <summary>
        /// These three properties each start a fresh subtree search when read.
        /// </summary>
        public bool HasTaskChildren => HasChildrenOfType<RoyalTask>();

        public bool HasCredentialChildren => HasChildrenOfType<RoyalCredential>();

        public bool HasToDoChildren => HasChildrenOfType<RoyalToDo>();

        /// <summary>
        /// True for any direct entry, including trashed objects or an empty ad hoc subfolder.
        /// </summary>
        public override bool HasChildren
        {
            get
            {
                if (_royalObjects.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region Capabilities

        public override bool CanAddConnection
        {
            get
            {
                var doc = GetDocument();
                // A folder outside any document, inside the application document, or marked as a
                // default setting refuses new connections.
                if (IsDefaultSetting || doc == null || doc.IsApplicationDocument)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanAddFolder
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanAddConfigElement
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanAdvancedEdit
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanConnect => false;

        public override bool CanDelete
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                // The document's own root object is a folder and must never be deleted.
                if (IsDefaultSetting || this == GetDocument())
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanDuplicate
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanEdit
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                // A default-setting folder is editable only when it sits directly under the
                // store's DefaultSettingsFolder.
                if (IsDefaultSetting && GetParent() != Store.DefaultSettingsFolder)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanHaveChildren
        {
            get
            {
                // default folder can not hold other folders
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanRename
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanSort
        {
            get
            {
                if (IsAdHoc)
                {
                    return false;
                }
                if (IsDefaultSetting)
                {
                    return false;
                }
                return true;
            }
        }

        public override int RoyalObjectTypeSortOrder => 1000;

        #endregion

        public override bool HasSibling => false;

        /// <summary>
        /// Checks only direct children, but a child folder answers through this same property, so
        /// any connected descendant makes the result true.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                foreach (var royalObject in _royalObjects)
                {
                    if (royalObject.IsConnected)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Storage depends on the document: when a document exists, stores expansion in user
        /// configuration and has a UserConfiguration, the state is kept there by ID; otherwise it
        /// is kept in the _IsExpanded property. Getter and setter test the same condition, so a
        /// value written is read back from the same place.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                var doc = GetDocument();
                if (doc != null && doc.StoreFolderExpandStateInUserConfig && doc.UserConfiguration != null)
                {
                    return doc.UserConfiguration.IsFolderExpanded(ID);
                }

                return this.GetPropertyValue<bool>(_IsExpanded);
            }
            set
            {
                var doc = GetDocument();
                if (doc != null && doc.StoreFolderExpandStateInUserConfig && doc.UserConfiguration != null)
                {
                    doc.UserConfiguration.SetFolderExpanded(ID, value);
                }
                else
                {
                    SetPropertyValue(_IsExpanded, value);
                }
            }
        }

        #region Copy, Paste (and other fun stuff)

        /// <summary>
        /// Make a copy of a folder object and all its contents
        /// </summary>
        /// <returns></returns>
        public override RoyalBase DuplicateObject(bool includeContainingObjects = true)
        {
            // The base copy is always made with true and its child list emptied afterwards, so the
            // copy starts with no children whatever was requested. Each child copy is added after
            // the previous copy's ID, preserving order: the first is appended because prevInserted
            // is Guid.Empty. Each Add runs the licence check and raises ObjectAdded.
            var newFolder = (RoyalFolder)base.DuplicateObject(true);
            newFolder._royalObjects.Clear();  // clear list of containing objects

            var prevInserted = Guid.Empty;
            if (!includeContainingObjects)
            {
                return newFolder;  // use base copy with empty children collection
            }

            foreach (var currentObj in _royalObjects)
            {
                var newObj = currentObj.DuplicateObject();
                newFolder.Add(newObj, prevInserted, false, true);
                prevInserted = newObj.ID;
            }

            return newFolder;
        }

        /// <summary>
        /// This method will be overriden by containers that have an ID list for objects that they contain
        /// </summary>
        /// <param name="sourceDoc"></param>
        /// <param name="fixReferenceIds"></param>
        /// <param name="objectReferences"></param>
        /// <param name="newParentID"></param>
        /// <param name="docsToSave"></param>
        public override void GiveNewIDAfterMove(DallaRex sourceDoc, bool fixReferenceIds, IEnumerable<RoyalBase> objectReferences, Guid newParentID, out HashSet<DallaRex> docsToSave)
        {
            // The base call runs first, so this folder already has its new ID when each child
            // receives it as newParentID. The children's documents to save are merged into the
            // caller's set.
            base.GiveNewIDAfterMove(sourceDoc, fixReferenceIds, objectReferences, newParentID, out docsToSave);

            foreach (var royalBase in _royalObjects)
            {
                royalBase.GiveNewIDAfterMove(sourceDoc, fixReferenceIds, objectReferences, ID, out var childDocsToSave);
                docsToSave.UnionWith(childDocsToSave);
            }
        }
        #endregion

        #region IsModified
        /// <summary>
        /// Short-circuits at the first modified object. Children count only when they would be
        /// saved, so unsaved dynamic contents never mark the folder modified.
        /// </summary>
        public override bool IsModified(bool includeSkippedProperties)
        {
            if (base.IsModified(includeSkippedProperties))
            {
                return true;
            }

            if (ShouldSaveChildren)
            {
                foreach (var royalObject in _royalObjects)
                {
                    if (royalObject.IsModified(includeSkippedProperties))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region DisplayRowList
        /// <summary>
        /// A maxRecords of zero or less means no limit.
        /// </summary>
        public List<DisplayRow> FolderObjectsAsDisplayRowList(bool recursive, int maxRecords = 0)
        {
            var list = new List<DisplayRow>();
            FillListWithDisplayRows(list, recursive, maxRecords);
            return list;
        }

        /// <summary>
        /// The limit is checked after a row is built, so the row that would exceed it is discarded.
        /// A return ends only the current level, but each enclosing level returns at its next
        /// check, because the shared list is already full. Example with maxRecords 3: once three
        /// rows are in, the next candidate at any depth stops the walk. Trash and plugin overrides
        /// are skipped with their subtrees, and default-setting folders are not descended into.
        /// </summary>
        private void FillListWithDisplayRows(List<DisplayRow> list, bool recursive, int maxRecords = 0)
        {
            // take a snapshot of the _royalObjects collection - it is possible that a connection will be "removed" from the collection because it is connected and the 
            // remove needs to be deferred.
            foreach (var royalObject in _royalObjects.ToList())
            {
                // skip "empty" folders
                if (royalObject is RoyalFolder && royalObject.IsAdHoc && !((RoyalFolder)royalObject).HasChildrenOfType<RoyalConnection>())
                {
                    continue;
                }
                if (!(royalObject is RoyalTrash) && !royalObject.IsPluginOverride)
                {
                    if (!(royalObject is RoyalApplicationSetting))
                    {
                        var newDisplayRow = new DisplayRow();
                        royalObject.FillInDisplayRowDataForList(ref newDisplayRow);
                        if (maxRecords > 0 && list.Count >= maxRecords)
                        {
                            return;
                        }
                        list.Add(newDisplayRow);
                    }

                    if ((royalObject is RoyalFolder && !royalObject.IsDefaultSetting) && recursive)
                    {
                        if (maxRecords > 0 && list.Count >= maxRecords)
                        {
                            return;
                        }
                        ((RoyalFolder)royalObject).FillListWithDisplayRows(list, true, maxRecords);
                    }
                }
            }
        }
        #endregion

        #region ListInfo
        protected override string ListInfoAutomaticLogon => CredentialAutologon.ToHumanReadableString();

        /// <summary>
        /// Reports whether the password property holds a value rather than the password itself.
        /// </summary>
        protected override string ListInfoPassword => GetPropertyIsThereAValueByName(_CredentialPassword.Name);

        protected override string ListInfoUserName => EffectiveUsername;

        protected override string ListInfoHasManagementEndpoint => (ManagementEndpointID != Guid.Empty).ToHumanReadableString();

        protected override string ListInfoManagementEndpointName => EffectiveManagementEndpointName;

        /// <summary>
        /// The credential is matched by ID in the two by-ID modes and by name in the two by-name
        /// modes; any other mode gives false. The name comparison uses string equality, so it is
        /// case-sensitive.
        /// </summary>
        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            if ((CredentialMode == CredentialControlModes.ReferenceCredentialById || CredentialMode == CredentialControlModes.ReferenceCredentialByIdAndOverride) && CredentialId == credential.ID)
            {
                return true;
            }

            if ((CredentialMode == CredentialControlModes.ReferenceCredentialByName || CredentialMode == CredentialControlModes.ReferenceCredentialByNameAndOverride) && CredentialName == credential.Name)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Yields an empty string when no endpoint is set, when the ID resolves to nothing, or when
        /// the ID resolves to an object that is not a RoyalManagementEndpoint.
        /// </summary>
        public string EffectiveManagementEndpointName
        {
            get
            {
                var name = string.Empty;
                if (ManagementEndpointID != Guid.Empty)
                {
                    if (Store.GetObjectByID(ManagementEndpointID) is RoyalManagementEndpoint credential)
                    {
                        name = credential.Name;
                    }
                }

                return name;
            }
        }
        #endregion

        #region Sort
        /// <summary>
        /// Adapts a store sort argument to IComparer so List.Sort can use it.
        /// </summary>
        private class SortComparer : IComparer<RoyalBase>
        {
            private RoyalStore.SortArgument Argument;

            public SortComparer(RoyalStore.SortArgument sortArgument)
            {
                Argument = sortArgument;
            }

            public int Compare(RoyalBase x, RoyalBase y)
            {
                return Argument.CompareRoyalObjects(x, y);
            }
        }
        /// <summary>
        /// A dynamic folder returns before sorting, so subfolders below it are not sorted either.
        /// Renumbering right after the sort keeps position numbers consistent with the new order.
        /// Only ApplyToSubfolders extends the sort below this level.
        /// </summary>
        public void Sort(RoyalStore.SortArgument sortArgument)
        {
            if (this is RoyalDynamicFolder)
            {
                // dynamic folders can't be sorted
                return;
            }
            _royalObjects.Sort(new SortComparer(sortArgument));
            RenumberObjects();
            if (sortArgument.ApplyToSubfolders)
            {
                foreach (var royalObject in _royalObjects)
                {
                    if (royalObject is RoyalFolder)
                    {
                        ((RoyalFolder)royalObject).Sort(sortArgument);
                    }
                }
            }
        }

        /// <summary>
        /// Comparer is used by the store to restore a sorted order when object are copied
        /// from one respository to another
        /// </summary>
        [Obfuscation(Exclude = true, StripAfterObfuscation = true, ApplyToMembers = true)]
        private class ResortComparer : IComparer<RoyalBase>
        {
            /// <summary>
            /// Orders children by ascending PositionNr: a negative result places x first.
            /// </summary>
            public int Compare(RoyalBase x, RoyalBase y)
            {
                return x.PositionNr - y.PositionNr;
            }
        }
        /// <summary>
        /// Recursive by default, so each Resort triggered by an insert or removal also renumbers
        /// every nested folder.
        /// </summary>
        public void Resort(bool recursive = true)
        {
            _royalObjects.Sort(new ResortComparer());
            RenumberObjects();
            if (recursive)
            {
                foreach (var royalObject in _royalObjects)
                {
                    if (royalObject is RoyalFolder)
                    {
                        ((RoyalFolder)royalObject).Resort(recursive);
                    }
                }
            }
        }
        #endregion

        public int GetNextPositionNrForAppend()
        {
            // With four children at 2, 4, 6, 8 this returns 10, one step past the last child.
            return _royalObjects.Count * 2 + 2; // last position is the count of objects*2
        }

        /// <summary>
        /// Even numbers from 2 leave an odd gap on either side of each child, which the ±1
        /// placement in AddInternal relies on.
        /// </summary>
        private void RenumberObjects()
        {
            var currPos = 2;
            foreach (var royalObject in _royalObjects)
            {
                royalObject.PositionNr = currPos;
                currPos = currPos + 2;
            }
        }

        public RoyalBase[] GetChildrenAsArray(bool recursive, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            return GetChildren(recursive, objectScope).ToArray();
        }

        public bool IsDynamic
        {
            get
            {
                return this.GetPropertyValue<bool>(_IsDynamic);
            }
            set
            {
                SetPropertyValue(_IsDynamic, value);
            }
        }

        /// <summary>
        /// The first instance builds the merged tables from the base class tables plus the local
        /// entries, with local keys winning; later instances reuse them. Each instance then points
        /// its registered tables at the shared dictionaries.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var localAllProperties = new Dictionary<string, RoyalPropertyBase>(RoyalObject.AllProperties);
                foreach (var localProperty in LocalProperties.ToList())
                {
                    localAllProperties[localProperty.Key] = localProperty.Value;
                }

                AllProperties = localAllProperties;
            }

            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var localPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalObject.PasswordProperties);
                foreach (var localPasswordProperty in LocalPasswordProperties.ToList())
                {
                    localPasswordProperties[localPasswordProperty.Key] = localPasswordProperty.Value;
                }

                PasswordProperties = localPasswordProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }

        #region Default Folder Names
        public const string DEFAULT_FOLDER_NAME_CONNECTIONS = "Connections";
        public const string DEFAULT_FOLDER_NAME_CREDENTIALS = "Credentials";
        public const string DEFAULT_FOLDER_NAME_TASKS = "Tasks";

        public const string DEFAULT_FOLDER_NAME_ADHOC = "Ad Hoc";
        public const string DEFAULT_FOLDER_NAME_DEFAULTSETTINGS = "Default Settings";
        public const string DEFAULT_FOLDER_NAME_TRASHCAN = "Trashcan";
        public const string DEFAULT_FOLDER_NAME_SETTINGS = "Options";
        #endregion
    }
}
