/*
 * Its single member is pinned to 3 rather than the default zero.
 */
namespace TaltaBex
{
	public enum CredentialUsageMode
	{
		Assigned = 3
	}
}
