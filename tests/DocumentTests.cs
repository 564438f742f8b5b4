/*
 * Saves and reopens documents through the store and checks what survives: the tree, key values,
 * encrypted passwords, encryption modes, lockdown settings, user configuration, backup generations
 * and password prompts. It also covers failures on truncated, foreign, missing and duplicate
 * files. Each test instance gets its own temporary folder, which Dispose deletes with everything
 * in it. Most tests build through SaveNestedDocument or NewDocument and open the file in a fresh
 * store, so nothing is shared with the store that saved it.
 */
using System.Security.Cryptography;
using TaltaBex;
using Xunit;

namespace TaltaBex.Tests
{
    public class DocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a new temporary folder.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("taltabex").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        private string FileName(string name = "doc.rtsz") => Path.Combine(_folder, name);

        /// <summary>
        /// A saved document: folders two deep with a credential and a connection, in the given
        /// encryption mode and password.
        /// </summary>
        private (RoyalStore, DallaRex) SaveNestedDocument(int encryptionMode, string password)
        {
            var (store, document, _) = NewDocument(password);
            // Backups are off so the first save leaves only the document file in the folder.
            store.Options.AutoBackupFile = false;
            var folder = StoreTests.Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Servers");
            var subFolder = StoreTests.Add<RoyalFolder>(store, folder, RoyalFolder.ObjectTypeName, "Web");
            var credential = StoreTests.Add<RoyalCredential>(store, subFolder, RoyalCredential.ObjectTypeName, "Web admin");
            credential.UserName = @"CORP\web";
            credential.Password = "p@ss";
            // An empty MfaTemplate is saved on purpose; the test on reopening checks that it is
            // still empty.
            credential.MfaTemplate = "";
            var connection = StoreTests.Add<RoyalRDSConnection>(store, subFolder, RoyalRDSConnection.ObjectTypeName, "Web01");
            connection.URI = "web01.corp.example";
            connection.AssignObject(credential);
            // An empty folder is added so the round trip also covers a folder with no children.
            StoreTests.Add<RoyalFolder>(store, folder, RoyalFolder.ObjectTypeName, "Empty");
            // The mode is changed after all passwords have been set. The Rtsz mode throws without
            // a document password, so callers pair it with "pw".
            document.ChangeEncryptionMode(encryptionMode);
            store.SaveDallaRex(document, FileName());
            return (store, document);
        }

        private static (RoyalStore, DallaRex, RoyalCredential) NewDocument(string password = "")
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex("Doc");
            // The password is set and the passwords re-encrypted before the credential is added,
            // so its password is encrypted under this password.
            document.Password = password;
            document.ReEncryptPasswords();
            var credential = StoreTests.Add<RoyalCredential>(store, document, RoyalCredential.ObjectTypeName, "Admin");
            credential.Password = "s3cret";
            return (store, document, credential);
        }

        [Fact]
        public void PasswordsAreEncryptedWithTheDocumentPasswordAndReEncryptedOnChange()
        {
            var (_, document, credential) = NewDocument("pw");
            // Reads the raw stored value, which the test expects to hold cipher text rather than
            // the clear password.
            var stored = credential.KeyValueStoreGet("Password");

            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret", credential.Password);
            Assert.True(document.VerifyPassword("pw"));
            Assert.False(document.VerifyPassword("other"));

            document.Password = "new";
            document.ReEncryptPasswords();
            Assert.Equal("s3cret", credential.Password);
            Assert.True(document.VerifyPassword("new"));
            Assert.False(document.VerifyPassword("pw"));
            // The password has changed but has not yet been saved, and the document reports this.
            Assert.True(document.DocumentPasswordChangedAndNotYetSaved);

            // A value encrypted under the old password no longer decrypts.
            credential.KeyValueStoreSet("Password", stored);
            Assert.ThrowsAny<CryptographicException>(() => credential.Password);
        }

        [Fact]
        public void EncryptionModesChangeTheInterfaceAndModeTwoNeedsAPassword()
        {
            var (store, document, credential) = NewDocument();
            Assert.True(document.ContainsSensitiveDataButNoEncryptionPassword());
            Assert.Same(store.SecurityInterfaceLegacy, document.SecurityInterface);
            // Without a document password, switching to Rtsz is refused with
            // RoyalSecurityException.
            Assert.Throws<RoyalSecurityException>(() => document.ChangeEncryptionMode(DocumentEncryptionModes.Rtsz));

            var legacy = credential.KeyValueStoreGet("Password");
            // Switching to Xml moves the document from the legacy security interface to the
            // store's main one and re-encrypts the stored value, while the password still reads
            // back the same.
            document.ChangeEncryptionMode(DocumentEncryptionModes.Xml);
            Assert.Same(store.SecurityInterface, document.SecurityInterface);
            Assert.NotEqual(legacy, credential.KeyValueStoreGet("Password"));
            Assert.Equal("s3cret", credential.Password);

            document.Password = "pw";
            document.ReEncryptPasswords();
            // With a password set, Rtsz is accepted and the store signature verifies.
            document.ChangeEncryptionMode(DocumentEncryptionModes.Rtsz);
            Assert.True(store.VerifySignature());
            Assert.Equal("s3cret", credential.Password);
            Assert.False(document.ContainsSensitiveDataButNoEncryptionPassword());
            Assert.True(store.SecurityInterface.VerifyPassword(document.PasswordHash, "pw"));
        }

        [Fact]
        public void LockdownTurnsFeaturesOnUntilItsPasswordIsGiven()
        {
            var (store, document, _) = NewDocument();
            document.LockdownPasswordHash = document.SecurityInterface.GetPasswordHash("lock");
            // Features are keyed by their enum name, with "1" meaning turned on.
            document.LockdownFeatures = new Dictionary<string, string> { { nameof(SecurityFeatures.LockdownReadOnlyEnabled), "1" } };

            Assert.True(document.VerifyLockdownPassword("lock"));
            Assert.False(document.VerifyLockdownPassword("other"));
            Assert.True(document.IsCurrentlyLockedDown());
            Assert.True(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownReadOnlyEnabled));
            Assert.False(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownHidePasswordsEnabled));

            // A SecurityFeature handler overrides the document's setting: it reports read-only as
            // off even though lockdown turns it on.
            store.SecurityFeature += (s, e) => e.Value = e.SecurityFeature != SecurityFeatures.LockdownReadOnlyEnabled;
            Assert.False(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownReadOnlyEnabled));

            // Giving the lockdown password lifts the lockdown in this session. After the save and
            // reopen below, the document is locked again, so the password given here is not
            // written to the file.
            document.LockdownPassword = "lock";
            Assert.False(document.IsCurrentlyLockedDown());

            store.SaveDallaRex(document, FileName());
            var newStore = StoreTests.NewStore();
            var opened = newStore.OpenDallaRex(FileName());
            Assert.True(opened.IsCurrentlyLockedDown());
            Assert.True(newStore.SecurityFeatureEnabled(opened, SecurityFeatures.LockdownReadOnlyEnabled));
            Assert.True(opened.VerifyLockdownPassword("lock"));
        }

        [Fact]
        public void FavoritesAndExpandedFoldersLiveInTheUserConfiguration()
        {
            var (store, document, credential) = NewDocument();
            var folder = StoreTests.Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Servers");
            // Both flags route these states into the user configuration rather than the objects,
            // so the saved file does not carry them.
            document.StoreFavoritesInUserConfig = true;
            document.StoreFolderExpandStateInUserConfig = true;
            var configuration = new DallaRexUserConfiguration();
            document.UserConfiguration = configuration;
            credential.Favorite = true;
            folder.IsExpanded = true;
            Assert.True(configuration.IsFavorite(credential.ID));
            Assert.True(configuration.IsFolderExpanded(folder.ID));

            store.SaveDallaRex(document, FileName());
            var newStore = StoreTests.NewStore();
            var opened = newStore.OpenDallaRex(FileName());
            var openedCredential = newStore.GetObjectByID(credential.ID);
            var openedFolder = (RoyalFolder)newStore.GetObjectByID(folder.ID);
            Assert.False(openedCredential.Favorite);
            Assert.False(openedFolder.IsExpanded);
            // Attaching the same configuration to the reopened document brings the favorite and
            // expanded states back.
            opened.UserConfiguration = configuration;
            Assert.True(openedCredential.Favorite);
            Assert.True(openedFolder.IsExpanded);
        }

        [Fact]
        public void AStoredPasswordHashIsReproducedWithItsOwnSaltOnlyForTheRightPassword()
        {
            var security = StoreTests.NewStore().SecurityInterface;
            // A hash made with an explicit salt differs from the default hash, and VerifyPassword
            // reuses the salt stored with that hash. The check is case sensitive, so "pW" fails.
            var salted = security.GetPasswordHash("pw", Convert.ToBase64String(new byte[48]));

            Assert.Equal(security.GetPasswordHash("pw"), security.GetPasswordHash("pw", ""));
            Assert.NotEqual(security.GetPasswordHash("pw"), salted);
            Assert.True(security.VerifyPassword(salted, "pw"));
            Assert.False(security.VerifyPassword(salted, "pW"));
        }

        [Theory]
        [InlineData(DocumentEncryptionModes.Legacy, "")]
        [InlineData(DocumentEncryptionModes.Xml, "pw")]
        [InlineData(DocumentEncryptionModes.Rtsz, "pw")]
        public void ASavedDocumentOpensInANewStoreWithItsTreePropertiesAndPasswords(int encryptionMode, string password)
        {
            var (store, document) = SaveNestedDocument(encryptionMode, password);
            Assert.False(document.IsModified());
            var content = File.ReadAllText(FileName());
            // Only Rtsz hides the host name in the saved file; the other modes leave it readable.
            // The password is never in clear text in any mode.
            Assert.Equal(encryptionMode == DocumentEncryptionModes.Rtsz, !content.Contains("web01.corp.example"));
            Assert.DoesNotContain("p@ss", content);

            var newStore = StoreTests.NewStore();
            var progress = new List<(ProgressTypes, ProgressStates)>();
            newStore.DocumentProgress += (s, e) => progress.Add((e.ProgressType, e.ProgressState));
            var opened = newStore.OpenDallaRex(FileName(), password);

            Assert.Contains(opened, newStore.DallaRexs);
            Assert.Equal(encryptionMode, opened.EncryptionMode);
            Assert.False(opened.IsModified());
            // Only the first and last progress events are pinned: loading opens with Show and ends
            // with Hide.
            Assert.Equal(new[] { (ProgressTypes.Load, ProgressStates.Show), (ProgressTypes.Load, ProgressStates.Hide) }, new[] { progress[0], progress[^1] });
            var objects = document.GetChildren(true, ObjectScopes.IncludeTrashcan).Prepend(document).ToList();
            // The list of saved objects includes the document itself, which GetChildren does not
            // return, hence the +1.
            Assert.Equal(objects.Count, opened.GetChildren(true, ObjectScopes.IncludeTrashcan).Count + 1);
            foreach (var royalObject in objects)
            {
                var loaded = newStore.GetObjectByID(royalObject.ID, ObjectScopes.IncludeTrashcan);
                Assert.Equal(royalObject.GetPath("/"), loaded.GetPath("/"));
                Assert.Equal(royalObject.PositionNr, loaded.PositionNr);
                // Raw key values, encrypted ones included, must match byte for byte after the
                // reload.
                foreach (var key in royalObject.KeyValueStoreGetKeys())
                {
                    Assert.Equal(royalObject.KeyValueStoreGet(key), loaded.KeyValueStoreGet(key));
                }
            }

            // The trashcan comes back as the single RoyalTrash at the top level, with its original
            // ID.
            Assert.Equal(document.Trashcan.ID, Assert.Single(opened.GetChildren(false, ObjectScopes.IncludeTrashcan).OfType<RoyalTrash>()).ID);
            Assert.Equal("p@ss", ((RoyalCredential)newStore.GetObjectByName("Web admin")).Password);
            Assert.Equal("", ((RoyalCredential)newStore.GetObjectByName("Web admin")).MfaTemplate);
            Assert.Equal("s3cret", ((RoyalCredential)newStore.GetObjectByName("Admin")).Password);
            Assert.Equal(password != "", opened.VerifyPassword(password));
            Assert.Equal(password == "", opened.ContainsSensitiveDataButNoEncryptionPassword());

            // Closing the document removes its objects from the store, so a lookup by name returns
            // null.
            newStore.CloseDallaRex(opened);
            Assert.DoesNotContain(opened, newStore.DallaRexs);
            Assert.Null(newStore.GetObjectByName("Web admin"));
        }

        [Fact]
        public void SaveReportsProgressAndKeepsBackupGenerationsAndAFailedBackupDoesNotStopIt()
        {
            var (store, document) = SaveNestedDocument(DocumentEncryptionModes.Xml, "");
            var progress = new List<(ProgressTypes, ProgressStates)>();
            store.DocumentProgress += (s, e) => progress.Add((e.ProgressType, e.ProgressState));
            store.Options.AutoBackupFile = true;
            store.Options.AutoBackupPath = _folder;
            // Two backup generations. Worked example: the save after the rename moves the first
            // file to .1, and the next save shifts .1 to .2 and the second file to .1, leaving no
            // .3.
            store.Options.AutoBackupGen = 2;
            var first = File.ReadAllBytes(FileName());
            document.Name = "Second";
            Assert.True(document.IsModified());
            // Saving without a file name reuses the document's last path.
            Assert.Null(store.SaveDallaRex(document).BackupFileException);
            var second = File.ReadAllBytes(FileName());
            store.SaveDallaRex(document);

            Assert.Equal(second, File.ReadAllBytes(FileName("doc.rtsz.1.backup")));
            Assert.Equal(first, File.ReadAllBytes(FileName("doc.rtsz.2.backup")));
            Assert.False(File.Exists(FileName("doc.rtsz.3.backup")));
            Assert.False(document.IsModified());
            Assert.Contains((ProgressTypes.SaveBackup, ProgressStates.Progress), progress);
            Assert.Contains((ProgressTypes.Save, ProgressStates.Progress), progress);
            Assert.Equal((ProgressTypes.Save, ProgressStates.Hide), progress[^1]);

            // A missing backup folder is reported in the result rather than thrown, and the
            // document itself is still saved, so the reopened name is "Third".
            store.Options.AutoBackupPath = Path.Combine(_folder, "missing");
            document.Name = "Third";
            Assert.IsType<DirectoryNotFoundException>(store.SaveDallaRex(document).BackupFileException);
            Assert.Equal("Third", StoreTests.NewStore().OpenDallaRex(FileName()).Name);
        }

        [Fact]
        public void AProtectedDocumentOpensWithTheRightPasswordOrOneProvenByTheLoadingHandler()
        {
            foreach (var mode in new[] { DocumentEncryptionModes.Rtsz, DocumentEncryptionModes.Xml })
            {
                // Each pass overwrites the same file in the current mode.
                SaveNestedDocument(mode, "pw");
                Assert.Throws<DallaRexPasswordMismatchException>(() => StoreTests.NewStore().OpenDallaRex(FileName(), "wrong"));
                Assert.Throws<DallaRexPasswordMismatchException>(() => StoreTests.NewStore().OpenDallaRex(FileName()));

                var store = StoreTests.NewStore();
                var tries = new List<bool>();
                // The handler tries a wrong password and then the right one. Only a password it
                // proves opens the document, and that password becomes the document password.
                store.DocumentLoading += (s, e) => tries.AddRange(new[] { e.VerifyPassword("wrong"), e.VerifyPassword("pw") });
                var opened = store.OpenDallaRex(FileName());
                Assert.Equal(new[] { false, true }, tries);
                Assert.Equal("p@ss", ((RoyalCredential)store.GetObjectByName("Web admin")).Password);
                Assert.Equal("pw", opened.Password);
                Assert.Single(store.DallaRexs, d => d.Name == "Doc");

                var cancelling = StoreTests.NewStore();
                // Cancelling in DocumentLoading makes OpenDallaRex return null and adds no objects
                // to the store.
                cancelling.DocumentLoading += (s, e) => e.Cancel = true;
                Assert.Null(cancelling.OpenDallaRex(FileName()));
                Assert.Null(cancelling.GetObjectByName("Web admin"));
            }

            // The container of a document whose password was taken away opens without a handler.
            var (_, document) = SaveNestedDocument(DocumentEncryptionModes.Rtsz, "pw");
            document.Password = "";
            document.ReEncryptPasswords();
            document.Store.SaveDallaRex(document);
            var newStore = StoreTests.NewStore();
            newStore.OpenDallaRex(FileName());
            Assert.Equal("p@ss", ((RoyalCredential)newStore.GetObjectByName("Web admin")).Password);
        }

        [Fact]
        public void AStaleStoredPasswordHashIsRepairedByThePasswordThatDecryptsTheDocument()
        {
            var (store, document) = SaveNestedDocument(DocumentEncryptionModes.Xml, "pw");
            // The stored hash no longer matches "pw", but the passwords are still encrypted under
            // "pw".
            document.PasswordHash = store.SecurityInterface.GetPasswordHash("old");
            store.SaveDallaRex(document);

            Assert.Throws<DallaRexPasswordMismatchException>(() => StoreTests.NewStore().OpenDallaRex(FileName(), "wrong"));
            var newStore = StoreTests.NewStore();
            // The password that decrypts the document is accepted, and the stored hash is replaced
            // with the hash of that password.
            var opened = newStore.OpenDallaRex(FileName(), "pw");
            Assert.Equal(store.SecurityInterface.GetPasswordHash("pw"), opened.PasswordHash);
            Assert.Equal("p@ss", ((RoyalCredential)newStore.GetObjectByName("Web admin")).Password);
        }

        [Fact]
        public void AnXmlFileWithoutWhitespaceOpensWholeAfterAFileThatBrokeOffMidObject()
        {
            var (_, document) = SaveNestedDocument(DocumentEncryptionModes.Xml, "");
            // Whitespace between tags is removed, and the broken copy is cut just before the first
            // closing Name tag, in the middle of an object.
            var xml = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(FileName()), @">\s+<", "><");
            File.WriteAllText(FileName("broken.rtsz"), xml.Substring(0, xml.IndexOf("</Name>")));
            File.WriteAllText(FileName(), xml);
            var store = StoreTests.NewStore();

            // The truncated file fails with InvalidDataException as the inner exception. The
            // complete file then opens whole in the same store, so the failed attempt left nothing
            // behind.
            Assert.IsType<InvalidDataException>(Assert.ThrowsAny<Exception>(() => store.OpenDallaRex(FileName("broken.rtsz"))).InnerException);
            var opened = store.OpenDallaRex(FileName());
            Assert.Equal(document.GetChildren(true).Select(o => (o.ID, o.Name, o.GetType())), opened.GetChildren(true).Select(o => (o.ID, o.Name, o.GetType())));
            Assert.Equal(document.Name, opened.Name);
        }

        [Fact]
        public void ADocumentWithoutAPasswordOpensWithTheEmptyPasswordWhateverIsGiven()
        {
            SaveNestedDocument(DocumentEncryptionModes.Xml, "");
            var store = StoreTests.NewStore();

            // The document has no password, so the given "abc" is ignored and the document opens
            // with an empty password.
            Assert.Equal("", store.OpenDallaRex(FileName(), "abc").Password);
            Assert.Equal("p@ss", ((RoyalCredential)store.GetObjectByName("Web admin")).Password);
        }

        [Fact]
        public void TheApplicationDocumentOpensInThePlaceOfTheStoresOwn()
        {
            var store = StoreTests.NewStore();
            store.Options.AutoBackupGen = 7;
            store.Options.CustomFieldName2 = "Cost centre";
            // The store's application document is saved with two option values changed, so the
            // reopened options can be told apart from the defaults.
            store.SaveDallaRex(store.ApplicationDocument, FileName("application.rtsz"));

            var newStore = StoreTests.NewStore();
            var opened = newStore.OpenDallaRex(FileName("application.rtsz"));

            // Opening the file replaces the new store's own application document: it is then the
            // only document, and it supplies Options, DefaultSettingsFolder and the ad hoc
            // folder's document, with their saved IDs.
            Assert.Equal(new[] { opened }, newStore.DallaRexs);
            Assert.Same(opened, newStore.ApplicationDocument);
            Assert.Equal((7, "Cost centre"), (newStore.Options.AutoBackupGen, newStore.Options.CustomFieldName2));
            Assert.Equal(new RoyalBase[] { newStore.Options, newStore.DefaultSettingsFolder },
                new[] { store.Options.ID, store.DefaultSettingsFolder.ID }.Select(id => newStore.GetObjectByID(id)));
            Assert.Same(opened, newStore.AdHocFolder.GetDocument());
        }

        [Fact]
        public void OpeningFailsForAMissingFileAnUnknownFormatAndUnansweredDuplicates()
        {
            var (store, document) = SaveNestedDocument(DocumentEncryptionModes.Xml, "");
            Assert.Throws<FileNotFoundException>(() => store.OpenDallaRex(FileName("missing.rtsz")));
            File.WriteAllText(FileName("other.rtsz"), "<Other />");
            // A root element the store does not know fails to open, and raw bytes fail with
            // InvalidDataException as the inner exception.
            Assert.ThrowsAny<Exception>(() => store.OpenDallaRex(FileName("other.rtsz")));
            File.WriteAllBytes(FileName("other.rtsz"), new byte[] { 1, 2, 3 });
            Assert.IsType<InvalidDataException>(Assert.ThrowsAny<Exception>(() => store.OpenDallaRex(FileName("other.rtsz"))).InnerException);

            DallaRex alreadyOpened = null;
            store.DallaRexAlreadyOpened += (s, e) => alreadyOpened = e.Document;
            // Opening a file that is already open returns the open document and raises
            // DallaRexAlreadyOpened instead of loading it again.
            Assert.Same(document, store.OpenDallaRex(FileName()));
            Assert.Same(document, alreadyOpened);

            File.Copy(FileName(), FileName("copy.rtsz"));
            var count = store.GetObjectList<RoyalBase>(ObjectScopes.IncludeTrashcan).Count();
            // A copy with the same IDs fails with no DuplicateObject handler, and adds no objects
            // to the store.
            Assert.Throws<DallaRexDuplicateObjectException>(() => store.OpenDallaRex(FileName("copy.rtsz")));
            Assert.Equal(count, store.GetObjectList<RoyalBase>(ObjectScopes.IncludeTrashcan).Count());

            var asked = new List<string>();
            // The handler asks for new IDs. ApplyToAll is set at "Admin", so the questions stop
            // there: Doc, Trashcan and Admin are asked, in tree order.
            store.DuplicateObject += (s, e) =>
            {
                asked.Add(e.ObjectName);
                e.UserAction = RoyalDuplicateObjectEventArgs.UserActions.FixObjectId;
                e.ApplyToAll = e.ObjectName == "Admin";
            };
            var copy = store.OpenDallaRex(FileName("copy.rtsz"));
            Assert.Equal(new[] { "Doc", "Trashcan", "Admin" }, asked);
            Assert.NotEqual(document.ID, copy.ID);
            Assert.Equal(document.GetChildren(true).Select(o => o.GetPath("/")), copy.GetChildren(true).Select(o => o.GetPath("/")));
            // The copy has fresh IDs that do not overlap the original, while its paths are
            // unchanged.
            Assert.Empty(copy.GetChildren(true).Select(o => o.ID).Intersect(document.GetAllObjectIDs()));
            // The copy's references point at its own objects.
            var copyObjects = copy.GetChildren(true);
            Assert.Equal(copyObjects.Single(o => o.Name == "Web admin").ID, copyObjects.OfType<RoyalRDSConnection>().Single().CredentialId);
        }
    }
}
