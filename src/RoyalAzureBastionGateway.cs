
using System;
using System.Collections.Generic;
using System.Linq;
using static TaltaBex.RoyalGatewayBase;

namespace TaltaBex
{
	public class RoyalAzureBastionGateway : RoyalGatewayBase
	{
		#region Constants

		/// <summary>
		/// Property key on connection objects that holds the ID of the gateway they route through.
		/// </summary>
		private const string SecureGatewayIDKey = "SecureGatewayID";

		#endregion

		#region Public Constants

		public const string ObjectTypeShortName = "Azure Bastion";
		public const string ObjectTypeFullName = "Azure Bastion Gateway";
		public const string ObjectTypeName = "RoyalAzureBastionGateway";

		#endregion

		#region Basic Object Properties

		public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

		#endregion

		#region IRoyalObject Interface Methods

		public override string ObjectType { get { return ObjectTypeName; } }
		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; } }

		#region List Info

		/// <summary>
		/// The list view shows the gateway host as the address and leaves port, user and password
		/// blank.
		/// </summary>
		protected override string ListInfoURIString { get { return SecureGatewayHost; } }
		protected override string ListInfoPortString { get { return string.Empty; } }
		protected override string ListInfoPassword { get { return string.Empty; } }
		protected override string ListInfoUserName { get { return string.Empty; } }

		#endregion

		#region Local Properties

		public string AzureConfigDir
		{
			get
			{
				return GetPropertyValue<string>(_AzureConfigDir);
			}
			set
			{
				SetPropertyValue(_AzureConfigDir, value);
			}
		}

		public string AdditionalLoginArgs
		{
			get
			{
				return GetPropertyValue<string>(_AdditionalLoginArgs);
			}
			set
			{
				SetPropertyValue(_AdditionalLoginArgs, value);
			}
		}

		public string AdditionalTunnelArgs
		{
			get
			{
				return GetPropertyValue<string>(_AdditionalTunnelArgs);
			}
			set
			{
				SetPropertyValue(_AdditionalTunnelArgs, value);
			}
		}

		public string Subscription
		{
			get
			{
				return GetPropertyValue<string>(_Subscription);
			}
			set
			{
				SetPropertyValue(_Subscription, value);
			}
		}
		public string ResourceGroup
		{
			get
			{
				return GetPropertyValue<string>(_ResourceGroup);
			}
			set
			{
				SetPropertyValue(_ResourceGroup, value);
			}
		}

		#endregion

		#endregion

		#region RoyalObject Overrides

		public override int RoyalObjectTypeSortOrder
		{
			get
			{
				// Sets where this type sorts among other object types.
				return 10051;
			}
		}

		#endregion

		#region Constructors

		public RoyalAzureBastionGateway(RoyalStore royalStore) : base(royalStore)
		{
			InitializeProperties(); // Called last, as it references local fields
		}

		#endregion

		#region RoyalObject Interface Methods

		public override bool AssignObject(RoyalBase objectToBeAssigned)
		{
			if (CanAssignObject(objectToBeAssigned))
			{
				// The ID is read only after CanAssignObject has passed.
				Guid objectToBeAssignedID = objectToBeAssigned.ID;
				if (objectToBeAssigned is RoyalCredential)
				{
					// Assigning a credential also switches the mode to a specified credential, so
					// the assigned ID takes effect instead of staying unused under another mode.
					SecureGatewayCredentialMode = (int)SecureCredentialTypes.SpecifyCredential;
					SecureGatewayCredentialID = objectToBeAssignedID;
					return true;
				}
			}
			return false;
		}

		public override bool CanAssignObject(RoyalBase objectToBeAssigned)
		{
			// Any one of these states on this entry, or a target that refuses assignment, blocks
			// every assignment regardless of the target's type.
			if (IsDefaultSetting || IsDynamicObject || IsAdHoc || IsTrash || IsPluginOverride || !objectToBeAssigned.CanBeAssignedToAnotherObject)
			{
				return false; // No one can ever assign to a default setting.  Dynamic Objects are already assigned.  Trashed objects are unusable.  You can't assign to ad hoc or plugin override entries
			}
			// Credentials are the only type this gateway accepts. Every other type is rejected, so
			// AssignObject returns false for it.
			if (objectToBeAssigned is RoyalCredential)
			{
				return true;
			}
			return false;
		}

		public IEnumerable<RoyalBase> GetAssignedObjectList()
		{
			// A connection counts as using this gateway only when its SecureGatewayID property
			// equals this ID. Objects with no such property read as Guid.Empty and never match a
			// saved gateway. DallaRex objects, ad hoc entries and trashed objects are left out.
			return Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan).Where(o => !(o is DallaRex) && !o.IsAdHoc && o.GetPropertyValue(SecureGatewayIDKey, Guid.Empty) == ID);
		}

		public override bool IsCredentialAssigned(RoyalCredential credential)
		{
			return false; // Azure Bastion does not use credentials, so always return false
		}

		#endregion

		#region RoyalObject Properties

		/// <summary>
		/// SortOrder values (10, 15, 16, 40, 50) set display order within a category. Subscription
		/// and Resource Group go under General, and the remaining fields under Advanced.
		/// </summary>
		private static readonly RoyalProperty<string> _AzureConfigDir = new RoyalProperty<string>(nameof(AzureConfigDir), false)
		{
			DefaultValue = string.Empty,
			Category = "Advanced",
			FriendlyName = "Azure Configuration Directory",
			SortOrder = 10,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			IsMessageProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<string> _AdditionalLoginArgs = new RoyalProperty<string>(nameof(AdditionalLoginArgs), false)
		{
			DefaultValue = string.Empty,
			Category = "Advanced",
			FriendlyName = "Additional Login Arguments",
			SortOrder = 40,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			IsMessageProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<string> _AdditionalTunnelArgs = new RoyalProperty<string>(nameof(AdditionalTunnelArgs), false)
		{
			DefaultValue = string.Empty,
			Category = "Advanced",
			FriendlyName = "Additional Tunnel Arguments",
			SortOrder = 50,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			IsMessageProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<string> _Subscription = new RoyalProperty<string>(nameof(Subscription), false)
		{
			DefaultValue = string.Empty,
			Category = "General",
			FriendlyName = "Subscription",
			SortOrder = 15,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			IsMessageProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<string> _ResourceGroup = new RoyalProperty<string>(nameof(ResourceGroup), false)
		{
			DefaultValue = string.Empty,
			Category = "General",
			FriendlyName = "Resource Group",
			SortOrder = 16,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			IsMessageProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ nameof(AzureConfigDir), _AzureConfigDir },
			{ nameof(AdditionalLoginArgs), _AdditionalLoginArgs },
			{ nameof(AdditionalTunnelArgs), _AdditionalTunnelArgs },
			{ nameof(Subscription), _Subscription },
			{ nameof(ResourceGroup), _ResourceGroup }
		};
		/// <summary>
		/// Hides the base field of the same name; it stays null until the first
		/// InitializeProperties call fills it.
		/// </summary>
		protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{

		};
		protected static new Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		protected override void InitializeProperties()
		{
			// The base runs first so that its own registration is in place before this type
			// replaces RegisteredProperties with the merged list.
			base.InitializeProperties();

			// We're an object type that inherits from RoyalGatewayBase, and we would like to replace some or all of the properties.  Unfortunately, we have to start from the base gateway's property list and start there.
			if (AllProperties == null)
			{
				// The merged list starts as a copy of the base gateway's properties, so local
				// entries added below never alter the base class's shared dictionary.
				Dictionary<string, RoyalPropertyBase> allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalGatewayBase.AllProperties);
				// Now, add our local ones.  If there are any collisions, the new ones will replace the old ones.
				foreach (KeyValuePair<string, RoyalPropertyBase> allFieldsKVP in LocalProperties.ToList())
				{
					// Indexer assignment rather than Add: a local property with the same name as a
					// base one replaces it instead of throwing on a duplicate key.
					allProperties[allFieldsKVP.Key] = allFieldsKVP.Value;
				}
				// Done, save them as our final base list
				AllProperties = allProperties;
			}
			// Every instance points at the same shared merged dictionary, so changing it through
			// one instance affects all gateways of this type.
			RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				// Same merge as above for password properties. With no local password properties,
				// the result holds exactly the base gateway's entries.
				Dictionary<string, RoyalPasswordProperty> passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalGatewayBase.PasswordProperties);
				// Now, add our local ones.  If there are any collisions, the new ones will replace the old ones.
				foreach (KeyValuePair<string, RoyalPasswordProperty> passwordFieldsKVP in LocalPasswordProperties.ToList())
				{
					passwordProperties[passwordFieldsKVP.Key] = passwordFieldsKVP.Value;
				}
				// Done, save them as our final base list
				PasswordProperties = passwordProperties;
			}
			RegisteredPasswordProperties = PasswordProperties;
		}

		#endregion
	}
}
