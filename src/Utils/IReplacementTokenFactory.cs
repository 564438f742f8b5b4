/*
 * Creates replacement tokens through a ladder of CreateToken overloads, each adding one more of
 * display name, token text, image, prefix and suffix, user data and children, plus a separate
 * separator token. The factory also exposes two prefix and suffix pairs, a default one and one for
 * keyboard-key tokens.
 */
using System.Collections.Generic;

namespace TaltaBex.Utils
{
	public interface IReplacementTokenFactory
	{
		string DefaultTokenPrefix { get; }
		string DefaultTokenSuffix { get; }
		string KeyboardKeyTokenPrefix { get; }
		string KeyboardKeyTokenSuffix { get; }

		IReplacementToken CreateSeparatorToken();

		IReplacementToken CreateToken(string displayName);

		IReplacementToken CreateToken(string displayName, IEnumerable<IReplacementToken> children);

		IReplacementToken CreateToken(string displayName, IReplacementTokenImage image);

		IReplacementToken CreateToken(string displayName, IReplacementTokenImage image, IEnumerable<IReplacementToken> children);

		IReplacementToken CreateToken(string displayName, string token);

		IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image);

		/// <summary>
		/// The explicit prefix and suffix here can be, for instance, KeyboardKeyTokenPrefix and
		/// KeyboardKeyTokenSuffix rather than the default pair.
		/// </summary>
		IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image, string tokenPrefix, string tokenSuffix);

		IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image, string tokenPrefix, string tokenSuffix, object userData);

		IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image, string tokenPrefix, string tokenSuffix, object userData, IEnumerable<IReplacementToken> children);
	}
}
