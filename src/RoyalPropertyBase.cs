/*
 * Wraps one PropertyInfo record, passes its metadata properties through to it, and adds
 * per-property settings plus defaults that can differ on OSX. GetDefaultValue picks the OSX
 * default only when one was assigned explicitly. CompareTo orders descriptors by the same keys as
 * PropertyInfo.CompareFunction, so sorted lists come out grouped by category.
 */
using System;

namespace TaltaBex
{
	public class RoyalPropertyBase : IComparable, IComparable<RoyalPropertyBase>
	{
		#region Properties
		public string Name { get { return _propertyInfo.Name; } set { _propertyInfo.Name = value; } }
		public string FriendlyName { get { return _propertyInfo.FriendlyName; } set { _propertyInfo.FriendlyName = value; } }
		public int SortOrder { get { return _propertyInfo.SortOrder; } set { _propertyInfo.SortOrder = value; } }
		public string Category { get { return _propertyInfo.Category; } set { _propertyInfo.Category = value; } }
		public bool IsCommonField { get { return _propertyInfo.IsCommonField; } set { _propertyInfo.IsCommonField = value; } }
		public bool IsIdReferenceField { get { return _propertyInfo.IsIdReferenceField; } set { _propertyInfo.IsIdReferenceField = value; } }
		public bool IsHiddenProperty { get { return _propertyInfo.IsHiddenProperty; } set { _propertyInfo.IsHiddenProperty = value; } }
		public bool IsMessageProperty { get { return _propertyInfo.IsMessageProperty; } set { _propertyInfo.IsMessageProperty = value; } }
		public RoyalProperty<bool> InheritFromParentProperty { get; set; }
		public bool IsCredential { get; set; }
		public bool SkipIsModifiedCheck { get; set; }
		public Type Type { get { return _propertyInfo.Type; } set { _propertyInfo.Type = value; } }

		internal object DefaultValue
		{
			get
			{
				return _defaultValueSet ? _defaultValue : null;
			}
			set
			{
				_defaultValueSet = true;
				_defaultValue = value;
			}
		}

		/// <summary>
		/// Assigning this, even to null, turns on HasOSXSpecificDefaultValue, after which OSX
		/// callers get this value instead of DefaultValue.
		/// </summary>
		internal object DefaultValueOSX
		{
			get
			{
				return _defaultValueOSXSet ? _defaultValueOSX : null;
			}
			set
			{
				_defaultValueOSXSet = true;
				_defaultValueOSX = value;
			}
		}

		internal bool HasOSXSpecificDefaultValue
		{
			get
			{
				return _defaultValueOSXSet;
			}
		}
		#endregion

		#region Constructor
		protected RoyalPropertyBase(string name, bool isCredential = false)
		{
			// Each descriptor creates its own PropertyInfo. GetPropertyInfo hands out this same
			// instance, so edits made through it show up in the pass-through properties here.
			_propertyInfo = new PropertyInfo() { Name = name };
			this.IsCredential = isCredential;
		}
		#endregion

		#region Method
		public PropertyInfo GetPropertyInfo()
		{
			return _propertyInfo;
		}

		public object GetDefaultValue(Platforms platform)
		{
			// Example: DefaultValue 0 and DefaultValueOSX 5 give 5 for OSX and 0 for any other
			// platform. With no OSX value assigned, every platform gets 0.
			if (platform != Platforms.OSX || !this.HasOSXSpecificDefaultValue)
				return this.DefaultValue;
			else
				return this.DefaultValueOSX;
		}
		#endregion

		#region Interface Implementation
		public int CompareTo(object obj)
		{
			// Null and objects of other types both fall to the else branch and return 1, so this
			// instance sorts after them.
			if (obj is RoyalPropertyBase other)
			{
				return CompareTo(other);
			}
			else
				return 1;
		}

		public int CompareTo(RoyalPropertyBase other)
		{
			if (other == null)
				return 1;

			// Category is compared first, so a descriptor in Advanced sorts before one in Filter
			// whatever their SortOrder. The bool comparison puts false before true, so non-common
			// fields lead on ties.
			int cmp = this.Category.CompareTo(other.Category);
			if (cmp == 0)
			{
				cmp = this.SortOrder.CompareTo(other.SortOrder);
				if (cmp == 0)
				{
					cmp = this.IsCommonField.CompareTo(other.IsCommonField);
					if (cmp == 0)
						cmp = this.FriendlyName.CompareTo(other.FriendlyName);
				}
			}
			return cmp;
		}
		#endregion

		private bool _defaultValueSet = false;
		private object _defaultValue;
		private bool _defaultValueOSXSet = false;
		private object _defaultValueOSX;

		protected PropertyInfo _propertyInfo;
	}
}
