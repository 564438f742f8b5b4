/*
 * Declares string properties that both constructors flag as credentials and mark as password
 * properties on their own PropertyInfo.
 */
namespace TaltaBex
{
	public class RoyalPasswordProperty : RoyalProperty<string>
	{
		#region Constructor
		public RoyalPasswordProperty(string name) : base(name, true)
		{
			_propertyInfo.IsPasswordProperty = true;
		}

		public RoyalPasswordProperty(string name, RoyalProperty<bool> inheritfromParentProperty) : base(name, inheritfromParentProperty, true)
		{
			_propertyInfo.IsPasswordProperty = true;
		}
		#endregion
	}
}
