using TaltaBex;
using TaltaBex.Utils;
using Xunit;

namespace TaltaBex.Tests
{
    public class CredentialTests
    {
        private static T Add<T>(RoyalStore store, RoyalFolder folder, string name) where T : RoyalBase
        {
            return StoreTests.Add<T>(store, folder, (string)typeof(T).GetField("ObjectTypeName").GetValue(null), name);
        }

        [Fact]
        public void J15_AssignsCredentialsAndListsWhereTheyAreUsed()
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, "Folder");
            var credential = Add<RoyalCredential>(store, folder, "Admin");
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");
            var commandTask = Add<RoyalCommandTask>(store, folder, "Command");
            var keySequence = Add<RoyalKeySequenceTask>(store, folder, "Keys");
            var rdsGateway = Add<RoyalRDSGateway>(store, folder, "RD Gateway");
            var secureGateway = Add<RoyalSecureGateway>(store, folder, "Secure Gateway");
            var bastion = Add<RoyalAzureBastionGateway>(store, folder, "Bastion");
            var endpoint = Add<RoyalManagementEndpoint>(store, folder, "Endpoint");

            foreach (var target in new RoyalBase[] { connection, commandTask, keySequence, rdsGateway, secureGateway, bastion, endpoint })
            {
                Assert.True(target.CanAssignObject(credential), target.ObjectType);
                Assert.False(target.CanAssignObject(commandTask), target.ObjectType);
                Assert.True(target.AssignObject(credential), target.ObjectType);
            }

            Assert.Equal(new RoyalBase[] { connection, commandTask, keySequence, rdsGateway, secureGateway, endpoint }, credential.GetAssignedObjectList());
            Assert.Equal("", connection.EffectiveUsername);

            connection.PreConnectTaskMode = (int)TaskUsageMode.AssignedByID;
            connection.PreConnectTaskId = commandTask.ID;
            connection.KeySequenceEnabled = true;
            connection.KeySequenceMode = (int)KeySequenceUsageMode.AssignedByName;
            connection.KeySequenceName = "Keys";
            connection.RDSGatewayID = rdsGateway.ID;
            connection.SecureGatewayID = secureGateway.ID;
            connection.ManagementEndpointID = endpoint.ID;
            Assert.Equal(new RoyalBase[] { connection }, commandTask.GetAssignedObjectList());
            Assert.Equal(new RoyalBase[] { connection }, keySequence.GetAssignedObjectList());
            Assert.Equal(new RoyalBase[] { connection }, rdsGateway.GetAssignedObjectList());
            Assert.Equal(new RoyalBase[] { connection }, secureGateway.GetAssignedObjectList());
            Assert.Equal(new RoyalBase[] { connection }, endpoint.GetAssignedObjectList());
            Assert.Equal("Command", connection.EffectiveConnectTaskName);
            Assert.Equal("Keys", connection.EffectiveKeySequenceTaskName);
            Assert.Equal("Secure Gateway", connection.EffectiveSecureGatewayName);
        }
    
        private class Localizer : IReplacementTokenLocalizer
        {
            public string Localize(string stringToLocalize) => "L:" + stringToLocalize;
        }

        private class Images : IReplacementTokenImageAccessor
        {
            private class Image : IReplacementTokenImage
            {
                public string Name;
            }

            public IReplacementTokenImage UserImage { get; } = new Image { Name = "user" };
            public IReplacementTokenImage PasswordImage { get; } = new Image { Name = "password" };
            public IReplacementTokenImage GetImageForRoyalObjectType(Type royalObjectType) => new Image { Name = royalObjectType.Name };
        }

        private static IEnumerable<IReplacementToken> Flatten(IEnumerable<IReplacementToken> tokens) => tokens.SelectMany(t => new[] { t }.Concat(Flatten(t.Children)));

        [Fact]
        public void J17_BuildsTheTokenTreeOverALiveStore()
        {
            var store = StoreTests.NewStore();
            store.Options.CustomFieldName2 = "Cost centre";
            var template = Add<RoyalRDSConnection>(store, store.DefaultSettingsFolder, "Default RDP");
            var builder = new RoyalReplacementTokenTreeBuilder(new RoyalReplacementTokenFactory(), new Localizer(), new Images());

            var tokens = builder.GetReplacementTokens(store).ToList();
            var all = Flatten(tokens).ToList();
            Assert.Equal("L:URI (Host or URL)", tokens[0].DisplayName);
            Assert.Equal("$URI$", tokens[0].Token);
            Assert.Contains(all, t => t.Token == "$EffectiveUsername$" && t.Image == new Images().UserImage || t.Token == "$EffectivePassword$");
            var customFields = tokens.Single(t => t.DisplayName == "L:Custom Fields");
            Assert.Contains(customFields.Children, t => t.DisplayName == "L:Cost centre" && t.Token == "$CustomField2$");
            Assert.Contains(customFields.Children, t => t.DisplayName == "L:L:Custom Field 3" && t.Token == "$CustomField3$");
            var rdp = tokens.Last();
            Assert.Equal("L:" + template.ObjectTypeShort, rdp.DisplayName);
            Assert.Contains(Flatten(rdp.Children), t => t.Token == "$RDPPort$");
            Assert.True(tokens.Count(t => t.IsSeparator) >= 3);

            var dynamicTokens = Flatten(builder.GetReplacementTokensForDynamicFolder(store, true)).ToList();
            Assert.Equal("$DynamicCredential.EffectiveID$", dynamicTokens[0].Token);
            Assert.Contains(dynamicTokens, t => t.Token == "$Target.RDPPort$");
            var keyTokens = builder.GetReplacementTokensForKeySequenceTask(store).ToList();
            Assert.Equal("{WAIT:5000}", keyTokens[0].Token);
            var credential = Add<RoyalCredential>(store, store.CreateNewDallaRex(), "Admin");
            var autoFill = Flatten(builder.GetReplacementTokensForCredentialAutoFill(credential)).ToList();
            Assert.Contains(autoFill, t => t.Token == "$this.UserName$");
            Assert.Contains(autoFill, t => t.Token == "$this.CustomProperty.AlphanumericTitleWithoutSpaces$");
            Assert.Contains(Flatten(builder.GetBasicReplacementTokens(store)), t => t.Token == "$Clipboard$");
        }

        private class Clipboard : IClipboardService
        {
            public string GetClipboardText() => "copied";
        }

        private class Totp : ITotpService
        {
            public void RefreshMfaCode(CredentialInfo credentialInfo, bool force = false) => credentialInfo.SetMfaCode(force ? "654321" : "000000", true);
        }

        [Fact]
        public void J16_ResolvesTokensOnLiveObjects()
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, "Folder");
            var credential = Add<RoyalCredential>(store, folder, "Admin");
            credential.UserName = @"CORP\admin";
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");
            connection.URI = "web01";
            connection.AssignObject(credential);
            Environment.SetEnvironmentVariable("TALTABEX_TEST", "env value");

            Assert.Equal(@"web01 CORP\admin CORP admin " + DateTime.Now.Year + " env value $$ $URI$ $NoSuch$ $",
                store.ReplacementTokenResolver.ResolveTokens("$URI$ $EffectiveUsername$ $EffectiveUserdomain$ $EffectiveUsernameWithoutDomain$ $DateTime.yyyy$ $Env.TALTABEX_TEST$ $$$$ $U\u200bRI$ $NoSuch$ $$", connection));
            Assert.Equal("Server/Admin/$Name$", store.ReplacementTokenResolver.ResolveTokens("$Name$/$this.Name$/$Target.Name$", connection, null, credential, null));

            var effective = new CredentialInfo("typed", "", "", "", Guid.Empty);
            effective.SetMfaCode("123456", true);
            var resolver = new StoreReplacementTokenResolver(store, new Clipboard(), new Totp());
            Assert.Equal("typed copied 654321 5", resolver.ResolveTokens("$EffectiveUsername$ $Clipboard$ $MfaCode$ $MfaCode[1]$", connection, effective, null, null));
            Assert.Equal("$Clipboard$", store.ReplacementTokenResolver.ResolveTokens("$Clipboard$", connection));

            var dynamicFolder = Add<RoyalDynamicFolder>(store, document, "Dynamic");
            var dynamicCredential = Add<RoyalDynamicCredential>(store, dynamicFolder, "Dyn");
            Assert.Equal("Dynamic Dyn Server " + dynamicCredential.ID,
                resolver.ResolveDynamicCredentialTokens("$Name$ $DynamicCredential.Name$ $Target.Name$ $DynamicCredential.EffectiveID$", dynamicFolder, dynamicCredential, connection, null));
        }
    }
}
