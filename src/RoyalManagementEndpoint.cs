/*
 * Models a server endpoint stored in a RoyalStore: its connection settings, its credential
 * assignment and the lookup that picks the credential for its secure gateway. Settings are read
 * and written through static RoyalProperty definitions, which InitializeProperties merges with the
 * base class's registry into a dictionary shared by all instances.
 * GetEffectiveSecureGatewayCredential picks a credential by mode, embedded values, an assigned ID
 * or a name search, and raises the store's multiple-credentials event when a user choice is
 * needed. AssignObject writes the same credential ID into both the gateway and server settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using RoyalApps.Extensions.Logging;
using CytaTro;
using CytaTro.Utils;

namespace TaltaBex
{
	/// <summary>
	/// Extends RoyalGatewayBase with server settings; the ObjectType overrides identify it, and the
	/// ListInfo overrides feed list columns from the server properties.
	/// </summary>
	public class RoyalManagementEndpoint : RoyalGatewayBase
	{
		public const string ObjectTypeName = "RoyalManagementEndpoint";
		public const string ObjectTypeFullName = "Royal Server Object";
		public const string ObjectTypeShortName = "Royal Server";
		
		/// <summary>
		/// Key-value store key read by ListInfoPassword to test whether a password exists.
		/// </summary>
		private const string RoyalServerPasswordKey = "RoyalServerPassword";
		/// <summary>
		/// Property names looked up on other objects by GetAssignedObjectList; an object that
		/// points at this ID through either one counts as assigned.
		/// </summary>
		private const string ManagementEndpointIDKey = "ManagementEndpointID";
		private const string SecureGatewayIDKey = "SecureGatewayID";

		//============
		// Constructor
		//============
		public RoyalManagementEndpoint(RoyalStore royalStore) : base(royalStore)
		{
			// Must run so RegisteredProperties and RegisteredPasswordProperties point at this
			// class's merged registries rather than only the base ones.
			InitializeProperties();
		}
		
		//==============
		// Override stuff
		//==============
		public override string ObjectTypeFull
		{
			get
			{
				return ObjectTypeFullName;
			}
		}

		public override string ObjectTypeShort
		{
			get
			{
				return ObjectTypeShortName;
			}
		}

		public override string ObjectType
		{
			get
			{
				return ObjectTypeName;
			}
		}

		public override string ObjectTypeHierarchy
		{
			get
			{
				// Appends to the base path, so a base hierarchy of "X" yields
				// "X/RoyalManagementEndpoint".
				return base.ObjectTypeHierarchy + "/" + ObjectTypeName;
			}
		}

		protected override string ListInfoURIString
		{
			get
			{
				return RoyalServerHost;
			}
		}

		protected override string ListInfoPortString
		{
			get
			{
				// With the default port of 54899 this yields "54899".
				return RoyalServerPort.ToString();
			}
		}

		protected override string ListInfoPassword
		{
			get
			{
				// Only whether a non-empty value is stored is reported, never the password itself.
				if (KeyValueStoreContainsKey(RoyalServerPasswordKey))
				{
					return ((KeyValueStoreGet(RoyalServerPasswordKey).Length > 0)).ToHumanReadableString();
				}
				else
				{
					//value never set. assume false
					return false.ToHumanReadableString();
				}
			}
		}

		protected override string ListInfoUserName
		{
			get
			{
				return RoyalServerUsername;
			}
		}

		public override bool IsCredentialAssigned(RoyalCredential credential)
		{
			// Compares only the server credential ID; AssignObject sets that ID and the gateway ID
			// to the same value.
			return RoyalServerCredentialID == credential.ID;
		}

		public IEnumerable<RoyalBase> GetAssignedObjectList()
		{
			// Objects refer here through either of two Guid properties; both are checked so
			// gateway-only and endpoint-only references are both listed. DallaRex documents and ad
			// hoc objects are excluded.
			return Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any, null).Where(o => !(o is DallaRex) && !o.IsAdHoc && (o.GetPropertyValue<Guid>(ManagementEndpointIDKey, Guid.Empty) == ID || o.GetPropertyValue<Guid>(SecureGatewayIDKey, Guid.Empty) == ID));
		}

		public override int RoyalObjectTypeSortOrder
		{
			get
			{
				// Fixed sort rank used when objects are ordered by type.
				return 10000;
			}
		}

		/// <summary>
		/// Blocks the caller on .Result until the Task overload completes, passing
		/// resolveDynamicCredentials as false.
		/// </summary>
		public CredentialInfo GetEffectiveSecureGatewayCredential(bool forceCallback = false, string credentialSearchName = "")
		{
			//NOTE: This call will NOT resolve dynamic credentials.
			var currentCredential = GetEffectiveSecureGatewayCredential(forceCallback, credentialSearchName, false).Result;

			return currentCredential;
		}

		/// <summary>
		/// An explicit credentialSearchName skips the mode switch and goes straight to the name
		/// search. Otherwise the mode decides the result, and only mode 3 leads into the search.
		/// Every outcome comes back as a Task, either completed at once or from
		/// ResolveDynamicCredentialInBackgroundIfNeeded.
		/// </summary>
		public Task<CredentialInfo> GetEffectiveSecureGatewayCredential(bool forceCallback, string credentialSearchName, bool resolveDynamicCredentials)
		{
			// Empty result with its last flag false; the cancel branches below return the same
			// shape with that flag set to true.
			var currentCredential = new CredentialInfo(String.Empty, String.Empty, String.Empty, null, String.Empty, Guid.Empty, false);

			//prepare fallback event args
			var eventArgs = new RoyalEventArgs(this)
			{
				SelectedCredential = Guid.Empty,
				CredentialIDs = new List<Guid>()
			};

			//get object based on object credential mode
			if (String.IsNullOrEmpty(credentialSearchName))
			{
				// Values 0 to 3 are handled; any other value falls through like 0 and gives the
				// empty credential.
				switch (SecureGatewayCredentialMode)
				{
					//none
					case 0:
						break;

					//embedded user
					case 1:
						// Uses the username and password stored on this object; the search name
						// stays empty, so the check below returns this at once.
						currentCredential = new CredentialInfo(SecureGatewayUsername, SecureGatewayPassword, String.Empty, null, String.Empty, Guid.Empty, false);
						break;

					//assigned credential
					case 2:
						// Trashed objects are excluded; if the ID is missing or is not a
						// credential, control falls to the empty-name check and returns the empty
						// credential.
						RoyalBase prvObj = Store.GetObjectByID(SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan);
						RoyalCredential prvCred = prvObj as RoyalCredential;

						if (prvCred != null)
						{
							return ResolveDynamicCredentialInBackgroundIfNeeded(prvCred, true, resolveDynamicCredentials);
						}
						break;

					//search credential
					case 3:
						// Turns the stored name into a search term so the lookup below runs; an
						// empty stored name returns the empty credential.
						credentialSearchName = SecureGatewayCredentialName;
						break;
				}
			}

			if (String.IsNullOrEmpty(credentialSearchName))
			{
				return Task.FromResult(currentCredential);
			}

			//search for credential
			var matchObjects = Store.GetObjectsByName(credentialSearchName, ObjectScopes.ExcludeTrashcan);

			// Name matches of other types are dropped, so only credential objects are counted.
			var srCredObjsRaw = matchObjects.OfType<RoyalCredential>();

			// Materialized to a list so the count, the index access and the repeated loops all see
			// the same items.
			var srCredObjs = (from srItem in srCredObjsRaw
							  select srItem).ToList();

			int ct = srCredObjs.Count;

			// The count decides whether to prompt: 0 gives a no-match prompt, 1 gives direct use
			// unless forceCallback, and 2 or more give a selection prompt.
			switch (ct)
			{
				case 0:
					// CredentialIDs stays empty here; a handler may pick an ID, supply a username
					// and password, or cancel.
					eventArgs.PromptReason = PromptReasons.NoCredFound;
					Store.RaiseMultipleCredentials(eventArgs);

					if (!eventArgs.Cancel)
					{
						// A selected ID that no longer resolves to a live credential reaches the
						// break and ends with the empty credential.
						if (eventArgs.SelectedCredential != Guid.Empty)
						{
							RoyalCredential srCredObj = Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

							if (srCredObj != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(srCredObj, true, resolveDynamicCredentials);
							}
						}
						else
						{
							return Task.FromResult(new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, String.Empty, null, String.Empty, Guid.Empty, false));
						}
					}
					else
					{
						// Cancel is signalled through the last CredentialInfo argument being true.
						return Task.FromResult(new CredentialInfo(String.Empty, String.Empty, String.Empty, null, String.Empty, Guid.Empty, true));
					}

					break;

				case 1:
					// forceCallback makes the user confirm even a single match, offering just that
					// one ID with the Forced reason.
					if (forceCallback)
					{
						eventArgs.PromptReason = PromptReasons.Forced;
						foreach (RoyalCredential srItem in srCredObjs)
						{
							eventArgs.CredentialIDs.Add(srItem.ID);
						}

						Store.RaiseMultipleCredentials(eventArgs);

						if (!eventArgs.Cancel)
						{
							if (eventArgs.SelectedCredential != Guid.Empty)
							{
								RoyalCredential srCredObj = Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

								if (srCredObj != null)
								{
									return ResolveDynamicCredentialInBackgroundIfNeeded(srCredObj, true, resolveDynamicCredentials);
								}
							}
							else
							{
								return Task.FromResult(new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, String.Empty, null, String.Empty, Guid.Empty, false));
							}
						}
						else
						{
							return Task.FromResult(new CredentialInfo(String.Empty, String.Empty, String.Empty, null, String.Empty, Guid.Empty, true));
						}
					}
					else
					{
						// Without forceCallback the only match is used with no prompt.
						RoyalCredential srCredObj = srCredObjs[0];

						if (srCredObj != null)
						{
							return ResolveDynamicCredentialInBackgroundIfNeeded(srCredObj, true, resolveDynamicCredentials);
						}
					}
					break;

				//multiple cred found...prompt for selection
				default:
					// Every match's ID is offered to the handler; note this branch passes false as
					// the second argument to ResolveDynamicCredentialInBackgroundIfNeeded, unlike
					// the others.
					eventArgs.PromptReason = PromptReasons.MultipleCredsFound;
					foreach (RoyalCredential srItem in srCredObjs)
					{
						eventArgs.CredentialIDs.Add(srItem.ID);
					}

					Store.RaiseMultipleCredentials(eventArgs);

					if (!eventArgs.Cancel)
					{
						if (eventArgs.SelectedCredential != Guid.Empty)
						{
							RoyalCredential srCredObj = Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

							if (srCredObj != null)
							{
								return ResolveDynamicCredentialInBackgroundIfNeeded(srCredObj, false, resolveDynamicCredentials);
							}
						}
						else
						{
							return Task.FromResult(new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, String.Empty, null, String.Empty, Guid.Empty, false));
						}
					}
					else
					{
						return Task.FromResult(new CredentialInfo(String.Empty, String.Empty, String.Empty, null, String.Empty, Guid.Empty, true));
					}

					break;
			}

			// Reached only after the search, where currentCredential is still the initial empty
			// one, because the search runs only when the mode switch was skipped or took case 3.
			return Task.FromResult(currentCredential);
		}

		public override bool CanAssignObject(RoyalBase objectToBeAssigned)
		{
			// Special-purpose instances (default settings, dynamic, ad hoc, trashed or plugin
			// override) never accept assignments.
			if (IsDefaultSetting || IsDynamicObject || IsAdHoc || IsTrash || IsPluginOverride)
			{
				return false;
			}

			if (objectToBeAssigned.CanBeAssignedToAnotherObject == false)
			{
				return false;
			}

			// Only credential objects can be assigned to this endpoint.
			return objectToBeAssigned is RoyalCredential;
		}

		public override bool AssignObject(RoyalBase objectToBeAssigned)
		{
			if (CanAssignObject(objectToBeAssigned))
			{
				var objectToBeAssignedID = objectToBeAssigned.ID;
				var credentialObject = objectToBeAssigned as RoyalCredential;
				
				if (credentialObject != null)
				{
					// Setting mode 2 together with the ID makes case 2 of
					// GetEffectiveSecureGatewayCredential load this credential.
					SecureGatewayCredentialMode = 2;
					SecureGatewayCredentialID = objectToBeAssignedID;

					//Server Credential
					RoyalServerCredentialMode = 2;
					// The server side gets the same ID, which IsCredentialAssigned then matches.
					RoyalServerCredentialID = objectToBeAssignedID;
					return true;
				}
			}
			return false;
		}

		public IEnumerable<DallaRex> GetDallaRexs()
		{
			// Compares by reference, so only the exact instance the document resolves to counts,
			// not an equal copy. A null Store or DallaRexs list yields an empty sequence.
			return Store?.DallaRexs?.Where(d => d.IsDocumentStoreDocument && (object)d.GetManagementEndpointFromFileName() == (object)this) ?? Array.Empty<DallaRex>();
		}
		
		//===================================
		// Common properties that can be used
		//===================================
		public string RoyalServerFingerprint
		{
			get
			{
				return GetPropertyValue(_RoyalServerFingerprint);
			}
			set
			{
				SetPropertyValue(_RoyalServerFingerprint, value);
			}
		}

		public int RoyalServerFingerprintWarning
		{
			get
			{
				return GetPropertyValue(_RoyalServerFingerprintWarning);
			}
			set
			{
				SetPropertyValue(_RoyalServerFingerprintWarning, value);
			}
		}

		public string RoyalServerHost
		{
			get
			{
				return GetPropertyValue(_RoyalServerHost);
			}
			set
			{
				SetPropertyValue(_RoyalServerHost, value);
			}
		}

		public int RoyalServerPort
		{
			get
			{
				return GetPropertyValue(_RoyalServerPort);
			}
			set
			{
				SetPropertyValue(_RoyalServerPort, value);
			}
		}

		public int RoyalServerProtocol
		{
			get
			{
				return GetPropertyValue(_RoyalServerProtocol);
			}
			set
			{
				SetPropertyValue(_RoyalServerProtocol, value);
			}
		}

		public int RoyalServerTimeout
		{
			get
			{
				return GetPropertyValue(_RoyalServerTimeout);
			}
			set
			{
				SetPropertyValue(_RoyalServerTimeout, value);
			}
		}

		public int RoyalServerCredentialMode
		{
			get
			{
				return GetPropertyValue(_RoyalServerCredentialMode);
			}
			set
			{
				SetPropertyValue(_RoyalServerCredentialMode, value);
			}
		}

		public string RoyalServerUsername
		{
			get
			{
				return GetPropertyValue(_RoyalServerUsername);
			}
			set
			{
				SetPropertyValue(_RoyalServerUsername, value);
			}
		}

		/// <summary>
		/// Read and written through the RoyalPasswordProperty definition, which is also listed in
		/// the password registry.
		/// </summary>
		public string RoyalServerPassword
		{
			get
			{
				return GetPropertyValue(_RoyalServerPassword);
			}
			set
			{
				SetPropertyValue(_RoyalServerPassword, value);
			}
		}

		/// <summary>
		/// Write-only; it calls SetPasswordPropertyValue with true on the same property that
		/// RoyalServerPassword reads, so the value is read back through that property.
		/// </summary>
		public string RoyalServerPassword_AlreadyEncrypted
		{
			set
			{
				SetPasswordPropertyValue(_RoyalServerPassword, value, true);
			}
		}

		public Guid RoyalServerCredentialID
		{
			get
			{
				return GetPropertyValue(_RoyalServerCredentialID);
			}
			set
			{
				SetPropertyValue(_RoyalServerCredentialID, value);
			}
		}

		public string RoyalServerCredentialName
		{
			get
			{
				return GetPropertyValue(_RoyalServerCredentialName);
			}
			set
			{
				SetPropertyValue(_RoyalServerCredentialName, value);
			}
		}
		
		//==================
		// Property Register
		//==================

		//============================
		// Static Property Definitions
		//============================
		static readonly RoyalProperty<string> _RoyalServerFingerprint = new RoyalProperty<string>("RoyalServerFingerprint", false)
		{ DefaultValue = String.Empty, Category = "Royal Server", FriendlyName = "Royal Server Fingerprint", SortOrder = 0, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		/// <summary>
		/// Each definition's name string matches its key in LocalProperties; SortOrder values run 0
		/// to 90 and set the order within the "Royal Server" category.
		/// </summary>
		static readonly RoyalProperty<int> _RoyalServerFingerprintWarning = new RoyalProperty<int>("RoyalServerFingerprintWarning", false)
		{ DefaultValue = 0, Category = "Royal Server", FriendlyName = "Royal Server Fingerprint Warning", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		static readonly RoyalProperty<string> _RoyalServerHost = new RoyalProperty<string>("RoyalServerHost", false)
		{ DefaultValue = String.Empty, Category = "Royal Server", FriendlyName = "Royal Server Host Name", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		/// <summary>
		/// A new or unset endpoint reads port 54899.
		/// </summary>
		static readonly RoyalProperty<int> _RoyalServerPort = new RoyalProperty<int>("RoyalServerPort", false)
		{ DefaultValue = 54899, Category = "Royal Server", FriendlyName = "Royal Server Port", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		/// <summary>
		/// Protocol defaults to 1 and timeout to 60; the code here attaches no unit or meaning to
		/// either.
		/// </summary>
		static readonly RoyalProperty<int> _RoyalServerProtocol = new RoyalProperty<int>("RoyalServerProtocol", false)
		{ DefaultValue = 1, Category = "Royal Server", FriendlyName = "Royal Server Protocol", SortOrder = 40, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		static readonly RoyalProperty<int> _RoyalServerTimeout = new RoyalProperty<int>("RoyalServerTimeout", false)
		{ DefaultValue = 60, Category = "Royal Server", FriendlyName = "Royal Server Timeout", SortOrder = 45, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		static readonly RoyalProperty<int> _RoyalServerCredentialMode = new RoyalProperty<int>("RoyalServerCredentialMode", false)
		{ DefaultValue = 0, Category = "Royal Server", FriendlyName = "Royal Server Credential Mode", SortOrder = 50, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		static readonly RoyalProperty<string> _RoyalServerUsername = new RoyalProperty<string>("RoyalServerUsername", false)
		{ DefaultValue = String.Empty, Category = "Royal Server", FriendlyName = "Royal Server Username", SortOrder = 60, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		/// <summary>
		/// Declared as a password property so it is also registered in LocalPasswordProperties.
		/// </summary>
		static readonly RoyalPasswordProperty _RoyalServerPassword = new RoyalPasswordProperty("RoyalServerPassword")
		{ DefaultValue = String.Empty, Category = "Royal Server", FriendlyName = "Royal Server Password", SortOrder = 70, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		/// <summary>
		/// The only definition here flagged IsIdReferenceField, since it holds another object's ID.
		/// </summary>
		static readonly RoyalProperty<Guid> _RoyalServerCredentialID = new RoyalProperty<Guid>("RoyalServerCredentialID", false)
		{ DefaultValue = Guid.Empty, Category = "Royal Server", FriendlyName = "Royal Server Credential ID", SortOrder = 80, IsCommonField = false, IsIdReferenceField = true, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };
		static readonly RoyalProperty<string> _RoyalServerCredentialName = new RoyalProperty<string>("RoyalServerCredentialName", false)
		{ DefaultValue = String.Empty, Category = "Royal Server", FriendlyName = "Royal Server Credential Name", SortOrder = 90, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false };

		/// <summary>
		/// Merged over the base registry in InitializeProperties; a key equal to a base key
		/// replaces the base entry.
		/// </summary>
		static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
		{
			{ "RoyalServerFingerprint", _RoyalServerFingerprint }, 
			{ "RoyalServerFingerprintWarning", _RoyalServerFingerprintWarning }, 
			{ "RoyalServerHost", _RoyalServerHost }, 
			{ "RoyalServerPort", _RoyalServerPort }, 
			{ "RoyalServerProtocol", _RoyalServerProtocol }, 
			{ "RoyalServerTimeout", _RoyalServerTimeout }, 
			{ "RoyalServerCredentialMode", _RoyalServerCredentialMode }, 
			{ "RoyalServerUsername", _RoyalServerUsername }, 
			{ "RoyalServerPassword", _RoyalServerPassword }, 
			{ "RoyalServerCredentialID", _RoyalServerCredentialID }, 
			{ "RoyalServerCredentialName", _RoyalServerCredentialName }
		};

		/// <summary>
		/// Cache built on first construction and then shared by every instance; the base class's
		/// registry is reached by its qualified name RoyalGatewayBase.AllProperties.
		/// </summary>
		protected static Dictionary<String, RoyalPropertyBase> AllProperties = null;

		static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
		{ 
			{"RoyalServerPassword", _RoyalServerPassword}
		};

		/// <summary>
		/// Same lazy, shared cache as AllProperties, built from the base password registry plus
		/// LocalPasswordProperties.
		/// </summary>
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		/// <summary>
		/// Initialize the property register for available properties
		/// </summary>
		protected override void InitializeProperties()
		{
			// Base registration runs first so the base caches exist before they are copied below.
			base.InitializeProperties();

			//==============================
			// Common Properties to Register
			//==============================
			if (AllProperties == null)
			{
				// Copies the base dictionary so adding local entries leaves the base class's
				// shared registry unchanged.
				var props = new Dictionary<string, RoyalPropertyBase>(RoyalGatewayBase.AllProperties);

				foreach (var srProp in LocalProperties.ToList())
				{
					// The indexer replaces an existing key, where Add would throw on a duplicate.
					props[srProp.Key] = srProp.Value;
				}
				AllProperties = props;
			}
			// Every instance receives the same dictionary reference, so later changes to it would
			// affect all endpoints.
			RegisteredProperties = AllProperties; 

			//=====================================
			// Common Password Properties to Manage
			//=====================================
			if (PasswordProperties == null)
			{
				// Copy of the base password registry, built once for the same reason as the
				// property copy above.
				var encProps = new Dictionary<string, RoyalPasswordProperty>(RoyalGatewayBase.PasswordProperties);

				foreach (var srProp in LocalPasswordProperties.ToList())
				{
					encProps[srProp.Key] = srProp.Value;
				}
				PasswordProperties = encProps;
			}
			// Assigned on every construction, even when the cache already existed.
			RegisteredPasswordProperties = PasswordProperties;
		}
	}
}
