/*
 * Typed property descriptor: each constructor records the type argument as Type, so
 * RoyalProperty<int> reports int, and the second constructor also links a boolean
 * inherit-from-parent property.
 */
using System;

namespace TaltaBex
{
	public class RoyalProperty<ValueType> : RoyalPropertyBase
	{
		#region Constructor
		public RoyalProperty(string name, bool isCredential = false) : base(name, isCredential)
		{
			Type = typeof(ValueType);
		}

		public RoyalProperty(string name, RoyalProperty<bool> inheritfromParentProperty, bool isCredential = false) : base(name, isCredential)
		{
			Type = typeof(ValueType);
			InheritFromParentProperty = inheritfromParentProperty;
		}
		#endregion
	}
}
