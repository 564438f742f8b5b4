/*
 * Exercises how a RoyalStore moves, trashes, deletes, duplicates, sorts and copies objects. Each
 * test builds a fresh store with the StoreTests helpers NewStore and Add, then asserts on child
 * order, PositionNr, IDs, the object cache, a document's deleted-object history, the docsToSave
 * output and the ObjectDeleted and ObjectAdded events. Names lists direct children including
 * trashed ones, so both trash contents and a document's Trashcan entry show up. The trash tests
 * hand the store a ListLogger, which captures each log line together with the scope the store
 * opened, so those tests can assert the exact text.
 */
using Microsoft.Extensions.Logging;
using TaltaBex;
using Xunit;
using static TaltaBex.Tests.StoreTests;

namespace TaltaBex.Tests
{
    public class MoveTests
    {
        /// <summary>
        /// GetChildren(false, ...) returns direct children only, while GetChildren(true) walks the
        /// whole subtree, as the trash and delete tests show; IncludeTrashcan keeps trashed objects
        /// and the Trashcan entry in the list.
        /// </summary>
        private static string[] Names(RoyalFolder folder) => folder.GetChildren(false, ObjectScopes.IncludeTrashcan).Select(o => o.Name).ToArray();

        /// <summary>
        /// Turns each Log call into one string so the trash tests can compare exact lines; every
        /// level is recorded.
        /// </summary>
        private class ListLogger : ILogger
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Holds the state of the latest BeginScope call when that state is a string-keyed
            /// dictionary, and null otherwise. BeginScope returns no disposable, so a scope is
            /// never cleared and stays in place until the next BeginScope replaces it.
            /// </summary>
            private IReadOnlyDictionary<string, object> _scope;

            public IDisposable BeginScope<TState>(TState state) where TState : notnull
            {
                _scope = state as IReadOnlyDictionary<string, object>;
                return null;
            }

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                // The line is the scope, a colon, the message and then the object name if the
                // scope carries one, with trailing space trimmed: scope Store, message Move object
                // and name Child give Store: Move object Child. Scope is read with the indexer, so
                // a scope dictionary without that key throws KeyNotFoundException, while
                // RoyalObject.Name is optional. With no scope the line starts with a bare colon.
                Lines.Add($"{_scope?["Scope"]}: {formatter(state, exception)} {(_scope != null && _scope.TryGetValue("RoyalObject.Name", out var name) ? name : null)}".TrimEnd());
            }
        }

        [Fact]
        public void MoveWithinADocumentKeepsIDsPlacesByAnchorAndRaisesEvents()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var a = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "A");
            var b = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "B");
            var x = Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "x");
            var y = Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "y");
            var z = Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "z");
            var b1 = Add<RoyalCredential>(store, b, RoyalCredential.ObjectTypeName, "b1");
            var b2 = Add<RoyalCredential>(store, b, RoyalCredential.ObjectTypeName, "b2");
            // The handlers read the parent inside the event, so a deleted entry names the folder
            // being left and an added entry names the folder joined.
            var events = new List<string>();
            store.ObjectDeleted += (s, e) => events.Add("deleted " + e.RoyalObject.Name + " from " + e.RoyalObject.GetParent().Name);
            store.ObjectAdded += (s, e) => events.Add("added " + e.RoyalObject.Name + " to " + e.RoyalObject.GetParent().Name);
            var yID = y.ID;

            // Adding an object that already has a parent moves it, and the anchor b1.ID puts y
            // directly after b1.
            b.Add(y, b1.ID);
            // With b1's ID as the fourth argument, z is placed ahead of b1 rather than after it.
            store.MoveTo(z, b, Guid.Empty, b1.ID, false, true, false, null, out var docsToSave);

            Assert.Equal(new[] { "x" }, Names(a));
            Assert.Equal(new[] { "z", "b1", "y", "b2" }, Names(b));
            // B's children are renumbered in steps of two from 2 in their new order, so y,
            // inserted after b1, gets 6.
            Assert.Equal(new[] { 2, 4, 6, 8 }, new RoyalBase[] { z, b1, y, b2 }.Select(o => o.PositionNr));
            Assert.Equal(2, x.PositionNr);
            // A move inside one document keeps identity and history intact, unlike the
            // cross-document test, where every moved ID is replaced and recorded.
            Assert.Equal(yID, y.ID);
            Assert.Same(y, store.GetObjectByID(yID));
            Assert.Empty(docsToSave);
            Assert.False(document.IsObjectIdInDeletedHistory(yID));
            // RoyalFolder.Add raises a delete and an add for y, while this MoveTo raises only the
            // delete for z.
            Assert.Equal(new[] { "deleted y from A", "added y to B", "deleted z from A" }, events);
        }

        [Fact]
        public void AMoveRefusedByTheLicenceCheckLeavesTheObjectInItsPlace()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var a = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "A");
            var b = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "B");
            Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "x");
            var y = Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "y");
            Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "z");
            // The check sees the object with its new ParentID already set, so it refuses only
            // moves into B.
            store.LicenseCheck += (s, e) => e.Cancel = e.RoyalObject.ParentID == b.ID;

            // The refusal surfaces as a plain Exception, and Assert.Throws requires that exact
            // type, not a subclass.
            Assert.Throws<Exception>(() => b.Add(y, Guid.Empty));
            Assert.Equal(new[] { "x", "y", "z" }, Names(a));
            // y goes back to its old slot between x at 2 and z at 6, not to the end of A.
            Assert.Equal(4, y.PositionNr);
            Assert.Same(a, y.GetParent());
        }

        [Fact]
        public void AMoveRefusedByTheLicenceCheckRaisesAddedAfterDeleted()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var a = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "A");
            var b = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "B");
            var x = Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "x");
            var y = Add<RoyalCredential>(store, a, RoyalCredential.ObjectTypeName, "y");
            var events = new List<string>();
            store.ObjectDeleted += (s, e) => events.Add("deleted " + e.RoyalObject.Name);
            store.ObjectAdded += (s, e) => events.Add("added " + e.RoyalObject.Name + " to " + e.RoyalObject.GetParent().Name);
            store.LicenseCheck += (s, e) => e.Cancel = e.RoyalObject.ParentID == b.ID;

            // Each object gets its own MoveTo call, so each refusal is asserted and each object
            // produces its own pair of events.
            foreach (var royalObject in new RoyalBase[] { x, y })
            {
                Assert.Throws<Exception>(() => store.MoveTo(new[] { royalObject }, b));
            }

            // A refused move is undone by putting the object back, so each refusal shows as a
            // deletion from A followed by an add back to A, and the children keep their original
            // order.
            Assert.Equal(new[] { "deleted x", "added x to A", "deleted y", "added y to A" }, events);
            Assert.Equal(new[] { "x", "y" }, Names(a));
        }

        [Fact]
        public void MoveToAnotherDocumentGivesNewIDsRecordsOldOnesAndFixesReferences()
        {
            var store = NewStore();
            var source = store.CreateNewDallaRex("Source");
            var target = store.CreateNewDallaRex("Target");
            var folder = Add<RoyalFolder>(store, source, RoyalFolder.ObjectTypeName, "F");
            var credential = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "C");
            var moved = Add<RoyalRDSConnection>(store, folder, RoyalRDSConnection.ObjectTypeName, "Moved");
            var staying = Add<RoyalRDSConnection>(store, source, RoyalRDSConnection.ObjectTypeName, "Staying");
            var other = Add<RoyalCredential>(store, source, RoyalCredential.ObjectTypeName, "Other");
            moved.CredentialId = credential.ID;
            staying.CredentialId = credential.ID;
            staying.PreConnectTaskId = other.ID;
            // Records the IDs of the moved subtree, the folder and both of its children, before
            // the move replaces them.
            var oldIDs = new[] { folder.ID, credential.ID, moved.ID };

            // The target is a different document, so every object in the moved subtree gets a new
            // ID.
            store.MoveTo(folder, target, Guid.Empty, Guid.Empty, true, true, false, null, out var docsToSave);

            // The target document's own Trashcan is one of its children and is listed ahead of F.
            Assert.Equal(new[] { "Trashcan", "F" }, Names(target));
            Assert.DoesNotContain(folder.ID, oldIDs);
            Assert.DoesNotContain(credential.ID, oldIDs);
            // Children are re-parented to the folder's new ID, so the subtree stays whole.
            Assert.Equal(folder.ID, credential.ParentID);
            // The old IDs go into the source's deleted history and leave the cache entirely, even
            // when the trash is included, while the new ID resolves to the same instance.
            Assert.All(oldIDs, id => Assert.True(source.IsObjectIdInDeletedHistory(id)));
            Assert.All(oldIDs, id => Assert.Null(store.GetObjectByID(id, ObjectScopes.IncludeTrashcan)));
            Assert.Same(credential, store.GetObjectByID(credential.ID));
            // References to the moved credential are rewritten to its new ID, both inside the
            // moved subtree and in Staying, which stayed in the source.
            Assert.Equal(credential.ID, moved.CredentialId);
            Assert.Equal(credential.ID, staying.CredentialId);
            // Both documents are reported; ordering by name gives Source before Target for a
            // stable comparison.
            Assert.Equal(new[] { source, target }, docsToSave.OrderBy(d => d.Name));

            // Through RoyalFolder.Add the references are left as they were.
            var otherID = other.ID;
            // Other changes document here too, so it still gets a new ID.
            target.Add(other, Guid.Empty);
            Assert.NotEqual(otherID, other.ID);
            Assert.Equal(otherID, staying.PreConnectTaskId);
        }

        [Fact]
        public void OrphansArePutIntoTheFolderTheirParentIDNames()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var foster = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Foster");
            var home = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Home");
            var kept = Add<RoyalCredential>(store, foster, RoyalCredential.ObjectTypeName, "Kept");
            var orphan = Add<RoyalCredential>(store, foster, RoyalCredential.ObjectTypeName, "Orphan");
            var deleted = new List<RoyalBase>();
            store.ObjectDeleted += (s, e) => deleted.Add(e.RoyalObject);

            // Orphan now names Home as its parent while it is still listed under Foster.
            orphan.ParentID = home.ID;
            // Changing Foster's ID regroups its children by ParentID: Kept follows the new ID, and
            // Orphan, whose ParentID no longer matches, moves to the folder its ParentID names.
            foster.ChangeID(Guid.NewGuid());

            Assert.Equal(new[] { "Kept" }, Names(foster));
            Assert.Equal(foster.ID, kept.ParentID);
            Assert.Equal(new[] { "Orphan" }, Names(home));
            Assert.Same(home, orphan.GetParent());
            Assert.Same(orphan, store.GetObjectByID(orphan.ID));
            // This regrouping raises no ObjectDeleted, and Orphan stays in the cache under its ID.
            Assert.Empty(deleted);
        }

        [Fact]
        public void TrashHoldsMovedObjectsAndRestoresThem()
        {
            var logger = new ListLogger();
            var store = new RoyalStore(new RoyalFileOperationsProviderDotNet(), logger);
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Folder");
            var child = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Child");

            // Moving the folder also carries its child into the trash.
            store.MoveTo(new RoyalBase[] { folder }, document.Trashcan);
            Assert.True(child.IsInTrash());
            // Lookups skip trashed objects unless IncludeTrashcan is passed, and the document's
            // recursive GetChildren skips the trashcan subtree.
            Assert.Null(store.GetObjectByID(child.ID));
            Assert.Same(child, store.GetObjectByID(child.ID, ObjectScopes.IncludeTrashcan));
            Assert.Empty(document.GetChildren(true));

            // Moving only the child back to the document root brings it out of the trash without
            // its folder.
            store.MoveTo(new RoyalBase[] { child }, document);
            Assert.False(child.IsInTrash());
            Assert.Same(child, store.GetObjectByID(child.ID));
            // The move is logged under the Store scope with the object's name appended, in the
            // format ListLogger builds.
            Assert.Contains("Store: Move object Child", logger.Lines);
        }

        [Fact]
        public void TakeOutTheTrashEmptiesFoldersAndDeletesByRetentionAndLogs()
        {
            var logger = new ListLogger();
            var store = new RoyalStore(new RoyalFileOperationsProviderDotNet(), logger);
            var document = store.CreateNewDallaRex();
            // Retention is counted in days here: Old, modified 31 days ago, is past 30 and gets
            // deleted, while Recent, at 29 days, is kept.
            document.DeletedObjectRetention = 30;
            var trash = document.Trashcan;
            // The objects are added straight into the trashcan, so the whole nested tree starts
            // out trashed.
            var folder = Add<RoyalFolder>(store, trash, RoyalFolder.ObjectTypeName, "Folder");
            var sub = Add<RoyalFolder>(store, folder, RoyalFolder.ObjectTypeName, "Sub");
            var recent = Add<RoyalCredential>(store, sub, RoyalCredential.ObjectTypeName, "Recent");
            var old = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Old");
            old.Modified = DateTime.Now.AddDays(-31);
            recent.Modified = DateTime.Now.AddDays(-29);
            var deleted = new List<string>();
            store.ObjectDeleted += (s, e) => deleted.Add(e.RoyalObject.Name);

            // Deletes expired objects, lifts the kept ones up to the trashcan itself and removes
            // the folders this empties, including Sub, which held only Recent.
            trash.TakeOutTheTrash();

            Assert.Equal(new[] { "Recent" }, Names(trash));
            Assert.Same(trash, recent.GetParent());
            // The document must not be left in its loading state once the cleanup has finished.
            Assert.False(document.IsLoading);
            Assert.All(new RoyalBase[] { folder, sub, old }, o => Assert.Null(store.GetObjectByID(o.ID, ObjectScopes.IncludeTrashcan)));
            // Every removed object, folders included, is recorded in the deleted history and is
            // gone from the cache.
            Assert.All(new RoyalBase[] { folder, sub, old }, o => Assert.True(document.IsObjectIdInDeletedHistory(o.ID)));
            Assert.Contains("Folder", deleted);
            Assert.Contains("Old", deleted);
            // The cleanup logs a move to trash and a separate delete line that names Old.
            Assert.Contains("Store: Move objects to trash", logger.Lines);
            Assert.Contains("Store: Delete object Old", logger.Lines);

            // PurgeTrash ignores retention, so it removes Recent too and records its ID.
            trash.PurgeTrash();
            Assert.Empty(Names(trash));
            Assert.Null(store.GetObjectByID(recent.ID, ObjectScopes.IncludeTrashcan));
            Assert.True(document.IsObjectIdInDeletedHistory(recent.ID));
        }

        [Fact]
        public void DeleteRemovesChildrenFromTheCacheAndRecordsThemUnlessADynamicFolderClears()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Folder");
            var child = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Child");
            var dynamicFolder = Add<RoyalDynamicFolder>(store, document, RoyalDynamicFolder.ObjectTypeName, "Dynamic");
            var loaded = Add<RoyalCredential>(store, dynamicFolder, RoyalCredential.ObjectTypeName, "Loaded");
            var deleted = new List<RoyalBase>();
            store.ObjectDeleted += (s, e) => deleted.Add(e.RoyalObject);

            // Deleting a folder takes its child out of the cache and records both IDs, but raises
            // ObjectDeleted only for the folder itself.
            store.DeleteRoyalObject(folder);
            // Clearing a dynamic folder removes its loaded children from the cache without adding
            // them to the deleted history, though ObjectDeleted still fires for Loaded.
            dynamicFolder.ClearDynamicFolder();

            Assert.Equal(new[] { "Dynamic" }, document.GetChildren(true).Select(o => o.Name));
            Assert.Null(store.GetObjectByID(child.ID, ObjectScopes.IncludeTrashcan));
            Assert.Null(store.GetObjectByID(loaded.ID, ObjectScopes.IncludeTrashcan));
            Assert.True(document.IsObjectIdInDeletedHistory(folder.ID));
            Assert.True(document.IsObjectIdInDeletedHistory(child.ID));
            Assert.False(document.IsObjectIdInDeletedHistory(loaded.ID));
            Assert.Equal(new RoyalBase[] { folder, loaded }, deleted);
        }

        [Fact]
        public void DuplicatesObjectsAndFoldersAndListsLinks()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Folder");
            var first = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "First");
            Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Second");
            first.Description = "desc";
            var link = Add<RoyalLink>(store, document, RoyalLink.ObjectTypeName, "Link");
            link.LinkedObjectID = first.ID;
            Add<RoyalLink>(store, document, RoyalLink.ObjectTypeName, "Elsewhere").LinkedObjectID = folder.ID;

            // The duplicate gets a fresh ID and the copied properties but is placed in no folder,
            // and IsInTrash reports true for it.
            var copy = first.DuplicateObject();
            // Duplicating a folder copies its children as well, each with a new ID that differs
            // from both the original's and the earlier copy's.
            var folderCopy = (RoyalFolder)folder.DuplicateObject();
            // Using the original folder's ID as the anchor places the copy directly after it.
            document.Add(folderCopy, folder.ID);

            Assert.NotEqual(first.ID, copy.ID);
            Assert.Equal("desc", copy.Description);
            Assert.True(copy.IsInTrash());
            Assert.Equal(new[] { "Folder", "Folder", "Link", "Elsewhere" }, document.GetChildren(false).Select(o => o.Name));
            Assert.Equal(new[] { "First", "Second" }, Names(folderCopy));
            Assert.DoesNotContain(folderCopy.GetChildren(false)[0].ID, new[] { first.ID, copy.ID });
            Assert.Equal(new[] { "First", "Second" }, Names(folder));
            // GetLinks returns only links whose LinkedObjectID is this object's ID, so the link to
            // Folder is not listed, and the copy, with its new ID, has none.
            Assert.Equal(new[] { link }, first.GetLinks());
            Assert.Empty(copy.GetLinks());
        }

        [Fact]
        public void SortsByThreeCriteriaBothDirectionsAndSubfolders()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var top = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Top");
            Add<RoyalCredential>(store, top, RoyalCredential.ObjectTypeName, "b");
            var sub = Add<RoyalFolder>(store, top, RoyalFolder.ObjectTypeName, "c");
            Add<RoyalCredential>(store, top, RoyalCredential.ObjectTypeName, "a");
            Add<RoyalFolder>(store, top, RoyalFolder.ObjectTypeName, "A");
            Add<RoyalCredential>(store, sub, RoyalCredential.ObjectTypeName, "y");
            Add<RoyalCredential>(store, sub, RoyalCredential.ObjectTypeName, "z");

            // The criteria come as three name and direction pairs followed by a flag, and False
            // leaves the subfolder unsorted. Folders A and c come before credentials a and b, and
            // names ascend within each type.
            top.Sort(new RoyalStore.SortArgument("ObjectType;Ascending;Name;Ascending;None;Ascending;False"));
            Assert.Equal(new[] { "A", "c", "a", "b" }, Names(top));
            // Sorting renumbers positions in steps of two from 2.
            Assert.Equal(new[] { 2, 4, 6, 8 }, top.GetChildren(false).Select(o => o.PositionNr));
            Assert.Equal(new[] { "y", "z" }, Names(sub));

            // "a" and "A" tie on the name and are ordered by the third criterion.
            top.Sort(new RoyalStore.SortArgument("Name;Descending;None;Ascending;ObjectType;Descending;True"));
            // Name descending gives c, b and then the tied a and A. ObjectType descending puts
            // credential a ahead of folder A, and the True flag also sorts Sub into z, y.
            Assert.Equal(new[] { "c", "b", "a", "A" }, Names(top));
            Assert.Equal(new[] { "z", "y" }, Names(sub));
        }

        [Fact]
        public void CopiesAllPropertiesAndForMergeMirrorsTheSource()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Folder");
            var source = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Source");
            source.Description = "from source";
            RoyalBase target = Add<RoyalCredential>(store, document, RoyalCredential.ObjectTypeName, "Target");
            target.Notes = "only in target";
            var targetID = target.ID;

            // Name and Description come from the source, while the target keeps its own ID and
            // ParentID; Notes, never set on the source, stays as it was.
            source.CopyAllPropertiesToObject(ref target);
            Assert.Equal(("Source", "from source", "only in target"), (target.Name, target.Description, target.Notes));
            Assert.Equal((targetID, document.ID), (target.ID, target.ParentID));

            // The merge variant mirrors the source more closely: the target takes the source's
            // parent and loses its Notes, but keeps its ID.
            source.CopyAllPropertiesToObjectForMerge(ref target);
            // Notes may end up null or empty, so the check coalesces to an empty string.
            Assert.Equal((targetID, folder.ID, ""), (target.ID, target.ParentID, target.Notes ?? ""));
        }
    }
}
