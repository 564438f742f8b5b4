/*
 * Secure container item kinds; Document, value 0, is the only one.
 */
namespace TaltaBex
{
	public enum SecureContainerItemTypes
	{
		Document = 0,
	}
}
