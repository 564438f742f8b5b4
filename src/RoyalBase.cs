/*
 * Stores each object's state as strings in a per-instance dictionary keyed by property name.
 * Static RoyalProperty descriptors supply each typed accessor's name, type, default and optional
 * inherit flag. Reads go through GetPropertyValue: password properties are decrypted through the
 * store, and others come from the temporary dictionary, a parsed cache, the string dictionary or
 * the default; a set inherit flag redirects the read to the parent found by ParentID. Writes
 * convert to a string, record the pre-change value in LastSavedKeyValueStore for IsModified, stamp
 * Modified and ModifiedBy, and drop the cached entry. The Effective* members and
 * GetEffectiveCredential test the concrete type to resolve credentials.
 */
namespace TaltaBex
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Xml;

	using CytaTro;
	using CytaTro.Document;
	using CytaTro.Document.DallaRex.Utils;
	using CytaTro.Utils;


	/// <summary>
	/// Capability flags, ListInfo members, ObjectType names and InitializeProperties are virtual,
	/// so the answers given here are the base answers a derived type can replace; the storage,
	/// caching, inheritance and change-tracking rules all live in this class.
	/// </summary>
	public class RoyalBase
	{
		/// <summary>
		/// ObjectType and ObjectTypeHierarchy return this at this level. The constructor stores
		/// ObjectType under RoyalObjectTypeKey, and DuplicateObject passes ObjectType to the
		/// store's CreateNewRoyalObjectByName when it builds a copy.
		/// </summary>
		public const string ObjectTypeName = "RoyalBase";
		public const string ObjectTypeFullName = "Base Object";
		public const string ObjectTypeShortName = "Base Object";

		/// <summary>
		/// The entry under this key is written by the constructor and holds the object's
		/// ObjectType. SaveRtsz uses its value as the XML element name and leaves it out of the
		/// child elements, while Save writes it like any other pair.
		/// </summary>
		public const string RoyalObjectTypeKey = "RoyalObjectType";
		
		/// <summary>
		/// KeyValueStoreSet treats writes to this key specially: when an ID is already stored, it
		/// passes the old and new GUIDs to the store's object cache before overwriting. Neither
		/// copy method copies the source's ID into the target.
		/// </summary>
		public const string IDKey = "ID";

		public const string CreatedKey = "Created";
		public const string CreatedByKey = "CreatedBy";
		/// <summary>
		/// StoreValueInKVStore does not stamp Modified or ModifiedBy when either of these two keys
		/// is the one being written. Stamping writes them through that same method, so without the
		/// exclusion setting Name would set Modified, which would set Modified again, without end.
		/// </summary>
		public const string ModifiedKey = "Modified";
		public const string ModifiedByKey = "ModifiedBy";

		/// <summary>
		/// CopyAllPropertiesToObject skips this key along with IDKey and ObjectSpecialUsageKey, so
		/// the copy keeps its own place in the tree; the merge copy does carry it over.
		/// </summary>
		public const string ParentIDKey = "ParentID";
		public const string ObjectSpecialUsageKey = "ObjectSpecialUsage";
		public const string EffectiveUsernameKey = "EffectiveUsername";
		public const string EffectiveUserdomainKey = "EffectiveUserdomain";
		public const string EffectiveUsernameWithoutDomainKey = "EffectiveUsernameWithoutDomain";
		public const string EffectivePasswordKey = "EffectivePassword";
		public const string EffectiveKeyFileKey = "EffectiveKeyFile";
		public const string EffectivePassphraseKey = "EffectivePassphrase";
		public const string EffectiveIDKey = "EffectiveID";

		/// <summary>
		/// SpecialUsage maps ObjectSpecialUsages.DefaultSetting to this stored string by hand
		/// instead of by enum name. Setting DefaultSetting stores "Template", and reading
		/// "Template" back gives DefaultSetting; every other enum value is stored under its
		/// ToString name.
		/// </summary>
		public const string ObjectSpecialUsageDefaultSetting = "Template";

		/// <summary>
		/// Backing field for Document. The ParentID setter also clears this field on each object
		/// that GetChildren returns for a folder whose parent changed.
		/// </summary>
		private DallaRex _dallaRex;

		/// <summary>
		/// ParentID descriptor. Unlike the other descriptors it is not listed in LocalProperties;
		/// the instance constructor adds it to RegisteredProperties instead.
		/// </summary>
		private static readonly RoyalProperty<Guid> _parentID;

		/// <summary>
		/// The persisted state of the object. Every value is kept as a string, converted by
		/// KeyValueStringConverter on the way in and out, and password properties are held here in
		/// encrypted form. Save and SaveRtsz write this dictionary as it stands, and
		/// CachedProperties only mirrors parsed copies of its entries.
		/// </summary>
		private readonly Dictionary<string, string> _keyValueStore;

		/// <summary>
		/// Supplies object lookup by ID and by name, encryption and decryption, the current user
		/// name and the platform. GetParent, credential resolution and every password read or write
		/// go through it.
		/// </summary>
		protected RoyalStore _royalStore;

		/// <summary>
		/// For each property changed since the last UpdateSavedToDiskStatus, holds the string it
		/// had before the first change. An entry disappears when a later write restores that
		/// string. Null and empty both mean nothing is pending, and IsModified reads only the keys.
		/// </summary>
		public Dictionary<string, string> LastSavedKeyValueStore;
		/// <summary>
		/// Backing field for TemporaryKeyValueStore; it stays null until a temporary value is first
		/// read or written.
		/// </summary>
		private Dictionary<string, string> _temporaryKeyValueStore;


		/// <summary>
		/// InitializeProperties assigns this to the static registry, so every instance sharing that
		/// registry sees the same dictionary, and RegisterProperty on one instance registers the
		/// property for all of them. The by-name accessors use it to map a name to its descriptor.
		/// </summary>
		public Dictionary<string, RoyalPropertyBase> RegisteredProperties;
		/// <summary>
		/// Subset of the registry holding only RoyalPasswordProperty descriptors. It is assigned
		/// from the static PasswordProperties and shared in the same way as RegisteredProperties.
		/// </summary>
		public Dictionary<string, RoyalPasswordProperty> RegisteredPasswordProperties;

		
		/// <summary>
		/// Static descriptors shared by every instance: each one names a key in the per-object
		/// store and gives its type and default. The static constructor fills them in, and
		/// LocalProperties lists them under the same names.
		/// </summary>
		private static readonly RoyalProperty<DateTime> _Created;
		private static readonly RoyalProperty<string> _CreatedBy;
		private static readonly RoyalProperty<DateTime> _Modified;
		private static readonly RoyalProperty<string> _ModifiedBy;

		/// <summary>
		/// Inherit flags: each is passed as the inherit property of the matching CustomField
		/// descriptor. While a flag reads true, that field's value comes from the parent folder
		/// instead of from this object.
		/// </summary>
		private static readonly RoyalProperty<bool> _CustomField1FromParent;
		private static readonly RoyalProperty<bool> _CustomField2FromParent;
		private static readonly RoyalProperty<bool> _CustomField3FromParent;
		private static readonly RoyalProperty<bool> _CustomField4FromParent;
		private static readonly RoyalProperty<bool> _CustomField5FromParent;
		private static readonly RoyalProperty<bool> _CustomField6FromParent;
		private static readonly RoyalProperty<bool> _CustomField7FromParent;
		private static readonly RoyalProperty<bool> _CustomField8FromParent;
		private static readonly RoyalProperty<bool> _CustomField9FromParent;
		private static readonly RoyalProperty<bool> _CustomField10FromParent;
		private static readonly RoyalProperty<bool> _CustomField11FromParent;
		private static readonly RoyalProperty<bool> _CustomField12FromParent;
		private static readonly RoyalProperty<bool> _CustomField13FromParent;
		private static readonly RoyalProperty<bool> _CustomField14FromParent;
		private static readonly RoyalProperty<bool> _CustomField15FromParent;
		private static readonly RoyalProperty<bool> _CustomField16FromParent;
		private static readonly RoyalProperty<bool> _CustomField17FromParent;
		private static readonly RoyalProperty<bool> _CustomField18FromParent;
		private static readonly RoyalProperty<bool> _CustomField19FromParent;
		private static readonly RoyalProperty<bool> _CustomField20FromParent;
		
		/// <summary>
		/// CustomField1 to CustomField10 are plain strings, stored as written.
		/// </summary>
		private static readonly RoyalProperty<string> _CustomField1;
		private static readonly RoyalProperty<string> _CustomField2;
		private static readonly RoyalProperty<string> _CustomField3;
		private static readonly RoyalProperty<string> _CustomField4;
		private static readonly RoyalProperty<string> _CustomField5;
		private static readonly RoyalProperty<string> _CustomField6;
		private static readonly RoyalProperty<string> _CustomField7;
		private static readonly RoyalProperty<string> _CustomField8;
		private static readonly RoyalProperty<string> _CustomField9;
		private static readonly RoyalProperty<string> _CustomField10;
		/// <summary>
		/// CustomField11 to CustomField20 are password properties: writes pass through
		/// Store.EncryptValue before they reach the store, and reads pass through
		/// Store.DecryptValue.
		/// </summary>
		private static readonly RoyalPasswordProperty _CustomField11;
		private static readonly RoyalPasswordProperty _CustomField12;
		private static readonly RoyalPasswordProperty _CustomField13;
		private static readonly RoyalPasswordProperty _CustomField14;
		private static readonly RoyalPasswordProperty _CustomField15;
		private static readonly RoyalPasswordProperty _CustomField16;
		private static readonly RoyalPasswordProperty _CustomField17;
		private static readonly RoyalPasswordProperty _CustomField18;
		private static readonly RoyalPasswordProperty _CustomField19;
		private static readonly RoyalPasswordProperty _CustomField20;
		
		/// <summary>
		/// Inherit flag for CustomProperties; while it is true and a parent exists, reads return
		/// the parent's encoded list.
		/// </summary>
		private static readonly RoyalProperty<bool> _CustomPropertiesFromParent;
		/// <summary>
		/// Encoded list of custom property XML elements, kept encrypted like the other password
		/// properties; CustomPropertiesList decodes and encodes it.
		/// </summary>
		private static readonly RoyalPasswordProperty _CustomProperties;
		
		/// <summary>
		/// Raw string behind SpecialUsage: empty for none, "Template" for the default setting,
		/// otherwise an enum name.
		/// </summary>
		private static readonly RoyalProperty<string> _ObjectSpecialUsage;
				
		/// <summary>
		/// A custom image can live in three places: a single image string, a list of encoded images
		/// of several sizes, or a name. HasCustomImage checks all three, and SetCustomImages keeps
		/// CustomImage in step with the size-16 entry of the list.
		/// </summary>
		private static readonly RoyalProperty<string> _CustomImage;
		private static readonly RoyalProperty<string[]> _CustomImageList;
		private static readonly RoyalProperty<string> _CustomImageName;
		
		/// <summary>
		/// InitRequiredFileds sets this to zero.
		/// </summary>
		private static readonly RoyalProperty<int> _PositionNr;
		
		private static readonly RoyalProperty<string> _Name;
		private static readonly RoyalProperty<string> _Description;
		private static readonly RoyalProperty<bool> _Favorite;

		/// <summary>
		/// One flag governs both Color and ColorName. Both descriptors name it as their inherit
		/// property, so they switch to the parent's values together.
		/// </summary>
		private static readonly RoyalProperty<bool> _ColorFromParent;
		private static readonly RoyalProperty<string> _Color;
		private static readonly RoyalProperty<string> _ColorName;
		private static readonly RoyalProperty<Guid> _ID;
		private static readonly RoyalProperty<string> _ExternalID;
		
		private static readonly RoyalProperty<string[]> _PluginOverrideKeys;
		
		private static readonly RoyalProperty<bool> _ConvertPasswordProperties;
		
		/// <summary>
		/// Inherit flag for Notes, whose descriptor names it as its inherit property.
		/// </summary>
		private static readonly RoyalProperty<bool> _NotesFromParent;
		private static readonly RoyalProperty<string> _Notes;

		
		/// <summary>
		/// Name-to-descriptor map for the properties declared here. The static constructor fills
		/// it, and InitializeProperties hands it out as the shared registry.
		/// </summary>
		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties;
		
		/// <summary>
		/// Shared registry that RegisteredProperties points at. It is null after the static
		/// constructor and stays null until the first InitializeProperties call assigns it.
		/// </summary>
		protected static Dictionary<string, RoyalPropertyBase> AllProperties;

		
		/// <summary>
		/// Password-only counterpart of LocalProperties; every entry here also appears in
		/// LocalProperties under the same name.
		/// </summary>
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties;
		
		/// <summary>
		/// Shared password registry, assigned on the first InitializeProperties call in the same
		/// way as AllProperties.
		/// </summary>
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties;

		/// <summary>
		/// Setting null is allowed: the getter then builds a fresh empty dictionary on the next
		/// access. This is how EndTemporaryMode(true) discards all temporary values.
		/// </summary>
		public Dictionary<string, string> TemporaryKeyValueStore
		{
			get
			{
				// Only create it when we actually need it!
				if (_temporaryKeyValueStore == null)
				{
					_temporaryKeyValueStore = new Dictionary<string, string>();
				}

				return _temporaryKeyValueStore;
			}

			set
			{
				_temporaryKeyValueStore = value;
			}
		}

		/// <summary>
		/// Cached after the first lookup by walking up the parents until a DallaRex is found;
		/// null when the chain ends without one. The ParentID setter and InitRequiredFileds clear
		/// the cache.
		/// </summary>
		public DallaRex Document
		{
			get
			{
				if (_dallaRex == null)
				{
					if (this is DallaRex)
					{
						_dallaRex = (DallaRex)this;
					}
					else
					{
						var tempBase = this.GetParent();
						// Each step resolves ParentID through the store with GetParent, so an
						// object whose ParentID is missing from the store ends the walk at once.
						while (tempBase != null && !(tempBase is DallaRex))
						{
							tempBase = tempBase.GetParent();
						}

						// When the walk ends without a document, null is stored, which the null
						// test above treats as not yet looked up. Every later read therefore walks
						// the chain again until a document is found.
						_dallaRex = (tempBase as DallaRex);
					}
				}

				return _dallaRex;
			}
		}

		public DateTime EndTime { get; set; }

		public bool IsAdHoc { get; set; }
		public Guid AdHocContextObjectId { get; set; }

		/// <summary>
		/// The constructor stores this under RoyalObjectTypeKey. The call is virtual, so the stored
		/// name is that of the most derived type.
		/// </summary>
		public virtual string ObjectType
		{
			get
			{
				return ObjectTypeName;
			}
		}

		public virtual string ObjectTypeFull
		{
			get
			{
				return ObjectTypeFullName;
			}
		}

		public virtual string ObjectTypeShort
		{
			get
			{
				return ObjectTypeShortName;
			}
		}

		/// <summary>
		/// At this level this is the same name as ObjectType.
		/// </summary>
		public virtual string ObjectTypeHierarchy
		{
			get
			{
				return ObjectTypeName;
			}
		}

		/// <summary>
		/// The stored GUID of the containing folder, Guid.Empty when there is none; GetParent turns
		/// it into an object through the store. The setter goes through the normal write path, so
		/// while a loaded document is present the change is tracked for IsModified and stamps
		/// Modified.
		/// </summary>
		public Guid ParentID
		{
			get
			{
				return GetPropertyValue(_parentID);
			}
			set
			{
				SetPropertyValue(_parentID, value);

				// The new parent may sit in a different document, so the cached Document is
				// dropped and found again on the next read.
				this._dallaRex = null;
				
				// Objects below a folder found their document through this folder's old chain, so
				// their cached documents go stale together with this one.
				if (this is RoyalFolder)
				{
					// ParentID has changed for a folder - so fix the cached document in all contained Royal objects
					var folder = ((RoyalFolder)this);
					// Trashcan items are included, so objects already deleted under this folder
					// also lose the stale document.
					var allContainedObjects = folder.GetChildren(true, ObjectScopes.IncludeTrashcan);
					foreach(var ob in allContainedObjects)
					{
						ob._dallaRex = null;
					}
				}
			}
		}

		public virtual int RoyalObjectTypeSortOrder
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Maps the stored ObjectSpecialUsage string to the enum.
		/// </summary>
		public ObjectSpecialUsages SpecialUsage
		{
			get
			{
				switch (ObjectSpecialUsage)
				{
					// An empty string means no special usage. It is also the descriptor's default,
					// so an object never given a usage reads None.
					case "":
						return ObjectSpecialUsages.None;

					case ObjectSpecialUsageDefaultSetting:
						return ObjectSpecialUsages.DefaultSetting;

					// Any other string must be an exact, case-sensitive enum name, since
					// ignoreCase is false. For example, "PluginOverride" gives PluginOverride,
					// while an unknown string makes Enum.Parse throw ArgumentException; that
					// exception reaches IsDefaultSetting, IsPluginOverride, CanBeMoved and
					// CanSetFavorite.
					default:
						return (ObjectSpecialUsages)Enum.Parse(typeof(ObjectSpecialUsages), ObjectSpecialUsage, false);
				}
			}
			set
			{
				// Inverse of the getter, so a value set here reads back unchanged. None stores an
				// empty string, DefaultSetting stores "Template", and every other value stores its
				// enum name.
				switch (value)
				{
					case ObjectSpecialUsages.None:
						ObjectSpecialUsage = string.Empty;
						break;

					case ObjectSpecialUsages.DefaultSetting:
						ObjectSpecialUsage = ObjectSpecialUsageDefaultSetting;
						break;

					default:
						ObjectSpecialUsage = value.ToString();
						break;
				}
			}
		}

		public DateTime StartTime { get; set; }

		/// <summary>
		/// The store passed to the constructor; this class does not reassign it.
		/// </summary>
		public RoyalStore Store
		{
			get 
			{ 
				return _royalStore; 
			}
		}

		[Obsolete("Deprecated on 21.10.2014: We're keeping this for Royal TSX V1 -> V2 migration")]
		public RoyalStore GetStore() 
		{ 
			return this.Store; 
		}

		/// <summary>
		/// Only BeginTemporaryMode and EndTemporaryMode set this. While it is true, normal property
		/// reads and writes use TemporaryKeyValueStore, as GetNormalPropertyValue describes.
		/// </summary>
		public bool TemporaryMode
		{ get; private set; }

		/// <summary>
		/// Favorite can live in two places. If a document exists, keeps favorites in its user
		/// configuration and has one, the flag is read from and written to that configuration,
		/// keyed by ID; otherwise it is the object's own Favorite property.
		/// </summary>
		public virtual bool Favorite
		{ 
			get 
			{
				DallaRex tempDoc = GetDocument();
				if (tempDoc != null && tempDoc.StoreFavoritesInUserConfig && tempDoc.UserConfiguration != null)
				{
					return tempDoc.UserConfiguration.IsFavorite(ID);
				}
				else
				{
					return GetPropertyValue(_Favorite);
				}
			}
			set 
			{
				DallaRex tempDoc = GetDocument();
				if (tempDoc != null && tempDoc.StoreFavoritesInUserConfig && tempDoc.UserConfiguration != null)
				{
					tempDoc.UserConfiguration.SetFavorite(ID, value);
				}
				else
				{
					SetPropertyValue(_Favorite, value);
				}
			} 
		}

		/// <summary>
		/// Builds the path recursively, from the top ancestor down. For example, with separator
		/// "/", an object named Web whose parent is Servers, whose own parent is a parentless
		/// object named Main, yields "Main/Servers/Web". An object without a parent yields only its
		/// Name.
		/// </summary>
		public string GetPath(string separator)
		{
			RoyalFolder parent = GetParent();
			if (parent != null)
			{
				return parent.GetPath(separator) + separator + Name;
			}

			return Name;
		}

		public virtual bool HasChildren
		{
			get
			{
				return false;
			}
		}

		public virtual bool HasSibling
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// True when CustomImageName or CustomImage holds any non-whitespace text, or when any
		/// entry of CustomImageList does. For example, a list of {"", " "} with both string fields
		/// empty gives false.
		/// </summary>
		public bool HasCustomImage
		{
			get
			{
				if ((!string.IsNullOrWhiteSpace(this.CustomImageName)) || (!string.IsNullOrWhiteSpace(this.CustomImage)))
				{
					return true;
				}

				if (this.CustomImageList != null)
				{
					foreach (var data in this.CustomImageList)
					{
						if (!string.IsNullOrWhiteSpace(data))
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// These capability flags return false at this level, CanRename excepted, and derived types
		/// override them. CanBeMoved builds on CanEdit.
		/// </summary>
		public virtual bool CanAddConnection
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanAddFolder
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanAddConfigElement
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanAdvancedEdit
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanConnect
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanDelete
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanDuplicate
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanEdit
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanHaveChildren
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The only capability that is true at this level.
		/// </summary>
		public virtual bool CanRename
		{
			get
			{
				return true;
			}
		}

		public virtual bool CanSort
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanRefresh()
		{
			return false;
		}

		/// <summary>
		/// IsInTrash returns false when this is true and tests the ancestors otherwise;
		/// CanSetFavorite excludes any object for which it is true.
		/// </summary>
		public virtual bool IsTrash
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsConnected { get; set; }

		/// <summary>
		/// Reads through SpecialUsage, so an unparseable ObjectSpecialUsage string makes this
		/// throw; IsPluginOverride below behaves the same way.
		/// </summary>
		public virtual bool IsDefaultSetting
		{
			get
			{
				return this.SpecialUsage == ObjectSpecialUsages.DefaultSetting;
			}
		}

		public virtual bool IsPluginOverride
		{
			get
			{
				return this.SpecialUsage == ObjectSpecialUsages.PluginOverride;
			}
		}

		/// <summary>
		/// True when this object is a folder with IsDynamic set, or when any ancestor is a
		/// RoyalDynamicFolder or has IsDynamic set. The type test against RoyalDynamicFolder
		/// applies only to ancestors.
		/// </summary>
		public bool IsDynamicObject
		{
			get
			{
				if (this is RoyalFolder && ((this as RoyalFolder).IsDynamic))
				{
					return true;
				}

				// The whole ancestor list is built before the loop, so the cost is one store
				// lookup per ancestor even when the first ancestor matches.
				var inFolder = GetParentsRecursive();
				foreach (RoyalFolder folder in inFolder)
				{
					if (folder is RoyalDynamicFolder || folder.IsDynamic)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Unlike IsDynamicObject, this tests ancestor types only. An ancestor with IsDynamic set
		/// that is not a RoyalDynamicFolder does not count, and the object itself is not tested.
		/// </summary>
		public bool IsChildOfDynamicFolder
		{
			get
			{
				var inParentFolders = GetParentsRecursive();
				foreach (var folder in inParentFolders)
				{
					if (folder is RoyalDynamicFolder)
					{
						return true;
					}
				}

				return false;
			}
		}

		public bool CanBeMoved
		{
			get
			{
				// The order of the tests matters: && short-circuits, so documents and parentless
				// objects are rejected before Store.AdHocFolder is read. The last test keeps the
				// store's ad hoc folder itself from being moved.
				return this.CanEdit &&
					   !this.IsDefaultSetting &&
					   !this.IsDynamicObject &&
					   this.GetParent() != null &&
					   !(this is DallaRex) &&
					   (this != this.Store.AdHocFolder);
			}
		}

		/// <summary>
		/// Not offered for documents, to-dos, default settings, the trashcan, plugin overrides or
		/// anything dynamic. IsDefaultSetting and IsPluginOverride both parse ObjectSpecialUsage,
		/// so an unknown stored string throws here.
		/// </summary>
		public bool CanSetFavorite
		{
			get
			{
				return !(this is DallaRex) &&
					   !(this is RoyalToDo) &&
					   !IsDefaultSetting &&
					   !IsTrash &&
					   !IsPluginOverride &&
					   !IsDynamicObject;
			}
		}

		/// <summary>
		/// Assignment hooks: at this level every object refuses to be assigned and refuses to take
		/// assignments, and derived types override this.
		/// </summary>
		public virtual bool CanBeAssignedToAnotherObject
		{
			get { return false; }
		}

		public virtual bool CanAssignObject(RoyalBase objectToBeAssigned)
		{
			return false;
		}

		public virtual bool AssignObject(RoyalBase objectToBeAssigned)
		{
			return false;
		}

		/// <summary>
		/// Parsed values keyed by property name, so reads skip KeyValueStringConverter after the
		/// first one. KeyValueStoreSet, KeyValueStoreAdd and KeyValueStoreRemove drop the entry,
		/// and the bulk copies call ReInitializeAllProperties; writing _keyValueStore any other way
		/// would leave a stale parsed value here.
		/// </summary>
		private ConcurrentDictionary<string, object> CachedProperties = new ConcurrentDictionary<string, object>();
		
		/// <summary>
		/// Order matters. The type key must be written before anything else, and RegisterProperty
		/// needs the RegisteredProperties that InitializeProperties assigns, so swapping the last
		/// two calls would throw NullReferenceException.
		/// </summary>
		public RoyalBase(RoyalStore royalStore)
		{
			_royalStore = royalStore;

			// Created fresh for each instance; only the descriptors and registries are shared.
			_keyValueStore = new Dictionary<string, string>();

			// ObjectType is virtual, so this records the name of the most derived type.
			_keyValueStore[RoyalObjectTypeKey] = this.ObjectType;

			// A virtual call from the base constructor: an override runs before the derived
			// constructor's body, so it must not depend on fields that body sets.
			this.InitializeProperties();

			// RegisteredProperties is the shared registry, so only the first construction actually
			// adds ParentID. The ContainsKey test in RegisterProperty keeps later constructions
			// from throwing.
			this.RegisterProperty(_parentID);
		}

		/// <summary>
		/// Gives a fresh object its identity. Each assignment goes through SetPropertyValue, so
		/// with a loaded document the writes are tracked in LastSavedKeyValueStore. Setting ID when
		/// one is already stored notifies the store's object cache of the change.
		/// </summary>
		public virtual void InitRequiredFileds()
		{
			this.ID = Guid.NewGuid();
			this.Name = string.Empty;
			// Both stamps get the same instant, because the chained assignment reads DateTime.Now
			// once.
			this.Created = this.Modified = DateTime.Now;
			this.CreatedBy = this.ModifiedBy = _royalStore.CurrentUserName;
			this.PositionNr = 0;
			// Clears the cached document, so the next Document read walks the chain again.
			_dallaRex = null;
		}

		/// <summary>
		/// Unboxes the untyped overload's result to the descriptor's type parameter.
		/// </summary>
		public T GetPropertyValue<T>(RoyalProperty<T> property)
		{
			return (T)GetPropertyValue((RoyalPropertyBase)property);
		}

		/// <summary>
		/// Routes each read by the descriptor's password flag: password values are decrypted, and
		/// everything else takes the normal path.
		/// </summary>
		public object GetPropertyValue(RoyalPropertyBase property)
		{
			if (property.GetPropertyInfo().IsPasswordProperty)
			{
				return GetPasswordPropertyValue(property);
			}

			return GetNormalPropertyValue(property);
		}
		
		/// <summary>
		/// Converts the value back to its string form using the descriptor's type. Password
		/// properties therefore come out decrypted, not in their stored form.
		/// </summary>
		public string GetPropertyString(RoyalPropertyBase property)
		{
			return KeyValueStringConverter.ObjectToString(GetPropertyValue(property), property.Type);
		}

		/// <summary>
		/// Outside temporary mode this is just the cached store read. In temporary mode the result
		/// starts as the type default from KeyValueStringConverter.GetDefault, not the descriptor's
		/// DefaultValue.
		/// </summary>
		private object GetNormalPropertyValue(RoyalPropertyBase property)
		{
			if (this.TemporaryMode)
			{
				// in temporary mode we have a different storage for our values in a Dictionary<string, string> object called "TemporaryKeyValueStore"!
				object result = KeyValueStringConverter.GetDefault(property.Type);

				// For an inheriting property the object's own store entry is not consulted. A
				// temporary value wins, then the parent's value; with neither (no temporary entry
				// and ParentID empty) the type default is returned. Example: Color inherits, there
				// is no temporary Color, and ParentID is set, so the result is the parent's Color
				// read through the parent's own temporary state.
				if (this.PropertyInheritsFromParent(property))
				{
					// We know that the property uses Parent value as fall back - so if we don't have specified any value yet we need to get a value from the parent!
					if (this.TemporaryKeyValueStore.ContainsKey(property.Name))
					{
						result = KeyValueStringConverter.StringToObject(TemporaryKeyValueStore[property.Name], property.Type);
					}
					else if (this.ParentID != Guid.Empty)
					{
						// Attention: we also need to get the Temporary Value of Parent in this case.
						result = this.GetParent().GetPropertyValue(property);
					}
				}
				else
				{
					// Normal behavior in Temporary Mode: get the appropriate value from temporary storage
					if (this.TemporaryKeyValueStore.ContainsKey(property.Name))
					{
						result = KeyValueStringConverter.StringToObject(TemporaryKeyValueStore[property.Name], property.Type);
					}
					else
					{
						// With no temporary entry the normal store value is used. A temporary
						// session therefore starts from the object's current values, and only
						// changed keys need temporary entries.
						result = GetValueInCacheOrKVStoreOrDefault(property);
					}
				}

				return result;
			}

			return GetValueInCacheOrKVStoreOrDefault(property);
		}

		/// <summary>
		/// Reads one encrypted property. In the Rtsz encryption mode the store's signature must
		/// verify first; otherwise RoyalSecurityException is thrown before any value is read.
		/// GetDocument must return a document here, since its EncryptionMode is read without a null
		/// test.
		/// </summary>
		private string GetPasswordPropertyValue(RoyalPropertyBase property)
		{
			if (this.GetDocument().EncryptionMode == DocumentEncryptionModes.Rtsz && !this.Store.VerifySignature())
			{
				throw new RoyalSecurityException();
			}

			// An inheriting password property returns the parent's value, which the parent has
			// already decrypted, so no decryption happens at this level for it.
			if (this.PropertyInheritsFromParent(property))
			{
				// We know that the property uses Parent value as fall back - so if we don't have specified any value yet we need to get a value from the parent!
				if (this.ParentID != Guid.Empty)
				{
					// Attention: we potentially get a temporary Value from Parent when Temporary Mode is enabled here!
					return (string)GetParent().GetPropertyValue(property);
				}
			}

			// The text read here is still encrypted. The normal path also honours temporary mode,
			// which is why SetTemporaryValue encrypts password values before storing them.
			string encryptedValue = (string)GetNormalPropertyValue(property);

			//check that the document is unlocked
			RoyalEventArgs args = new RoyalEventArgs(this) { EncryptedValue = encryptedValue, DecryptedValue = encryptedValue };
			// DecryptedValue starts as the encrypted text, so if DecryptValue does not assign it,
			// the caller receives the ciphertext.
			this.Store.DecryptValue(args);
			return args.DecryptedValue;
		}

		/// <summary>
		/// Resolves a non-password value in this order: parsed cache, then the raw string in the
		/// key/value store, then the platform-specific default. Only that own value is cached under
		/// the property name; if the property's inherit flag is set and the object has a parent,
		/// the parent's value is returned in its place.
		/// </summary>
		private object GetValueInCacheOrKVStoreOrDefault(RoyalPropertyBase property)
		{
			object result = null;

			// Check if we have a parsed value already
			if (!this.CachedProperties.TryGetValue(property.Name, out result))
			{
				// The ContainsKey test guards the indexer inside KeyValueStoreGet, which throws
				// for a missing key.
				if (this.KeyValueStoreContainsKey(property.Name))
				{
					result = KeyValueStringConverter.StringToObject(this.KeyValueStoreGet(property.Name), property.Type);
				}
				else
				{
					// The default depends on the store's platform; with no store,
					// Platforms.Undefined is used.
					result = property.GetDefaultValue(this.Store?.Platform ?? Platforms.Undefined);
				}

				// The Set, Add, Remove and Reinitialize paths drop the entry by name so the next
				// read rebuilds it.
				this.CachedProperties[property.Name] = result;
			}

			// The inherit test comes after the cache, so the cache always holds the object's own
			// value. Switching an inherit flag therefore needs no cache invalidation; only the
			// returned value changes.
			if (this.PropertyInheritsFromParent(property))
			{
				// We know that the property uses Parent value as fall back - so if we don't have specified any value yet we need to get a value from the parent!
				if (this.ParentID != Guid.Empty)
				{
					// If ParentID no longer resolves to an object, the object's own value is
					// returned.
					var parent = GetParent();
					if (parent != null)
					{
						//Use GetPropertyValue so we always get decrypted values (this avoids a bug
						// that causes the _Notes property value to be saved in plain text to the document in the event that 
						// notes belonged to an address book and the store wasn't decrypted yet).
						result = parent.GetPropertyValue(property);
					}
				}
			}

			return result;
		}
		
		/// <summary>
		/// Password properties are encrypted first and then stored through the same normal path.
		/// </summary>
		public void SetPropertyValue(RoyalPropertyBase property, object value)
		{
			if (property.GetPropertyInfo().IsPasswordProperty)
			{
				SetPasswordPropertyValue(property, value, false);
			}
			else
			{
				SetNormalPropertyValue(property, value);
			}
		}
		
		/// <summary>
		/// Writes one value and keeps LastSavedKeyValueStore, Modified and the cache consistent
		/// with it.
		/// </summary>
		private void SetNormalPropertyValue(RoyalPropertyBase property, object value)
		{
			// In temporary mode only the temporary dictionary changes: the cache is not updated,
			// the change is not tracked and Modified is not stamped.
			if (TemporaryMode)
			{
				string stringValue = KeyValueStringConverter.ObjectToString(value, property.Type);
				TemporaryKeyValueStore[property.Name] = stringValue;
				return;
			}

			// A value is written when the current value is the descriptor's default under ==, when
			// it differs from the new value under object.Equals, or when the property has an
			// inherit flag; otherwise nothing is written and Modified is not stamped. Example:
			// Name holds "A" and is set to "A" again, so nothing is written.
			bool storeValue = false;

			// For an inheriting property that has a parent, this is the parent's value rather than
			// the one in this object's store.
			object oldValue = GetValueInCacheOrKVStoreOrDefault(property);

			if (oldValue == property.GetDefaultValue(this.Store?.Platform ?? Platforms.Undefined))
			{
				storeValue = true;
			}

			// object.Equals compares boxed value types by value, so 5 and 5 match, while two
			// string arrays match only when they are the same instance.
			bool isEqual = object.Equals(oldValue, value);
			if (property.InheritFromParentProperty != null)
			{
			    //In some cases, properties have a Inheritfromparentproperty (such as Notes), in these cases we still want to set
				// the value here, even if it's the same as the value that's in the key value store, because otherwise, we'd get 
				// the decrypted value here, and when GetValueInCacheOrKVStoreOrDefault is called later, it'd return the
				// value from the parent instead of the current object, because the KV store for the current object contains
				// the encrypted value (instead of the decrypted one)
				isEqual = false;
			}
			//when a parent folder is set to "do not change" there, already modified descendants shouldn't revert back to the default value
			if (!isEqual)
			{
				storeValue = true;
			}

			if (storeValue)
			{
				string stringValue = KeyValueStringConverter.ObjectToString(value, property.Type);
				// isEqual is passed on so that a write forced only by the default test or the
				// inherit flag does not stamp Modified.
				this.StoreValueInKVStore(property, stringValue, isEqual);

				// KeyValueStoreSet, called inside StoreValueInKVStore, has just dropped the cache
				// entry. This line puts the caller's object back, and for password properties that
				// object is the encrypted string.
				this.CachedProperties[property.Name] = value;
			}
		}

		/// <summary>
		/// value must not be null, since ToString is called on it. When the store sets Cancel, the
		/// method returns and nothing is written.
		/// </summary>
		protected void SetPasswordPropertyValue(RoyalPropertyBase property, object value, bool isAlreadyEncrypted)
		{
			if (!isAlreadyEncrypted)
			{
				//check that the document is unlocked
				RoyalEventArgs args = new RoyalEventArgs(this) { DecryptedValue = value.ToString(), EncryptedValue = value.ToString() };
				this.Store.EncryptValue(args);
				if (args.Cancel)
				{
					return;
				}
				// From here on the ciphertext is what gets compared, stored and cached.
				value = args.EncryptedValue;
			}

			// The *_AlreadyEncrypted setters reach this method with true and store their text as
			// given.
			this.SetNormalPropertyValue(property, value);
		}
		
		/// <summary>
		/// Stores a raw string with no type conversion, encryption or equality tests, and passes
		/// isEqual false, so with a loaded document the write is tracked and stamps Modified.
		/// Temporary mode is ignored.
		/// </summary>
		public void ForcedSetKVStoreValue(RoyalPropertyBase property, string value)
		{
			this.StoreValueInKVStore(property, value, false);

			object oldVal;
			this.CachedProperties.TryRemove(property.Name, out oldVal);
		}

		/// <summary>
		/// Writes the string and keeps the change bookkeeping. Tracking and stamping happen only
		/// while the object belongs to a document that is not loading, so writes made while
		/// IsLoading is true are neither tracked nor stamped.
		/// </summary>
		private void StoreValueInKVStore(RoyalPropertyBase property, string stringValue, bool isEqual)
		{
			if (this.Document != null && !this.Document.IsLoading)
			{
				// First change to this key since the last save: remember the value it had, or the
				// default's string form if nothing was stored. Example: Name was saved as "A" and
				// is set to "B", so Name = "A" is recorded.
				if (this.LastSavedKeyValueStore == null || !this.LastSavedKeyValueStore.ContainsKey(property.Name))
				{
					string currentValue = (this.KeyValueStoreContainsKey(property.Name)) ? this.KeyValueStoreGet(property.Name) : KeyValueStringConverter.ObjectToString(property.GetDefaultValue(this.Store?.Platform??Platforms.Undefined), property.Type);

					if (this.LastSavedKeyValueStore == null)
					{
						this.LastSavedKeyValueStore = new Dictionary<string, string>();
					}

					this.LastSavedKeyValueStore.Add(property.Name, currentValue);
				}
				else
				{
					// A later change that restores the remembered string means the key is no
					// longer modified. Continuing the example, setting Name back to "A" removes
					// the entry, and IsModified returns false again.
					string lastSavedValue = this.LastSavedKeyValueStore[property.Name];
					if (lastSavedValue == stringValue)
					{
						this.LastSavedKeyValueStore.Remove(property.Name);
					}
				}
			}

			// The store write happens whether or not the bookkeeping ran, and KeyValueStoreSet
			// also drops the cached value.
			this.KeyValueStoreSet(property.Name, stringValue);

			// Stamping goes through the Modified and ModifiedBy setters, which re-enter this
			// method for those keys; the key exclusions stop that recursion, and "IsExpanded" is
			// excluded so changes to it do not stamp Modified. Both stamp descriptors have
			// SkipIsModifiedCheck set, so the stamps alone do not make IsModified true.
			if (!isEqual && this.Document != null && !this.Document.IsLoading && property.Name != ModifiedKey && property.Name != ModifiedByKey && property.Name != "IsExpanded")
			{
				this.Modified = DateTime.Now;
				this.ModifiedBy = this.Store.CurrentUserName;
			}
		}
		
		/// <summary>
		/// An unknown name throws KeyNotFoundException from the registry indexer.
		/// </summary>
		public bool PropertyHasDefaultValue(string propertyName)
		{
			var property = this.RegisteredProperties[propertyName];
			return PropertyHasDefaultValue(property);
		}

		/// <summary>
		/// Compares the stored text with the default's string form rather than comparing parsed
		/// values. An inheriting property that has a parent defers to the parent, and a missing key
		/// counts as default. Example: Description stored as "" against a default of "" gives true.
		/// </summary>
		public bool PropertyHasDefaultValue(RoyalPropertyBase property)
		{
			if (this.PropertyInheritsFromParent(property))
			{
				// We know that the property uses Parent value as fall back - so if we don't have specified any value yet we need to get a value from the parent!
				if (this.ParentID != Guid.Empty)
				{
					return this.GetParent().PropertyHasDefaultValue(property);
				}
			}

			string value;
			
			// In temporary mode only the temporary dictionary is checked, so a key with no
			// temporary entry reports true even when the real store holds a value.
			if (this.TemporaryMode)
			{
				// in temporary mode we have a different storage for our values in a Dictionary<string, string> object called "TemporaryKeyValueStore"!
				if (!TemporaryKeyValueStore.TryGetValue(property.Name, out value))
				{
					return true;
				}
			}
			else if (!_keyValueStore.TryGetValue(property.Name, out value))
			{
				return true;
			}

			object defaultValue = property.GetDefaultValue(this.Store?.Platform ?? Platforms.Undefined);
			string defaultValueStr = KeyValueStringConverter.ObjectToString(defaultValue, property.Type);

			return value == defaultValueStr;
		}

		/// <summary>
		/// The flag is read through GetPropertyValue, so it also follows temporary mode and the
		/// cache.
		/// </summary>
		public bool PropertyInheritsFromParent(RoyalPropertyBase property)
		{
			if (property.InheritFromParentProperty == null)
			{
				return false;
			}

			return this.GetPropertyValue(property.InheritFromParentProperty);
		}

		/// <summary>
		/// Drops the parsed value, so the next read parses the stored text again.
		/// </summary>
		public virtual void Reinitialize(RoyalPropertyBase property)
		{
			object oldVal;
			this.CachedProperties.TryRemove(property.Name, out oldVal);
		}
        
		[Obsolete("Use UpdateSavedToDiskStatus")]
		public void ClearSavedToDiskStatus()
		{
			this.UpdateSavedToDiskStatus();
		}

		/// <summary>
		/// The Where filter runs lazily while the loop adds to result, so result.Contains sees
		/// categories added earlier in the same loop. Each category therefore appears once, in
		/// first-seen order; for example, categories General, Notes, General give [General, Notes].
		/// </summary>
		public List<string> GetAllCategories()
		{
			var result = new List<string>();

			foreach (RoyalPropertyBase element in this.RegisteredProperties.Values.Where(p => !result.Contains(p.Category)))
			{
				result.Add(element.Category);
			}

			return result;
		}

		/// <summary>
		/// Returns the non-hidden password properties in registry order; hidden ones are left out.
		/// </summary>
		public List<PropertyInfo> GetAllPasswordPropertyNamesUnsorted()
		{
			var result = new List<PropertyInfo>();

			foreach (RoyalPropertyBase element in this.RegisteredProperties.Values)
			{
				if (!element.IsHiddenProperty)
				{
					var elementInfo = element.GetPropertyInfo();
					if (elementInfo.IsPasswordProperty)
					{
						result.Add(elementInfo);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Narrows the password list to values this object holds itself: CustomProperties is left
		/// out, and so is any property currently inheriting from its parent.
		/// </summary>
		public List<PropertyInfo> GetPasswordPropertyNamesForSecurityAnalysis()
		{
			var result = new List<PropertyInfo>();

			var allTypedPasswords = GetAllPasswordPropertyNamesUnsorted();

			foreach (PropertyInfo passwordProperty in allTypedPasswords)
			{
				// The indexer throws if a descriptor flagged as a password property is missing
				// from RegisteredPasswordProperties.
				if ((passwordProperty.Name != "CustomProperties") && (!PropertyInheritsFromParent(this.RegisteredPasswordProperties[passwordProperty.Name])))
				{
					result.Add(passwordProperty);
				}
			}

			return result;
		}

		/// <summary>
		/// An empty categoryFilter means every category. Hidden properties are always left out, and
		/// limitToCommonFields keeps only IsCommonField ones. The result is sorted by
		/// PropertyInfo.CompareFunction, not kept in registry order.
		/// </summary>
		public List<PropertyInfo> GetAllPropertyNames(string categoryFilter = "", bool limitToCommonFields = false)
		{
			var result = new List<PropertyInfo>();

			foreach (RoyalPropertyBase element in this.RegisteredProperties.Values)
			{
				if (!limitToCommonFields || element.IsCommonField)
				{
					if (!element.IsHiddenProperty)
					{
						if (categoryFilter == "" || element.Category == categoryFilter)
						{
							result.Add(element.GetPropertyInfo());
						}
					}
				}
			}

			result.Sort(PropertyInfo.CompareFunction);

			return result;
		}

		/// <summary>
		/// Counts raw entries, including the RoyalObjectType entry that the constructor writes.
		/// </summary>
		public int GetNumberOfAttributes() 
		{ 
			return this._keyValueStore.Count; 
		}

		/// <summary>
		/// Answers with the human-readable form of a bool. An inheriting property that has a parent
		/// defers to the parent. Otherwise true needs a stored non-empty string, so a property left
		/// at its default or stored as "" gives false. Temporary values are not consulted, and
		/// password properties are judged by the length of their ciphertext.
		/// </summary>
		public string GetPropertyIsThereAValueByName(string name)
		{
			var property = this.RegisteredProperties[name];

			if (this.PropertyInheritsFromParent(property))
			{
				// We know that the property uses Parent value as fall back - so if we don't have specified any value yet we need to get a value from the parent!
				if (this.ParentID != Guid.Empty)
				{
					return this.GetParent().GetPropertyIsThereAValueByName(property.Name);
				}
			}

			if (KeyValueStoreContainsKey(property.Name) && KeyValueStoreGet(property.Name).Length > 0)
			{
				return true.ToHumanReadableString();
			}
			else
			{
				return false.ToHumanReadableString();
			} 
		}

		public string GetPropertyValueByName(string name)
		{
			return this.GetPropertyValueByName(name, true);
		}

		/// <summary>
		/// With includePasswordProperties false, a password property yields null instead of its
		/// value; every other property yields GetPropertyString's text.
		/// </summary>
		public string GetPropertyValueByName(string name, bool includePasswordProperties)
		{
			var property = this.RegisteredProperties[name];
			if (property is RoyalPasswordProperty && !includePasswordProperties)
			{
				// Do not give out passwords when asked not to!
				return null;
			}

			return GetPropertyString(property);
		}

		public bool IsModified()
		{
			return IsModified(false);
		}

		/// <summary>
		/// True when any key recorded in LastSavedKeyValueStore counts: with
		/// includeSkippedProperties true every key counts, otherwise only keys whose descriptor
		/// lacks SkipIsModifiedCheck. Example: when only Modified and ModifiedBy changed,
		/// IsModified() is false and IsModified(true) is true. Each recorded key must be in the
		/// registry, or the indexer throws.
		/// </summary>
		public virtual bool IsModified(bool includeSkippedProperties)
		{
			if (this.LastSavedKeyValueStore != null)
			{
				foreach (string key in this.LastSavedKeyValueStore.Keys)
				{
					//we're only here storing properties in the store that have changed, but as this.LastSavedKeyValueStore stores changes 
					// for things that may depend on external changes (such as ModifiedTime), we don't want those to count as "changes that should prompt us to save",
					// so this allows us to either set "includeSkippedProperties = false" or set "SkipIsModifiedCheck" in a RoyalProperty
					// that should not be considered when determining whether to save or not.
					if (includeSkippedProperties || !RegisteredProperties[key].SkipIsModifiedCheck)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Dictionary.Add throws ArgumentException when the key already exists. The write is
		/// neither tracked nor stamped.
		/// </summary>
		public void KeyValueStoreAdd(string key, string value)
		{
			this._keyValueStore.Add(key, value);

			object oldVal;
			this.CachedProperties.TryRemove(key, out oldVal);
		}

		/// <summary>
		/// Writes the ID text straight into the dictionary, so unlike KeyValueStoreSet it does not
		/// pass the old and new IDs to the store's object cache. The parsed entry is then dropped
		/// through Reinitialize.
		/// </summary>
		[Obsolete]
		public void KeyValueStoreChangeID(Guid id)
		{
			this._keyValueStore[IDKey] = id.ToString();
			this.Reinitialize(this.RegisteredProperties[IDKey]);
		}

		public bool KeyValueStoreContainsKey(string key)
		{
			return this._keyValueStore.ContainsKey(key);
		}

		/// <summary>
		/// Throws KeyNotFoundException for a missing key; callers in this class test
		/// KeyValueStoreContainsKey first.
		/// </summary>
		public string KeyValueStoreGet(string key)
		{
			return _keyValueStore[key];
		}

		/// <summary>
		/// Returns a live view: changing the store while enumerating it throws
		/// InvalidOperationException.
		/// </summary>
		public Dictionary<string, string>.KeyCollection KeyValueStoreGetKeys()
		{
			return _keyValueStore.Keys;
		}

		/// <summary>
		/// A raw write with no change tracking or stamping. For the ID key, when an ID is already
		/// stored, the store's object cache is told the old and new IDs first; both must parse as
		/// GUIDs, or the Guid constructor throws FormatException. The first ID write has nothing to
		/// report.
		/// </summary>
		public void KeyValueStoreSet(string key, string value)
		{
			if (key == IDKey)
			{
				if (this._keyValueStore.ContainsKey(IDKey))
				{
					// We already have a register ID which will change - so clean the cache
					_royalStore.RoyalObjectCacheUpdateID(new Guid(_keyValueStore[IDKey]), new Guid(value));
				}
			}

			this._keyValueStore[key] = value;

			object oldVal;
			this.CachedProperties.TryRemove(key, out oldVal);
		}

		/// <summary>
		/// Removing a key that is not present does nothing.
		/// </summary>
		internal void KeyValueStoreRemove(string key)
		{
			this._keyValueStore.Remove(key);

			object oldVal;
			this.CachedProperties.TryRemove(key, out oldVal);
		}
		
		/// <summary>
		/// The registries are shared, so this registers the property for every instance using them.
		/// Duplicate names are skipped for the main registry, but the password registry uses Add
		/// directly and throws for a name already there.
		/// </summary>
		public void RegisterProperty(RoyalPropertyBase property)
		{
			if (!this.RegisteredProperties.ContainsKey(property.Name))
			{
				this.RegisteredProperties.Add(property.Name, property);
			}

			RoyalPasswordProperty prop = property as RoyalPasswordProperty;

			if (prop != null)
			{
				this.RegisteredPasswordProperties.Add(prop.Name, prop);
			}
		}
		
		/// <summary>
		/// Called after bulk writes that bypass KeyValueStoreSet, such as the copy methods, so that
		/// no stale parsed value survives.
		/// </summary>
		public void ReInitializeAllProperties()
		{
			foreach (RoyalPropertyBase element in this.RegisteredProperties.Values)
			{
				this.Reinitialize(element);
			}
		}
		
		/// <summary>
		/// Empty hook at this level.
		/// </summary>
		internal virtual void MigrateProperties()
		{
		}

		/// <summary>
		/// Emits one pair per stored entry, including the RoyalObjectType entry, each tagged with
		/// the current ID. Values go out as stored, so password properties stay encrypted.
		/// </summary>
		internal virtual void Save(List<DocumentKeyValuePair> kvpList)
		{
			kvpList.AddRange(
					from kvp in _keyValueStore
					select new DocumentKeyValuePair
					{
						// ID is read once per entry through the property, which hits the parsed
						// cache after the first read.
						ObjectID = ID.ToString(),
						Key = kvp.Key,
						Value = kvp.Value
					}
				);
		}

		/// <summary>
		/// Writes the object as one XML element named after the stored type, with one child element
		/// per other entry. Keys become element names, so a key that is not a valid XML name makes
		/// XmlWriter throw.
		/// </summary>
		public virtual void SaveRtsz(XmlWriter xmlWriter, RoyalEventArgs e)
		{
			// Progress is increased and raised once per object, before any writing.
			e.Progress++;
			e.ProgressState = ProgressStates.Progress;
			this.Store.RaiseDocumentProgress(e);

			xmlWriter.WriteStartElement(_keyValueStore[RoyalObjectTypeKey]);

			foreach (var kv in _keyValueStore.Where(kvp => kvp.Key != RoyalObjectTypeKey))
			{
				xmlWriter.WriteElementString(kv.Key, kv.Value);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Any exception, such as an unknown name, a failed conversion or a failing encryption,
		/// becomes false. A password write cancelled by the store still returns true, because that
		/// path returns without throwing.
		/// </summary>
		public bool SetPropertyValueByName(string name, string value)
		{
			try
			{
				var property = this.RegisteredProperties[name];

				// The string is parsed to the descriptor's type first, so a value that cannot be
				// converted fails before anything is written.
				object realValue = KeyValueStringConverter.StringToObject(value, property.Type);

				this.SetPropertyValue(property, realValue);

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Drops the baseline: IsModified becomes false, and the next write records a new baseline.
		/// </summary>
		public virtual void UpdateSavedToDiskStatus()
		{
			LastSavedKeyValueStore = null;
		}

		/// <summary>
		/// Calls are not nested or counted. A second Begin without initKeyValueStore changes
		/// nothing, and temporary values from an earlier session survive unless initKeyValueStore
		/// is true.
		/// </summary>
		public void BeginTemporaryMode(bool initKeyValueStore = false)
		{
			this.TemporaryMode = true;

			if (initKeyValueStore)
			{
				this.TemporaryKeyValueStore = new Dictionary<string, string>();
			}
		}

		/// <summary>
		/// Leaves the temporary values in place unless clearKeyValueStore is true, so a later Begin
		/// sees them again.
		/// </summary>
		public void EndTemporaryMode(bool clearKeyValueStore = false)
		{
			this.TemporaryMode = false;

			if (clearKeyValueStore)
			{
				this.TemporaryKeyValueStore = null;
			}
		}

		/// <summary>
		/// Writes the temporary dictionary whether or not temporary mode is on. Password values are
		/// encrypted first, because temporary reads of password properties decrypt whatever they
		/// find. If the store cancels, nothing is stored, and an unknown key throws from the
		/// registry indexer.
		/// </summary>
		public void SetTemporaryValue(string key, string value)
		{
			RoyalPropertyBase property = this.RegisteredProperties[key];
			
			if (((object)property) is RoyalPasswordProperty)
			{
				//check that the document is unlocked
				RoyalEventArgs args = new RoyalEventArgs(this) { DecryptedValue = value.ToString(), EncryptedValue = value.ToString() };
				this.Store.EncryptValue(args);
				if (args.Cancel)
				{
					return;
				}
				value = args.EncryptedValue;
			}

			TemporaryKeyValueStore[key] = value;
		}

		/// <summary>
		/// Each pair goes through SetTemporaryValue, so a cancelled encryption skips only that one
		/// key.
		/// </summary>
		public void SetTemporaryValues(Dictionary<string, string> keyValues)
		{
			foreach (string key in keyValues.Keys)
			{
				SetTemporaryValue(key, keyValues[key]);
			}
		}

		/// <summary>
		/// Runs action with temporary mode on and turns the mode off whether the action returns or
		/// throws. Because the mode is not counted, running this inside an outer temporary session
		/// also switches the outer session off.
		/// </summary>
		public void TemporaryAction(Action action)
		{
			try
			{
				this.BeginTemporaryMode();
				action();
			}
			catch (Exception)
			{
				this.EndTemporaryMode();
				throw;
			}
			this.EndTemporaryMode();
		}

		/// <summary>
		/// Same pattern as TemporaryAction, returning the getter's result.
		/// </summary>
		public T TemporaryGet<T>(Func<T> getterFunction)
		{
			T result;

			try
			{
				this.BeginTemporaryMode();
				result = getterFunction();
			}
			catch (Exception)
			{
				this.EndTemporaryMode();
				throw;
			}
			this.EndTemporaryMode();

			return result;
		}
		
		/// <summary>
		/// Virtual wrapper around the cached Document.
		/// </summary>
		public virtual DallaRex GetDocument()
		{
			return Document;
		}

		/// <summary>
		/// Returns the ID of the sibling after this one, in the order GetChildren gives with the
		/// trashcan included. Example: with siblings A, B, C, B gives C. The last sibling, an
		/// object missing from the list, and an object without a parent all give Guid.Empty.
		/// </summary>
		public Guid GetNextObjectID()
		{
			if (this.ParentID == Guid.Empty)
			{
				return Guid.Empty;
			}

			List<RoyalBase> siblings = this.GetParent().GetChildren(false, ObjectScopes.IncludeTrashcan);
			bool nextItemIsTheOne = false;
			
			foreach(RoyalBase rb in siblings)
			{
				if (nextItemIsTheOne)
				{
					return rb.ID;
				}
				
				if (rb.ID == this.ID)
				{
					nextItemIsTheOne = true;
				}
			}
			
			return Guid.Empty;
		}

		/// <summary>
		/// Looks up the stored parent ID in the store, trashcan included, and casts the result to
		/// RoyalFolder, so a parent that is not a folder throws InvalidCastException. When
		/// GetObjectByID returns null, the result is null.
		/// </summary>
		public RoyalFolder GetParent()
		{
			return (RoyalFolder)_royalStore.GetObjectByID(this.GetPropertyValue(_parentID), ObjectScopes.IncludeTrashcan);
		}

		/// <summary>
		/// Lists the parents nearest first, up to the object that has no parent; the list is empty
		/// when there is no parent.
		/// </summary>
		public List<RoyalFolder> GetParentsRecursive()
		{
			var result = new List<RoyalFolder>();

			var tempParent = this as RoyalBase;
			RoyalFolder parent;

			while ((parent = tempParent.GetParent()) != null)
			{
				result.Add(parent);
				tempParent = parent;
			}

			return result;
		}

		/// <summary>
		/// Mirror of GetNextObjectID. Example: with siblings A, B, C, B gives A, and A gives
		/// Guid.Empty because prevID starts empty.
		/// </summary>
		public Guid GetPrevObjectID()
		{
			if (ParentID == Guid.Empty)
			{
				return Guid.Empty;
			}

			List<RoyalBase> siblings = GetParent().GetChildren(false, ObjectScopes.IncludeTrashcan);
			Guid prevID = Guid.Empty;

			foreach (RoyalBase rb in siblings)
			{
				if (rb.ID == ID)
				{
					return prevID;
				}

				prevID = rb.ID;
			}

			return Guid.Empty;
		}

		/// <summary>
		/// Tests strict ancestors only, so an object is not in itself; the walk stops at the first
		/// match.
		/// </summary>
		public bool IsInFolder(RoyalFolder folder)
		{
			RoyalBase tempParent = this;
			RoyalFolder parent;

			while ((parent = tempParent.GetParent()) != null)
			{
				tempParent = parent;

				if (folder == tempParent)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The trashcan itself is not in the trash. Any other object is in the trash when the
		/// document's Trashcan is among its ancestors, and an object without a document is not.
		/// </summary>
		public bool IsInTrash()
		{
			if (this.IsTrash)
			{
				return false;
			}
			
			DallaRex doc = this.GetDocument();

			return doc != null && this.IsInFolder(doc.Trashcan);
		}

		public List<RoyalLink> GetLinks(ObjectScopes objectScope = ObjectScopes.IncludeTrashcan)
		{
			return Store.GetLinksToObject(this, objectScope);
		}

		/// <summary>
		/// Copies raw stored strings, encrypted ones included, except ID, ParentID and
		/// ObjectSpecialUsage, which the target keeps. The RoyalObjectType entry is copied too, and
		/// keys the target has but the source lacks are kept. Writes go straight into the target's
		/// dictionary, so the target records no change and is not stamped; its cache is then
		/// cleared.
		/// </summary>
		public void CopyAllPropertiesToObject(ref RoyalBase targetObject)
		{
			foreach (KeyValuePair<string, string> keyValuePair in _keyValueStore)
			{
				if (keyValuePair.Key != IDKey && keyValuePair.Key != ParentIDKey && keyValuePair.Key != ObjectSpecialUsageKey)
				{
					if (targetObject._keyValueStore.ContainsKey(keyValuePair.Key))
					{
						targetObject._keyValueStore[keyValuePair.Key] = keyValuePair.Value;
					}
					else
					{
						targetObject._keyValueStore.Add(keyValuePair.Key, keyValuePair.Value);
					}
				}
			}

			targetObject.ReInitializeAllProperties();
		}

		/// <summary>
		/// Makes the target's stored keys match the source's, apart from the ID. Example: a source
		/// of {ID s, Name "A", Color "red"} and a target of {ID t, Name "B", Notes "x"} leave the
		/// target as {ID t, Name "A", Color "red"}.
		/// </summary>
		public void CopyAllPropertiesToObjectForMerge(ref RoyalBase targetObject)
		{
			foreach (KeyValuePair<string, string> keyValuePair in _keyValueStore.Where(kv => kv.Key != IDKey))
			{
				if (targetObject._keyValueStore.ContainsKey(keyValuePair.Key))
				{
					targetObject._keyValueStore[keyValuePair.Key] = keyValuePair.Value;
				}
				else
				{
					targetObject._keyValueStore.Add(keyValuePair.Key, keyValuePair.Value);
				}
			}

			// The keys to drop are collected first, because removing from a dictionary while
			// enumerating its keys throws.
			var list = new List<string>();
			foreach (string key in targetObject._keyValueStore.Keys)
			{
				if (!_keyValueStore.ContainsKey(key))
				{
					list.Add(key);
				}
			}

			foreach (string key in list)
			{
				targetObject._keyValueStore.Remove(key);
			}

			targetObject.ReInitializeAllProperties();
		}

		/// <summary>
		/// Builds a fresh object of the same type name, copies the stored state into it, gives it
		/// its own identity and creation stamps, and places it in the document's trashcan.
		/// </summary>
		public virtual RoyalBase DuplicateObject(bool inculdeContainingObjects = true)
		{
			var result = _royalStore.CreateNewRoyalObjectByName(ObjectType);

			CopyAllPropertiesToObject(ref result);

			// Runs after the copy, so the new ID, the empty ParentID and the cleared special usage
			// overwrite anything that was copied.
			result.GiveNewIdentity();

			result.Created = DateTime.Now;
			result.CreatedBy = _royalStore.CurrentUser.Login;

			// GetDocument must return a document here, since its Trashcan is read without a null
			// test.
			GetDocument().Trashcan.Add(result, Guid.Empty, true, false);

			return result;
		}

		/// <summary>
		/// Changes the ID for an object and updates all the references.
		/// Call this after the object is already inside the right document.
		/// </summary>
		/// <param name="docsToSave">The set of documents that should be saved after this method is invoked</param>
		public virtual void GiveNewIDAfterMove(DallaRex sourceDoc, bool fixReferenceIds, IEnumerable<RoyalBase> objectReferences, Guid newParentID, out HashSet<DallaRex> docsToSave)
		{
			// Order matters: the ID changes first, the move to the new parent follows, and the old
			// ID is then recorded as deleted in the source document. References in other objects
			// are rewritten only when the bool argument is true; otherwise docsToSave stays empty.
			docsToSave = new HashSet<DallaRex>();
			var oldID = this.ID;
			var newID = Guid.NewGuid();
			this.ID = newID;
			this.ParentID = newParentID;
			sourceDoc.AddDeletedObjectId(oldID);

			if (fixReferenceIds)
			{
				// The store rewrites objectReferences from the old ID to the new one and returns
				// the documents to save.
				docsToSave = this.Store.FixObjectsAfterMove(objectReferences, oldID, newID);
			}
		}

		/// <summary>
		/// Setting ParentID to empty also clears the cached document. Clearing ObjectSpecialUsage
		/// turns a duplicated default setting or override into an ordinary object.
		/// </summary>
		private void GiveNewIdentity()
		{
			this.ID = Guid.NewGuid();

			this.ParentID = Guid.Empty;
			this.ObjectSpecialUsage = string.Empty;

			this.Modified = DateTime.Now;
			this.ModifiedBy = _royalStore.CurrentUser.Login;
		}

		/// <summary>
		/// Looks up a public property of the runtime type by reflection; the result is null when no
		/// property has that name.
		/// </summary>
		private System.Reflection.PropertyInfo GetPropertyInfo(string propertyName)
		{
			var type = this.GetType();
			return System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty(type, propertyName);
		}

		/// <summary>
		/// Fetches a value of the RoyalBase object based on its property name. Fetching Password Properties is not supported. <br />
		/// Also returns a default value if the value couldn't be fetched.
		/// </summary>
		/// <typeparam name="T">Type of value to be returned</typeparam>
		/// <param name="propertyName">Name of the property</param>
		/// <param name="defaultValue">Default value to be returned if the value couldn't be fetched. Defaults to the default value of the T type.</param>
		/// <returns>Value of the property</returns>
		public T GetPropertyValue<T>(string propertyName, T defaultValue = default(T))
		{
			// Any failure, including a getter that throws or a value that does not cast to T,
			// yields defaultValue.
			var info = this.GetPropertyInfo(propertyName);
			try
			{
				if (info != null && info.CanRead)
				{
					return (T)info.GetValue(this, null);
				}
			}
			catch { }

			return defaultValue;
		}

		/// <summary>
		/// Fetches a value of the RoyalBase object based on its property name in temporary mode. Fetching Password Properties is not supported. <br />
		/// Also returns a default value if the value couldn't be fetched.
		/// </summary>
		/// <typeparam name="T">Type of value to be returned</typeparam>
		/// <param name="propertyName">Name of the property</param>
		/// <param name="defaultValue">Default value to be returned if the value couldn't be fetched. Defaults to the default value of the T type.</param>
		/// <returns>Value of the property</returns>
		public T GetTempPropertyValue<T>(string propertyName, T defaultValue = default(T))
		{
			return this.TemporaryGet(() =>
			{
				return this.GetPropertyValue<T>(propertyName, defaultValue);
			});
		}

		/// <summary>
		/// Sets a property of the RoyalBase object based on its property name. Setting Password Properties is not supported.
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <param name="aValue">Value to be set for the property</param>
		/// <returns>Was setting the property successful?</returns>
		public bool SetPropertyValue(string propertyName, object aValue)
		{
			// Failures are swallowed and reported as false: a missing or read-only property, a
			// type mismatch, or a setter that throws.
			var info = this.GetPropertyInfo(propertyName);

			try
			{
				if (info != null && info.CanWrite)
				{
					info.SetValue(this, aValue, null);

					return true;
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Sets a property of the RoyalBase object based on its property name in temporary mode. Setting Password Properties is not supported.
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <param name="aValue">Value to be set for the property</param>
		public void SetTempPropertyValue(string propertyName, object aValue)
		{
			// Runs the setter while temporary mode is on, so typed property setters write into the
			// temporary dictionary.
			this.TemporaryAction(() =>
			{
				this.SetPropertyValue(propertyName, aValue);
			});
		}

		/// <summary>
		/// Fetches a property of the RoyalBase object based on its property name and places it into KeyValueStore. Setting Password Properties is not supported.
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		public void TransferPropertyValueToTempStore(string propertyName)
		{
			// The value is read before SetTempPropertyValue turns temporary mode on, so this
			// copies the current real value into the temporary dictionary.
			this.SetTempPropertyValue(propertyName, this.GetPropertyValue<object>(propertyName, null));
		}

		public DisplayRow GetDisplayRow()
		{
			DisplayRow newRow = new DisplayRow();

			FillInDisplayRowDataForList(ref newRow);

			return newRow;
		}

		/// <summary>
		/// Most columns come from the virtual ListInfo members, which are empty at this level. Path
		/// is the parent's ListInfoPath, so it ends at the parent and leaves out this object's own
		/// name. The favorite and credential columns go through Favorite and the Effective*
		/// members, which can query the store.
		/// </summary>
		internal virtual void FillInDisplayRowDataForList(ref DisplayRow newRow)
		{
			newRow.Name = Name;
			newRow.URI = ListInfoURIString;
			newRow.Port = ListInfoPortString;
			newRow.PhysicalAddress = ListInfoPhysicalAddressString;
			newRow.Description = Description;
			newRow.ObjectType = ListInfoObjectType;
			newRow.IsConnected = ListInfoConnectedState;
			newRow.ParentFolder = GetParent() == null ? string.Empty : GetParent().Name;
			newRow.Path = GetParent() == null ? string.Empty : GetParent().ListInfoPath;
			newRow.UserName = this.EffectiveUsername;
			newRow.HasPassword = this.EffectiveHasPassword;
			newRow.HasPrivateKeyFile = ListInfoHasPrivateKeyFile;
			newRow.AutomaticLogon = ListInfoAutomaticLogon;
			newRow.ConnectTaskName = ListInfoConnectTask;
			newRow.DisconnectTaskName = ListInfoDisconnectTask;
			newRow.UseConnectTaskFromParent = ListInfoUseConnectTaskFromParent;
			newRow.UseDisconnectTaskFromParent = ListInfoUseDisconnectTaskFromParent;
			newRow.UseCredentialFromParent = ListInfoUseCredentialFromParent;
			newRow.UseKeySequenceFromParent = ListInfoUseKeySequenceFromParent;
			newRow.HasKeySequenceTask = ListInfoHasKeySequenceTask;
			newRow.KeySequenceTaskName = ListInfoKeySequenceTaskName;
			newRow.IsDefault = ListInfoIsDefault;
			newRow.IsTemplate = ListInfoIsTemplate;
			newRow.HasCustomIcon = ListInfoHasCustomIcon;
			newRow.HasAutoFill = ListInfoHasAutoFill;
			newRow.Plugin = ListInfoPluginId;
			newRow.ConnectionWindowMode = ListInfoConnectionWindowMode;
			newRow.HasManagementEndpoint = ListInfoHasManagementEndpoint;
			newRow.ManagementEndpointName = ListInfoManagementEndpointName;
			newRow.HasSecureGateway = ListInfoHasSecureGateway;
			newRow.SecureGatewayName = ListInfoSecureGatewayName;
			newRow.SecureGatewayUsage = ListInfoSecureGatewayUsage;
			newRow.HasRemoteDesktopGateway = ListInfoHasRemoteDesktopGateway;
			newRow.RemoteDesktopGatewayHostName = ListInfoRemoteDesktopGatewayHostName;
			newRow.RemoteDesktopGatewayUsage = ListInfoRemoteDesktopGatewayUsage;
			newRow.CustomField1 = this.CustomField1;
			newRow.CustomField2 = this.CustomField2;
			newRow.CustomField3 = this.CustomField3;
			newRow.CustomField4 = this.CustomField4;
			newRow.CustomField5 = this.CustomField5;
			newRow.CustomField6 = this.CustomField6;
			newRow.CustomField7 = this.CustomField7;
			newRow.CustomField8 = this.CustomField8;
			newRow.CustomField9 = this.CustomField9;
			newRow.CustomField10 = this.CustomField10;
			newRow.CreatedBy = this.CreatedBy;
			newRow.Created = this.Created;
			newRow.ModifiedBy = this.ModifiedBy;
			newRow.Modified = this.Modified;
			newRow.ID = this.ID.ToString();
			newRow.IsFavorite = this.ListInfoIsFavorite;
			newRow.UsePluginDashboardSettings = this.ListInfoUsePluginDashboardSettings;
			newRow.ConnectionType = this.ListInfoConnectionType;
		}

		/// <summary>
		/// A lazy iterator: the values are read when the caller enumerates, not when this method is
		/// called, so they reflect the object's state at that later time.
		/// </summary>
		internal IEnumerable<KeyValuePair<string, object>> GetLogDetails()
		{
			yield return new KeyValuePair<string, object>(IDKey, this.ID);
			yield return new KeyValuePair<string, object>("Name", this.Name);
			yield return new KeyValuePair<string, object>("URI", this.ListInfoURIString);
			yield return new KeyValuePair<string, object>("Port", this.ListInfoPortString);
			yield return new KeyValuePair<string, object>("Description", this.Description);
			yield return new KeyValuePair<string, object>("ObjectType", this.ListInfoObjectType);
			yield return new KeyValuePair<string, object>("Path", GetParent() == null ? string.Empty : GetParent().ListInfoPath);
			yield return new KeyValuePair<string, object>("ConnectionType", ListInfoConnectionType);
			yield return new KeyValuePair<string, object>("PluginID", ListInfoPluginId);
			yield return new KeyValuePair<string, object>("CustomField1", CustomField1);
			yield return new KeyValuePair<string, object>("CustomField2", CustomField2);
			yield return new KeyValuePair<string, object>("CustomField3", CustomField3);
			yield return new KeyValuePair<string, object>("CustomField4", CustomField4);
			yield return new KeyValuePair<string, object>("CustomField5", CustomField5);
			yield return new KeyValuePair<string, object>("CustomField6", CustomField6);
			yield return new KeyValuePair<string, object>("CustomField7", CustomField7);
			yield return new KeyValuePair<string, object>("CustomField8", CustomField8);
			yield return new KeyValuePair<string, object>("CustomField9", CustomField9);
			yield return new KeyValuePair<string, object>("CustomField10", CustomField10);
			yield return new KeyValuePair<string, object>(CreatedByKey, CreatedBy);
			yield return new KeyValuePair<string, object>(CreatedKey, Created);
			yield return new KeyValuePair<string, object>(ModifiedByKey, ModifiedBy);
			yield return new KeyValuePair<string, object>(ModifiedKey, Modified);
		}

		/// <summary>
		/// The ListInfo members feed the display row and the log details. At this level they are
		/// empty, apart from ListInfoObjectType, ListInfoHasCustomIcon and ListInfoIsFavorite, and
		/// derived types override them.
		/// </summary>
		protected virtual string ListInfoURIString
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoPortString
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoPhysicalAddressString
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoConnectedState
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoDisconnectTask
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoConnectTask
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoKeySequenceTaskName
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoUseConnectTaskFromParent
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoUseDisconnectTaskFromParent
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasKeySequenceTask
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoUseKeySequenceFromParent
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoAutomaticLogon
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoPassword
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasPrivateKeyFile
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasPrivateKeyContent
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoUserName
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoObjectType
		{
			get { return this.ObjectTypeFull; }
		}

		protected virtual string ListInfoUseCredentialFromParent
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoIsDefault
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoIsTemplate
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasCustomIcon
		{
			get 
			{
				return this.HasCustomImage.ToHumanReadableString();
			}
		}

		protected virtual string ListInfoPluginId
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasManagementEndpoint
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoManagementEndpointName
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasSecureGateway
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoSecureGatewayName
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoSecureGatewayUsage
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasRemoteDesktopGateway
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoRemoteDesktopGatewayHostName
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoRemoteDesktopGatewayUsage
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoHasAutoFill
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoIsFavorite
		{
			get {
				return this.Favorite.ToHumanReadableString();
			}
		}

		protected virtual string ListInfoConnectionWindowMode
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoUsePluginDashboardSettings
		{
			get { return string.Empty; }
		}

		protected virtual string ListInfoConnectionType
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Includes this object's own name as the last segment.
		/// </summary>
		public string ListInfoPath
		{
			get
			{
				return this.GetPath("/");
			}
		}

		/// <summary>
		/// Built recursively from the top ancestor down, so the list ends with this object's Name;
		/// every read rebuilds the whole list.
		/// </summary>
		public IEnumerable<string> PathComponents
		{
			get
			{
				var pathComponents = new List<string>();

				var parent = this.GetParent();
				if (parent != null)
				{
					pathComponents.AddRange(parent.PathComponents);
				}

				pathComponents.Add(this.Name);

				return pathComponents;
			}
		}

		/// <summary>
		/// Raises the store's resolve event with this object as the target and returns what the
		/// handler supplied. A null credential or a null store gives CredentialInfo(Guid.Empty,
		/// true) without raising the event. A cancelled event, a missing result or a result flagged
		/// Canceled is replaced by a CredentialInfo carrying the dynamic credential's ID and true.
		/// </summary>
		private CredentialInfo ResolveDynamicCredential(RoyalDynamicCredential dynamicCredential)
		{
			if (dynamicCredential == null)
			{
				return new CredentialInfo(Guid.Empty, true);
			}

			var store = dynamicCredential.Store;

			if (store == null)
			{
				return new CredentialInfo(Guid.Empty, true);

			}

			var eventArgs = new RoyalEventArgs(dynamicCredential)
			{
				DynamicCredentialTargetObject = this
			};

			store.RaiseResolveDynamicCredential(eventArgs);

			var resolvedCredential = eventArgs.ResolvedCredential;

			if ((eventArgs.Cancel) || (resolvedCredential == null) || (resolvedCredential.Canceled))
			{
				resolvedCredential = new CredentialInfo(dynamicCredential?.ID ?? Guid.Empty, true);
			}

			return resolvedCredential;
		}

		/// <summary>
		/// Dynamic credentials are resolved inside a Task started on the thread pool, so the
		/// store's resolve event is raised there. Every other credential is returned as a
		/// completed task.
		/// </summary>
		internal Task<CredentialInfo> ResolveDynamicCredentialInBackgroundIfNeeded(RoyalCredential foundCredential, bool getUsernameAndConsiderOmitDomain, bool resolveDynamicCredentials)
		{
			var dynamicCredential = foundCredential as RoyalDynamicCredential;
			if ((dynamicCredential != null) && resolveDynamicCredentials)
			{
				return Task.Run(() =>
				{
					// The domain rule is applied to the resolved username on the same pool thread.
					var resolvedDynamicCredential = this.ResolveDynamicCredential(dynamicCredential);
					if (getUsernameAndConsiderOmitDomain)
					{
						resolvedDynamicCredential.Username = this.GetUsernameAndConsiderOmitDomain(resolvedDynamicCredential.Username);
					}
					return resolvedDynamicCredential;
				});
			}

			// Non-dynamic credentials, and dynamic ones when resolveDynamicCredentials is false,
			// are wrapped as stored, without raising the resolve event.
			var credInfo = new CredentialInfo(foundCredential);
			if (getUsernameAndConsiderOmitDomain)
			{
				credInfo.Username = this.GetUsernameAndConsiderOmitDomain(credInfo.Username);
			}
			
			return Task.FromResult(credInfo);
		}

		/// <summary>
		/// Use this method when using synchronous methods, credentials which handle ResolveDynamicCredential will hang indefinitely
		/// Use the async version of this method instead
		/// </summary>
		public CredentialInfo GetEffectiveCredential(bool forceCallback = false, string credentialSearchName = "")
		{
			// With resolveDynamicCredentials false, every path in the overload ends in
			// Task.FromResult, so Result returns at once.
			return GetEffectiveCredential(forceCallback, credentialSearchName, false).Result;
		}

		public Task<CredentialInfo> GetEffectiveCredential(bool forceCallback, string credentialSearchName, bool resolveDynamicCredentials)
		{
			// The fallback returned when nothing better is found: empty strings, no key content,
			// no credential ID, and false.
			var result = new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, false);

			// One event-args object serves every prompt below. CredentialIDs starts empty, so the
			// prompt for no matches carries no candidates.
			var eventArgs = new RoyalEventArgs(this) {SelectedCredential = Guid.Empty, CredentialIDs = new List<Guid>()};

			// An explicit credentialSearchName skips the per-type step and goes straight to the
			// name search.
			if (string.IsNullOrEmpty(credentialSearchName))
			{
				// The branches are tried in order and the first matching type test wins. The order
				// therefore decides which credential-mode property is read, and reordering the
				// branches changes the result for any object that passes more than one test.
				if (this is RoyalSSHConnection)
				{
					var connection = (RoyalSSHConnection) this;

					// Per mode for this type: 2 returns the connection's own credential fields at
					// once, 3 looks up a credential by ID, and 4 copies the credential name into
					// the search below. Any other value leaves the empty fallback.
					switch (connection.CredentialMode)
					{
						case 2:
						{
							// The key file falls back to the connection's PrivateKeyPath when the
							// credential key file is empty, and the passphrase falls back the same
							// way. Example: CredentialKeyFile "" and PrivateKeyPath "a" give "a".
							var key = connection.CredentialKeyFile;

							if (string.IsNullOrEmpty(key))
							{
								key = connection.PrivateKeyPath;
							}

							var passPhrase = connection.CredentialPassphrase;
							if (string.IsNullOrEmpty(passPhrase))
							{
								passPhrase = connection.Passphrase;
							}

							// The key mode decides what is passed: 0 passes the key file, 1 passes
							// the key content, and any other value passes neither.
							return Task.FromResult(new CredentialInfo(GetUsernameAndConsiderOmitDomain(connection.CredentialUsername),
								connection.CredentialPassword,
								(connection.CredentialKeyMode == 0) ? key : string.Empty,
								(connection.CredentialKeyMode == 1) ? connection.CredentialKeyContent : null,
								passPhrase,
								Guid.Empty, false));
						}
						case 3:
						{
							// Trashcan items are excluded. An ID that does not resolve to a
							// credential breaks out with an empty search name, so the empty
							// fallback is returned.
							var foundCredential = this.Store.GetObjectByID(connection.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								// true applies the domain-omit rule to the username.
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, true, resolveDynamicCredentials);
							}
							break;
						}
						case 4:
							credentialSearchName = connection.CredentialName;
							break;
					}
				}
				else if (this is RoyalFileTransferConnection)
				{
					// Same three modes and the same fallbacks as the SSH branch.
					var connection = (RoyalFileTransferConnection) this;

					switch (connection.CredentialMode)
					{
						case 2:
						{
							var key = connection.CredentialKeyFile;
							if (string.IsNullOrEmpty(key))
							{
								key = connection.PrivateKeyPath;
							}

							var passPhrase = connection.CredentialPassphrase;
							if (string.IsNullOrEmpty(passPhrase))
							{
								passPhrase = connection.Passphrase;
							}

							return Task.FromResult(new CredentialInfo(GetUsernameAndConsiderOmitDomain(connection.CredentialUsername),
								connection.CredentialPassword,
								(connection.CredentialKeyMode == 0) ? key : string.Empty,
								(connection.CredentialKeyMode == 1) ? connection.CredentialKeyContent : null,
								passPhrase,
								Guid.Empty, false));
						}
						case 3:
						{
							var foundCredential = this.Store.GetObjectByID(connection.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, true, resolveDynamicCredentials);
							}
							break;
						}
						case 4:
							credentialSearchName = connection.CredentialName;
							break;
					}
				}
				else if (this is RoyalConnection)
				{
					var connection = (RoyalConnection) this;

					switch (connection.CredentialMode)
					{
						// Returns the connection's own values without the key-file and passphrase
						// fallbacks used by the two branches above.
						case 2:
							return Task.FromResult(new CredentialInfo(GetUsernameAndConsiderOmitDomain(connection.CredentialUsername),
								connection.CredentialPassword,
								(connection.CredentialKeyMode == 0) ? connection.CredentialKeyFile : string.Empty,
								(connection.CredentialKeyMode == 1) ? connection.CredentialKeyContent : null,
								connection.CredentialPassphrase,
								Guid.Empty, false));
						case 3:
						{
							var foundCredential = this.Store.GetObjectByID(connection.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, true, resolveDynamicCredentials);
							}
							break;
						}
						case 4:
							credentialSearchName = connection.CredentialName;
							break;
					}
				}
				else if (this is RoyalObject)
				{
					var rObject = (RoyalObject) this;

					switch (rObject.CredentialMode)
					{
						// Here the username is kept as stored; the domain rule applies only to
						// connections and secure gateways.
						case 2:
							return Task.FromResult(new CredentialInfo(rObject.CredentialUsername,
								rObject.CredentialPassword,
								(rObject.CredentialKeyMode == 0) ? rObject.CredentialKeyFile : string.Empty,
								(rObject.CredentialKeyMode == 1) ? rObject.CredentialKeyContent : null,
								rObject.CredentialPassphrase,
								Guid.Empty, false));
						case 3:
						{
							var foundCredential = this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, false, resolveDynamicCredentials);
							}
							break;
						}
						case 4:
							credentialSearchName = rObject.CredentialName;
							break;
					}
				}
				else if (this is RoyalCommandTask)
				{
					var commandTask = (RoyalCommandTask) this;

					switch (commandTask.CredentialMode)
					{
						// The task's own credentials go into result instead of being returned.
						// With no search name, the method then returns result at the end.
						case 2:
							result = new CredentialInfo(commandTask.CredentialUsername,
								commandTask.CredentialPassword,
								string.Empty,
								null,
								string.Empty,
								Guid.Empty, false);
							break;
						case 3:
						{
							var foundCredential = this.Store.GetObjectByID(commandTask.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, false, resolveDynamicCredentials);
							}
							break;
						}
						case 4:
							credentialSearchName = commandTask.CredentialName;
							break;
					}
				}
				else if (this is RoyalKeySequenceTask)
				{
					var keySequenceTask = (RoyalKeySequenceTask) this;

					// This type numbers its modes from 1: 1 copies its own username and password,
					// 2 looks up a credential by ID, and 3 searches by name.
					switch (keySequenceTask.CredentialMode)
					{
						case 1:
							result = new CredentialInfo(keySequenceTask.CredentialUsername,
								keySequenceTask.CredentialPassword,
								string.Empty,
								null,
								string.Empty,
								Guid.Empty, false);
							break;
						case 2:
						{
							var foundCredential = this.Store.GetObjectByID(keySequenceTask.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, false, resolveDynamicCredentials);
							}
							break;
						}
						case 3:
							credentialSearchName = keySequenceTask.CredentialName;
							break;
					}
				}
				else if (this is RoyalManagementEndpoint)
				{
					var managementEndpoint = (RoyalManagementEndpoint) this;

					// Same 1, 2, 3 layout as key sequence tasks, using the server credential
					// properties.
					switch (managementEndpoint.RoyalServerCredentialMode)
					{
						case 1:
							result = new CredentialInfo(managementEndpoint.RoyalServerUsername,
								managementEndpoint.RoyalServerPassword,
								string.Empty,
								null,
								string.Empty,
								Guid.Empty, false);
							break;
						case 2:
						{
							var foundCredential = this.Store.GetObjectByID(managementEndpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, false, resolveDynamicCredentials);
							}
							break;
						}
						case 3:
							credentialSearchName = managementEndpoint.RoyalServerCredentialName;
							break;
					}
				}
				else if (this is RoyalSecureGateway)
				{
					var secureGateway = (RoyalSecureGateway) this;

					// Same layout; here the gateway's own username also passes through the domain
					// rule.
					switch (secureGateway.SecureGatewayCredentialMode)
					{
						case 1:
							result = new CredentialInfo(GetUsernameAndConsiderOmitDomain(secureGateway.SecureGatewayUsername),
								secureGateway.SecureGatewayPassword,
								string.Empty,
								null,
								string.Empty,
								Guid.Empty, false);
							break;
						case 2:
						{
							var foundCredential = this.Store.GetObjectByID(secureGateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, true, resolveDynamicCredentials);
							}
							break;
						}
						case 3:
							credentialSearchName = secureGateway.SecureGatewayCredentialName;
							break;
					}
				}
				else if (this is RoyalRDSGateway)
				{
					var rdsGateway = (RoyalRDSGateway) this;

					// This type uses 3, 4 and 5 for the same three behaviors.
					switch (rdsGateway.GatewayCredentialMode)
					{
						case 3:
							result = new CredentialInfo(rdsGateway.GatewayUserName,
								rdsGateway.GatewayPassword,
								string.Empty,
								null,
								string.Empty,
								Guid.Empty, false);
							break;
						case 4:
						{
							var foundCredential = this.Store.GetObjectByID(rdsGateway.GatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (foundCredential != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(foundCredential, false, resolveDynamicCredentials);
							}
							break;
						}
						case 5:
							credentialSearchName = rdsGateway.GatewayCredentialName;
							break;
					}
				}
			}

			if (string.IsNullOrEmpty(credentialSearchName))
			{
				return Task.FromResult(result);
			}

			// Replacement tokens in the name are resolved with this object as context before the
			// lookup, so one stored name can match different credentials for different objects.
			credentialSearchName = this.Store.ReplacementTokenResolver.ResolveTokens(credentialSearchName, this);
			var matchingCreds = this.Store.GetObjectsByName(credentialSearchName, ObjectScopes.ExcludeTrashcan);
			// Only credentials count; other objects sharing the name are ignored.
			var filteredList = matchingCreds.OfType<RoyalCredential>().Select(srItem => srItem).ToList();
			// The number of matches picks the flow. None prompts through RaiseMultipleCredentials
			// with NoCredFound; one is used directly unless forceCallback asks for a prompt; more
			// than one prompts with the candidate IDs.
			switch (filteredList.Count)
			{
				case 0:
					eventArgs.PromptReason = PromptReasons.NoCredFound;
					this.Store.RaiseMultipleCredentials(eventArgs);
					// The handler may pick a credential ID or supply a username and password
					// directly; Cancel yields an empty result flagged true.
					if (!eventArgs.Cancel)
					{
						if (eventArgs.SelectedCredential != Guid.Empty)
						{
							// If the picked ID no longer resolves, the method breaks out and
							// returns the empty fallback.
							var cred = this.Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(cred, true, resolveDynamicCredentials);
							}
						}
						else
						{
							return Task.FromResult(new CredentialInfo(eventArgs.SelectedUsername,
								eventArgs.SelectedPassword,
								string.Empty,
								null,
								string.Empty,
								Guid.Empty, false));
						}
					}
					else
					{
						return Task.FromResult(new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true));
					}
					break;
				case 1:
					// forceCallback prompts even with a single match, offering that one ID.
					if (forceCallback)
					{
						eventArgs.PromptReason = PromptReasons.Forced;
						foreach (var cred in filteredList)
						{
							eventArgs.CredentialIDs.Add(cred.ID);
						}

						this.Store.RaiseMultipleCredentials(eventArgs);
						if (!eventArgs.Cancel)
						{
							if (eventArgs.SelectedCredential != Guid.Empty)
							{
								var cred = this.Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
								if (cred != null)
								{
									return ResolveDynamicCredentialInBackgroundIfNeeded(cred, true, resolveDynamicCredentials);
								}
							}
							else
							{
								return Task.FromResult(new CredentialInfo(eventArgs.SelectedUsername,
									eventArgs.SelectedPassword,
									string.Empty,
									null,
									string.Empty,
									Guid.Empty, false));
							}
						}
						else
						{
							return Task.FromResult(new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true));
						}
					}
					else
					{
						// Without a prompt, the single match is used with the domain rule applied.
						var cred = filteredList[0];
						if (cred != null)
						{
							return ResolveDynamicCredentialInBackgroundIfNeeded(cred, true, resolveDynamicCredentials);
						}
					}
					break;
				default:
					eventArgs.PromptReason = PromptReasons.MultipleCredsFound;
					foreach (var cred in filteredList)
					{
						eventArgs.CredentialIDs.Add(cred.ID);
					}

					this.Store.RaiseMultipleCredentials(eventArgs);
					if (!eventArgs.Cancel)
					{
						if (eventArgs.SelectedCredential != Guid.Empty)
						{
							var cred = this.Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								// With several matches the chosen credential applies the
								// domain-omit rule, like the zero- and one-match paths.
								return ResolveDynamicCredentialInBackgroundIfNeeded(cred, true, resolveDynamicCredentials);
							}
						}
						else
						{
							return Task.FromResult(new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty, false));
						}
					}
					else
					{
						return Task.FromResult(new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true));
					}
					break;
			}
			// Reached when a lookup or prompt found nothing usable. result is then either the
			// empty fallback or the own credentials set by a task or gateway branch.
			return Task.FromResult(result);
		}

		/// <summary>
		/// Only RoyalSecureGateway and RoyalConnection objects with CredentialOmitDomain set change
		/// the name, reducing it with StringExtensions.GetUsernameFromString; every other object
		/// gets the name back unchanged. Secure gateways are tested first.
		/// </summary>
		private string GetUsernameAndConsiderOmitDomain(string userName)
		{
			switch (this)
			{
				case RoyalSecureGateway gateway:
					if (gateway.CredentialOmitDomain)
					{
						return StringExtensions.GetUsernameFromString(userName);
					}
					break;

				case RoyalConnection connection:
					if (connection.CredentialOmitDomain)
					{
						return StringExtensions.GetUsernameFromString(userName);
					}
					break;
			}

			return userName;
		}

		/// <summary>
		/// Resolves the username without prompting. Name modes use a single GetObjectByName lookup
		/// with no token resolution, so the result can differ from what GetEffectiveCredential
		/// would pick. Unmatched modes and missing credentials give an empty string.
		/// </summary>
		public string EffectiveUsername
		{
			get
			{
				if (this is RoyalConnection)
				{
					var rConnection = (RoyalConnection)this;

					switch (rConnection.CredentialMode)
					{
						case 2:

							// For a connection's own credentials the domain is dropped only when
							// CredentialFromParent and CredentialOmitDomain are both set. The
							// looked-up cases below apply the rule whenever CredentialOmitDomain
							// is set.
							if (rConnection.CredentialFromParent && rConnection.CredentialOmitDomain)
							{
								return StringExtensions.GetUsernameFromString(rConnection.CredentialUsername);
							}

							return rConnection.CredentialUsername;
						case 3:
							// A missing credential becomes an empty name, which still passes
							// through the domain rule.
							var cred = this.Store.GetObjectByID(rConnection.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							return this.GetUsernameAndConsiderOmitDomain(cred == null ? string.Empty : cred.UserName);
						case 4:
							var credByName = this.Store.GetObjectByName(rConnection.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							return this.GetUsernameAndConsiderOmitDomain(credByName == null ? string.Empty : credByName.UserName);
					}
				}
				else if (this is RoyalObject)
				{
					// The remaining branches return the credential's username unchanged, with no
					// domain rule.
					var rObject = (RoyalObject)this;

					switch (rObject.CredentialMode)
					{
						case 2:
							return rObject.CredentialUsername;
						case 3:
							var cred = this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.UserName;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.UserName;
							}
							break;
					}
				}
				else if (this is RoyalCommandTask)
				{
					var commandTask = (RoyalCommandTask)this;

					switch (commandTask.CredentialMode)
					{
						case 2:
							return commandTask.CredentialUsername;
						case 3:
							var cred = this.Store.GetObjectByID(commandTask.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.UserName;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(commandTask.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.UserName;
							}
							break;
					}
				}
				else if (this is RoyalKeySequenceTask)
				{
					var keySequenceTask = (RoyalKeySequenceTask)this;

					switch (keySequenceTask.CredentialMode)
					{
						case 1:
							return keySequenceTask.CredentialUsername;
						case 2:
							var cred = this.Store.GetObjectByID(keySequenceTask.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.UserName;
							}
							break;
						case 3:
							var credByName = this.Store.GetObjectByName(keySequenceTask.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.UserName;
							}
							break;
					}
				}
				else if (this is RoyalManagementEndpoint)
				{
					var managementEndpoint = (RoyalManagementEndpoint)this;

					switch (managementEndpoint.RoyalServerCredentialMode)
					{
						case 1:
							return managementEndpoint.RoyalServerUsername;
						case 2:
							var cred = this.Store.GetObjectByID(managementEndpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.UserName;
							}
							break;
						case 3:
							var credByName = this.Store.GetObjectByName(managementEndpoint.RoyalServerCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.UserName;
							}
							break;
					}
				}
				else if (this is RoyalSecureGateway)
				{
					var secureGateway = (RoyalSecureGateway)this;

					switch (secureGateway.SecureGatewayCredentialMode)
					{
						case 1:
							return secureGateway.SecureGatewayUsername;
						case 2:
							var cred = this.Store.GetObjectByID(secureGateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							return this.GetUsernameAndConsiderOmitDomain(cred == null ? string.Empty : cred.UserName);
						case 3:
							var credByName = this.Store.GetObjectByName(secureGateway.SecureGatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							return this.GetUsernameAndConsiderOmitDomain(credByName == null ? string.Empty : credByName.UserName);
					}
				}
				else if (this is RoyalRDSGateway)
				{
					var gateway = (RoyalRDSGateway)this;

					switch (gateway.GatewayCredentialMode)
					{
						case 3:
							return gateway.GatewayUserName;
						case 4:
							var cred = this.Store.GetObjectByID(gateway.GatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.UserName;
							}
							break;
						case 5:
							var credByName = this.Store.GetObjectByName(gateway.GatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.UserName;
							}
							break;
					}
				}
				else if (this is RoyalCredential)
				{
					var rCredential = (RoyalCredential)this;
					return rCredential.UserName;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the ListInfoPassword text of whichever object holds the password, or the
		/// human-readable false when the mode or the lookup gives nothing. The RDS gateway branch
		/// returns an empty string for an unmatched mode instead.
		/// </summary>
		public string EffectiveHasPassword
		{
			get
			{
				if (this is RoyalObject)
				{
					var rObject = (RoyalObject)this;

					switch (rObject.CredentialMode)
					{
						case 2:
							return rObject.ListInfoPassword;
						case 3:
							var cred = this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.ListInfoPassword;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.ListInfoPassword;
							}
							break;
					}

					return false.ToHumanReadableString();
				}
				else if (this is RoyalCommandTask)
				{
					var commandTask = (RoyalCommandTask)this;

					switch (commandTask.CredentialMode)
					{
						case 2:
							return commandTask.ListInfoPassword;
						case 3:
							var cred = this.Store.GetObjectByID(commandTask.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.ListInfoPassword;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(commandTask.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.ListInfoPassword;
							}
							break;
					}

					return false.ToHumanReadableString();
				}
				else if (this is RoyalKeySequenceTask)
				{
					var keySequenceTask = (RoyalKeySequenceTask)this;

					switch (keySequenceTask.CredentialMode)
					{
						case 1:
							return keySequenceTask.ListInfoPassword;
						case 2:
							var cred = this.Store.GetObjectByID(keySequenceTask.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.ListInfoPassword;
							}
							break;
						case 3:
							var credByName = this.Store.GetObjectByName(keySequenceTask.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.ListInfoPassword;
							}
							break;
					}

					return false.ToHumanReadableString();
				}
				else if (this is RoyalManagementEndpoint)
				{
					var managementEndpoint = (RoyalManagementEndpoint)this;

					switch (managementEndpoint.RoyalServerCredentialMode)
					{
						case 1:
							return managementEndpoint.ListInfoPassword;
						case 2:
							var cred = this.Store.GetObjectByID(managementEndpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.ListInfoPassword;
							}
							break;
						case 3:
							var credByName = this.Store.GetObjectByName(managementEndpoint.RoyalServerCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.ListInfoPassword;
							}
							break;
					}

					return false.ToHumanReadableString();
				}
				else if (this is RoyalSecureGateway)
				{
					var secureGateway = (RoyalSecureGateway)this;

					switch (secureGateway.SecureGatewayCredentialMode)
					{
						case 1:
							return secureGateway.ListInfoPassword;
						case 2:
							var cred = this.Store.GetObjectByID(secureGateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.ListInfoPassword;
							}
							break;
						case 3:
							var credByName = this.Store.GetObjectByName(secureGateway.SecureGatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.ListInfoPassword;
							}
							break;
					}

					return false.ToHumanReadableString();
				}
				else if (this is RoyalRDSGateway)
				{
					var gateway = (RoyalRDSGateway)this;

					switch (gateway.GatewayCredentialMode)
					{
						case 3:
							return gateway.ListInfoPassword;
						case 4:
							var cred = this.Store.GetObjectByID(gateway.GatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.ListInfoPassword;
							}
							return false.ToHumanReadableString();
						case 5:
							var credByName = this.Store.GetObjectByName(gateway.GatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.ListInfoPassword;
							}
							return false.ToHumanReadableString();
					}
					return string.Empty;
				}
				else if (this is RoyalCredential)
				{
					var rCredential = (RoyalCredential)this;
					return rCredential.ListInfoPassword;
				}

				return false.ToHumanReadableString();
			}
		}

		/// <summary>
		/// Returns the decrypted password from whichever object holds it. For objects, command
		/// tasks and key sequence tasks, a credential in another document that is currently locked
		/// down yields an empty string; management endpoints and gateways skip that check.
		/// </summary>
		public string EffectivePassword
		{
			get
			{
				if (this is RoyalObject rObject)
				{
					switch (rObject.CredentialMode)
					{
						case 2:

							return rObject.CredentialPassword;
						case 3:
							// The pattern fails for a missing ID or a non-credential object,
							// giving an empty string; the document comparison runs only when a
							// credential was found.
							if (!(this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred) || (this.GetDocument() != cred.GetDocument() && cred.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return cred.Password;
						case 4:
							if (!(this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName) || (this.GetDocument() != credByName.GetDocument() && credByName.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return credByName.Password;
					}
				}
				else if (this is RoyalCommandTask commandTask)
				{
					switch (commandTask.CredentialMode)
					{
						case 2:

							return commandTask.CredentialPassword;
						case 3:
							if (!(this.Store.GetObjectByID(commandTask.CredentialId, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred) || (this.GetDocument() != cred.GetDocument() && cred.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return cred.Password;
						case 4:
							if (!(this.Store.GetObjectByName(commandTask.CredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName) || (this.GetDocument() != credByName.GetDocument() && credByName.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return credByName.Password;
					}
				}
				else if (this is RoyalKeySequenceTask keySequenceTask)
				{
					switch (keySequenceTask.CredentialMode)
					{
						case 1:

							return keySequenceTask.CredentialPassword;
						case 2:
							if (!(this.Store.GetObjectByID(keySequenceTask.CredentialId, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred) || (this.GetDocument() != cred.GetDocument() && cred.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return cred.Password;
						case 3:
							if (!(this.Store.GetObjectByName(keySequenceTask.CredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName) || (this.GetDocument() != credByName.GetDocument() && credByName.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return credByName.Password;
					}
				}
				else if (this is RoyalManagementEndpoint managementEndpoint)
				{
					switch (managementEndpoint.RoyalServerCredentialMode)
					{
						case 1:

							return managementEndpoint.RoyalServerPassword;
						case 2:
							if (!(this.Store.GetObjectByID(managementEndpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred))
							{
								return string.Empty;
							}

							return cred.Password;
						case 3:
							if (!(this.Store.GetObjectByName(managementEndpoint.RoyalServerCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName))
							{
								return string.Empty;
							}

							return credByName.Password;
					}
				}
				else if (this is RoyalSecureGateway secureGateway)
				{
					switch (secureGateway.SecureGatewayCredentialMode)
					{
						case 1:
							return secureGateway.SecureGatewayPassword;
						case 2:
							if (!(this.Store.GetObjectByID(secureGateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred))
							{
								return string.Empty;
							}

							return cred.Password;
						case 3:
							if (!(this.Store.GetObjectByName(secureGateway.SecureGatewayCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName))
							{
								return string.Empty;
							}

							return credByName.Password;
					}
				}
				else if (this is RoyalRDSGateway gateway)
				{
					switch (gateway.GatewayCredentialMode)
					{
						case 3:
							return gateway.GatewayPassword;
						case 4:
							if (!(this.Store.GetObjectByID(gateway.GatewayCredentialID, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred))
							{
								return string.Empty;
							}

							return cred.Password;
						case 5:
							if (!(this.Store.GetObjectByName(gateway.GatewayCredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName))
							{
								return string.Empty;
							}

							return credByName.Password;
					}
				}
				else if (this is RoyalCredential rCredential)
				{
					return rCredential.Password;
				}

				return string.Empty;
			}
		}
		
		/// <summary>
		/// Only objects and credentials have a key mode here. Every other type, any unmatched mode
		/// and any missing credential give 0.
		/// </summary>
		public int EffectiveKeyMode
		{
			get
			{
				if (this is RoyalObject)
				{
					var rObject = (RoyalObject)this;

					switch (rObject.CredentialMode)
					{
						case 2:
							return rObject.CredentialKeyMode;
						case 3:
							var cred = this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.PrivateKeyMode;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.PrivateKeyMode;
							}
							break;
					}

					return 0;
				}
				else if (this is RoyalCredential)
				{
					var rCredential = (RoyalCredential)this;
					return rCredential.PrivateKeyMode;
				}

				return 0;
			}
		}

		/// <summary>
		/// The own-credential case repeats GetEffectiveCredential's fallback to PrivateKeyPath for
		/// SSH and file transfer connections, but returns the key file whatever the key mode is.
		/// </summary>
		public string EffectiveKeyFile
		{
			get
			{
				if (this is RoyalObject)
				{
					var rObject = (RoyalObject)this;

					switch (rObject.CredentialMode)
					{
						case 2:
							var key = string.Empty;
							var connection = this as RoyalSSHConnection;
							var fileTransferConnection = this as RoyalFileTransferConnection;
							if (connection != null)
							{
								key = connection.CredentialKeyFile;
								if (string.IsNullOrEmpty(key))
								{
									key = connection.PrivateKeyPath;	
								}
							}
							else if (fileTransferConnection != null)
							{
								key = fileTransferConnection.CredentialKeyFile;
								if (string.IsNullOrEmpty(key))
								{
									key = fileTransferConnection.PrivateKeyPath;
								}
							}
							else
							{
								key = rObject.CredentialKeyFile;
							}

							return key;
						case 3:
							var cred = this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.PrivateKeyPath;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.PrivateKeyPath;
							}
							break;
					}
				}
				else if (this is RoyalCredential)
				{
					var rCredential = (RoyalCredential)this;
					return rCredential.PrivateKeyPath;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Null when no key content applies.
		/// </summary>
		public byte[] EffectiveKeyContent
		{
			get
			{
				if (this is RoyalObject)
				{
					var rObject = (RoyalObject)this;

					switch (rObject.CredentialMode)
					{
						case 2:
							return rObject.CredentialKeyContent;
						case 3:
							var cred = this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (cred != null)
							{
								return cred.PrivateKeyContent;
							}
							break;
						case 4:
							var credByName = this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
							if (credByName != null)
							{
								return credByName.PrivateKeyContent;
							}
							break;
					}
				}
				else if (this is RoyalCredential)
				{
					var rCredential = (RoyalCredential)this;
					return rCredential.PrivateKeyContent;
				}

				return null;
			}
		}

		/// <summary>
		/// Uses the same fallbacks as EffectiveKeyFile for the own-credential case, and the same
		/// locked-down check as EffectivePassword for looked-up credentials.
		/// </summary>
		public string EffectivePassphrase
		{
			get
			{
				if (this is RoyalObject)
				{
					var rObject = (RoyalObject)this;

					switch (rObject.CredentialMode)
					{
						case 2:
							var passphrase = string.Empty;
							var connection = this as RoyalSSHConnection;
							var fileTransferConnection = this as RoyalFileTransferConnection;
							if (connection != null)
							{
								passphrase = connection.CredentialPassphrase;
								if (string.IsNullOrEmpty(passphrase))
								{
									passphrase = connection.Passphrase;
								}
							}
							else if (fileTransferConnection != null)
							{
								passphrase = fileTransferConnection.CredentialPassphrase;
								if (string.IsNullOrEmpty(passphrase))
								{
									passphrase = fileTransferConnection.Passphrase;
								}
							}
							else
							{
								passphrase = rObject.CredentialPassphrase;
							}

							return passphrase;
						case 3:
						{
							if (!(this.Store.GetObjectByID(rObject.CredentialId, ObjectScopes.ExcludeTrashcan) is RoyalCredential cred) || (this.GetDocument() != cred.GetDocument() && cred.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return cred.Passphrase;
						}
						case 4:
						{
							if (!(this.Store.GetObjectByName(rObject.CredentialName, ObjectScopes.ExcludeTrashcan) is RoyalCredential credByName) || (this.GetDocument() != credByName.GetDocument() && credByName.GetDocument().IsCurrentlyLockedDown()))
							{
								return string.Empty;
							}

							return credByName.Passphrase;
						}
					}
				}
				else if (this is RoyalCredential credential)
				{
					return credential.Passphrase;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// ExternalID wins whenever it is non-empty; otherwise the GUID is returned in its default
		/// string form.
		/// </summary>
		public string EffectiveID
		{
			get
			{
				if (!string.IsNullOrEmpty(this.ExternalID))
				{
					return this.ExternalID;
				}

				return this.ID.ToString();
			}
		}

		/// <summary>
		/// Hooks for derived types; at this level nothing counts as assigned.
		/// </summary>
		public virtual bool IsCredentialAssigned(RoyalCredential credential)
		{
			return false;
		}

		public virtual bool IsTaskAssigned(RoyalTask task)
		{
			return false;
		}

		/// <summary>
		/// Checks each registered ID reference property named in RoyalIDPropertyNames against the
		/// given objects and returns at the first match. Values come straight from the store path,
		/// skipping temporary values but following inheritance, and each must be a Guid or the cast
		/// throws. The cost grows with the number of names times the number of objects.
		/// </summary>
		public bool IsReferenced(IEnumerable<RoyalBase> royalObjects)
		{
			foreach (string propertyName in RoyalIDPropertyNames.PropertyNames)
			{
				if (this.RegisteredProperties.TryGetValue(propertyName, out RoyalPropertyBase property))
				{
					var value = (Guid)this.GetValueInCacheOrKVStoreOrDefault(property);

					foreach (RoyalBase def in royalObjects)
					{
						if (def.ID == value)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Replaces each registered ID reference equal to oldId with newId through
		/// SetPropertyValue, so each replacement is tracked and stamps Modified when a loaded
		/// document is present.
		/// </summary>
		public void FixReference(Guid oldId, Guid newId)
		{
			foreach (string propertyName in RoyalIDPropertyNames.PropertyNames)
			{
				if (this.RegisteredProperties.TryGetValue(propertyName, out RoyalPropertyBase property))
				{
					var curVal = (Guid)this.GetPropertyValue(property);
					if (curVal == oldId)
					{
						this.SetPropertyValue(property, newId);
					}
				}
			}
		}
		
		/// <summary>
		/// The list form wins. Only when the list yields nothing does the single CustomImage string
		/// become a size-16 entry.
		/// </summary>
		public List<RoyalCustomImage> GetCustomImages()
		{
			var result = RoyalCustomImage.CustomImageListFromStringArray(this.CustomImageList);

			if (result.Count <= 0)
			{
				var customImage = this.CustomImage;
				if (!string.IsNullOrEmpty(customImage))
				{
					result.Add(new RoyalCustomImage(customImage, 16));
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the first image of the requested size, or null. Example: with images of sizes 16
		/// and 32, size 32 gives the 32 one and size 48 gives null.
		/// </summary>
		public RoyalCustomImage GetCustomImage(int size = 16)
		{
			var imageList = this.GetCustomImages();
			RoyalCustomImage image = null;
			if (imageList != null && imageList.Any())
			{
				image = imageList.FirstOrDefault(i => i.Size == size);
			}

			return image;
		}

		/// <summary>
		/// Keeps CustomImage in step with the list. An empty or null list clears it, a list with a
		/// size-16 image copies that image's data, and a non-empty list without one leaves the
		/// previous CustomImage as it was.
		/// </summary>
		public void SetCustomImages(IEnumerable<RoyalCustomImage> imageList)
		{
			this.CustomImageList = RoyalCustomImage.CustomImageListToStringArray(imageList);

			if (imageList != null && imageList.Any())
			{
				var image = imageList.FirstOrDefault(i => i.Size == 16);
				if (image != null)
				{
					this.CustomImage = image.ImageData;
				}
			}
			else
			{
				this.CustomImage = string.Empty;
			}
		}

		/// <summary>
		/// A null image, or one with blank data, becomes an empty list, which clears both image
		/// fields.
		/// </summary>
		public void SetCustomImage(RoyalCustomImage image)
		{
			var imageList = new List<RoyalCustomImage>();

			if ((image != null) && (!string.IsNullOrWhiteSpace(image.ImageData)))
			{
				imageList.Add(image);
			}

			this.SetCustomImages(imageList);
		}

		/// <summary>
		/// Wraps raw data as a size-16 image; blank data clears the images.
		/// </summary>
		public void SetCustomImage(string imageData)
		{
			RoyalCustomImage image = null;
			if (!string.IsNullOrWhiteSpace(imageData))
			{
				image = new RoyalCustomImage(imageData, 16);
			}

			this.SetCustomImage(image);
		}

		/// <summary>
		/// Serializes each property with ToXML and encodes the list as one string. An empty list
		/// gives an empty string instead of an encoded empty array.
		/// </summary>
		public static string EncodeCustomPropertiesList(List<RoyalCustomProperty> customProperties)
		{
			List<string> customPropertiesXmlElementList = new List<string>();

			foreach (RoyalCustomProperty customProperty in customProperties)
			{
				string customPropertyXmlElement = customProperty.ToXML();

				customPropertiesXmlElementList.Add(customPropertyXmlElement);
			}

			string value = (customPropertiesXmlElementList.Count > 0) ? KeyValueStringConverter.EncodeStringArrayToString(customPropertiesXmlElementList.ToArray()) : string.Empty;

			return value;
		}

		/// <summary>
		/// Decodes the decrypted CustomProperties text into a new list on each read, skipping empty
		/// elements. Changing the returned list therefore has no effect until the list is assigned
		/// back through the setter.
		/// </summary>
		public List<RoyalCustomProperty> CustomPropertiesList
		{
			get
			{
				var customPropertiesXmlElementList = new List<RoyalCustomProperty>();

				string[] customPropertiesCombinedString = KeyValueStringConverter.DecodeStringToStringArray(this.CustomProperties);

				if (customPropertiesCombinedString != null)
				{
					foreach (string customPropertyXmlElementString in customPropertiesCombinedString)
					{
						if (!string.IsNullOrEmpty(customPropertyXmlElementString))
						{
							RoyalCustomProperty customProperty = RoyalCustomProperty.FromXML(customPropertyXmlElementString);

							customPropertiesXmlElementList.Add(customProperty);
						}
					}
				}

				return customPropertiesXmlElementList;
			}

			set
			{
				this.CustomProperties = RoyalBase.EncodeCustomPropertiesList(value);
			}
		}

		/// <summary>
		/// Resets each registered property flagged IsMessageProperty to its platform default
		/// through SetPropertyValue, so each reset is tracked and stamped like an edit. Store must
		/// be set, since Platform is read without a null test.
		/// </summary>
		public void ResetMessagePropertiesToDefault()
		{
			var platform = this.Store.Platform;
			var properties = RegisteredProperties.Where((p) => p.Value.IsMessageProperty);
			foreach (var prop in properties)
			{
				var val = prop.Value;

				var valDef = val.GetDefaultValue(platform);
				this.SetPropertyValue(val, valDef);
			}
		}

		public PropertyInfo[] GetAllPropertyNamesAsArray(string categoryFilter = "", bool limitToCommonFields = false)
		{
			return this.GetAllPropertyNames(categoryFilter, limitToCommonFields).ToArray();
		}

		/// <summary>
		/// The flag picks the registry, and a name looked up in the wrong one throws
		/// KeyNotFoundException.
		/// </summary>
		public object GetPropertyValueAsObject(string propertyName, bool isPasswordProperty)
		{
			var property = isPasswordProperty ? this.RegisteredPasswordProperties[propertyName] : this.RegisteredProperties[propertyName];
			return this.GetPropertyValue(property);
		}

		public RoyalCustomProperty[] CustomPropertiesAsArray
		{
			get
			{
				return this.CustomPropertiesList.ToArray();
			}
		}

		/// <summary>
		/// The typed accessors below follow one pattern: they read and write through the static
		/// descriptor. Each therefore follows the rules of GetPropertyValue and SetPropertyValue,
		/// including temporary mode, inheritance, change tracking and Modified stamping.
		/// </summary>
		public DateTime Created
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._Created);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._Created, value);
			}
		}

		public string CreatedBy
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CreatedBy);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CreatedBy, value);
			}
		}

		/// <summary>
		/// Writes here do not stamp Modified again, and the descriptor has SkipIsModifiedCheck set,
		/// so this property alone never makes IsModified true.
		/// </summary>
		public DateTime Modified
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._Modified);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._Modified, value);
			}
		}

		public string ModifiedBy
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._ModifiedBy);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._ModifiedBy, value);
			}
		}

		/// <summary>
		/// The inherit flags are ordinary stored bools. Flipping one changes which value the
		/// matching field returns without touching that field's cached value.
		/// </summary>
		public bool CustomField1FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField1FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField1FromParent, value);
			}
		}

		public bool CustomField2FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField2FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField2FromParent, value);
			}
		}

		public bool CustomField3FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField3FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField3FromParent, value);
			}
		}

		public bool CustomField4FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField4FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField4FromParent, value);
			}
		}

		public bool CustomField5FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField5FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField5FromParent, value);
			}
		}

		public bool CustomField6FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField6FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField6FromParent, value);
			}
		}

		public bool CustomField7FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField7FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField7FromParent, value);
			}
		}

		public bool CustomField8FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField8FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField8FromParent, value);
			}
		}

		public bool CustomField9FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField9FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField9FromParent, value);
			}
		}

		public bool CustomField10FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField10FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField10FromParent, value);
			}
		}

		public bool CustomField11FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField11FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField11FromParent, value);
			}
		}

		public bool CustomField12FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField12FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField12FromParent, value);
			}
		}

		public bool CustomField13FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField13FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField13FromParent, value);
			}
		}

		public bool CustomField14FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField14FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField14FromParent, value);
			}
		}

		public bool CustomField15FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField15FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField15FromParent, value);
			}
		}

		public bool CustomField16FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField16FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField16FromParent, value);
			}
		}

		public bool CustomField17FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField17FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField17FromParent, value);
			}
		}

		public bool CustomField18FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField18FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField18FromParent, value);
			}
		}

		public bool CustomField19FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField19FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField19FromParent, value);
			}
		}

		public bool CustomField20FromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField20FromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField20FromParent, value);
			}
		}

		/// <summary>
		/// When CustomField1FromParent is true and a parent exists, the parent's CustomField1 is
		/// returned, yet a set still writes this object's own value.
		/// </summary>
		public string CustomField1
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField1);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField1, value);
			}
		}

		public string CustomField2
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField2);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField2, value);
			}
		}

		public string CustomField3
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField3);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField3, value);
			}
		}

		public string CustomField4
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField4);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField4, value);
			}
		}

		public string CustomField5
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField5);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField5, value);
			}
		}

		public string CustomField6
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField6);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField6, value);
			}
		}

		public string CustomField7
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField7);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField7, value);
			}
		}

		public string CustomField8
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField8);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField8, value);
			}
		}

		public string CustomField9
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField9);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField9, value);
			}
		}

		public string CustomField10
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomField10);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomField10, value);
			}
		}

		/// <summary>
		/// Encrypted on write and decrypted on read; in an Rtsz document whose signature fails to
		/// verify, the read throws.
		/// </summary>
		public string CustomField11
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField11); }
			set { this.SetPropertyValue(RoyalBase._CustomField11, value); }
		}

		/// <summary>
		/// Write-only: stores the given text as the ciphertext without calling Store.EncryptValue,
		/// for values that are already encrypted.
		/// </summary>
		public string CustomField11_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField11, value, true); }
		}

		public string CustomField12
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField12); }
			set { this.SetPropertyValue(RoyalBase._CustomField12, value); }
		}

		public string CustomField12_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField12, value, true); }
		}

		public string CustomField13
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField13); }
			set { this.SetPropertyValue(RoyalBase._CustomField13, value); }
		}

		public string CustomField13_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField13, value, true); }
		}

		public string CustomField14
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField14); }
			set { this.SetPropertyValue(RoyalBase._CustomField14, value); }
		}

		public string CustomField14_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField14, value, true); }
		}

		public string CustomField15
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField15); }
			set { this.SetPropertyValue(RoyalBase._CustomField15, value); }
		}

		public string CustomField15_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField15, value, true); }
		}

		public string CustomField16
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField16); }
			set { this.SetPropertyValue(RoyalBase._CustomField16, value); }
		}

		public string CustomField16_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField16, value, true); }
		}

		public string CustomField17
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField17); }
			set { this.SetPropertyValue(RoyalBase._CustomField17, value); }
		}

		public string CustomField17_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField17, value, true); }
		}

		public string CustomField18
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField18); }
			set { this.SetPropertyValue(RoyalBase._CustomField18, value); }
		}

		public string CustomField18_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField18, value, true); }
		}

		public string CustomField19
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField19); }
			set { this.SetPropertyValue(RoyalBase._CustomField19, value); }
		}

		public string CustomField19_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField19, value, true); }
		}

		public string CustomField20
		{
			get { return this.GetPropertyValue(RoyalBase._CustomField20); }
			set { this.SetPropertyValue(RoyalBase._CustomField20, value); }
		}

		public string CustomField20_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomField20, value, true); }
		}

		public bool CustomPropertiesFromParent
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomPropertiesFromParent);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomPropertiesFromParent, value);
			}
		}

		/// <summary>
		/// The encoded list, held encrypted; CustomPropertiesList gives the decoded form.
		/// </summary>
		public string CustomProperties
		{
			get { return this.GetPropertyValue(RoyalBase._CustomProperties); }
			set { this.SetPropertyValue(RoyalBase._CustomProperties, value); }
		}

		public string CustomProperties_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(RoyalBase._CustomProperties, value, true); }
		}

		/// <summary>
		/// Raw form of SpecialUsage. Any string can be stored here, but SpecialUsage reads back
		/// only an empty string, "Template" and enum names without throwing.
		/// </summary>
		public string ObjectSpecialUsage
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._ObjectSpecialUsage);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._ObjectSpecialUsage, value);
			}
		}

		/// <summary>
		/// SetCustomImages keeps this in step with the size-16 entry of CustomImageList.
		/// </summary>
		public string CustomImage
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomImage);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomImage, value);
			}
		}

		public string[] CustomImageList
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomImageList);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomImageList, value);
			}
		}

		public string CustomImageName
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._CustomImageName);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._CustomImageName, value);
			}
		}

		public int PositionNr
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._PositionNr);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._PositionNr, value);
			}
		}

		/// <summary>
		/// Used in paths and display rows; the empty Name set by InitRequiredFileds still adds an
		/// empty path segment.
		/// </summary>
		public string Name
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._Name);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._Name, value);
			}
		}

		public string Description
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._Description);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._Description, value);
			}
		}

		/// <summary>
		/// Governs both Color and ColorName.
		/// </summary>
		public bool ColorFromParent
		{
			get { return this.GetPropertyValue(RoyalBase._ColorFromParent); }
			set { this.SetPropertyValue(RoyalBase._ColorFromParent, value); }
		}

		public string Color
		{
			get { return this.GetPropertyValue(RoyalBase._Color); }
			set { this.SetPropertyValue(RoyalBase._Color, value); }
		}

		public string ColorName
		{
			get { return this.GetPropertyValue(RoyalBase._ColorName); }
			set { this.SetPropertyValue(RoyalBase._ColorName, value); }
		}

		/// <summary>
		/// Writes pass through KeyValueStoreSet, which reports the old and new ID to the store's
		/// object cache when an ID was already stored.
		/// </summary>
		public Guid ID
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._ID);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._ID, value);
			}
		}

		/// <summary>
		/// EffectiveID prefers this over ID when it is non-empty.
		/// </summary>
		public string ExternalID
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._ExternalID);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._ExternalID, value);
			}
		}

		/// <summary>
		/// Arrays are compared by reference in SetNormalPropertyValue, so setting a new array
		/// writes it and stamps Modified even when its content has not changed.
		/// </summary>
		public string[] PluginOverrideKeys
		{
			get
			{
				return this.GetPropertyValue(RoyalBase._PluginOverrideKeys);
			}
			set
			{
				this.SetPropertyValue(RoyalBase._PluginOverrideKeys, value);
			}
		}

		public bool ConvertPasswordProperties
		{
			get { return this.GetPropertyValue(RoyalBase._ConvertPasswordProperties); }
			set { this.SetPropertyValue(RoyalBase._ConvertPasswordProperties, value); }
		}

		/// <summary>
		/// While this is true and a parent exists, Notes reads the parent's Notes.
		/// </summary>
		public bool NotesFromParent
		{
			get { return this.GetPropertyValue(RoyalBase._NotesFromParent); }
			set { this.SetPropertyValue(RoyalBase._NotesFromParent, value); }
		}

		public string Notes
		{
			get { return this.GetPropertyValue(RoyalBase._Notes); }
			set { this.SetPropertyValue(RoyalBase._Notes, value); }
		}

		
		/// <summary>
		/// The static constructor leaves the shared registries null, so the first instance to reach
		/// here points them at this class's dictionaries, and every later instance refers to those
		/// same dictionaries. Once AllProperties is set, these lines do not replace it.
		/// </summary>
		protected virtual void InitializeProperties()
		{
			if (AllProperties == null)
			{
				AllProperties = LocalProperties;
			}

			RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				PasswordProperties = LocalPasswordProperties;
			}

			RegisteredPasswordProperties = PasswordProperties;
		}

		/// <summary>
		/// Builds every descriptor and both registries once, when the type is initialized.
		/// Inherit-flag descriptors are created before the fields that name them, because each
		/// field captures its flag when it is constructed; creating a field first would pass null
		/// and leave it without inheritance.
		/// </summary>
		static RoyalBase()
		{
			// Not listed in LocalProperties; the instance constructor registers it.
			_parentID = new RoyalProperty<Guid>(RoyalBase.ParentIDKey, false)
			{
				DefaultValue = Guid.Empty,
				Category = "Miscellaneous",
				FriendlyName = "Parent ID",
				SortOrder = 20
			};

			// DateTime.Now is taken once, when the type is initialized, so every object without a
			// stored Created value reports that same instant; Modified below has the same default.
			_Created = new RoyalProperty<DateTime>(RoyalBase.CreatedKey, false)
			{
				DefaultValue = DateTime.Now,
				Category = "Changes",
				FriendlyName = RoyalBase.CreatedKey,
				SortOrder = 10,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CreatedBy = new RoyalProperty<string>(RoyalBase.CreatedByKey, false)
			{
				DefaultValue = string.Empty,
				Category = "Changes",
				FriendlyName = "Created by",
				SortOrder = 20,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// SkipIsModifiedCheck keeps the automatic stamps from counting as unsaved changes;
			// ModifiedBy below has the same setting.
			_Modified = new RoyalProperty<DateTime>(RoyalBase.ModifiedKey, false)
			{
				DefaultValue = DateTime.Now,
				Category = "Changes",
				FriendlyName = RoyalBase.ModifiedKey,
				SortOrder = 30,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = true
			};

			_ModifiedBy = new RoyalProperty<string>(RoyalBase.ModifiedByKey, false)
			{
				DefaultValue = string.Empty,
				Category = "Changes",
				FriendlyName = "Modified by",
				SortOrder = 40,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = true
			};

			// Twenty bool inherit flags follow, one per custom field. All of them default to
			// false, so each field holds its own value until its flag is set.
			_CustomField1FromParent = new RoyalProperty<bool>("CustomField1FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 1 from Parent",
				SortOrder = 215,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField2FromParent = new RoyalProperty<bool>("CustomField2FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 2 from Parent",
				SortOrder = 225,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField3FromParent = new RoyalProperty<bool>("CustomField3FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 3 from Parent",
				SortOrder = 235,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField4FromParent = new RoyalProperty<bool>("CustomField4FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 4 from Parent",
				SortOrder = 245,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField5FromParent = new RoyalProperty<bool>("CustomField5FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 5 from Parent",
				SortOrder = 255,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField6FromParent = new RoyalProperty<bool>("CustomField6FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 6 from Parent",
				SortOrder = 265,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField7FromParent = new RoyalProperty<bool>("CustomField7FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 7 from Parent",
				SortOrder = 275,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField8FromParent = new RoyalProperty<bool>("CustomField8FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 8 from Parent",
				SortOrder = 285,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField9FromParent = new RoyalProperty<bool>("CustomField9FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 9 from Parent",
				SortOrder = 295,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField10FromParent = new RoyalProperty<bool>("CustomField10FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 10 from Parent",
				SortOrder = 305,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField11FromParent = new RoyalProperty<bool>("CustomField11FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 11 from Parent",
				SortOrder = 315,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField12FromParent = new RoyalProperty<bool>("CustomField12FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 12 from Parent",
				SortOrder = 325,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField13FromParent = new RoyalProperty<bool>("CustomField13FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 13 from Parent",
				SortOrder = 335,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField14FromParent = new RoyalProperty<bool>("CustomField14FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 14 from Parent",
				SortOrder = 345,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField15FromParent = new RoyalProperty<bool>("CustomField15FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 15 from Parent",
				SortOrder = 355,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField16FromParent = new RoyalProperty<bool>("CustomField16FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 16 from Parent",
				SortOrder = 365,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField17FromParent = new RoyalProperty<bool>("CustomField17FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 17 from Parent",
				SortOrder = 375,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField18FromParent = new RoyalProperty<bool>("CustomField18FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 18 from Parent",
				SortOrder = 385,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField19FromParent = new RoyalProperty<bool>("CustomField19FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 19 from Parent",
				SortOrder = 395,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField20FromParent = new RoyalProperty<bool>("CustomField20FromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Fields",
				FriendlyName = "Use Custom Field 20 from Parent",
				SortOrder = 405,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// The second argument ties the field to its inherit flag; PropertyInheritsFromParent
			// reads the flag through InheritFromParentProperty.
			_CustomField1 = new RoyalProperty<string>("CustomField1", _CustomField1FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 1",
				SortOrder = 510,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField2 = new RoyalProperty<string>("CustomField2", _CustomField2FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 2",
				SortOrder = 520,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField3 = new RoyalProperty<string>("CustomField3", _CustomField3FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 3",
				SortOrder = 530,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField4 = new RoyalProperty<string>("CustomField4", _CustomField4FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 4",
				SortOrder = 540,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField5 = new RoyalProperty<string>("CustomField5", _CustomField5FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 5",
				SortOrder = 550,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField6 = new RoyalProperty<string>("CustomField6", _CustomField6FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 6",
				SortOrder = 560,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField7 = new RoyalProperty<string>("CustomField7", _CustomField7FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 7",
				SortOrder = 570,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField8 = new RoyalProperty<string>("CustomField8", _CustomField8FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 8",
				SortOrder = 580,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField9 = new RoyalProperty<string>("CustomField9", _CustomField9FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 9",
				SortOrder = 590,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField10 = new RoyalProperty<string>("CustomField10", _CustomField10FromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 10",
				SortOrder = 600,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// The protected custom fields use RoyalPasswordProperty descriptors, and each is also
			// listed in LocalPasswordProperties.
			_CustomField11 = new RoyalPasswordProperty("CustomField11", _CustomField11FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 11 (Protected)",
				SortOrder = 610,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField12 = new RoyalPasswordProperty("CustomField12", _CustomField12FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 12 (Protected)",
				SortOrder = 620,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField13 = new RoyalPasswordProperty("CustomField13", _CustomField13FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 13 (Protected)",
				SortOrder = 630,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField14 = new RoyalPasswordProperty("CustomField14", _CustomField14FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 14 (Protected)",
				SortOrder = 640,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField15 = new RoyalPasswordProperty("CustomField15", _CustomField15FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 15 (Protected)",
				SortOrder = 650,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField16 = new RoyalPasswordProperty("CustomField16", _CustomField16FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 16 (Protected)",
				SortOrder = 660,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField17 = new RoyalPasswordProperty("CustomField17", _CustomField17FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 17 (Protected)",
				SortOrder = 670,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField18 = new RoyalPasswordProperty("CustomField18", _CustomField18FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 18 (Protected)",
				SortOrder = 680,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField19 = new RoyalPasswordProperty("CustomField19", _CustomField19FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 19 (Protected)",
				SortOrder = 690,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomField20 = new RoyalPasswordProperty("CustomField20", _CustomField20FromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Fields",
				FriendlyName = "Custom Field 20 (Protected)",
				SortOrder = 700,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomPropertiesFromParent = new RoyalProperty<bool>("CustomPropertiesFromParent", false)
			{
				DefaultValue = false,
				Category = "Custom Properties",
				FriendlyName = "Custom Properties from Parent",
				SortOrder = 705,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// GetPasswordPropertyNamesForSecurityAnalysis leaves this property out by name.
			_CustomProperties = new RoyalPasswordProperty("CustomProperties", _CustomPropertiesFromParent)
			{
				DefaultValue = string.Empty,
				Category = "Custom Properties",
				FriendlyName = "Custom Properties",
				SortOrder = 710,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// Hidden descriptors are left out of GetAllPropertyNames and
			// GetAllPasswordPropertyNamesUnsorted, but they are stored and saved like any other.
			_ObjectSpecialUsage = new RoyalProperty<string>(ObjectSpecialUsageKey, false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Object Special Usage",
				SortOrder = 0,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = true,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomImage = new RoyalProperty<string>("CustomImage", false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Custom Image",
				SortOrder = 1,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = true,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomImageList = new RoyalProperty<string[]>("CustomImageList", false)
			{
				DefaultValue = new string[0],
				Category = "General",
				FriendlyName = "Custom Image List",
				SortOrder = 2,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = true,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_CustomImageName = new RoyalProperty<string>("CustomImageName", false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Custom Image Name",
				SortOrder = 3,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_PositionNr = new RoyalProperty<int>("PositionNr", false)
			{
				DefaultValue = 0,
				Category = "General",
				FriendlyName = "Position Number",
				SortOrder = 5,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = true,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_Name = new RoyalProperty<string>("Name", false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Display Name",
				SortOrder = 10,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_Description = new RoyalProperty<string>("Description", false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Description",
				SortOrder = 20,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// Used only when the document does not keep favorites in its user configuration.
			_Favorite = new RoyalProperty<bool>("Favorite", false)
			{
				DefaultValue = false,
				Category = "General",
				FriendlyName = "Favorite",
				SortOrder = 30,
				IsCommonField = true,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_ColorFromParent = new RoyalProperty<bool>("ColorFromParent", false)
			{
				DefaultValue = false,
				Category = "General",
				FriendlyName = "Use Color from Parent",
				SortOrder = 50,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_Color = new RoyalProperty<string>("Color", _ColorFromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Color",
				SortOrder = 60,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_ColorName = new RoyalProperty<string>("ColorName", _ColorFromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "Color Name",
				SortOrder = 70,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// An object with no stored ID reads Guid.Empty.
			_ID = new RoyalProperty<Guid>(RoyalBase.IDKey, false)
			{
				DefaultValue = Guid.Empty,
				Category = "General",
				FriendlyName = "Object ID",
				SortOrder = 200,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_ExternalID = new RoyalProperty<string>("ExternalID", false)
			{
				DefaultValue = string.Empty,
				Category = "General",
				FriendlyName = "External Object ID",
				SortOrder = 205,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_PluginOverrideKeys = new RoyalProperty<string[]>("PluginOverrideKeys", false)
			{
				DefaultValue = new string[0],
				Category = "Misc",
				FriendlyName = "Plugin Override Keys",
				SortOrder = 0,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = true,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_ConvertPasswordProperties = new RoyalProperty<bool>("ConvertPasswordProperties", false)
			{
				DefaultValue = false,
				Category = "Misc",
				FriendlyName = "ConvertPasswordProperties",
				SortOrder = 0,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = true,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_NotesFromParent = new RoyalProperty<bool>("NotesFromParent", false)
			{
				DefaultValue = false,
				Category = "Notes",
				FriendlyName = "Notes from Parent",
				SortOrder = 10,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			_Notes = new RoyalProperty<string>("Notes", _NotesFromParent, false)
			{
				DefaultValue = string.Empty,
				Category = "Notes",
				FriendlyName = "Notes",
				SortOrder = 20,
				IsCommonField = false,
				IsIdReferenceField = false,
				IsHiddenProperty = false,
				IsMessageProperty = false,
				SkipIsModifiedCheck = false
			};

			// Each key must equal its descriptor's Name. Reads and writes use property.Name, while
			// the by-name accessors look descriptors up by these keys, so a mismatch would make
			// those accessors reach a different store entry.
			LocalProperties = new Dictionary<string, RoyalPropertyBase>()
			{
				{ RoyalBase.CreatedKey, _Created },
				{ RoyalBase.CreatedByKey, _CreatedBy },
				{ RoyalBase.ModifiedKey, _Modified },
				{ RoyalBase.ModifiedByKey, _ModifiedBy },
				{ "CustomField1FromParent", _CustomField1FromParent },
				{ "CustomField2FromParent", _CustomField2FromParent },
				{ "CustomField3FromParent", _CustomField3FromParent },
				{ "CustomField4FromParent", _CustomField4FromParent },
				{ "CustomField5FromParent", _CustomField5FromParent },
				{ "CustomField6FromParent", _CustomField6FromParent },
				{ "CustomField7FromParent", _CustomField7FromParent },
				{ "CustomField8FromParent", _CustomField8FromParent },
				{ "CustomField9FromParent", _CustomField9FromParent },
				{ "CustomField10FromParent", _CustomField10FromParent },
				{ "CustomField11FromParent", _CustomField11FromParent },
				{ "CustomField12FromParent", _CustomField12FromParent },
				{ "CustomField13FromParent", _CustomField13FromParent },
				{ "CustomField14FromParent", _CustomField14FromParent },
				{ "CustomField15FromParent", _CustomField15FromParent },
				{ "CustomField16FromParent", _CustomField16FromParent },
				{ "CustomField17FromParent", _CustomField17FromParent },
				{ "CustomField18FromParent", _CustomField18FromParent },
				{ "CustomField19FromParent", _CustomField19FromParent },
				{ "CustomField20FromParent", _CustomField20FromParent },
				{ "CustomField1", _CustomField1 },
				{ "CustomField2", _CustomField2 },
				{ "CustomField3", _CustomField3 },
				{ "CustomField4", _CustomField4 },
				{ "CustomField5", _CustomField5 },
				{ "CustomField6", _CustomField6 },
				{ "CustomField7", _CustomField7 },
				{ "CustomField8", _CustomField8 },
				{ "CustomField9", _CustomField9 },
				{ "CustomField10", _CustomField10 },
				{ "CustomField11", _CustomField11 },
				{ "CustomField12", _CustomField12 },
				{ "CustomField13", _CustomField13 },
				{ "CustomField14", _CustomField14 },
				{ "CustomField15", _CustomField15 },
				{ "CustomField16", _CustomField16 },
				{ "CustomField17", _CustomField17 },
				{ "CustomField18", _CustomField18 },
				{ "CustomField19", _CustomField19 },
				{ "CustomField20", _CustomField20 },
				{ "CustomPropertiesFromParent", _CustomPropertiesFromParent },
				{ "CustomProperties", _CustomProperties },
				{ RoyalBase.ObjectSpecialUsageKey, _ObjectSpecialUsage },
				{ "CustomImage", _CustomImage },
				{ "CustomImageList", _CustomImageList },
				{ "CustomImageName", _CustomImageName },
				{ "PositionNr", _PositionNr },
				{ "Name", _Name },
				{ "Description", _Description },
				{ "Favorite", _Favorite },
				{ "ColorFromParent", _ColorFromParent },
				{ "Color", _Color },
				{ "ColorName", _ColorName },
				{ RoyalBase.IDKey, _ID },
				{ "ExternalID", _ExternalID },
				{ "PluginOverrideKeys", _PluginOverrideKeys },
				{ "ConvertPasswordProperties", _ConvertPasswordProperties },
				{ "NotesFromParent", _NotesFromParent },
				{ "Notes", _Notes }
			};

			// Left null so that the first InitializeProperties call assigns it.
			AllProperties = null;

			// The password subset; each entry also appears in LocalProperties.
			LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
			{
				{ "CustomField11", _CustomField11 },
				{ "CustomField12", _CustomField12 },
				{ "CustomField13", _CustomField13 },
				{ "CustomField14", _CustomField14 },
				{ "CustomField15", _CustomField15 },
				{ "CustomField16", _CustomField16 },
				{ "CustomField17", _CustomField17 },
				{ "CustomField18", _CustomField18 },
				{ "CustomField19", _CustomField19 },
				{ "CustomField20", _CustomField20 },
				{ "CustomProperties", _CustomProperties }
			};

			// Left null for the same reason as AllProperties.
			PasswordProperties = null;
		}
	}
}
