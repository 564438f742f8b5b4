/*
 * Expands tokens inside a string, with overloads that add a context object, effective credentials,
 * and a resolver object with its own credentials; separate methods handle web auto-fill input and
 * dynamic-credential input.
 */
namespace TaltaBex.Utils
{
	public interface IReplacementTokenResolver
	{
		string ResolveTokens(string inputString);

		string ResolveTokens(string inputString, RoyalBase contextObject);

		string ResolveTokens(string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, RoyalBase thisResolverObject, CredentialInfo thisResolverObjectCreds);

		string ResolveWebConnectionAutoFillTokens(string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, RoyalBase thisResolverObject, CredentialInfo thisResolverObjectCreds);

		string ResolveDynamicCredentialTokens(string inputString, RoyalDynamicFolder dynamicFolder, RoyalDynamicCredential dynamicCredential, RoyalBase dynamicCredentialTargetObject, CredentialInfo effectiveCredentials);

	}
}
