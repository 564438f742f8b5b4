/*
 * Builds the token lists offered for a store in several variants: basic, full, filtered by allowed
 * connection type names, for dynamic folders or credentials, for key-sequence tasks, and for
 * auto-fill of one credential; each returns IReplacementToken sequences whose children nest.
 */
using System.Collections.Generic;

namespace TaltaBex.Utils
{
	public interface IReplacementTokenTreeBuilder
	{
		IEnumerable<IReplacementToken> GetBasicReplacementTokens(RoyalStore store);

		IEnumerable<IReplacementToken> GetReplacementTokens(RoyalStore store);

		IEnumerable<IReplacementToken> GetReplacementTokens(RoyalStore store, IEnumerable<string> allowedConnectionObjectTypeNames);

		IEnumerable<IReplacementToken> GetReplacementTokensForDynamicFolder(RoyalStore store, bool isDynamicCredential);

		IEnumerable<IReplacementToken> GetReplacementTokensForKeySequenceTask(RoyalStore store);

		IEnumerable<IReplacementToken> GetReplacementTokensForKeySequenceTask(RoyalStore store, IEnumerable<string> allowedConnectionObjectTypeNames);

		IEnumerable<IReplacementToken> GetReplacementTokensForCredentialAutoFill(RoyalCredential credential);
	}
}
