/*
 * Exercises a live store from end to end: how connections, gateways, proxies, endpoints and
 * dynamic credentials work out their effective credential, how credentials and tasks are assigned
 * and where they are listed as used, how replacement tokens resolve and how the token tree is
 * built, and how custom properties and images survive a save and reopen. Every test starts from
 * StoreTests.NewStore and adds objects through the local Add helper. Store events such as
 * MultipleCredentials and ResolveDynamicCredential are answered by lambdas that record what the
 * store asks and choose its answer.
 */
using TaltaBex;
using TaltaBex.Utils;
using Xunit;

namespace TaltaBex.Tests
{
    public class CredentialTests
    {
        /// <summary>
        /// Reads the type's static ObjectTypeName field by reflection, so every type passed here
        /// must declare a public static or const field of that name; otherwise GetField returns
        /// null and the call throws.
        /// </summary>
        private static T Add<T>(RoyalStore store, RoyalFolder folder, string name) where T : RoyalBase
        {
            return StoreTests.Add<T>(store, folder, (string)typeof(T).GetField("ObjectTypeName").GetValue(null), name);
        }

        /// <summary>
        /// Compares all four values as one tuple, so a failure shows every value at once; Canceled
        /// is always expected to be false here.
        /// </summary>
        private static void AssertCredential(CredentialInfo info, string username, string password, Guid id)
        {
            Assert.Equal((username, password, id, false), (info.Username, info.Password, info.CredentialID, info.Canceled));
        }

        [Fact]
        public async Task ResolvesEffectiveCredentialsOfEachKind()
        {
            var store = StoreTests.NewStore();
            var top = Add<RoyalFolder>(store, store.CreateNewDallaRex(), "Top");
            var sub = Add<RoyalFolder>(store, top, "Sub");
            var admin = Add<RoyalCredential>(store, top, "Admin");
            admin.UserName = @"CORP\admin";
            admin.Password = "secret";
            var connection = Add<RoyalRDSConnection>(store, sub, "Server");
            connection.CredentialOmitDomain = true;

            // Mode 2 takes the credential typed on the connection itself: CORP\me becomes "me"
            // because CredentialOmitDomain is set, and the ID stays Guid.Empty because no
            // credential object is involved.
            connection.CredentialMode = 2;
            connection.CredentialUsername = @"CORP\me";
            connection.CredentialPassword = "own";
            AssertCredential(connection.GetEffectiveCredential(), "me", "own", Guid.Empty);
            Assert.Equal("own", connection.EffectivePassword);

            // From the parent, through two folder levels.
            top.AssignObject(admin);
            // The assignment sits on the top folder, so both the sub folder and the connection
            // must inherit. The expected "admin" has lost its CORP prefix because the connection
            // omits the domain.
            sub.CredentialFromParent = true;
            connection.CredentialFromParent = true;
            AssertCredential(connection.GetEffectiveCredential(), "admin", "secret", admin.ID);
            Assert.Equal(("admin", "secret"), (connection.EffectiveUsername, connection.EffectivePassword));

            // By name, with the tokens in the name resolved against the connection first.
            connection.CredentialFromParent = false;
            connection.CredentialMode = 4;
            connection.CredentialName = "$Description$";
            // Worked example: the name $Description$ becomes "Admin" from the connection's own
            // Description, which matches the credential's name and so returns admin.
            connection.Description = "Admin";
            AssertCredential(connection.GetEffectiveCredential(), "admin", "secret", admin.ID);

            var gateway = Add<RoyalRDSGateway>(store, top, "Gateway");
            gateway.AssignObject(admin);
            // Gateway mode 1 takes the credential of the gateway named by RDSGatewayID. The
            // expected CORP\admin keeps its domain, so the connection's CredentialOmitDomain does
            // not reach the gateway credential.
            connection.GatewayMode = 1;
            connection.RDSGatewayID = gateway.ID;
            AssertCredential(await connection.GetEffectiveRdsGatewayCredential(null), @"CORP\admin", "secret", admin.ID);
            // In this mode the proxy reuses the credential passed in, which has already had its
            // domain removed, so "admin" comes back without CORP.
            connection.ProxyCredentialMode = RoyalConnection.CREDENTIAL_MODE_CONNECTION;
            AssertCredential(await connection.GetEffectiveProxyCredential(connection.GetEffectiveCredential()), "admin", "secret", admin.ID);

            var dynamicCredential = Add<RoyalDynamicCredential>(store, top, "Dynamic");
            // The handler names the result after the target object and takes the ID from
            // e.RoyalObject. The expected "resolved for Server" and dynamicCredential.ID show that
            // the target is the connection and the RoyalObject is the dynamic credential.
            store.ResolveDynamicCredential += (s, e) => e.ResolvedCredential = new CredentialInfo("resolved for " + e.DynamicCredentialTargetObject.Name, "pw", "", "", e.RoyalObject.ID);
            connection.AssignObject(dynamicCredential);
            // Only this awaited overload raises ResolveDynamicCredential; the plain call would not
            // reach the handler.
            AssertCredential(await connection.GetEffectiveCredential(false, "", true), "resolved for Server", "pw", dynamicCredential.ID);

            var web = Add<RoyalWebConnection>(store, top, "Web");
            // This mode takes the proxy user name and password stored on the web connection
            // itself, so no credential ID is expected.
            web.ProxyCredentialMode = RoyalConnection.CREDENTIAL_MODE_THIS_CONNECTION;
            web.ProxyUserName = "proxy";
            web.ProxyPassword = "proxy pw";
            AssertCredential(await web.GetEffectiveProxyCredential(null), "proxy", "proxy pw", Guid.Empty);
            var files = Add<RoyalFileTransferConnection>(store, top, "Files");
            // The dynamic proxy mode finds the credential by ProxyCredentialName. The files
            // connection never sets CredentialOmitDomain, so the domain stays in the result.
            files.ProxyCredentialMode = RoyalConnection.CREDENTIAL_MODE_DYNAMIC;
            files.ProxyCredentialName = "Admin";
            AssertCredential(await files.GetEffectiveProxyCredential(null), @"CORP\admin", "secret", admin.ID);

            var secureGateway = Add<RoyalSecureGateway>(store, top, "Secure Gateway");
            secureGateway.AssignObject(admin);
            AssertCredential(secureGateway.GetEffectiveCredential(), @"CORP\admin", "secret", admin.ID);
            var endpoint = Add<RoyalManagementEndpoint>(store, top, "Endpoint");
            endpoint.AssignObject(admin);
            AssertCredential(endpoint.GetEffectiveCredential(), @"CORP\admin", "secret", admin.ID);
            AssertCredential(endpoint.GetEffectiveSecureGatewayCredential(), @"CORP\admin", "secret", admin.ID);

            // With manual MFA entry on the Password property, ApplyMfaCode appends the code to the
            // password: "secret" and "123456" give "secret123456". With a private key held as
            // content, Keyfile stays empty and the key bytes come over into KeyContent.
            admin.MfaConfiguration = MfaOptions.ManualEntryRequired;
            admin.MfaProperty = MfaProperty.Password;
            admin.PrivateKeyMode = KeyOptions.Content;
            admin.PrivateKeyContent = new byte[] { 1, 2 };
            var withMfa = new CredentialInfo(admin);
            withMfa.SetMfaCode("123456", false);
            withMfa.ApplyMfaCode(admin);
            Assert.Equal(("secret123456", ""), (withMfa.Password, withMfa.Keyfile));
            Assert.Equal(new byte[] { 1, 2 }, withMfa.KeyContent);
        }

        [Fact]
        public async Task NameMatchesAndDynamicCredentialsPromptTheHost()
        {
            var store = StoreTests.NewStore();
            var folder = Add<RoyalFolder>(store, store.CreateNewDallaRex(), "Folder");
            // Two credentials share the name "Shared", so a lookup by name has to ask the host
            // which one to use.
            var first = Add<RoyalCredential>(store, folder, "Shared");
            var second = Add<RoyalCredential>(store, folder, "Shared");
            second.UserName = @"CORP\second";
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");
            connection.CredentialOmitDomain = true;
            connection.CredentialMode = 4;
            connection.CredentialName = "Shared";
            var prompts = new List<RoyalEventArgs>();
            // Each prompt is recorded. The handler picks the last offered ID, fills typed values
            // as well, and cancels only for an object named "Cancel".
            store.MultipleCredentials += (s, e) =>
            {
                prompts.Add(e);
                // When the list offered is empty, LastOrDefault gives Guid.Empty, which is the
                // case that lets the typed user name and password through.
                e.SelectedCredential = e.CredentialIDs.LastOrDefault();
                (e.SelectedUsername, e.SelectedPassword) = ("typed", "typed pw");
                e.Cancel = e.RoyalObject.Name == "Cancel";
            };

            // A credential was chosen, so the typed values are ignored. The result is second's
            // user name without the domain and its empty password. Exactly one prompt has been
            // raised so far.
            AssertCredential(connection.GetEffectiveCredential(), "second", "", second.ID);
            Assert.Equal(new[] { first.ID, second.ID }, prompts.Single().CredentialIDs);
            Assert.Equal(PromptReasons.MultipleCredsFound, prompts[0].PromptReason);

            connection.CredentialName = "Nobody";
            // No credential matches "Nobody". The handler still runs with reason NoCredFound, the
            // empty list selects nothing, and the typed values come back with an empty ID.
            AssertCredential(connection.GetEffectiveCredential(), "typed", "typed pw", Guid.Empty);
            Assert.Equal(PromptReasons.NoCredFound, prompts[1].PromptReason);

            first.Name = "Single";
            // A name given as an argument that matches one credential resolves without a prompt.
            // Passing true forces the prompt anyway, which is why the next recorded prompt is
            // prompts[2] with reason Forced, and the handler's last offered ID is first.
            AssertCredential(connection.GetEffectiveCredential(false, "Single"), "", "", first.ID);
            AssertCredential(connection.GetEffectiveCredential(true, "Single"), "", "", first.ID);
            Assert.Equal(PromptReasons.Forced, prompts[2].PromptReason);

            // The handler cancels for this name, so the forced prompt returns a result marked
            // Canceled.
            connection.Name = "Cancel";
            Assert.True(connection.GetEffectiveCredential(true, "Single").Canceled);

            var dynamicCredential = Add<RoyalDynamicCredential>(store, folder, "Dynamic");
            connection.AssignObject(dynamicCredential);
            // With no ResolveDynamicCredential handler attached, the lookup comes back canceled
            // but still carries the dynamic credential's ID.
            var unresolved = await connection.GetEffectiveCredential(false, "", true);
            Assert.Equal((true, dynamicCredential.ID), (unresolved.Canceled, unresolved.CredentialID));
            // Even with a resolved credential supplied, setting Cancel makes the whole result
            // canceled.
            store.ResolveDynamicCredential += (s, e) => (e.ResolvedCredential, e.Cancel) = (new CredentialInfo("x", "", "", "", Guid.Empty), true);
            Assert.True((await connection.GetEffectiveCredential(false, "", true)).Canceled);
        }

        [Fact]
        public void AssignsCredentialsAndListsWhereTheyAreUsed()
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, "Folder");
            var credential = Add<RoyalCredential>(store, folder, "Admin");
            credential.UserName = "admin";
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");
            var commandTask = Add<RoyalCommandTask>(store, folder, "Command");
            var keySequence = Add<RoyalKeySequenceTask>(store, folder, "Keys");
            var rdsGateway = Add<RoyalRDSGateway>(store, folder, "RD Gateway");
            var secureGateway = Add<RoyalSecureGateway>(store, folder, "Secure Gateway");
            var bastion = Add<RoyalAzureBastionGateway>(store, folder, "Bastion");
            var endpoint = Add<RoyalManagementEndpoint>(store, folder, "Endpoint");

            // Each target type accepts a credential but refuses a command task. The Bastion
            // gateway takes the assignment yet reports an empty EffectiveUsername; every other
            // target reports "admin".
            foreach (var target in new RoyalBase[] { connection, commandTask, keySequence, rdsGateway, secureGateway, bastion, endpoint })
            {
                Assert.True(target.CanAssignObject(credential), target.ObjectType);
                Assert.False(target.CanAssignObject(commandTask), target.ObjectType);
                Assert.True(target.AssignObject(credential), target.ObjectType);
                Assert.Equal(target == bastion ? "" : "admin", target.EffectiveUsername);
            }

            // The list keeps creation order and leaves out the Bastion gateway, although the
            // Bastion took the assignment.
            Assert.Equal(new RoyalBase[] { connection, commandTask, keySequence, rdsGateway, secureGateway, endpoint }, credential.GetAssignedObjectList());

            // Each link below uses a different field, either by ID or by name, and each linked
            // object then lists the connection as its only user.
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

        [Fact]
        public void AKeySequenceAssignedByIDInTheDefaultModeIsResolved()
        {
            var store = StoreTests.NewStore();
            var folder = Add<RoyalFolder>(store, store.CreateNewDallaRex(), "Folder");
            var keySequence = Add<RoyalKeySequenceTask>(store, folder, "Keys");
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");

            connection.KeySequenceEnabled = true;
            // KeySequenceMode is never set, so the ID is resolved in the default mode.
            connection.KeySequenceId = keySequence.ID;

            Assert.Equal("Keys", connection.EffectiveKeySequenceTaskName);
            Assert.Equal(new RoyalBase[] { connection }, keySequence.GetAssignedObjectList());
        }

        [Fact]
        public void AssignmentIsRefusedForTemplatesAdHocObjectsAndLooseCredentials()
        {
            var store = StoreTests.NewStore();
            var folder = Add<RoyalFolder>(store, store.CreateNewDallaRex(), "Folder");
            var credential = Add<RoyalCredential>(store, folder, "Admin");
            var template = Add<RoyalCredential>(store, folder, "Template");
            template.SpecialUsage = ObjectSpecialUsages.DefaultSetting;
            // Created through the store but added to no folder, this credential cannot be
            // assigned.
            var loose = (RoyalCredential)store.CreateNewRoyalObjectByName(RoyalCredential.ObjectTypeName);
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");
            var templateConnection = Add<RoyalRDSConnection>(store, folder, "Template connection");
            templateConnection.SpecialUsage = ObjectSpecialUsages.DefaultSetting;

            // Refusals: a template credential cannot be assigned, a template connection cannot
            // take a credential, and an ad hoc connection refuses even a normal credential,
            // leaving CredentialMode at 0.
            Assert.False(connection.AssignObject(template));
            Assert.False(connection.CanAssignObject(loose));
            Assert.False(templateConnection.CanAssignObject(credential));
            connection.IsAdHoc = true;
            Assert.False(connection.AssignObject(credential));
            Assert.Equal(0, connection.CredentialMode);

            // Templates that name the credential are listed too; ad hoc objects are not.
            templateConnection.CredentialMode = connection.CredentialMode = 4;
            templateConnection.CredentialName = connection.CredentialName = "Admin";
            Assert.Equal(new[] { templateConnection }, credential.GetAssignedObjectList());
        }

        /// <summary>
        /// A fixed clipboard text, so $Clipboard$ has a known value.
        /// </summary>
        private class Clipboard : IClipboardService
        {
            public string GetClipboardText() => "copied";
        }

        /// <summary>
        /// Returns 654321 when a refresh is forced and 000000 otherwise, so the resolved code shows
        /// which kind of refresh the resolver asked for.
        /// </summary>
        private class Totp : ITotpService
        {
            public void RefreshMfaCode(CredentialInfo credentialInfo, bool force = false) => credentialInfo.SetMfaCode(force ? "654321" : "000000", true);
        }

        [Fact]
        public void ResolvesTokensOnLiveObjects()
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex();
            var folder = Add<RoyalFolder>(store, document, "Folder");
            var credential = Add<RoyalCredential>(store, folder, "Admin");
            credential.UserName = @"CORP\admin";
            var connection = Add<RoyalRDSConnection>(store, folder, "Server");
            connection.URI = "web01";
            connection.AssignObject(credential);
            // The variable is set for this process so that $Env.TALTABEX_TEST$ has a value to
            // resolve.
            Environment.SetEnvironmentVariable("TALTABEX_TEST", "env value");

            // $$$$ becomes $$ and a lone $$ becomes $. The name with a zero-width space comes out
            // as the plain text $URI$ and is not resolved. Unknown tokens stay as written.
            // $EffectiveUserdomain$ and $EffectiveUsernameWithoutDomain$ split CORP\admin into
            // CORP and admin.
            Assert.Equal(@"web01 CORP\admin CORP admin " + DateTime.Now.Year + " env value $$ $URI$ $NoSuch$ $",
                store.ReplacementTokenResolver.ResolveTokens("$URI$ $EffectiveUsername$ $EffectiveUserdomain$ $EffectiveUsernameWithoutDomain$ $DateTime.yyyy$ $Env.TALTABEX_TEST$ $$$$ $U\u200bRI$ $NoSuch$ $$", connection));
            // $Name$ is taken from the connection and $this.Name$ from the credential passed
            // fourth. $Target.Name$ stays literal because no target is passed.
            Assert.Equal("Server/Admin/$Name$", store.ReplacementTokenResolver.ResolveTokens("$Name$/$this.Name$/$Target.Name$", connection, null, credential, null));

            var effective = new CredentialInfo("typed", "", "", "", Guid.Empty);
            effective.SetMfaCode("123456", true);
            var resolver = new StoreReplacementTokenResolver(store, new Clipboard(), new Totp());
            // The effective credential overrides the assigned one for $EffectiveUsername$.
            // $MfaCode$ gives 654321 rather than the stored 123456, so the resolver forced a
            // refresh. $MfaCode[1]$ takes the character at index 1 of 654321, which is 5.
            Assert.Equal("typed copied 654321 5", resolver.ResolveTokens("$EffectiveUsername$ $Clipboard$ $MfaCode$ $MfaCode[1]$", connection, effective, null, null));
            // The store's own resolver has no clipboard service, so the token is left as it is.
            Assert.Equal("$Clipboard$", store.ReplacementTokenResolver.ResolveTokens("$Clipboard$", connection));

            var dynamicFolder = Add<RoyalDynamicFolder>(store, document, "Dynamic");
            var dynamicCredential = Add<RoyalDynamicCredential>(store, dynamicFolder, "Dyn");
            // $Name$ comes from the dynamic folder, $DynamicCredential.*$ from the credential, and
            // $Target.*$ from the connection passed as the target.
            Assert.Equal("Dynamic Dyn Server " + dynamicCredential.ID,
                resolver.ResolveDynamicCredentialTokens("$Name$ $DynamicCredential.Name$ $Target.Name$ $DynamicCredential.EffectiveID$", dynamicFolder, dynamicCredential, connection, null));
        }

        private class Localizer : IReplacementTokenLocalizer
        {
            /// <summary>
            /// The prefix marks every string that went through localization; a doubled "L:L:" shows
            /// a string was localized twice.
            /// </summary>
            public string Localize(string stringToLocalize) => "L:" + stringToLocalize;
        }

        private class Images : IReplacementTokenImageAccessor
        {
            private class Image : IReplacementTokenImage
            {
            }

            public IReplacementTokenImage UserImage { get; } = new Image();
            public IReplacementTokenImage PasswordImage { get; } = new Image();
            public IReplacementTokenImage GetImageForRoyalObjectType(Type royalObjectType) => new Image();
        }

        /// <summary>
        /// Flattens depth first: each token comes before all of its descendants, so searches reach
        /// nested tokens.
        /// </summary>
        private static IEnumerable<IReplacementToken> Flatten(IEnumerable<IReplacementToken> tokens) => tokens.SelectMany(t => new[] { t }.Concat(Flatten(t.Children)));

        [Fact]
        public void BuildsTheTokenTreeOverALiveStore()
        {
            var store = StoreTests.NewStore();
            // Only custom field 2 is given a name, so fields with and without a configured name
            // can be told apart below.
            store.Options.CustomFieldName2 = "Cost centre";
            var template = Add<RoyalRDSConnection>(store, store.DefaultSettingsFolder, "Default RDP");
            var images = new Images();
            var builder = new RoyalReplacementTokenTreeBuilder(new RoyalReplacementTokenFactory(), new Localizer(), images);

            var tokens = builder.GetReplacementTokens(store).ToList();
            var all = Flatten(tokens).ToList();
            Assert.Equal("L:URI (Host or URL)", tokens[0].DisplayName);
            Assert.Equal("$URI$", tokens[0].Token);
            Assert.Contains(all, t => t.Token == "$EffectiveUsername$" && t.Image == images.UserImage);
            Assert.Contains(all, t => t.Token == "$EffectivePassword$" && t.Image == images.PasswordImage);
            var customFields = tokens.Single(t => t.DisplayName == "L:Custom Fields");
            Assert.Contains(customFields.Children, t => t.DisplayName == "L:Cost centre" && t.Token == "$CustomField2$");
            // The named field is localized once, while the unnamed field 3 is localized twice,
            // hence "L:L:Custom Field 3".
            Assert.Contains(customFields.Children, t => t.DisplayName == "L:L:Custom Field 3" && t.Token == "$CustomField3$");
            // The RDP template in the default settings folder adds a last top-level group named
            // after its short type, and the group includes the $RDPPort$ token.
            var rdp = tokens.Last();
            Assert.Equal("L:" + template.ObjectTypeShort, rdp.DisplayName);
            Assert.Contains(Flatten(rdp.Children), t => t.Token == "$RDPPort$");
            Assert.True(tokens.Count(t => t.IsSeparator) >= 3);

            // The dynamic folder tree lists $DynamicCredential.EffectiveID$ first and puts the
            // connection properties under a Target. prefix.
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

        [Fact]
        public void KeepsCustomPropertiesAndImagesOnObjectsThroughSaveAndOpen()
        {
            var store = StoreTests.NewStore();
            var connection = Add<RoyalRDSConnection>(store, store.CreateNewDallaRex(), "Server");
            var date = new DateTime(2026, 12, 13, 8, 30, 0);
            var types = new[] { "Address", "Email", "List", "Phone", "Placeholder", "String", "URL", "Protected" };
            // Eight string-typed properties, plus one Boolean and one Date property, each with a
            // value that can be checked after the round trip.
            var properties = types.Select(t => new RoyalCustomProperty { Name = t + " field", Type = t, StringValue = t + " value" })
                .Append(new RoyalCustomProperty { Name = "On call?", Type = "Boolean", BooleanValue = true })
                .Append(new RoyalCustomProperty { Name = "Since", Type = "Date", DateValue = date }).ToList();
            connection.CustomPropertiesList = properties;
            connection.SetCustomImage(new RoyalCustomImage("icon16", 16));

            // The list is stored as the encoded string in CustomProperties, and an empty list
            // encodes to an empty string.
            Assert.Equal(RoyalBase.EncodeCustomPropertiesList(properties), connection.CustomProperties);
            Assert.Equal(properties.Select(p => (p.Name, p.Type, p.StringValue)), connection.CustomPropertiesList.Select(p => (p.Name, p.Type, p.StringValue)));
            Assert.Equal("", RoyalBase.EncodeCustomPropertiesList(new List<RoyalCustomProperty>()));
            // The image is stored for size 16 only, so asking for size 32 gives null.
            Assert.Equal(("icon16", "icon16"), (connection.GetCustomImage(16).ImageData, connection.CustomImage));
            Assert.Null(connection.GetCustomImage(32));

            var fileName = Path.Combine(Directory.CreateTempSubdirectory("taltabex").FullName, "custom.rtsz");
            // Backups are turned off so the save writes only the target file into the temporary
            // folder.
            store.Options.AutoBackupFile = false;
            store.SaveDallaRex(connection.GetDocument(), fileName);
            var newStore = StoreTests.NewStore();
            newStore.OpenDallaRex(fileName);
            // The folder is removed straight after opening. The reads below run only against the
            // loaded store.
            Directory.Delete(Path.GetDirectoryName(fileName), true);
            var opened = newStore.GetObjectByID(connection.ID);
            Assert.Equal(connection.CustomProperties, opened.CustomProperties);
            Assert.Equal("icon16", opened.GetCustomImage().ImageData);

            var policies = new List<string>();
            // Token names drop spaces and punctuation from property names: "Address field" is
            // written Addressfield and "On call?" is written Oncall.
            var resolved = "$CustomProperty.Addressfield$ $CustomProperty.Protectedfield$ $CustomProperty.Oncall$ $CustomProperty.Since$ $CustomProperty.Missing$"
                .ResolveTokens(connection, null, beforeResolveTokenCallback: (s, e) => policies.Add(e.TokenData.PolicyName));
            // The Boolean prints as Yes, the Date uses its default ToString text, and an unknown
            // property stays literal.
            Assert.Equal("Address value Protected value Yes " + date + " $CustomProperty.Missing$", resolved);
            // The callback ran four times for five tokens, so the unresolved token raised no
            // callback; only the Protected property carries a policy name.
            Assert.Equal(new[] { "", "DoNotAllowRevealPasswords", "", "" }, policies);
        }
    }
}
