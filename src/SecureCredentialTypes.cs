/*
 * Credential type enum whose one member, SpecifyCredential, is numbered 2.
 */
namespace TaltaBex
{
	public enum SecureCredentialTypes
	{
		SpecifyCredential = 2
	}
}
