using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        private bool? _signatureVerified;

        public IRoyalSecurityInterface SecurityInterface { get; } = new RoyalSecurityInterface();

        public IRoyalSecurityInterface SecurityInterfaceLegacy { get; } = new RoyalSecurityInterfaceLegacy();

        /// <summary>
        /// Asks handlers about a security feature that the document's lockdown turns on; a
        /// handler may set Value to false.
        /// </summary>
        public event EventHandler<RoyalSecurityEventArgs> SecurityFeature;

        /// <summary>
        /// Encrypts a password value with the object's document: its password, or the library's
        /// own key when it has none (or the object has no document yet). Empty stays empty.
        /// </summary>
        internal void EncryptValue(RoyalEventArgs e)
        {
            var document = e.RoyalObject.GetDocument();
            var password = document?.Password ?? string.Empty;
            e.EncryptedValue = string.IsNullOrEmpty(e.DecryptedValue)
                ? string.Empty
                : (document?.SecurityInterface ?? SecurityInterface).Encrypt(e.DecryptedValue, string.IsNullOrEmpty(password), password);
        }

        /// <summary>
        /// Decrypts with PasswordOld, the password the values were last encrypted with:
        /// ReEncryptPasswords reads under it, writes under Password and then makes the two equal.
        /// </summary>
        internal void DecryptValue(RoyalEventArgs e)
        {
            var document = e.RoyalObject.GetDocument();
            var password = document?.PasswordOld ?? string.Empty;
            e.DecryptedValue = string.IsNullOrEmpty(e.EncryptedValue)
                ? string.Empty
                : (document?.SecurityInterface ?? SecurityInterface).Decrypt(e.EncryptedValue, string.IsNullOrEmpty(password), password);
        }

        /// <summary>
        /// The integrity check of encryption mode 2, run once per store: the current security
        /// interface must give back a random value encrypted with a random password, refuse a
        /// copy with one bit flipped and the wrong password, and verify a password hash only for
        /// its own password.
        /// </summary>
        public bool VerifySignature()
        {
            if (_signatureVerified == null)
            {
                try
                {
                    var value = RandomNumberGenerator.GetBytes(32);
                    var password = Convert.ToBase64String(RandomNumberGenerator.GetBytes(12));
                    var encrypted = SecurityInterface.Encrypt(value, false, password);
                    var tampered = (byte[])encrypted.Clone();
                    tampered[^1] ^= 1;
                    var hash = SecurityInterface.GetPasswordHash(password);
                    _signatureVerified = SecurityInterface.Decrypt(encrypted, false, password).AsSpan().SequenceEqual(value)
                                         && !SecurityInterface.TryDecrypt(tampered, password)
                                         && !SecurityInterface.TryDecrypt(encrypted, password + "x")
                                         && SecurityInterface.VerifyPassword(hash, password)
                                         && !SecurityInterface.VerifyPassword(hash, password + "x");
                }
                catch (Exception)
                {
                    _signatureVerified = false;
                }
            }

            return _signatureVerified.Value;
        }

        /// <summary>
        /// A feature is on while the document is locked down and its lockdown lists the feature
        /// (by its name), unless a SecurityFeature handler sets Value to false.
        /// </summary>
        public bool SecurityFeatureEnabled(DallaRex document, SecurityFeatures feature)
        {
            if (!document.IsCurrentlyLockedDown() || !document.IsFeatureLockdownConfigured(feature.ToString()))
            {
                return false;
            }

            var e = new RoyalSecurityEventArgs(document, feature);
            SecurityFeature?.Invoke(this, e);
            return e.Value;
        }

        /// <summary>
        /// Raised for each object of an opening file whose ID is already open (or repeats in the
        /// file); without a handler the open throws DallaRexDuplicateObjectException.
        /// </summary>
        public event EventHandler<RoyalDuplicateObjectEventArgs> DuplicateObject;

        /// <summary>
        /// Raised when the file to open is already open; the open returns that document.
        /// </summary>
        public event EventHandler<DallaRexAlreadyOpenedEventArgs> DallaRexAlreadyOpened;

        /// <summary>
        /// Opens a document file in any of the three formats (secure container, RTSZDocument XML,
        /// NewDataSet XML) through the file operations provider. A password protected document
        /// needs the password, or a DocumentLoading handler that proves one with e.VerifyPassword;
        /// a wrong one throws DallaRexPasswordMismatchException; a document without a password
        /// hash opens with the empty password. An application document takes the place of the
        /// store's. Returns null when a handler cancels.
        /// </summary>
        public DallaRex OpenDallaRex(string fileName, string password = "")
        {
            var opened = DallaRexs.FirstOrDefault(d => !string.IsNullOrEmpty(d.FileName) && d.FileName == fileName);
            if (opened != null)
            {
                DallaRexAlreadyOpened?.Invoke(this, new DallaRexAlreadyOpenedEventArgs(opened));
                return opened;
            }

            if (!FileOperationsProvider.FileExists(fileName))
            {
                throw FileOperationsProvider.CreateFileNotFoundException("The document file was not found.", fileName);
            }

            var e = new RoyalEventArgs(null) { RoyalStore = this, FileName = fileName, FileContent = FileOperationsProvider.ReadFile(fileName), SelectedPassword = password ?? string.Empty };
            var content = DallaRexHelper.GetDocumentKeyValuePairsFromFile(e);
            var objects = content == null ? null : CreateObjectsFromFile(content.Content.Concat(content.Duplicates));
            if (objects == null)
            {
                return null;
            }

            var document = objects.FirstOrDefault().Object as DallaRex ?? throw new InvalidDataException("The file holds no document.");
            document.IsLoading = true;
            document.FileName = fileName;
            document.Password = document.PasswordOld = string.IsNullOrEmpty(document.PasswordHash) ? string.Empty : e.SelectedPassword;
            document.EncryptionMode = e.DocumentEncryptionMode;
            RaiseProgress(document, ProgressTypes.Load, ProgressStates.Show, objects.Count, 0);
            RoyalObjectCacheAdd(document);
            try
            {
                // Children go in by the ParentID and PositionNr of the file; objects whose parent
                // is not in the file join the document with their ParentID kept, for
                // PlaceOrphansInFosterFolders.
                var fileIDs = objects.Select(o => o.FileID).ToHashSet();
                var children = objects.Skip(1).ToLookup(o => fileIDs.Contains(o.Object.ParentID) ? o.Object.ParentID : Guid.Empty);
                var progress = 1;
                void AddChildren(RoyalFolder folder, Guid folderFileID)
                {
                    foreach (var child in children[folderFileID].OrderBy(o => o.Object.PositionNr))
                    {
                        var parentID = child.Object.ParentID;
                        folder.AddInternal(false, child.Object, Guid.Empty, Guid.Empty, true, true);
                        if (folderFileID == Guid.Empty)
                        {
                            child.Object.ParentID = parentID;
                        }

                        RaiseProgress(document, ProgressTypes.Load, ProgressStates.Progress, objects.Count, ++progress);
                        if (child.Object is RoyalFolder childFolder)
                        {
                            AddChildren(childFolder, child.FileID);
                        }
                    }
                }

                AddChildren(document, objects[0].FileID);
                AddChildren(document, Guid.Empty);
                document.PlaceOrphansInFosterFolders();
                // The file's references to its objects that were given a new ID follow them.
                foreach (var renamed in objects.Where(o => o.FileID != o.Object.ID))
                {
                    FixObjectsAfterMove(objects.Select(o => o.Object), renamed.FileID, renamed.Object.ID);
                }

                if (!string.IsNullOrEmpty(document.PasswordHash) && !document.VerifyPassword(document.Password))
                {
                    e.RoyalObject = document;
                    RaiseDocumentLoading(e);
                    if (e.Cancel)
                    {
                        CloseDallaRex(document);
                        return null;
                    }

                    if (!document.VerifyPassword(e.SelectedPassword))
                    {
                        throw new DallaRexPasswordMismatchException();
                    }

                    document.Password = document.PasswordOld = e.SelectedPassword;
                }

                foreach (var royalObject in objects)
                {
                    royalObject.Object.MigrateProperties();
                }

                // The trashcan only after the children are in place, so a saved one is found.
                document.InitTrashcan();

                if (document.IsApplicationDocument)
                {
                    // Found as the constructor creates them; the ad hoc folder, which is never
                    // saved, moves over from the fresh application document, which closes.
                    var topObjects = document.GetRoyalObject<RoyalBase>().Where(o => o.ParentID == document.ID).ToList();
                    (Options, DefaultSettingsFolder) = (topObjects.OfType<RoyalApplicationSetting>().First(),
                        topObjects.OfType<RoyalFolder>().First(f => f.Name == RoyalFolder.DEFAULT_FOLDER_NAME_DEFAULTSETTINGS));
                    MoveToForMerge(AdHocFolder, document, Guid.Empty, Guid.Empty);
                    CloseDallaRex(ApplicationDocument);
                    ApplicationDocument = document;
                }
            }
            catch (Exception)
            {
                CloseDallaRex(document);
                throw;
            }

            DallaRexs.Insert(document.IsApplicationDocument ? 0 : DallaRexs.Count, document);
            document.IsLoading = false;
            document.UpdateSavedToDiskStatus();
            RaiseProgress(document, ProgressTypes.Load, ProgressStates.Hide, objects.Count, objects.Count);
            return document;
        }

        /// <summary>
        /// Builds the objects of a file, each with the ID it has in the file; an ID that is open
        /// already or repeats goes through the DuplicateObject event. Null when a handler cancels.
        /// </summary>
        private List<(Guid FileID, RoyalBase Object)> CreateObjectsFromFile(IEnumerable<DocumentKeyValuePair> pairs)
        {
            // An object's pairs start with its type and share its ID.
            var objectPairs = new List<List<DocumentKeyValuePair>>();
            foreach (var pair in pairs)
            {
                if (objectPairs.Count == 0 || pair.Key == RoyalBase.RoyalObjectTypeKey || pair.ObjectID != objectPairs[^1][0].ObjectID)
                {
                    objectPairs.Add(new List<DocumentKeyValuePair>());
                }

                objectPairs[^1].Add(pair);
            }

            var objects = new List<(Guid FileID, RoyalBase Object)>();
            var fileIDs = new HashSet<Guid>();
            RoyalDuplicateObjectEventArgs.UserActions? actionForAll = null;
            foreach (var onePairs in objectPairs)
            {
                var fileID = Guid.Parse(onePairs[0].ObjectID);
                var newID = false;
                if (_royalObjectCache.ContainsKey(fileID) || !fileIDs.Add(fileID))
                {
                    if (DuplicateObject == null)
                    {
                        throw new DallaRexDuplicateObjectException();
                    }

                    var action = actionForAll;
                    if (action == null)
                    {
                        var args = new RoyalDuplicateObjectEventArgs(onePairs.FirstOrDefault(p => p.Key == "Name")?.Value, fileID);
                        DuplicateObject(this, args);
                        action = args.UserAction;
                        actionForAll = args.ApplyToAll ? action : null;
                    }

                    if (action == RoyalDuplicateObjectEventArgs.UserActions.CancelOperation)
                    {
                        return null;
                    }

                    if (action == RoyalDuplicateObjectEventArgs.UserActions.SkipObject)
                    {
                        continue;
                    }

                    // FixObjectId: the object keeps the new ID it was created with (its FileID
                    // tells OpenDallaRex which references to fix).
                    newID = true;
                }

                var objectType = onePairs.FirstOrDefault(p => p.Key == RoyalBase.RoyalObjectTypeKey)?.Value;
                var royalObject = CreateNewRoyalObjectByName(objectType) ?? throw new InvalidDataException($"Unknown object type '{objectType}'.");
                foreach (var pair in onePairs.Where(p => !newID || p.Key != RoyalBase.IDKey))
                {
                    royalObject.KeyValueStoreSet(pair.Key, pair.Value);
                }

                objects.Add((fileID, royalObject));
            }

            return objects;
        }

        /// <summary>
        /// Writes the document to its FileName (or the one given) in the format of its
        /// EncryptionMode: the secure container (2), RTSZDocument XML (1) or NewDataSet XML (0).
        /// With Options.AutoBackupFile the previous file is kept first; a failed backup is
        /// reported in the result and does not stop the save.
        /// </summary>
        public SaveResult SaveDallaRex(DallaRex document, string fileName = null)
        {
            document.FileName = fileName ?? document.FileName;
            var result = new SaveResult();
            if (Options.AutoBackupFile && FileOperationsProvider.FileExists(document.FileName))
            {
                try
                {
                    BackupDallaRexFile(document);
                }
                catch (Exception ex)
                {
                    result.BackupFileException = ex;
                }
            }

            var count = document.GetChildren(true, ObjectScopes.IncludeTrashcan).Count + 1;
            RaiseProgress(document, ProgressTypes.Save, ProgressStates.Show, count, 0);
            byte[] content;
            switch (document.EncryptionMode)
            {
                case DocumentEncryptionModes.Rtsz:
                    content = DallaRexHelper.GetZippedRtszXmlFromDocument(document, ProgressTypes.Save);
                    break;
                case DocumentEncryptionModes.Xml:
                    content = DallaRexHelper.GetRtszXmlFromDocument(document, ProgressTypes.Save);
                    break;
                default:
                    var pairs = new List<DocumentKeyValuePair>();
                    document.Save(pairs);
                    content = DallaRexHelper.GetXmlFromDocumentKeyValuePairs(pairs, this, ProgressTypes.Save);
                    break;
            }

            FileOperationsProvider.WriteFile(document.FileName, content);
            document.UpdateSavedToDiskStatus();
            document.DocumentPasswordChangedAndNotYetSaved = false;
            RaiseProgress(document, ProgressTypes.Save, ProgressStates.Hide, count, count);
            return result;
        }

        /// <summary>
        /// Keeps Options.AutoBackupGen generations in Options.AutoBackupPath ("%temp%" is the
        /// temporary folder): name.1.backup is the newest, each older one moves up a number.
        /// </summary>
        private void BackupDallaRexFile(DallaRex document)
        {
            var folder = Environment.ExpandEnvironmentVariables(Options.AutoBackupPath.Replace("%temp%", Path.GetTempPath(), StringComparison.OrdinalIgnoreCase));
            string BackupFileName(int generation) => Path.Combine(folder, $"{Path.GetFileName(document.FileName)}.{generation}.backup");
            var generations = Options.AutoBackupGen;
            for (var generation = generations - 1; generation >= 0; generation--)
            {
                var source = generation == 0 ? document.FileName : BackupFileName(generation);
                if (FileOperationsProvider.FileExists(source))
                {
                    FileOperationsProvider.WriteFile(BackupFileName(generation + 1), FileOperationsProvider.ReadFile(source));
                }

                RaiseProgress(document, ProgressTypes.SaveBackup, ProgressStates.Progress, generations, generations - generation);
            }
        }

        /// <summary>
        /// Takes the document and its objects out of the store.
        /// </summary>
        public void CloseDallaRex(DallaRex document)
        {
            RoyalObjectCacheRemove(document);
            DallaRexs.Remove(document);
        }

        private void RaiseProgress(DallaRex document, ProgressTypes progressType, ProgressStates progressState, int objectCount, int progress)
        {
            RaiseDocumentProgress(new RoyalEventArgs(document, objectCount, progress) { ProgressType = progressType, ProgressState = progressState });
        }
    }
}
