/*
 * Defines the processes management connection type, which adds a process-owner display option and
 * a CIM setting to the descriptors inherited from RoyalManagementConnection. The constructor's
 * InitializeProperties call builds this type's merged descriptor tables once. It caches them in
 * static fields and assigns those shared tables to each instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	public class RoyalWindowsProcessesConnection : RoyalManagementConnection
	{
		public const string ObjectTypeName = "RoyalWindowsProcessesConnection";
		public const string ObjectTypeFullName = "Windows Processes Management";
		public const string ObjectTypeShortName = "Windows Processes";

		#region Constructors
		public RoyalWindowsProcessesConnection(RoyalStore royalStore) : base(royalStore)
		{
			this.InitializeProperties();
		}
		#endregion

		#region Overrides
		public override string ObjectType { get { return RoyalWindowsProcessesConnection.ObjectTypeName; } }
		public override string ObjectTypeFull { get { return RoyalWindowsProcessesConnection.ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return RoyalWindowsProcessesConnection.ObjectTypeShortName; } }

		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalWindowsProcessesConnection.ObjectTypeName; } }

		public override int RoyalObjectTypeSortOrder
		{
			get
			{
				// This value sits between the events (5200) and services (5400) connection types.
				return 5300;
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// The accessors pass the static descriptor, which carries the name, type and default, to
		/// GetPropertyValue and SetPropertyValue.
		/// </summary>
		public bool GetOwner
		{
			get
			{
				return this.GetPropertyValue<bool>(RoyalWindowsProcessesConnection._GetOwner);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsProcessesConnection._GetOwner, value);
			}
		}
		public bool UseCIM
		{
			get
			{
				return this.GetPropertyValue<bool>(RoyalWindowsProcessesConnection._UseCIM);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsProcessesConnection._UseCIM, value);
			}
		}
		#endregion
		#region Properties Initialization
		/// <summary>
		/// GetOwner sorts under Display Options and UseCIM under General, so when sorted by
		/// category GetOwner comes first.
		/// </summary>
		static readonly RoyalProperty<bool> _GetOwner = new RoyalProperty<bool>("GetOwner") { DefaultValue = false, Category = "Display Options", FriendlyName = "Get Process Owner", SortOrder = 10 };
		static readonly RoyalProperty<bool> _UseCIM = new RoyalProperty<bool>("UseCIM") { DefaultValue = false, Category = "General", FriendlyName = "Use CIM", SortOrder = 100 };
		static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
			(
				new Dictionary<string, RoyalPropertyBase>
				{
					{"GetOwner", _GetOwner},
					{"UseCIM", _UseCIM}
				}
			);
		/// <summary>
		/// This type keeps its own static cache, which stays null until InitializeProperties first
		/// runs.
		/// </summary>
		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

		static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
			(
				new Dictionary<string, RoyalPasswordProperty>
				{
				}
			);
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			// The table is built only on the first call; later instances reuse the cached merged
			// table.
			if (AllProperties == null)
			{
				Dictionary<string, RoyalPropertyBase> allProps = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

				foreach (KeyValuePair<string, RoyalPropertyBase> kvp in LocalProperties.ToList())
				{
					// Overwrites any base entry with the same key, such as a base GetOwner or
					// UseCIM descriptor, without throwing.
					allProps[kvp.Key] = kvp.Value;
				}

				AllProperties = allProps;
			}

			// The table is shared by reference across all instances of this type.
			this.RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				// The local password table is empty, so this is just a copy of the base type's
				// password descriptors.
				Dictionary<string, RoyalPasswordProperty> passwordProps = new Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);

				foreach (KeyValuePair<string, RoyalPasswordProperty> kvp in LocalPasswordProperties.ToList())
				{
					passwordProps[kvp.Key] = kvp.Value;
				}

				PasswordProperties = passwordProps;
			}

			this.RegisteredPasswordProperties = PasswordProperties;
		}
		#endregion
	}
}
