/*
 * Supplies token images: fixed user and password images, or one per object type.
 */
using System;

namespace TaltaBex.Utils
{
	public interface IReplacementTokenImageAccessor
	{
		IReplacementTokenImage UserImage{ get; }
		IReplacementTokenImage PasswordImage{ get; }

		IReplacementTokenImage GetImageForRoyalObjectType(Type royalObjectType);
	}
}
