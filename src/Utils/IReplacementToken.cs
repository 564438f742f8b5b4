/*
 * Read-only view of one replacement token: text, prefix and suffix, display data, separator flag
 * and children, which nest tokens into a tree.
 */
using System.Collections.Generic;

namespace TaltaBex.Utils
{
	public interface IReplacementToken
	{
		string TokenPrefix{ get; }
		string TokenSuffix{ get; }
		string DisplayName{ get; }
		string Token{ get; }
		IReplacementTokenImage Image{ get; }
		bool IsSeparator{ get; }
		IEnumerable<IReplacementToken> Children{ get; }
		object UserData{ get; }
	}
}
