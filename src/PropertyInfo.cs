/*
 * Holds the display and classification metadata for one property and orders such records:
 * CompareFunction sorts by Category, then SortOrder, then IsCommonField, then FriendlyName, with
 * null records placed first.
 */
using System;

namespace TaltaBex
{
	public class PropertyInfo
	{
		public string Name { get; set; } = string.Empty;
		protected string _friendlyName = string.Empty;
		/// <summary>
		/// The getter falls back to Name while no friendly name has been set, so a property named
		/// FilterLog with no friendly name shows as FilterLog.
		/// </summary>
		public string FriendlyName { get { return _friendlyName == string.Empty ? this.Name : _friendlyName; } set { this._friendlyName = value; } }
		public string Category { get; set; } = "General";
		public int SortOrder { get; set; }
		public bool IsCommonField { get; set; }
		public bool IsIdReferenceField { get; set; }
		public bool IsHiddenProperty { get; set; }
		public bool IsPasswordProperty { get; set; }
		public bool IsMessageProperty { get; set; }
		public Type Type { get; set; }

		public static int CompareFunction(PropertyInfo x, PropertyInfo y)
		{
			if (x == null)
			{
				if (y == null)
					return 0;
				return -1;
			}
			if (y == null)
				return 1;
			int cmp = x.Category.CompareTo(y.Category);
			if (cmp == 0)
			{
				cmp = x.SortOrder.CompareTo(y.SortOrder);
				if (cmp == 0)
				{
					cmp = x.IsCommonField.CompareTo(y.IsCommonField);
					if (cmp == 0)
						cmp = x.FriendlyName.CompareTo(y.FriendlyName);
				}
			}
			return cmp;
		}
	}
}
