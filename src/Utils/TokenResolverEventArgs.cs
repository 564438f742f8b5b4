/*
 * Carries a token's data and a Cancel flag for resolver events, and the accumulated
 * unresolved-token message and context object for logging callbacks.
 */
using System;

namespace TaltaBex.Utils
{
    public class TokenResolverEventArgs : EventArgs
    {
        public TokenInfoType TokenData { get; set; }

        public bool Cancel { get; set; }

        public RoyalBase ContextObject { get; set; }

        public string ResolverMessage { get; set; }

        public TokenResolverEventArgs()
        {
            this.TokenData = null;
            this.Cancel = false;
            this.ResolverMessage = string.Empty;
        }
    }
}
