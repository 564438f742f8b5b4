/*
 * Implements IReplacementTokenResolver with every overload returning its input string unchanged.
 * Any context object, credentials or dynamic folder passed in are ignored. The private constructor
 * means Instance is the only way to obtain the resolver.
 */
using TaltaBex.Utils;

namespace TaltaBex.Utils
{
    public class NoopReplacementTokenResolver : IReplacementTokenResolver
    {
        private static readonly NoopReplacementTokenResolver _instance = new NoopReplacementTokenResolver();

        /// <summary>
        /// Typed as the interface, so callers hold the shared object only as a resolver.
        /// </summary>
        public static IReplacementTokenResolver Instance = _instance;

        private NoopReplacementTokenResolver()
        {
        }

        /// <summary>
        /// Returns the same reference it receives, null included.
        /// </summary>
        public string ResolveTokens(string inputString)
        {
            return inputString;
        }

        public string ResolveTokens(string inputString, RoyalBase contextObject)
        {
            return inputString;
        }

        public string ResolveTokens(string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, RoyalBase thisResolverObject, CredentialInfo thisResolverObjectCreds)
        {
            return inputString;
        }

        public string ResolveWebConnectionAutoFillTokens(string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, RoyalBase thisResolverObject, CredentialInfo thisResolverObjectCreds)
        {
            return inputString;
        }

        public string ResolveDynamicCredentialTokens(string inputString, RoyalDynamicFolder dynamicFolder, RoyalDynamicCredential dynamicCredential, RoyalBase dynamicCredentialTargetObject, CredentialInfo effectiveCredentials)
        {
            return inputString;
        }
    }
}
