using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Logging;
using TaltaBex.Utils;

namespace TaltaBex
{
    /// <summary>
    /// The store a caller creates once: it holds the open documents (the first is the application
    /// document with the options, default settings and ad hoc folders), an object cache for
    /// lookups by ID, and the events the object classes raise.
    /// </summary>
    public partial class RoyalStore
    {
        public const string PROP_CATEGORY_GENERAL = "General";
        public const string PROP_CATEGORY_ADVANCED = "Advanced";

        /// <summary>
        /// Every concrete object class, by its ObjectTypeName (the RoyalObjectType of a saved object).
        /// </summary>
        private static readonly Dictionary<string, Type> ObjectTypes = typeof(RoyalBase).Assembly.GetTypes()
            .Where(t => typeof(RoyalBase).IsAssignableFrom(t) && !t.IsAbstract)
            .ToDictionary(t => (string)t.GetField("ObjectTypeName", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).GetValue(null));

        private readonly Dictionary<Guid, RoyalBase> _royalObjectCache = new Dictionary<Guid, RoyalBase>();

        public RoyalStore(IRoyalFileOperationsProvider fileOperationsProvider, ILogger logger = null)
        {
            FileOperationsProvider = fileOperationsProvider;
            Logger = logger;
            CurrentUser = new RoyalUser { Login = Environment.UserName };
            Platform = OperatingSystem.IsWindows() ? Platforms.Windows : OperatingSystem.IsMacOS() ? Platforms.OSX : Platforms.Linux;

            ApplicationDocument = CreateNewDallaRex(DallaRex.DEFAULT_DOCUMENT_NAME_APPLICATION);
            ApplicationDocument.DocumentType = DallaRex.DOCUMENT_TYPE_APPLICATION;

            Options = (RoyalApplicationSetting)CreateNewRoyalObjectByName(RoyalApplicationSetting.ObjectTypeName);
            Options.Name = RoyalFolder.DEFAULT_FOLDER_NAME_SETTINGS;
            ApplicationDocument.Add(Options, Guid.Empty, true);

            DefaultSettingsFolder = (RoyalFolder)CreateNewRoyalObjectByName(RoyalFolder.ObjectTypeName);
            DefaultSettingsFolder.Name = RoyalFolder.DEFAULT_FOLDER_NAME_DEFAULTSETTINGS;
            ApplicationDocument.Add(DefaultSettingsFolder, Guid.Empty, true);

            AdHocFolder = (RoyalFolder)CreateNewRoyalObjectByName(RoyalFolder.ObjectTypeName);
            AdHocFolder.Name = RoyalFolder.DEFAULT_FOLDER_NAME_ADHOC;
            AdHocFolder.IsAdHoc = true;
            ApplicationDocument.Add(AdHocFolder, Guid.Empty, true);

            ApplicationDocument.UpdateSavedToDiskStatus();
        }

        #region Properties

        public IRoyalFileOperationsProvider FileOperationsProvider { get; }

        public ILogger Logger { get; }

        public RoyalUser CurrentUser { get; set; }

        public string CurrentUserName => CurrentUser?.Login ?? string.Empty;

        /// <summary>
        /// The platform whose property defaults apply; the machine's own unless the caller sets it.
        /// </summary>
        public Platforms Platform { get; set; }

        /// <summary>
        /// The open documents, the application document first.
        /// </summary>
        public List<DallaRex> DallaRexs { get; } = new List<DallaRex>();

        /// <summary>
        /// The application document and its objects; an opened application document takes their
        /// place (OpenDallaRex).
        /// </summary>
        public DallaRex ApplicationDocument { get; private set; }

        public RoyalApplicationSetting Options { get; private set; }

        public RoyalFolder DefaultSettingsFolder { get; private set; }

        public RoyalFolder AdHocFolder { get; }

        #endregion

        #region Events

        public event EventHandler<RoyalEventArgs> LicenseCheck;
        public event EventHandler<RoyalEventArgs> ObjectAdded;
        public event EventHandler<RoyalEventArgs> ObjectDeleted;
        public event EventHandler<RoyalEventArgs> ObjectConnected;
        public event EventHandler<RoyalEventArgs> ObjectDisconnected;
        public event EventHandler<RoyalEventArgs> DocumentProgress;
        public event EventHandler<RoyalEventArgs> DocumentLoading;
        public event EventHandler<RoyalEventArgs> MultipleCredentials;
        public event EventHandler<RoyalEventArgs> ResolveDynamicCredential;

        /// <summary>
        /// The licence lives with the program that loads this library: its handlers decide, and a
        /// handler that sets Cancel refuses the add.
        /// </summary>
        internal void RaiseLicenseCheck(RoyalEventArgs e) => LicenseCheck?.Invoke(this, e);
        internal void RaiseObjectAdded(RoyalEventArgs e) => ObjectAdded?.Invoke(this, e);
        internal void RaiseObjectDeleted(RoyalEventArgs e) => ObjectDeleted?.Invoke(this, e);
        internal void RaiseObjectConnected(RoyalEventArgs e) => ObjectConnected?.Invoke(this, e);
        internal void RaiseObjectDisconnected(RoyalEventArgs e) => ObjectDisconnected?.Invoke(this, e);
        internal void RaiseDocumentProgress(RoyalEventArgs e) => DocumentProgress?.Invoke(this, e);
        internal void RaiseDocumentLoading(RoyalEventArgs e) => DocumentLoading?.Invoke(this, e);
        internal void RaiseMultipleCredentials(RoyalEventArgs e) => MultipleCredentials?.Invoke(this, e);
        internal void RaiseResolveDynamicCredential(RoyalEventArgs e) => ResolveDynamicCredential?.Invoke(this, e);

        #endregion

        #region Documents and objects

        /// <summary>
        /// Creates an empty document, opens it in the store and gives it its trashcan.
        /// </summary>
        public DallaRex CreateNewDallaRex(string name = DallaRex.DEFAULT_DOCUMENT_NAME_WORKSPACE)
        {
            var document = (DallaRex)CreateNewRoyalObjectByName(DallaRex.ObjectTypeName);
            document.Name = name;
            RoyalObjectCacheAdd(document);
            DallaRexs.Add(document);
            // Created now, before anything enumerates the document's children.
            document.InitTrashcan();
            return document;
        }

        /// <summary>
        /// A new object of the named type (its ObjectTypeName) with a new ID, not yet in any
        /// folder; null for an unknown name.
        /// </summary>
        public RoyalBase CreateNewRoyalObjectByName(string objectTypeName)
        {
            if (objectTypeName == null || !ObjectTypes.TryGetValue(objectTypeName, out var type))
            {
                return null;
            }

            var royalObject = (RoyalBase)Activator.CreateInstance(type, this);
            royalObject.InitRequiredFileds();
            return royalObject;
        }

        internal void RoyalObjectCacheAdd(RoyalBase royalObject)
        {
            _royalObjectCache[royalObject.ID] = royalObject;
            if (royalObject is RoyalFolder folder)
            {
                foreach (var child in folder.GetRoyalObject<RoyalBase>(ObjectScopes.IncludeTrashcan))
                {
                    _royalObjectCache[child.ID] = child;
                }
            }
        }

        internal void RoyalObjectCacheRemove(RoyalBase royalObject)
        {
            _royalObjectCache.Remove(royalObject.ID);
            if (royalObject is RoyalFolder folder)
            {
                foreach (var child in folder.GetRoyalObject<RoyalBase>(ObjectScopes.IncludeTrashcan))
                {
                    _royalObjectCache.Remove(child.ID);
                }
            }
        }

        internal void RoyalObjectCacheUpdateID(Guid oldID, Guid newID)
        {
            if (_royalObjectCache.Remove(oldID, out var royalObject))
            {
                _royalObjectCache[newID] = royalObject;
            }
        }

        public RoyalBase GetObjectByID(Guid id, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            if (!_royalObjectCache.TryGetValue(id, out var royalObject))
            {
                return null;
            }

            return objectScope == ObjectScopes.ExcludeTrashcan && royalObject.IsInTrash() ? null : royalObject;
        }

        /// <summary>
        /// The first ordinary object (no default setting or plugin override) with exactly this
        /// name, in document and tree order.
        /// </summary>
        public RoyalBase GetObjectByName(string name, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            return GetObjectsByName(name, objectScope).FirstOrDefault();
        }

        public List<RoyalBase> GetObjectsByName(string name, ObjectScopes objectScope)
        {
            return GetObjectList<RoyalBase>(objectScope).Where(o => o.Name == name).ToList();
        }

        /// <summary>
        /// The documents and their objects of type T, in document and tree order, whose special
        /// usage is the one asked for (Any for all); only those of one document when it is given.
        /// </summary>
        public IEnumerable<T> GetObjectList<T>(ObjectScopes objectScope, ObjectSpecialUsages specialUsage = ObjectSpecialUsages.None, DallaRex document = null) where T : RoyalBase
        {
            var documents = document != null ? new List<DallaRex> { document } : DallaRexs.ToList();
            return documents
                .SelectMany(d => new RoyalBase[] { d }.Concat(d.GetRoyalObject<RoyalBase>(objectScope)))
                .OfType<T>()
                .Where(o => specialUsage == ObjectSpecialUsages.Any || o.SpecialUsage == specialUsage)
                .ToList();
        }

        #endregion
    }
}
