/*
 * Defines a management connection type with event-log filter, record-limit and CIM settings. Each
 * setting is a static descriptor that its getter and setter pass to GetPropertyValue and
 * SetPropertyValue. The constructor calls InitializeProperties, which on its first run merges
 * RoyalManagementConnection's descriptors with this type's own into static tables. It then points
 * the instance's RegisteredProperties and RegisteredPasswordProperties at those shared tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	public class RoyalWindowsEventsConnection : RoyalManagementConnection
	{
		public const string ObjectTypeName = "RoyalWindowsEventsConnection";
		public const string ObjectTypeFullName = "Windows Events View";
		public const string ObjectTypeShortName = "Windows Events View";

		#region Constructors
		/// <summary>
		/// InitializeProperties is virtual. This call runs after the base constructor has finished
		/// and builds or reuses the static tables for this type.
		/// </summary>
		public RoyalWindowsEventsConnection(RoyalStore royalStore) : base(royalStore)
		{
			this.InitializeProperties();
		}
		#endregion

		#region Overrides
		public override string ObjectType { get { return RoyalWindowsEventsConnection.ObjectTypeName; } }
		public override string ObjectTypeFull { get { return RoyalWindowsEventsConnection.ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return RoyalWindowsEventsConnection.ObjectTypeShortName; } }

		/// <summary>
		/// Extends the base hierarchy path by one segment: a base value of X gives
		/// X/RoyalWindowsEventsConnection.
		/// </summary>
		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalWindowsEventsConnection.ObjectTypeName; } }

		public override int RoyalObjectTypeSortOrder
		{
			get
			{
				// This value is lower than the 5300 and 5400 of the processes and services
				// connection types, so an ascending sort on it puts this type first.
				return 5200;
			}
		}
		#endregion
		#region Properties

		public int MaxRecords
		{
			get
			{
				// Each accessor in this region passes its static descriptor rather than a string,
				// so the key and the value type come from one place.
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._MaxRecords);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._MaxRecords, value);
			}
		}

		public string FilterLog
		{
			get
			{
				return this.GetPropertyValue<string>(RoyalWindowsEventsConnection._FilterLog);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterLog, value);
			}
		}

		public int FilterLevel
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterLevel);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterLevel, value);
			}
		}
		public int FilterIDMode
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterIDMode);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterIDMode, value);
			}
		}
		public int FilterID1
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterID1);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterID1, value);
			}
		}

		public int FilterID2
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterID2);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterID2, value);
			}
		}

		public int FilterTimeRangeMode
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterTimeRangeMode);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeMode, value);
			}
		}

		public int FilterTimeRangeRelativeValue
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterTimeRangeRelativeValue);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeRelativeValue, value);
			}
		}

		public int FilterTimeRangeRelativeUnit
		{
			get
			{
				return this.GetPropertyValue<int>(RoyalWindowsEventsConnection._FilterTimeRangeRelativeUnit);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeRelativeUnit, value);
			}
		}
		/// <summary>
		/// The Enabled flags are separate booleans, both false by default, stored alongside the
		/// DateTime values they pair with.
		/// </summary>
		public bool FilterTimeRangeSpecificDateTimeFromEnabled
		{
			get
			{
				return this.GetPropertyValue<bool>(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeFromEnabled);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeFromEnabled, value);
			}
		}
		public DateTime FilterTimeRangeSpecificDateTimeFrom
		{
			get
			{
				return this.GetPropertyValue<DateTime>(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeFrom);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeFrom, value);
			}
		}
		public bool FilterTimeRangeSpecificDateTimeToEnabled
		{
			get
			{
				return this.GetPropertyValue<bool>(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeToEnabled);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeToEnabled, value);
			}
		}
		public DateTime FilterTimeRangeSpecificDateTimeTo
		{
			get
			{
				return this.GetPropertyValue<DateTime>(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeTo);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._FilterTimeRangeSpecificDateTimeTo, value);
			}
		}

		public bool UseCIM
		{
			get
			{
				return this.GetPropertyValue<bool>(RoyalWindowsEventsConnection._UseCIM);
			}
			set
			{
				this.SetPropertyValue(RoyalWindowsEventsConnection._UseCIM, value);
			}
		}
		#endregion
		#region Properties Initialization
		/// <summary>
		/// These static descriptors are shared by every instance. Category and SortOrder decide
		/// where each one appears when sorted: the Filter settings run from FilterLog (10) through
		/// FilterTimeRangeSpecificDateTimeTo (100), and MaxRecords, in Advanced, sorts ahead of all
		/// of them.
		/// </summary>
		static readonly RoyalProperty<int> _MaxRecords = new RoyalProperty<int>("MaxRecords") { DefaultValue = 0, Category = "Advanced", FriendlyName = "Max. Records", SortOrder = 30 };
		static readonly RoyalProperty<string> _FilterLog = new RoyalProperty<string>("FilterLog") { DefaultValue = "All", Category = "Filter", FriendlyName = "Event Log", SortOrder = 10 };
		static readonly RoyalProperty<int> _FilterLevel = new RoyalProperty<int>("FilterLevel") { DefaultValue = 0, Category = "Filter", FriendlyName = "Event Level", SortOrder = 20 };
		static readonly RoyalProperty<int> _FilterIDMode = new RoyalProperty<int>("FilterIDMode") { DefaultValue = 0, Category = "Filter", FriendlyName = "Event ID Filter", SortOrder = 30 };
		static readonly RoyalProperty<int> _FilterID1 = new RoyalProperty<int>("FilterID1") { DefaultValue = 0, Category = "Filter", FriendlyName = "Event ID 1", SortOrder = 40 };
		static readonly RoyalProperty<int> _FilterID2 = new RoyalProperty<int>("FilterID2") { DefaultValue = 0, Category = "Filter", FriendlyName = "Event ID 2", SortOrder = 50 };
		static readonly RoyalProperty<int> _FilterTimeRangeMode = new RoyalProperty<int>("FilterTimeRangeMode") { DefaultValue = 0, Category = "Filter", FriendlyName = "Time Range", SortOrder = 60 };
		static readonly RoyalProperty<int> _FilterTimeRangeRelativeValue = new RoyalProperty<int>("FilterTimeRangeRelativeValue") { DefaultValue = 2, Category = "Filter", FriendlyName = "Relative Time Range Value", SortOrder = 70 };
		static readonly RoyalProperty<int> _FilterTimeRangeRelativeUnit = new RoyalProperty<int>("FilterTimeRangeRelativeUnit") { DefaultValue = 1, Category = "Filter", FriendlyName = "Relative Time Range Unit", SortOrder = 80 };
		static readonly RoyalProperty<bool> _FilterTimeRangeSpecificDateTimeFromEnabled = new RoyalProperty<bool>("FilterTimeRangeSpecificDateTimeFromEnabled") { DefaultValue = false, Category = "Filter", FriendlyName = "Specific Time Range From Enabled", SortOrder = 85 };
		/// <summary>
		/// The default is the DateTime.Now captured when the static fields were initialized, so it
		/// stays fixed for the life of the process rather than tracking the current time.
		/// </summary>
		static readonly RoyalProperty<DateTime> _FilterTimeRangeSpecificDateTimeFrom = new RoyalProperty<DateTime>("FilterTimeRangeSpecificDateTimeFrom") { DefaultValue = DateTime.Now, Category = "Filter", FriendlyName = "Specific Time Range From", SortOrder = 90 };
		static readonly RoyalProperty<bool> _FilterTimeRangeSpecificDateTimeToEnabled = new RoyalProperty<bool>("FilterTimeRangeSpecificDateTimeToEnabled") { DefaultValue = false, Category = "Filter", FriendlyName = "Specific Time Range To Enabled", SortOrder = 95 };
		static readonly RoyalProperty<DateTime> _FilterTimeRangeSpecificDateTimeTo = new RoyalProperty<DateTime>("FilterTimeRangeSpecificDateTimeTo") { DefaultValue = DateTime.Now, Category = "Filter", FriendlyName = "Specific Time Range To", SortOrder = 100 };
		/// <summary>
		/// UseCIM shares its name, category, sort order and default with the UseCIM setting on the
		/// processes and services connections, but each type holds its own descriptor instance.
		/// </summary>
		static readonly RoyalProperty<bool> _UseCIM = new RoyalProperty<bool>("UseCIM") { DefaultValue = false, Category = "General", FriendlyName = "Use CIM", SortOrder = 100 };
		/// <summary>
		/// Each key must equal its descriptor's Name. The merge in InitializeProperties goes by
		/// these keys, so a key that matches a base entry replaces that entry.
		/// </summary>
		static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
			(
				new Dictionary<string, RoyalPropertyBase>
				{
					{"MaxRecords", _MaxRecords},
					{"FilterLog", _FilterLog},
					{"FilterLevel", _FilterLevel},
					{"FilterIDMode", _FilterIDMode},
					{"FilterID1", _FilterID1},
					{"FilterID2", _FilterID2},
					{"FilterTimeRangeMode", _FilterTimeRangeMode},
					{"FilterTimeRangeRelativeValue", _FilterTimeRangeRelativeValue},
					{"FilterTimeRangeRelativeUnit", _FilterTimeRangeRelativeUnit},
					{"FilterTimeRangeSpecificDateTimeFromEnabled", _FilterTimeRangeSpecificDateTimeFromEnabled},
					{"FilterTimeRangeSpecificDateTimeFrom", _FilterTimeRangeSpecificDateTimeFrom},
					{"FilterTimeRangeSpecificDateTimeToEnabled", _FilterTimeRangeSpecificDateTimeToEnabled},
					{"FilterTimeRangeSpecificDateTimeTo", _FilterTimeRangeSpecificDateTimeTo},
					{"UseCIM", _UseCIM},
				}
			);
		/// <summary>
		/// Declared here so this type caches its own merged table, separate from
		/// RoyalManagementConnection.AllProperties and from the sibling connection types. Null
		/// means the table has not been built yet.
		/// </summary>
		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

		/// <summary>
		/// Empty, so the merged password table holds exactly the base type's entries.
		/// </summary>
		static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
			(
				new Dictionary<string, RoyalPasswordProperty>
				{
				}
			);
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		protected override void InitializeProperties()
		{
			// Runs first. The copies below read RoyalManagementConnection.AllProperties and
			// PasswordProperties, and the Dictionary copy constructor throws ArgumentNullException
			// if either is still null.
			base.InitializeProperties();
			if (AllProperties == null)
			{
				// Copies the base table instead of changing it, so adding local descriptors does
				// not alter the base table object that other types read.
				Dictionary<string, RoyalPropertyBase> allProps = new Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

				foreach (KeyValuePair<string, RoyalPropertyBase> kvp in LocalProperties.ToList())
				{
					// Uses indexer assignment, not Add, so a local key that already exists in the
					// base copy overwrites that entry instead of throwing. For example, a base
					// UseCIM entry would be replaced by this type's _UseCIM.
					allProps[kvp.Key] = kvp.Value;
				}

				AllProperties = allProps;
			}

			// Every instance gets a reference to the same static dictionary, so changing it
			// through one instance changes it for all instances of this type.
			this.RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				// Built the same way as AllProperties and cached in its own static field.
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
