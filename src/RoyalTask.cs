/*
 * Defines the shared base for tasks: credential settings, favorite handling and the rule for which
 * objects a task may take. It extends the config element property maps with its own settings,
 * once, into static caches that derived tasks then copy and extend. For that reason this
 * InitializeProperties must run before theirs. Favorite state goes either to the document's user
 * configuration or to the task's own flags, depending on the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TaltaBex
{

	public class RoyalTask : RoyalConfigElement
	{
		public const string ObjectTypeName = "RoyalTask";
		public const string ObjectTypeFullName = "Task";
		public const string ObjectTypeShortName = "Task";

		/// <summary>
		/// The virtual call runs the most derived override, which calls down through this version.
		/// So a derived instance has its full property map registered before its own constructor
		/// body runs.
		/// </summary>
		public RoyalTask(RoyalStore royalStore) : base(royalStore)
		{
			this.InitializeProperties();

		}

		public override string ObjectTypeFull { get { return RoyalTask.ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return RoyalTask.ObjectTypeShortName; } }
		public override string ObjectType { get { return ObjectTypeName; } }
		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalTask.ObjectTypeName; } }



		/// <summary>
		/// Accepts only an assignable credential, and only when this task is a regular object: not
		/// a default setting, dynamic, ad hoc, in the trash or a plugin override. Derived
		/// AssignObject methods rely on this check to reject every non-credential.
		/// </summary>
		public override bool CanAssignObject(RoyalBase objectToBeAssigned)
		{
			if ((!this.IsDefaultSetting) && (!this.IsDynamicObject) && (!this.IsAdHoc) && (!this.IsTrash) &&
				(!this.IsPluginOverride) &&
				(objectToBeAssigned.CanBeAssignedToAnotherObject) &&
				(objectToBeAssigned is RoyalCredential))
			{
				return true;
			}

			return false;
		}



		/// <summary>
		/// Scans every store object outside the trash, skips DallaRex instances and ad-hoc objects,
		/// and keeps those that report this task as assigned. The Where is deferred, so each
		/// enumeration scans the store again.
		/// </summary>
		public IEnumerable<RoyalBase> GetAssignedObjectList()
		{
			return this.Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any).Where(o => !(o is DallaRex) && !o.IsAdHoc && o.IsTaskAssigned(this));
		}


		/// <summary>
		/// When the owning DallaRex keeps favorites in its user configuration and has one, the flag
		/// is read and written there by ID, and the task's own flags are left alone. Otherwise the
		/// getter is true if either ShowInFavoriteTasks or the base flag is set, and the setter
		/// writes both so they agree.
		/// </summary>
		public override bool Favorite
		{
			get
			{
				DallaRex document=this.GetDocument();
				if (document!=null&&document.StoreFavoritesInUserConfig==true&&document.UserConfiguration!=null)
				{
					return document.UserConfiguration.IsFavorite(this.ID);
				}

				return this.ShowInFavoriteTasks||base.Favorite;
			}

			set
			{
				DallaRex document=this.GetDocument();
				if (document!=null&&document.StoreFavoritesInUserConfig==true&&document.UserConfiguration!=null)
				{
					document.UserConfiguration.SetFavorite(this.ID, value);
					return;
				}

				this.ShowInFavoriteTasks=value;
				base.Favorite=value;
			}
		}


		/// <summary>
		/// Holds a TaskCredentialModes value as an int. Derived tasks compare it with their own
		/// modes in IsCredentialAssigned, and 0 is the default.
		/// </summary>
		private readonly static RoyalProperty<int> _CredentialMode = new RoyalProperty<int>(nameof(CredentialMode)) { DefaultValue = 0, Category = "Credentials", FriendlyName = "Credential Mode", SortOrder = 10 };
		public int CredentialMode
		{
			get { return GetPropertyValue<int>(_CredentialMode); }
			set { SetPropertyValue(_CredentialMode, value); }
		}

		private readonly static RoyalProperty<string> _CredentialName = new RoyalProperty<string>(nameof(CredentialName)) { DefaultValue = String.Empty, Category = "Credentials", FriendlyName = "Credential Name", SortOrder = 20 };
		public String CredentialName
		{
			get { return GetPropertyValue<String>(_CredentialName); }
			set { SetPropertyValue(_CredentialName, value); }
		}

		/// <summary>
		/// Read together with CredentialMode: the by-ID modes match on this value, and the by-name
		/// modes match on CredentialName.
		/// </summary>
		private readonly static RoyalProperty<Guid> _CredentialId = new RoyalProperty<Guid>(nameof(CredentialId)) { DefaultValue = Guid.Empty, Category = "Credentials", FriendlyName = "Credential ID", SortOrder = 30, IsIdReferenceField = true };
		public Guid CredentialId
		{
			get { return GetPropertyValue<Guid>(_CredentialId); }
			set { SetPropertyValue(_CredentialId, value); }
		}


		private readonly static RoyalProperty<string> _CredentialUsername = new RoyalProperty<string>(nameof(CredentialUsername)) { DefaultValue = String.Empty, Category = "Credentials", FriendlyName = "Username", SortOrder = 40 };
		public String CredentialUsername
		{
			get { return GetPropertyValue<String>(_CredentialUsername); }
			set { SetPropertyValue(_CredentialUsername, value); }
		}

		/// <summary>
		/// Registered in both the general map and the password map below, so it is handled as a
		/// password setting as well as an ordinary one.
		/// </summary>
		private readonly static RoyalPasswordProperty _CredentialPassword = new RoyalPasswordProperty(nameof(CredentialPassword)) { DefaultValue = String.Empty, Category = "Credentials", FriendlyName = "Password", SortOrder = 50 };
		public String CredentialPassword
		{
			get { return GetPropertyValue<String>(_CredentialPassword); }
			set { SetPropertyValue(_CredentialPassword, value); }
		}

		/// <summary>
		/// Write-only path for a value that is already encrypted. It passes isAlreadyEncrypted, so
		/// the value is stored as given rather than going through the normal setter.
		/// </summary>
		public String CredentialPassword_AlreadyEncrypted
		{
			set { SetPasswordPropertyValue(_CredentialPassword, value, isAlreadyEncrypted: true); }
		}


		private readonly static RoyalProperty<bool> _ShowInFavoriteTasks = new RoyalProperty<bool>(nameof(ShowInFavoriteTasks)) { DefaultValue = false, Category = "General", FriendlyName = "Show in Favorites", SortOrder = 100 };
		public bool ShowInFavoriteTasks
		{
			get { return GetPropertyValue<bool>(_ShowInFavoriteTasks); }
			set { SetPropertyValue(_ShowInFavoriteTasks, value); }
		}

		private readonly static RoyalProperty<bool> _DoNotSendScanCodes = new RoyalProperty<bool>(nameof(DoNotSendScanCodes)) { DefaultValue = false, Category = "General", FriendlyName = "Do not send scan codes", SortOrder = 105 };
		public bool DoNotSendScanCodes
		{
			get { return GetPropertyValue<bool>(_DoNotSendScanCodes); }
			set { SetPropertyValue(_DoNotSendScanCodes, value); }
		}
		private readonly static RoyalProperty<bool> _NoConfirmationRequired = new RoyalProperty<bool>(nameof(NoConfirmationRequired)) { DefaultValue = false, Category = "General", FriendlyName = "No Confirmation Required", SortOrder = 110 };
		public bool NoConfirmationRequired
		{
			get { return GetPropertyValue<bool>(_NoConfirmationRequired); }
			set { SetPropertyValue(_NoConfirmationRequired, value); }
		}

		private readonly static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ nameof(CredentialMode), _CredentialMode },
			{ nameof(CredentialName), _CredentialName },
			{ nameof(CredentialId), _CredentialId },
			{ nameof(CredentialUsername), _CredentialUsername },
			{ nameof(CredentialPassword), _CredentialPassword },

			{ nameof(ShowInFavoriteTasks), _ShowInFavoriteTasks },
			{ nameof(DoNotSendScanCodes), _DoNotSendScanCodes },
			{ nameof(NoConfirmationRequired), _NoConfirmationRequired },
		};

		/// <summary>
		/// Null until the first InitializeProperties call fills it. It hides the config element
		/// field so each level keeps its own map.
		/// </summary>
		protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

		private readonly static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
			{ nameof(CredentialPassword), _CredentialPassword },
		};

		protected static new Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;


		/// <summary>
		/// On the first call, builds the merged maps from the config element maps plus the local
		/// entries, letting a local key replace an inherited one, then registers them on the
		/// instance. A derived override calls this first and then registers its own larger maps
		/// over these.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();

			// Inherit all the properties from the baseclass and add new ones.
			if (RoyalTask.AllProperties == null)
			{
				var all = new Dictionary<string, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
				foreach (var local in LocalProperties.ToList())
				{
					all[local.Key] = local.Value;
				}
				RoyalTask.AllProperties = all;
			}

			this.RegisteredProperties = RoyalTask.AllProperties;


			// Inherit all the properties from the baseclass and add new ones.
			if (RoyalTask.PasswordProperties == null)
			{
				var all = new Dictionary<string, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
				foreach (var local in LocalPasswordProperties.ToList())
				{
					all[local.Key] = local.Value;
				}
				RoyalTask.PasswordProperties = all;
			}

			this.RegisteredPasswordProperties = RoyalTask.PasswordProperties;
		}
	}
}
