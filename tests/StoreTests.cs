/*
 * Provides the helpers NewStore and Add, which MoveTests imports statically, and tests adding
 * objects to a store. The tests create each known type by name, find it again by ID, name and
 * type, place it by an anchor ID, refuse it through the LicenseCheck event and filter lookups by
 * ObjectScopes and ObjectSpecialUsages. Add creates through CreateNewRoyalObjectByName, names the
 * object and inserts it with RoyalFolder.Add, so objects built with it go through the same path as
 * any folder addition.
 */
using TaltaBex;
using Xunit;

namespace TaltaBex.Tests
{
    public class StoreTests
    {
        /// <summary>
        /// Builds a store without a logger; the trash tests in MoveTests construct their own store
        /// with a ListLogger instead.
        /// </summary>
        internal static RoyalStore NewStore() => new RoyalStore(new RoyalFileOperationsProviderDotNet());

        /// <summary>
        /// The default anchor is Guid.Empty, which appends the object at the end. The cast throws
        /// InvalidCastException when T does not match the created type, and an unknown type name
        /// yields null, which fails at the Name assignment.
        /// </summary>
        internal static T Add<T>(RoyalStore store, RoyalFolder folder, string typeName, string name, Guid after = default) where T : RoyalBase
        {
            var royalObject = (T)store.CreateNewRoyalObjectByName(typeName);
            royalObject.Name = name;
            folder.Add(royalObject, after);
            return royalObject;
        }

        [Fact]
        public void AddsEveryObjectTypeAndFindsAndWalksTheTree()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex("Doc");
            var added = new List<RoyalEventArgs>();
            store.ObjectAdded += (s, e) => added.Add(e);
            // The folder is added after subscribing, so its event is counted along with one event
            // per type.
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Servers");

            var typeNames = new[]
            {
                "RoyalRDSConnection", "RoyalSSHConnection", "RoyalVNCConnection", "RoyalWebConnection", "RoyalFileTransferConnection",
                "RoyalAppConnection", "RoyalPowerShellConnection", "RoyalTeamViewerConnection", "RoyalVMwareConnection", "RoyalHyperVConnection",
                "RoyalProxmoxConnection", "RoyalPerformanceConnection", "RoyalTerminalServicesConnection", "RoyalWindowsEventsConnection",
                "RoyalWindowsProcessesConnection", "RoyalWindowsServicesConnection", "RoyalManagementConnection", "RoyalCredential",
                "RoyalDynamicCredential", "RoyalCommandTask", "RoyalKeySequenceTask", "RoyalRDSGateway", "RoyalSecureGateway",
                "RoyalAzureBastionGateway", "RoyalManagementEndpoint", "RoyalToDo", "RoyalLink", "RoyalInformation", "RoyalCrashReport",
                "RoyalDynamicFolder", "RoyalConfigElement",
            };
            foreach (var typeName in typeNames)
            {
                // Add<RoyalBase> accepts every type and leaves each check to the assertions below.
                var royalObject = Add<RoyalBase>(store, folder, typeName, "Object " + typeName);
                Assert.Equal(typeName, royalObject.ObjectType);
                Assert.Same(royalObject, store.GetObjectByID(royalObject.ID));
                Assert.Same(royalObject, store.GetObjectByName("Object " + typeName));
                Assert.Same(folder, royalObject.GetParent());
                Assert.Same(document, royalObject.GetDocument());
            }

            Assert.Equal(typeNames.Length + 1, added.Count);
            Assert.Equal(typeNames.Length, folder.GetChildren(false).Count);
            Assert.Single(store.GetObjectList<RoyalSSHConnection>(ObjectScopes.ExcludeTrashcan));
            // GetPath joins the document, folder and object names with the given separator.
            Assert.Equal("Doc/Servers/Object RoyalCredential", store.GetObjectByName("Object RoyalCredential").GetPath("/"));
            // The first 17 type names are connections. The credential count of 2 matches
            // RoyalCredential and RoyalDynamicCredential and is counted from the document down
            // through its folder.
            Assert.Equal(17, folder.GetConnectionCount());
            Assert.Equal(2, document.GetCredentialCount());
            // Positions in a plain folder start at 2 and step by two.
            Assert.Equal(new[] { 2, 4, 6 }, folder.GetChildren(false).Take(3).Select(o => o.PositionNr));
            Assert.Contains(store.GetObjectByName("Object RoyalRDSConnection"), document.GetRoyalObject<RoyalConnection>());
            Assert.Contains(document, store.DallaRexs);
            // An unknown type name yields null instead of throwing.
            Assert.Null(store.CreateNewRoyalObjectByName("NoSuchType"));
        }

        [Fact]
        public void InsertAfterAndBeforeAnAnchorRenumbersPositions()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var a = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "A");
            var c = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "C");
            // Passing A's ID as the anchor inserts B right after A, ahead of C, which was added
            // earlier.
            var b = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "B", a.ID);
            // An anchor that matches no child appends D at the end.
            var d = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "D", Guid.NewGuid());

            Assert.Equal(new[] { "A", "B", "C", "D" }, document.GetChildren(false).Select(o => o.Name));
            // Here positions run from 4 because the document's Trashcan child sits ahead of A;
            // compare 2, 4, 6 in a plain folder.
            Assert.Equal(new[] { 4, 6, 8, 10 }, new RoyalBase[] { a, b, c, d }.Select(o => o.PositionNr));
            Assert.Equal(a.ID, b.GetPrevObjectID());
            Assert.Equal(c.ID, b.GetNextObjectID());
        }

        [Fact]
        public void ARefusedLicenceCheckLeavesTheObjectUnparented()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            // Refuses every RoyalConnection, and RoyalRDSConnection is one.
            store.LicenseCheck += (s, e) => e.Cancel = e.RoyalObject is RoyalConnection;
            var connection = store.CreateNewRoyalObjectByName(RoyalRDSConnection.ObjectTypeName);

            // A refused first add undoes itself completely, leaving no parent, no cache entry and
            // no child.
            Assert.Throws<Exception>(() => document.Add(connection, Guid.Empty));
            Assert.Equal(Guid.Empty, connection.ParentID);
            Assert.Null(store.GetObjectByID(connection.ID));
            Assert.Empty(document.GetChildren(true));
        }

        [Fact]
        public void ObjectScopesAndSpecialUsagesFilterLookups()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            // Adding into the trashcan makes Deleted and its child trashed from the start.
            var folder = Add<RoyalFolder>(store, document.Trashcan, RoyalFolder.ObjectTypeName, "Deleted");
            var credential = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Old");
            var template = Add<RoyalCredential>(store, store.DefaultSettingsFolder, RoyalCredential.ObjectTypeName, "Old");
            // The template, also named Old, sits in the store's default settings folder and is
            // marked as a default setting.
            template.SpecialUsage = ObjectSpecialUsages.DefaultSetting;

            Assert.True(credential.IsInTrash());
            Assert.False(document.Trashcan.IsInTrash());
            Assert.Null(store.GetObjectByID(credential.ID));
            Assert.Same(credential, store.GetObjectByID(credential.ID, ObjectScopes.IncludeTrashcan));
            // Neither name lookup returns the template even though it is named Old, and the
            // default scope also skips the trashed credential.
            Assert.Null(store.GetObjectByName("Old"));
            Assert.Same(credential, store.GetObjectByName("Old", ObjectScopes.IncludeTrashcan));
            Assert.Empty(document.GetChildren(true));
            // Counting recursively with the trash included gives 3: Trashcan, Deleted and Old.
            Assert.Equal(3, document.GetChildren(true, ObjectScopes.IncludeTrashcan).Count);
            Assert.Equal(new[] { template }, store.GetObjectList<RoyalCredential>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.DefaultSetting));
            Assert.Equal(2, store.GetObjectList<RoyalCredential>(ObjectScopes.IncludeTrashcan, ObjectSpecialUsages.Any).Count());
            // Restricting the lookup to ApplicationDocument leaves only the template, so the
            // default settings folder belongs to that document.
            Assert.Equal(new[] { template }, store.GetObjectList<RoyalCredential>(ObjectScopes.IncludeTrashcan, ObjectSpecialUsages.Any, store.ApplicationDocument));
        }
    }
}
