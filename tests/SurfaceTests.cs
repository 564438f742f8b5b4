/*
 * Exercises the store's object surface through xUnit facts: connection state and events,
 * platform-dependent command lines, PowerShell parameter configs and palette colours, auto-fill
 * resolution between a connection and a credential, display-row listings, selection summaries,
 * application options, dynamic folders and lookup of a management endpoint's documents. Every fact
 * starts from a fresh store made by NewStore, and objects are added through the Add helper
 * imported statically from StoreTests, so no fact depends on another. Each fact sets properties on
 * those objects and then asserts on derived values such as display rows, clipboard strings, option
 * views or raised events.
 */
using TaltaBex;
using Xunit;
using static TaltaBex.Tests.StoreTests;

namespace TaltaBex.Tests
{
    public class SurfaceTests
    {
        [Fact]
        public void ConnectAndDisconnectSetTheStateAndRaiseTheStoreEvents()
        {
            var store = NewStore();
            var connection = Add<RoyalRDSConnection>(store, store.CreateNewDallaRex(), RoyalRDSConnection.ObjectTypeName, "Server");
            var seen = new List<string>();
            // Both handlers record IsConnected and the display row's IsConnected at the moment
            // each event fires, so the expected strings prove the state is already set when
            // ObjectConnected is raised and already cleared when ObjectDisconnected is raised.
            store.ObjectConnected += (s, e) => seen.Add($"connected {e.RoyalObject.Name} {connection.IsConnected} {connection.GetDisplayRow().IsConnected}");
            store.ObjectDisconnected += (s, e) => seen.Add($"disconnected {e.RoyalObject.Name} {connection.IsConnected} {connection.GetDisplayRow().IsConnected}");

            connection.Connect();
            // StartTime is read before Disconnect so that the later assertions can show
            // disconnecting leaves StartTime unchanged and sets an EndTime at or after it.
            var started = connection.StartTime;
            connection.Disconnect();

            Assert.Equal(new[] { "connected Server True Yes", "disconnected Server False No" }, seen);
            Assert.NotEqual(default, started);
            Assert.Equal(started, connection.StartTime);
            Assert.True(connection.EndTime >= started);
        }

        [Fact]
        public void BuildsCommandLinesParameterConfigsColoursAndAutoFill()
        {
            var store = NewStore();
            // The platform is fixed to Windows before any URI is read, because the expected URIs
            // use the Windows form with quoted paths joined by an ampersand.
            store.Platform = Platforms.Windows;
            var document = store.CreateNewDallaRex();
            var task = Add<RoyalCommandTask>(store, document, RoyalCommandTask.ObjectTypeName, "Task");
            task.CommandLine = "a.exe";
            task.Arguments = "-v";
            task.WorkingDirectory = @"C:\x";
            var app = Add<RoyalAppConnection>(store, document, RoyalAppConnection.ObjectTypeName, "App");
            app.Command = "app.exe";
            app.Arguments = "-v 2";
            // Worked example: WorkingDirectory C:\x, CommandLine a.exe and Arguments -v give cd
            // "C:\x" & "a.exe" -v; the app connection has no working directory, so its URI is only
            // the quoted command followed by its arguments.
            Assert.Equal("cd \"C:\\x\" & \"a.exe\" -v", task.GetDisplayRow().URI);
            Assert.Equal("\"app.exe\" -v 2", app.GetDisplayRow().URI);

            var powerShell = Add<RoyalPowerShellConnection>(store, document, RoyalPowerShellConnection.ObjectTypeName, "PS");
            var config = new RoyalPowerShellConnection.ParamConfig();
            config.ParamConfigItems.Add(new RoyalPowerShellConnection.ParamConfigItem { ParameterName = "Name", Value = "$Name$", TestValue = "x" });
            powerShell.SetParameterConfig(config);
            // Round trip: Parameters holds exactly the string GetParamConfigString makes from the
            // same config, and reading it back through GetParamterConfig yields one item with its
            // name, value and test value kept.
            Assert.Equal(RoyalPowerShellConnection.GetParamConfigString(config), powerShell.Parameters);
            var item = Assert.Single(powerShell.GetParamterConfig().ParamConfigItems);
            Assert.Equal(("Name", "$Name$", "x"), (item.ParameterName, item.Value, item.TestValue));
            powerShell.CustomPalette12Red = "#FF0000";
            // A new PowerShell connection's TextColor resolves to #CCCCCC, while palette index 12
            // returns the value just written to CustomPalette12Red.
            Assert.Equal(("#CCCCCC", "#FF0000"), (powerShell.GetCustomColor(powerShell.TextColor), powerShell.GetCustomColor(12)));

            var credential = Add<RoyalCredential>(store, document, RoyalCredential.ObjectTypeName, "Login");
            credential.AutoFillMapping = new[] { "user=$EffectiveUsername$" };
            credential.AutoFillDelay = 500;
            credential.RetryAutoFillUntilSuccess = true;
            var web = Add<RoyalWebConnection>(store, document, RoyalWebConnection.ObjectTypeName, "Web");
            // Static credential mode with CredentialId pointing at the credential makes the
            // credential supply the mappings; the web connection has none of its own, so both
            // found and source are the credential and the delay and retry flag are the
            // credential's too.
            web.CredentialMode = RoyalConnection.CREDENTIAL_MODE_STATIC;
            web.CredentialId = credential.ID;
            var info = new CredentialInfo("user", "secret", string.Empty, string.Empty, credential.ID);
            Assert.Equal(new[] { "user=$EffectiveUsername$" }, web.GetAutoFillMappings(out var found, out var source, info));
            Assert.Equal((credential, credential), (found, source));
            Assert.Equal((500, true), (web.GetAutoFillDelay(info), web.GetRetryAutoFillUntilSuccess(info)));
            // The HasAutoFill column reads Yes here even though the mappings come only from the
            // linked credential.
            Assert.Equal("Yes", web.GetDisplayRow().HasAutoFill);
        }

        [Fact]
        public void CommandLinesFollowThePlatformAndOwnAutoFillMappingsWin()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var task = Add<RoyalCommandTask>(store, document, RoyalCommandTask.ObjectTypeName, "Task");
            // Only the OSX fields are filled, and the platform is switched after the objects are
            // set up, so the argument-free ToClipboardString uses the store's platform at call
            // time.
            task.CommandLineOSX = "ls";
            task.ArgumentsOSX = "-l";
            task.WorkingDirectoryOSX = "/tmp";
            var app = Add<RoyalAppConnection>(store, document, RoyalAppConnection.ObjectTypeName, "App");
            app.Command = "app.exe";
            store.Platform = Platforms.OSX;
            // Worked example: /tmp, ls and -l give cd /tmp; ls -l, unquoted and joined by a
            // semicolon; the app has only its Windows Command, so it is empty on OSX but quoted
            // when Windows is asked for, and the task has no Linux fields, so Linux gives an empty
            // string.
            Assert.Equal("cd /tmp; ls -l", task.ToClipboardString());
            Assert.Equal(string.Empty, app.ToClipboardString());
            Assert.Equal("\"app.exe\"", app.ToClipboardString(Platforms.Windows));
            Assert.Equal(string.Empty, task.ToClipboardString(Platforms.Linux));

            var powerShell = Add<RoyalPowerShellConnection>(store, document, RoyalPowerShellConnection.ObjectTypeName, "PS");
            // An empty config gives an empty Parameters string and no items, and palette index 16
            // yields null.
            powerShell.SetParameterConfig(new RoyalPowerShellConnection.ParamConfig());
            Assert.Equal(string.Empty, powerShell.Parameters);
            Assert.Empty(powerShell.GetParamterConfig().ParamConfigItems);
            Assert.Null(powerShell.GetCustomColor(16));

            var credential = Add<RoyalCredential>(store, document, RoyalCredential.ObjectTypeName, "Login");
            credential.AutoFillMapping = new[] { "user=x" };
            credential.AutoFillDelay = 500;
            var web = Add<RoyalWebConnection>(store, document, RoyalWebConnection.ObjectTypeName, "Web");
            // The web connection has no credential mode or ID set here; the credential is reached
            // only through the ID carried in info, as the found result shows.
            var info = new CredentialInfo("user", "secret", string.Empty, string.Empty, credential.ID);
            // Entries that are blank or whitespace do not count as fields, so the connection
            // reports no auto-fill of its own and its row shows No.
            web.AutoFillMappingX = new[] { " ", "" };
            Assert.False(web.HasAutoFillFields);
            Assert.Equal("No", web.GetDisplayRow().HasAutoFill);
            // One non-blank entry makes the connection's own mappings win: only that entry is
            // returned with the empty one dropped, source becomes the web connection while found
            // stays the credential, and the delay is 200 rather than the credential's 500.
            web.AutoFillMappingX = new[] { "", "pass=$EffectivePassword$" };
            Assert.True(web.HasAutoFillFields);
            Assert.Equal(new[] { "pass=$EffectivePassword$" }, web.GetAutoFillMappings(out var found, out var source, info));
            Assert.Equal((credential, web), (found, source));
            Assert.Equal(200, web.GetAutoFillDelay(info));
            // Setting the own mappings to null falls back to the credential's mapping and its 500
            // delay.
            web.AutoFillMappingX = null;
            Assert.Equal(new[] { "user=x" }, web.GetAutoFillMappings(out found, out source, info));
            Assert.Equal(500, web.GetAutoFillDelay(info));
        }

        /// <summary>
        /// Minimal retriever whose object list is the context folder's GetChildren(false), so
        /// Retrieve reports the objects held in the folder passed to the constructor.
        /// </summary>
        private sealed class FolderRetriever : RoyalObjectDashboardItemRetrieverBase
        {
            public FolderRetriever(RoyalBase contextObject) : base(contextObject) { }
            protected override IEnumerable<RoyalBase> GetRoyalObjectList(RoyalBase contextObject) => ((RoyalFolder)contextObject).GetChildren(false);
        }

        [Fact]
        public void ListsRowsThroughFoldersAndARetriever()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex("Doc");
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Servers");
            var connection = Add<RoyalRDSConnection>(store, folder, RoyalRDSConnection.ObjectTypeName, "Server");
            connection.URI = "host";
            var credential = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Login");
            credential.UserName = "alice";

            // The recursive listing walks into the Servers folder, giving rows in insertion order;
            // false gives a single row here, and passing 2 as the second argument gives two rows.
            var rows = document.FolderObjectsAsDisplayRowList(true);
            Assert.Equal(new[] { "Servers", "Server", "Login" }, rows.Select(r => r.Name));
            Assert.Equal(new[] { "Folder", "Remote Desktop Connection", "Credential" }, rows.Select(r => r.ObjectType));
            // Path joins the document and folder names with a slash, and the RDS row shows Port
            // 3389 although no port was set on the connection.
            Assert.Equal(("host", "3389", "Doc/Servers", "alice"), (rows[1].URI, rows[1].Port, rows[1].Path, rows[2].UserName));
            Assert.Equal(connection.ID.ToString(), rows[1].ID);
            Assert.Single(document.FolderObjectsAsDisplayRowList(false));
            Assert.Equal(2, document.FolderObjectsAsDisplayRowList(true, 2).Count);

            var all = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "All");
            // One object of each listed type name is added to its own folder, and the listing must
            // return them in insertion order with each row's ObjectType equal to the object's
            // ObjectTypeFull.
            var objects = new[]
            {
                "RoyalSSHConnection", "RoyalVNCConnection", "RoyalWebConnection", "RoyalFileTransferConnection", "RoyalAppConnection",
                "RoyalPowerShellConnection", "RoyalTeamViewerConnection", "RoyalVMwareConnection", "RoyalHyperVConnection", "RoyalProxmoxConnection",
                "RoyalPerformanceConnection", "RoyalTerminalServicesConnection", "RoyalWindowsEventsConnection", "RoyalWindowsProcessesConnection",
                "RoyalWindowsServicesConnection", "RoyalDynamicCredential", "RoyalCommandTask", "RoyalKeySequenceTask", "RoyalRDSGateway",
                "RoyalSecureGateway", "RoyalAzureBastionGateway", "RoyalManagementEndpoint", "RoyalToDo", "RoyalLink", "RoyalInformation",
                "RoyalCrashReport", "RoyalDynamicFolder", "RoyalConfigElement",
            }.Select(typeName => Add<RoyalBase>(store, all, typeName, typeName)).ToList();
            Assert.Equal(objects.Select(o => (o.Name, o.ObjectTypeFull)), all.FolderObjectsAsDisplayRowList(true).Select(r => (r.Name, r.ObjectType)));

            // FilterObject does not narrow the synchronous result here: both children are still
            // returned, and the async result hands the same filter object back in its event args.
            using var retriever = new FolderRetriever(folder) { FilterObject = connection };
            Assert.Equal(new[] { "Server", "Login" }, retriever.Retrieve().DisplayRows.Select(r => r.Name));
            // The TaskCompletionSource turns the DataRetrieved event into something the test can
            // wait on; TrySetResult ignores any later raise, and the ten-second wait keeps a
            // missing event from hanging the run.
            var done = new TaskCompletionSource<RoyalObjectDashboardItemRetrieverEventArgs>();
            retriever.DataRetrieved += (s, e) => done.TrySetResult(e);
            retriever.RetrieveAsync();
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "Server", "Login" }, done.Task.Result.Data.DisplayRows.Select(r => r.Name));
            Assert.Same(connection, done.Task.Result.FilterObject);
            Assert.Null(done.Task.Result.Error);
        }

        [Fact]
        public void RowListsSkipSettingsEmptyAdHocFoldersAndTheInsideOfDefaultSettings()
        {
            var store = NewStore();
            var template = Add<RoyalFolder>(store, store.DefaultSettingsFolder, RoyalFolder.ObjectTypeName, "Template");
            // Marking the folder as a default setting makes the listing show it but not the
            // connection inside it, as the next assertion expects.
            template.SpecialUsage = ObjectSpecialUsages.DefaultSetting;
            Add<RoyalRDSConnection>(store, template, RoyalRDSConnection.ObjectTypeName, "Inside");

            // The ad hoc folder is absent from this listing while it is empty and appears, even in
            // the non-recursive listing, once it holds an object.
            Assert.Equal(new[] { store.DefaultSettingsFolder.Name, "Template" }, store.ApplicationDocument.FolderObjectsAsDisplayRowList(true).Select(r => r.Name));
            Add<RoyalSSHConnection>(store, store.AdHocFolder, RoyalSSHConnection.ObjectTypeName, "AdHoc");
            Assert.Equal(new[] { store.DefaultSettingsFolder.Name, store.AdHocFolder.Name }, store.ApplicationDocument.FolderObjectsAsDisplayRowList(false).Select(r => r.Name));
        }

        [Fact]
        public void ASelectionMixingDocumentsFoldersAndConnectionsIsSummarisedWhateverItsOrder()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex("Doc");
            // A lockdown password hash plus the read-only feature flag makes objects in this
            // document count as lockdown read-only in the selection summary below.
            document.LockdownPasswordHash = document.SecurityInterface.GetPasswordHash("lock");
            document.LockdownFeatures = new Dictionary<string, string> { { nameof(SecurityFeatures.LockdownReadOnlyEnabled), "1" } };
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Servers");
            var connection = Add<RoyalSSHConnection>(store, folder, RoyalSSHConnection.ObjectTypeName, "Server");
            connection.Connect();

            // The list order is mixed on purpose for the test name's claim; FirstObject follows
            // list order, so the connection comes first.
            var info = new RoyalObjectSelectionInfo(new List<RoyalBase> { connection, document, store.ApplicationDocument, store.AdHocFolder, folder });
            Assert.Equal((connection, false, false, false, false), (info.FirstObject, info.IsSingleObject, info.AllSameType, info.AllConnections, info.AllFolders));
            // With one connected connection, at least one connected and all connected are true
            // while at least one disconnected is false.
            Assert.Equal((true, true, false, true), (info.AtLeastOneConnection, info.AtLeastOneConnectedConnection, info.AtLeastOneDisconnectedConnection, info.AllConnectionsConnected));
            Assert.Equal((true, true, true, true), (info.AtLeastOneDocument, info.AtLeastOneApplicationDocument, info.AtLeastOneImmutableFolder, info.AtLeastOneAdHoc));
            Assert.Equal((true, true, false), (info.AtLeastOneReadOnlyObjectOfAnyKind, info.AtLeastOneLockdownReadOnlyObject, info.AtLeastOneLockdownHidePasswordsObject));

            var open = Add<RoyalToDo>(store, document, RoyalToDo.ObjectTypeName, "Open");
            var done = Add<RoyalToDo>(store, document, RoyalToDo.ObjectTypeName, "Done");
            done.Status = RoyalToDoStatus.CompletedStatus;
            // After the matching lockdown password is set, the summary of the to-dos in this
            // document reports no read-only object.
            document.LockdownPassword = "lock";
            // Assigning Selection recomputes every flag: both to-dos share a type, and with one
            // completed neither AllToDosCompleted nor NoToDosCompleted holds.
            info.Selection = new List<RoyalBase> { open, done };
            Assert.Equal((true, true, false, false), (info.AllSameType, info.AtLeastOneToDo, info.AllToDosCompleted, info.NoToDosCompleted));
            Assert.Equal((false, false, false), (info.AtLeastOneConnection, info.AtLeastOneDocument, info.AtLeastOneReadOnlyObjectOfAnyKind));
        }

        [Fact]
        public void ApplicationSettingsKeepTheMRUGeneratorHiddenTypesTrustFieldNamesAndSort()
        {
            var options = NewStore().Options;
            // AdHocMRU and MRUAdHoc read the same entries, so an item added to one shows in the
            // other.
            options.AdHocMRU.Add("host1");
            Assert.Equal(new[] { "host1" }, options.MRUAdHoc);

            // PasswordGeneratorLength reads the Length of the assigned settings, and
            // IncludeDigits, not set, stays false.
            options.PasswordGeneratorSettings = new RoyalPasswordGeneratorSettings { Length = 20, IncludeSymbols = true };
            Assert.Equal((20, true, false), (options.PasswordGeneratorLength, options.PasswordGeneratorSettings.IncludeSymbols, options.PasswordGeneratorSettings.IncludeDigits));

            options.SetObjectTypeHidden(RoyalToDo.ObjectTypeName, true);
            // Hiding the same type twice still stores a single entry.
            options.SetObjectTypeHidden(RoyalToDo.ObjectTypeName, true);
            Assert.True(options.IsObjectTypeHidden(RoyalToDo.ObjectTypeName));
            Assert.Single(options.HiddenObjectTypes);
            options.SetObjectTypeHidden(RoyalToDo.ObjectTypeName, false);
            Assert.False(options.IsObjectTypeHidden(RoyalToDo.ObjectTypeName));

            var instance = Guid.NewGuid();
            // Trust is three-valued: null before any setting, false stored as the ID followed by
            // :False, and setting null removes the entry again.
            Assert.Null(options.IsBrowserExtensionInstanceIDTrusted(instance));
            options.SetBrowserExtensionInstanceIDTrusted(instance, false);
            Assert.False(options.IsBrowserExtensionInstanceIDTrusted(instance));
            Assert.Equal(new[] { instance + ":False" }, options.PMInstanceIDTrust);
            options.SetBrowserExtensionInstanceIDTrusted(instance, null);
            Assert.Null(options.IsBrowserExtensionInstanceIDTrusted(instance));

            options.SetCustomFieldName(20, "Rack");
            // An unnamed custom field index returns an empty string rather than null, and the
            // default sort is object type then name.
            Assert.Equal(("Rack", string.Empty), (options.GetCustomFieldName(20), options.GetCustomFieldName(21)));
            Assert.Equal((RoyalStore.SortCriteria.ObjectType, RoyalStore.SortCriteria.Name), (options.SortDefaultCriteria.SortCriteria1, options.SortDefaultCriteria.SortCriteria2));
        }

        [Fact]
        public void TheAdHocMRUKeepsTheNewestFirstWithinItsCapacity()
        {
            var options = NewStore().Options;
            // Worked trace: four entries with capacity 3 keep a, b, c; adding c moves it to the
            // front without a duplicate; adding e goes first and drops b; capacity 1 leaves only
            // e.
            options.MRUAdHoc = new[] { "a", "b", "c", "d" };
            options.MRUAdHocCount = 3;

            Assert.Equal(new[] { "a", "b", "c" }, options.AdHocMRU);
            options.AdHocMRU.Add("c");
            Assert.Equal(new[] { "c", "a", "b" }, options.MRUAdHoc);
            options.AdHocMRU.Add("e");
            Assert.Equal(new[] { "e", "c", "a" }, options.MRUAdHoc);
            options.SetAdHocMRUCapacity(1);
            Assert.Equal(new[] { "e" }, options.MRUAdHoc);
        }

        [Fact]
        public void ListsAndClearsDynamicFoldersAndFindsTheDocumentsOfAManagementEndpoint()
        {
            var store = NewStore();
            var local = store.CreateNewDallaRex("Local");
            var endpoint = Add<RoyalManagementEndpoint>(store, local, RoyalManagementEndpoint.ObjectTypeName, "Server");
            var reloads = Add<RoyalDynamicFolder>(store, local, RoyalDynamicFolder.ObjectTypeName, "Reloads");
            // Only the dynamic folder with AutoReloadContents set is listed by
            // GetAutoReloadDynamicFolderList.
            reloads.AutoReloadContents = true;
            Add<RoyalDynamicFolder>(store, local, RoyalDynamicFolder.ObjectTypeName, "Static");
            var remote = store.CreateNewDallaRex("Remote");
            // A file name of the form server:, the endpoint ID, a bar and a name links the remote
            // document to the endpoint, both from the document's side and in the endpoint's
            // document list.
            remote.FileName = $"server:{endpoint.ID}|Remote";

            Assert.Equal(new[] { reloads }, local.GetAutoReloadDynamicFolderList());
            Assert.Same(endpoint, remote.GetManagementEndpointFromFileName());
            Assert.Equal(new[] { remote }, endpoint.GetDallaRexs());

            var sub = Add<RoyalFolder>(store, reloads, RoyalFolder.ObjectTypeName, "Sub");
            var inner = Add<RoyalSSHConnection>(store, sub, RoyalSSHConnection.ObjectTypeName, "Inner");
            var deleted = new List<RoyalBase>();
            store.ObjectDeleted += (s, e) => deleted.Add(e.RoyalObject);
            // Clearing deletes the folder's direct child, so ObjectDeleted is raised for sub
            // alone; nothing stays even in the trashcan, the inner connection is gone from the
            // store, and sub is not kept in the deleted history.
            reloads.ClearDynamicFolder();
            Assert.Equal(new RoyalBase[] { sub }, deleted);
            Assert.Empty(reloads.GetChildren(true, ObjectScopes.IncludeTrashcan));
            Assert.Null(store.GetObjectByID(inner.ID, ObjectScopes.IncludeTrashcan));
            Assert.False(local.IsObjectIdInDeletedHistory(sub.ID));
        }

        [Fact]
        public void AFileNameThatNamesNoOpenEndpointGivesNoEndpoint()
        {
            var store = NewStore();
            var local = store.CreateNewDallaRex("Local");
            var endpoint = Add<RoyalManagementEndpoint>(store, local, RoyalManagementEndpoint.ObjectTypeName, "Server");
            var remote = store.CreateNewDallaRex("Remote");
            // An unknown ID in the server form gives no endpoint, and a file name holding the
            // endpoint's ID without that form gives none either, so the endpoint lists no
            // documents.
            remote.FileName = $"server:{Guid.NewGuid()}|Gone";
            local.FileName = $"{endpoint.ID}.rtsz";

            Assert.Null(remote.GetManagementEndpointFromFileName());
            Assert.Null(local.GetManagementEndpointFromFileName());
            Assert.Empty(endpoint.GetDallaRexs());
        }
    }
}
