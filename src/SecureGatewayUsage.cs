/*
 * Secure gateway usage enum: Never is 0, Always is 1.
 */
namespace TaltaBex
{
	public enum SecureGatewayUsage
	{
		Never = 0,
		Always = 1
	}
}
