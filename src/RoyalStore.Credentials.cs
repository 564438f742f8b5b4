using TaltaBex.Utils;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        private IReplacementTokenResolver _replacementTokenResolver;

        /// <summary>
        /// Resolves tokens through TokenExtensions; a caller may set a resolver of its own (one
        /// with its clipboard and TOTP services, or NoopReplacementTokenResolver.Instance for none).
        /// </summary>
        public IReplacementTokenResolver ReplacementTokenResolver
        {
            get { return _replacementTokenResolver ??= new StoreReplacementTokenResolver(this); }
            set { _replacementTokenResolver = value; }
        }
    }
}

namespace TaltaBex.Utils
{
    /// <summary>
    /// The store's token resolver: every call goes to TokenExtensions.ResolveTokens with the
    /// clipboard and TOTP services the caller hands in (none by default). A call without a context
    /// object resolves against the store's application document.
    /// </summary>
    public class StoreReplacementTokenResolver : IReplacementTokenResolver
    {
        private readonly RoyalStore _store;
        private readonly IClipboardService _clipboardService;
        private readonly ITotpService _totpService;

        public StoreReplacementTokenResolver(RoyalStore store, IClipboardService clipboardService = null, ITotpService totpService = null)
        {
            _store = store;
            _clipboardService = clipboardService;
            _totpService = totpService;
        }

        public string ResolveTokens(string inputString)
        {
            return ResolveTokens(inputString, _store.ApplicationDocument);
        }

        /// <summary>
        /// No credentials are handed on: effective credential tokens read the object's Effective*
        /// properties, so this is safe to call while a credential is being resolved.
        /// </summary>
        public string ResolveTokens(string inputString, RoyalBase contextObject)
        {
            return ResolveTokens(inputString, contextObject, null, null, null);
        }

        public string ResolveTokens(string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, RoyalBase thisResolverObject, CredentialInfo thisResolverObjectCreds)
        {
            return inputString.ResolveTokens(contextObject, effectiveCredentials, thisResolverObject, thisResolverObjectCreds,
                clipboardService: _clipboardService, totpService: _totpService);
        }

        public string ResolveWebConnectionAutoFillTokens(string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, RoyalBase thisResolverObject, CredentialInfo thisResolverObjectCreds)
        {
            return ResolveTokens(inputString, contextObject, effectiveCredentials, thisResolverObject, thisResolverObjectCreds);
        }

        /// <summary>
        /// The dynamic folder is the context, "this." and "DynamicCredential." tokens refer to the
        /// dynamic credential and "Target." tokens to the object the credential is resolved for.
        /// </summary>
        public string ResolveDynamicCredentialTokens(string inputString, RoyalDynamicFolder dynamicFolder, RoyalDynamicCredential dynamicCredential, RoyalBase dynamicCredentialTargetObject, CredentialInfo effectiveCredentials)
        {
            return inputString.ResolveTokens(dynamicFolder, effectiveCredentials, dynamicCredential, null, dynamicCredential, dynamicCredentialTargetObject,
                clipboardService: _clipboardService, totpService: _totpService);
        }
    }
}
