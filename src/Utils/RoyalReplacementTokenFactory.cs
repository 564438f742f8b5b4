/*
 * Builds RoyalReplacementToken objects for callers that use IReplacementTokenFactory. Every
 * CreateToken overload fills in defaults and forwards to the seven-argument one, the only overload
 * that constructs a token. So every token it makes is a non-separator, with dollar delimiters
 * unless others are passed. Separators come from RoyalReplacementToken.Separator instead.
 */
using System.Collections.Generic;

namespace TaltaBex.Utils {
    public class RoyalReplacementTokenFactory : IReplacementTokenFactory {

        /// <summary>
        /// Exposes the token class constants through the factory interface.
        /// </summary>
        public string DefaultTokenPrefix => RoyalReplacementToken.ROYAL_REPLACEMENT_TOKEN_PREFIX;
        public string DefaultTokenSuffix => RoyalReplacementToken.ROYAL_REPLACEMENT_TOKEN_SUFFIX;
        public string KeyboardKeyTokenPrefix => RoyalReplacementToken.ROYAL_KEYBOARD_KEY_TOKEN_PREFIX;
        public string KeyboardKeyTokenSuffix => RoyalReplacementToken.ROYAL_KEYBOARD_KEY_TOKEN_SUFFIX;

        public IReplacementToken CreateSeparatorToken() {
            return RoyalReplacementToken.Separator;
        }

        public IReplacementToken CreateToken(string displayName) {
            // The cast selects the image overload, since a bare null would match more than one
            // two-argument overload.
            return CreateToken(displayName, (IReplacementTokenImage)null);
        }

        public IReplacementToken CreateToken(string displayName, IEnumerable<IReplacementToken> children) {
            // Tokens built with children get an empty token string, so with the default delimiters
            // their Token reads as a single $.
            return CreateToken(displayName, string.Empty, null, DefaultTokenPrefix, DefaultTokenSuffix, null, children);
        }

        public IReplacementToken CreateToken(string displayName, IReplacementTokenImage image) {
            return CreateToken(displayName, string.Empty, image);
        }

        public IReplacementToken CreateToken(string displayName, IReplacementTokenImage image, IEnumerable<IReplacementToken> children) {
            return CreateToken(displayName, string.Empty, image, DefaultTokenPrefix, DefaultTokenSuffix,null, children);
        }

        public IReplacementToken CreateToken(string displayName, string token) {
            return CreateToken(displayName, token, (IReplacementTokenImage)null);
        }

        public IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image) {
            return CreateToken(displayName, token, image, DefaultTokenPrefix, DefaultTokenSuffix);
        }

        public IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image, string tokenPrefix, string tokenSuffix) {
            return CreateToken(displayName, token, image, tokenPrefix, tokenSuffix, null);
        }

        public IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image, string tokenPrefix, string tokenSuffix, object userData) {
            return CreateToken(displayName, token, image, tokenPrefix, tokenSuffix, userData, null);
        }

        public IReplacementToken CreateToken(string displayName, string token, IReplacementTokenImage image, string tokenPrefix, string tokenSuffix, object userData, IEnumerable<IReplacementToken> children) {
            // Null strings become empty. An empty prefix or suffix then passes the StartsWith or
            // EndsWith check in Token, so nothing is added; for example, token x with empty
            // delimiters stays x.
            return new RoyalReplacementToken(displayName ?? string.Empty, token ?? string.Empty, image, false, tokenPrefix ?? string.Empty, tokenSuffix ?? string.Empty, userData, children);
        }
    }
}
