using TaltaBex;
using Xunit;
using static TaltaBex.Tests.StoreTests;

namespace TaltaBex.Tests
{
    public class SurfaceTests
    {
        [Fact]
        public void J19_ConnectAndDisconnectSetTheStateAndRaiseTheStoreEvents()
        {
            var store = NewStore();
            var connection = Add<RoyalRDSConnection>(store, store.CreateNewDallaRex(), RoyalRDSConnection.ObjectTypeName, "Server");
            var seen = new List<string>();
            store.ObjectConnected += (s, e) => seen.Add($"connected {e.RoyalObject.Name} {connection.IsConnected} {connection.GetDisplayRow().IsConnected}");
            store.ObjectDisconnected += (s, e) => seen.Add($"disconnected {e.RoyalObject.Name} {connection.IsConnected} {connection.GetDisplayRow().IsConnected}");

            connection.Connect();
            var started = connection.StartTime;
            connection.Disconnect();

            Assert.Equal(new[] { "connected Server True Yes", "disconnected Server False No" }, seen);
            Assert.NotEqual(default, started);
            Assert.Equal(started, connection.StartTime);
            Assert.True(connection.EndTime >= started);
        }

        [Fact]
        public void J20_BuildsCommandLinesParameterConfigsColoursAndAutoFill()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex();
            var task = Add<RoyalCommandTask>(store, document, RoyalCommandTask.ObjectTypeName, "Task");
            task.CommandLine = "a.exe";
            task.Arguments = "-v";
            task.WorkingDirectory = @"C:\x";
            task.CommandLineOSX = "ls";
            task.ArgumentsOSX = "-l";
            task.WorkingDirectoryOSX = "/tmp";
            var app = Add<RoyalAppConnection>(store, document, RoyalAppConnection.ObjectTypeName, "App");
            app.Command = "app.exe";
            app.Arguments = "-v 2";

            store.Platform = Platforms.Windows;
            Assert.Equal("cd \"C:\\x\" & \"a.exe\" -v", task.GetDisplayRow().URI);
            Assert.Equal("\"app.exe\" -v 2", app.GetDisplayRow().URI);
            store.Platform = Platforms.OSX;
            Assert.Equal("cd /tmp; ls -l", task.ToClipboardString());
            Assert.Equal(string.Empty, app.ToClipboardString());
            Assert.Equal("\"app.exe\" -v 2", app.ToClipboardString(Platforms.Windows));
            Assert.Equal(string.Empty, task.ToClipboardString(Platforms.Linux));

            var powerShell = Add<RoyalPowerShellConnection>(store, document, RoyalPowerShellConnection.ObjectTypeName, "PS");
            var config = new RoyalPowerShellConnection.ParamConfig();
            config.ParamConfigItems.Add(new RoyalPowerShellConnection.ParamConfigItem { ParameterName = "Name", Value = "$Name$", TestValue = "x" });
            powerShell.SetParameterConfig(config);
            Assert.Equal(powerShell.Parameters, RoyalPowerShellConnection.GetParamConfigString(config));
            var item = Assert.Single(powerShell.GetParamterConfig().ParamConfigItems);
            Assert.Equal(("Name", "$Name$", "x"), (item.ParameterName, item.Value, item.TestValue));
            powerShell.SetParameterConfig(new RoyalPowerShellConnection.ParamConfig());
            Assert.Equal(string.Empty, powerShell.Parameters);
            Assert.Empty(powerShell.GetParamterConfig().ParamConfigItems);
            powerShell.CustomPalette12Red = "#FF0000";
            Assert.Equal(("#CCCCCC", "#FF0000", null), (powerShell.GetCustomColor(powerShell.TextColor), powerShell.GetCustomColor(12), powerShell.GetCustomColor(16)));

            var credential = Add<RoyalCredential>(store, document, RoyalCredential.ObjectTypeName, "Login");
            credential.AutoFillMapping = new[] { "user=$EffectiveUsername$" };
            credential.AutoFillDelay = 500;
            credential.RetryAutoFillUntilSuccess = true;
            var web = Add<RoyalWebConnection>(store, document, RoyalWebConnection.ObjectTypeName, "Web");
            web.AutoFillMappingX = new[] { " ", "" };
            var info = new CredentialInfo("user", "secret", string.Empty, string.Empty, credential.ID);
            Assert.False(web.HasAutoFillFields);
            Assert.Equal(new[] { "user=$EffectiveUsername$" }, web.GetAutoFillMappings(out var found, out var source, info));
            Assert.Same(credential, found);
            Assert.Same(credential, source);
            Assert.Equal((500, true), (web.GetAutoFillDelay(info), web.GetRetryAutoFillUntilSuccess(info)));
            web.CredentialMode = RoyalConnection.CREDENTIAL_MODE_STATIC;
            web.CredentialId = credential.ID;
            Assert.Equal("Yes", web.GetDisplayRow().HasAutoFill);

            web.AutoFillMappingX = new[] { "", "pass=$EffectivePassword$" };
            Assert.True(web.HasAutoFillFields);
            Assert.Equal(new[] { "pass=$EffectivePassword$" }, web.GetAutoFillMappings(out _, out source, info));
            Assert.Same(web, source);
            Assert.Equal((200, false), (web.GetAutoFillDelay(info), web.GetRetryAutoFillUntilSuccess(info)));
        }

        private sealed class FolderRetriever : RoyalObjectDashboardItemRetrieverBase
        {
            public FolderRetriever(RoyalBase contextObject) : base(contextObject) { }
            protected override IEnumerable<RoyalBase> GetRoyalObjectList(RoyalBase contextObject) => ((RoyalFolder)contextObject).GetChildren(false);
        }

        [Fact]
        public void J21_ListsRowsThroughFoldersAndARetriever()
        {
            var store = NewStore();
            var document = store.CreateNewDallaRex("Doc");
            var folder = Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Servers");
            var connection = Add<RoyalRDSConnection>(store, folder, RoyalRDSConnection.ObjectTypeName, "Server");
            connection.URI = "host";
            var credential = Add<RoyalCredential>(store, folder, RoyalCredential.ObjectTypeName, "Login");
            credential.UserName = "alice";

            var rows = document.FolderObjectsAsDisplayRowList(true);
            Assert.Equal(new[] { "Servers", "Server", "Login" }, rows.Select(r => r.Name));
            Assert.Equal(new[] { "Folder", "Remote Desktop Connection", "Credential" }, rows.Select(r => r.ObjectType));
            Assert.Equal(("host", "3389", "Doc/Servers", "alice"), (rows[1].URI, rows[1].Port, rows[1].Path, rows[2].UserName));
            Assert.Equal(connection.ID.ToString(), rows[1].ID);
            Assert.Single(document.FolderObjectsAsDisplayRowList(false));
            Assert.Equal(2, document.FolderObjectsAsDisplayRowList(true, 2).Count);

            using var retriever = new FolderRetriever(folder) { FilterObject = connection };
            Assert.Equal(new[] { "Server", "Login" }, retriever.Retrieve().DisplayRows.Select(r => r.Name));
            var done = new TaskCompletionSource<RoyalObjectDashboardItemRetrieverEventArgs>();
            retriever.DataRetrieved += (s, e) => done.TrySetResult(e);
            retriever.RetrieveAsync();
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "Server", "Login" }, done.Task.Result.Data.DisplayRows.Select(r => r.Name));
            Assert.Same(connection, done.Task.Result.FilterObject);
            Assert.Null(done.Task.Result.Error);
        }

        [Fact]
        public void J22_ApplicationSettingsKeepTheMRUGeneratorHiddenTypesTrustFieldNamesAndSort()
        {
            var store = NewStore();
            var options = store.Options;
            options.MRUAdHoc = new[] { "a", "b" };
            options.MRUAdHocCount = 3;

            options.AdHocMRU.Add("c");
            options.AdHocMRU.Add("a");
            Assert.Equal(new[] { "a", "c", "b" }, options.MRUAdHoc);
            options.AdHocMRU.Add("d");
            Assert.Equal(new[] { "d", "a", "c" }, options.MRUAdHoc);
            options.SetAdHocMRUCapacity(1);
            Assert.Equal(new[] { "d" }, options.MRUAdHoc);

            options.PasswordGeneratorSettings = new RoyalPasswordGeneratorSettings { Length = 20, IncludeSymbols = true };
            Assert.Equal((20, true, false), (options.PasswordGeneratorLength, options.PasswordGeneratorSettings.IncludeSymbols, options.PasswordGeneratorSettings.IncludeDigits));

            options.SetObjectTypeHidden(RoyalToDo.ObjectTypeName, true);
            options.SetObjectTypeHidden(RoyalToDo.ObjectTypeName, true);
            Assert.True(options.IsObjectTypeHidden(RoyalToDo.ObjectTypeName));
            Assert.Single(options.HiddenObjectTypes);
            options.SetObjectTypeHidden(RoyalToDo.ObjectTypeName, false);
            Assert.False(options.IsObjectTypeHidden(RoyalToDo.ObjectTypeName));

            var instance = Guid.NewGuid();
            Assert.Null(options.IsBrowserExtensionInstanceIDTrusted(instance));
            options.SetBrowserExtensionInstanceIDTrusted(instance, false);
            Assert.False(options.IsBrowserExtensionInstanceIDTrusted(instance));
            Assert.Equal(new[] { instance + ":False" }, options.PMInstanceIDTrust);
            options.SetBrowserExtensionInstanceIDTrusted(instance, null);
            Assert.Null(options.IsBrowserExtensionInstanceIDTrusted(instance));

            options.SetCustomFieldName(20, "Rack");
            Assert.Equal(("Rack", string.Empty), (options.GetCustomFieldName(20), options.GetCustomFieldName(21)));
            Assert.Equal(RoyalStore.SortCriteria.ObjectType, options.SortDefaultCriteria.SortCriteria1);
        }

        [Fact]
        public void J23_ReloadListsDynamicFoldersAndFindsTheDocumentsOfAManagementEndpoint()
        {
            var store = NewStore();
            var local = store.CreateNewDallaRex("Local");
            var endpoint = Add<RoyalManagementEndpoint>(store, local, RoyalManagementEndpoint.ObjectTypeName, "Server");
            var reloads = Add<RoyalDynamicFolder>(store, local, RoyalDynamicFolder.ObjectTypeName, "Reloads");
            reloads.AutoReloadContents = true;
            Add<RoyalDynamicFolder>(store, local, RoyalDynamicFolder.ObjectTypeName, "Static");
            var remote = store.CreateNewDallaRex("Remote");
            remote.FileName = $"server:{endpoint.ID}|Remote";

            Assert.Equal(new[] { reloads }, local.GetAutoReloadDynamicFolderList());
            Assert.Same(endpoint, remote.GetManagementEndpointFromFileName());
            Assert.Null(local.GetManagementEndpointFromFileName());
            Assert.Equal(new[] { remote }, endpoint.GetDallaRexs());

            remote.FileName = $"server:{Guid.NewGuid()}|Gone";
            Assert.Null(remote.GetManagementEndpointFromFileName());
            Assert.Empty(endpoint.GetDallaRexs());

            var sub = Add<RoyalFolder>(store, reloads, RoyalFolder.ObjectTypeName, "Sub");
            var inner = Add<RoyalSSHConnection>(store, sub, RoyalSSHConnection.ObjectTypeName, "Inner");
            var deleted = new List<RoyalBase>();
            store.ObjectDeleted += (s, e) => deleted.Add(e.RoyalObject);
            reloads.ClearDynamicFolder();
            Assert.Equal(new RoyalBase[] { sub }, deleted);
            Assert.Empty(reloads.GetChildren(true, ObjectScopes.IncludeTrashcan));
            Assert.Null(store.GetObjectByID(inner.ID, ObjectScopes.IncludeTrashcan));
            Assert.False(local.IsObjectIdInDeletedHistory(sub.ID));
        }
    }
}
