/*
 * Two lockdown switches: hiding passwords and making documents read-only.
 */
namespace TaltaBex
{
	public enum SecurityFeatures
	{
		LockdownHidePasswordsEnabled,
		LockdownReadOnlyEnabled
	}
}
