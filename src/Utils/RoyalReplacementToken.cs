/*
 * Describes one replacement token entry: its display name, raw token text, delimiters, optional
 * image, user data and child tokens, or a separator. All values are fixed at construction. Only
 * Token does any work, adding the configured prefix and suffix each time it is read.
 */
using System;
using System.Collections.Generic;
using TaltaBex.Utils;

namespace TaltaBex.Utils
{
    public class RoyalReplacementToken : IReplacementToken
    {
        // Default token delimiter for current replacement token markup
        public const string ROYAL_REPLACEMENT_TOKEN_PREFIX = "$";
        public const string ROYAL_REPLACEMENT_TOKEN_SUFFIX = "$";

        // Default token delimiter for keyboard simulation key sequences
        public const string ROYAL_KEYBOARD_KEY_TOKEN_PREFIX = "{";
        public const string ROYAL_KEYBOARD_KEY_TOKEN_SUFFIX = "}";

        private string m_token;

        public string TokenPrefix { get; }
        public string TokenSuffix { get; }
        public string DisplayName { get; }
        /// <summary>
        /// Delimiters are added on read, not stored, so the constructor can set Token before the
        /// delimiters. Example with dollar delimiters: Name becomes $Name$, and $Name$ stays
        /// unchanged. An empty token becomes a single $, because the inserted prefix already passes
        /// the suffix check.
        /// </summary>
        public string Token
        {
            get
            {
                var effectiveToken = m_token;

                if (!effectiveToken.StartsWith(TokenPrefix))
                    effectiveToken = effectiveToken.Insert(0, TokenPrefix);

                if (!effectiveToken.EndsWith(TokenSuffix))
                    effectiveToken += TokenSuffix;

                return effectiveToken;
            }
            private set { m_token = value; }
        }
        public IReplacementTokenImage Image { get; }
        public bool IsSeparator { get; }
        public IEnumerable<IReplacementToken> Children { get; }
        public object UserData { get; }

        public RoyalReplacementToken(string displayName = "", string token = "", IReplacementTokenImage image = null, bool isSeparator = false,
            string tokenPrefix = ROYAL_REPLACEMENT_TOKEN_PREFIX, string tokenSuffix = ROYAL_REPLACEMENT_TOKEN_SUFFIX, object userData = null, IEnumerable<IReplacementToken> children = null)
        {
            DisplayName = displayName;
            Token = token;
            Image = image;
            UserData = userData;
            IsSeparator = isSeparator;
            TokenPrefix = tokenPrefix;
            TokenSuffix = tokenSuffix;
            // Children is never null, because a missing list becomes an empty array.
            Children = children ?? Array.Empty<IReplacementToken>();
        }

        /// <summary>
        /// A separator has an empty display name and token and the default dollar delimiters.
        /// </summary>
        private RoyalReplacementToken(bool isSeparator) : this(string.Empty, string.Empty, null, isSeparator) { }

        /// <summary>
        /// Returns a new separator instance on every access.
        /// </summary>
        public static RoyalReplacementToken Separator => new RoyalReplacementToken(true);
    }
}
