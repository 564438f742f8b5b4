/*
 * Integer constants 3 through 6; none of them uses 0, 1 or 2.
 */
namespace TaltaBex
{
	public static class CredentialControlModes
	{
		public const int ReferenceCredentialById = 3;
		public const int ReferenceCredentialByName = 4;
		public const int ReferenceCredentialByIdAndOverride = 5;
		public const int ReferenceCredentialByNameAndOverride = 6;
	}
}
