/*
 * Defines a task that stores a key sequence and an integer execution mode, with a credential
 * attached by ID or by name in the typing modes. Its settings are merged with the inherited task
 * properties into static maps, built once per type by InitializeProperties. AssignObject switches
 * the task to the by-ID typing mode when a credential is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TaltaBex
{

	public class RoyalKeySequenceTask : RoyalTask
	{
		public const string ObjectTypeName = "RoyalKeySequenceTask";
		public const string ObjectTypeFullName = "Key Sequence Task";
		public const string ObjectTypeShortName = "Key Sequence Task";

		public RoyalKeySequenceTask(RoyalStore royalStore) : base(royalStore)
		{
			this.InitializeProperties();
		}

		public override string ObjectType { get { return RoyalKeySequenceTask.ObjectTypeName; } }
		public override string ObjectTypeFull { get { return RoyalKeySequenceTask.ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return RoyalKeySequenceTask.ObjectTypeShortName; } }
		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalKeySequenceTask.ObjectTypeName; } }

		/// <summary>
		/// Counts a credential as assigned only in TypeCredential mode with a matching ID, or in
		/// TypeCredentialByName mode with a matching name. The command modes never match here.
		/// </summary>
		public override bool IsCredentialAssigned(RoyalCredential credential)
		{
			if ((this.CredentialMode == (int)TaskCredentialModes.TypeCredential && this.CredentialId == credential.ID) ||
				(this.CredentialMode == (int)TaskCredentialModes.TypeCredentialByName && this.CredentialName == credential.Name))
			{
				return true;
			}

			return false;
		}

		public override int RoyalObjectTypeSortOrder => 11100;

		/// <summary>
		/// The base CanAssignObject accepts only credentials, so the type test succeeds whenever it
		/// is reached. The mode becomes TypeCredential and the ID is stored, while a refused object
		/// leaves the task unchanged.
		/// </summary>
		public override bool AssignObject(RoyalBase objectToBeAssigned)
		{
			if (this.CanAssignObject(objectToBeAssigned))
			{
				var id = objectToBeAssigned.ID;
				if (objectToBeAssigned is RoyalCredential credential)
				{
					this.CredentialMode = (int)TaskCredentialModes.TypeCredential;
					this.CredentialId = id;
					return true;
				}
			}

			return false;
		}


		private readonly static RoyalProperty<string> _KeySequence = new RoyalProperty<string>(nameof(KeySequence)) { DefaultValue = String.Empty, Category = "Key Sequence", FriendlyName = "Key Sequence", SortOrder = 10 };
		public string KeySequence
		{
			get { return GetPropertyValue<string>(_KeySequence); }
			set { SetPropertyValue(_KeySequence, value); }
		}


		/// <summary>
		/// Stored as a plain integer defaulting to 0; this class does not interpret its values.
		/// </summary>
		private readonly static RoyalProperty<int> _ExecutionMode = new RoyalProperty<int>(nameof(ExecutionMode)) { DefaultValue = 0, Category = "Key Sequence", FriendlyName = "Execution Mode", SortOrder = 50 };
		public int ExecutionMode
		{
			get { return GetPropertyValue<int>(_ExecutionMode); }
			set { SetPropertyValue(_ExecutionMode, value); }
		}


		private readonly static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ nameof(KeySequence), _KeySequence },
			{ nameof(ExecutionMode), _ExecutionMode },
		};

		protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

		private readonly static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
		};

		protected static new Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;


		/// <summary>
		/// Calls the base first so the RoyalTask maps exist before they are copied. The copy is
		/// extended with KeySequence and ExecutionMode and cached in this type's hiding static
		/// fields, so later instances reuse it. The copy uses key assignment, so a local name that
		/// matches an inherited one replaces it.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();

			// Inherit all the properties from the baseclass and add new ones.
			if (RoyalKeySequenceTask.AllProperties == null)
			{
				var all = new Dictionary<string, RoyalPropertyBase>(RoyalTask.AllProperties);
				foreach (var local in LocalProperties.ToList())
				{
					all[local.Key] = local.Value;
				}
				RoyalKeySequenceTask.AllProperties = all;
			}

			this.RegisteredProperties = RoyalKeySequenceTask.AllProperties;


			// Inherit all the properties from the baseclass and add new ones.
			if (RoyalKeySequenceTask.PasswordProperties == null)
			{
				var all = new Dictionary<string, RoyalPasswordProperty>(RoyalTask.PasswordProperties);
				foreach (var local in LocalPasswordProperties.ToList())
				{
					all[local.Key] = local.Value;
				}
				RoyalKeySequenceTask.PasswordProperties = all;
			}

			this.RegisteredPasswordProperties = RoyalKeySequenceTask.PasswordProperties;
		}
	}
}
