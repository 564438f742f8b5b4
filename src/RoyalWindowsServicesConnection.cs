/*
 * Defines the services management connection type, whose only setting of its own is UseCIM, on top
 * of RoyalManagementConnection's descriptors. InitializeProperties merges the two sets once into
 * static tables for this type. It assigns those tables to every instance created through the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	public class RoyalWindowsServicesConnection : RoyalManagementConnection
	{
		public const string ObjectTypeName = "RoyalWindowsServicesConnection";
		public const string ObjectTypeFullName = "Windows Services Management";
		public const string ObjectTypeShortName = "Windows Services";

		#region Constructors
		public RoyalWindowsServicesConnection(RoyalStore royalStore) : base(royalStore)
		{
			this.InitializeProperties();
		}
		#endregion

		#region Overrides
		public override string ObjectType { get { return RoyalWindowsServicesConnection.ObjectTypeName; } }
		public override string ObjectTypeFull { get { return RoyalWindowsServicesConnection.ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return RoyalWindowsServicesConnection.ObjectTypeShortName; } }

		/// <summary>
		/// Appends /RoyalWindowsServicesConnection to the base hierarchy path.
		/// </summary>
		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalWindowsServicesConnection.ObjectTypeName; } }

		public override int RoyalObjectTypeSortOrder
		{
			get
			{
				// This is the highest of the three values 5200, 5300 and 5400, so this type comes
				// last among them in an ascending sort.
				return 5400;
			}
		}
		#endregion
		#region Properties
		public bool UseCIM
		{
			get
			{
				return this.GetPropertyValue<bool>(RoyalWindowsServicesConnection._UseCIM);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsServicesConnection._UseCIM, value);
			}
		}
		#endregion
		#region Properties Initialization

		/// <summary>
		/// Same name, category, sort order and default as the UseCIM descriptors on the events and
		/// processes connections, but a separate instance.
		/// </summary>
		static readonly RoyalProperty<bool> _UseCIM = new RoyalProperty<bool>("UseCIM") { DefaultValue = false, Category = "General", FriendlyName = "Use CIM", SortOrder = 100 };
		static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
			(
				new Dictionary<string, RoyalPropertyBase>
				{
					{"UseCIM", _UseCIM}
				}
			);
		/// <summary>
		/// This type's own static cache, hiding the base type's field of the same name. It stays
		/// null until InitializeProperties first runs.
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
			// Runs before the merge, and the copy below requires
			// RoyalManagementConnection.AllProperties to be non-null.
			base.InitializeProperties();
			if (AllProperties == null)
			{
				Dictionary<string, RoyalPropertyBase> allProps = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

				foreach (KeyValuePair<string, RoyalPropertyBase> kvp in LocalProperties.ToList())
				{
					// A UseCIM key already present in the base copy is replaced here rather than
					// raising a duplicate-key error.
					allProps[kvp.Key] = kvp.Value;
				}

				AllProperties = allProps;
			}

			this.RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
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
