/*
 * A single-member enumeration: Enabled, whose numeric value is zero.
 */
namespace TaltaBex
{
	public enum RemoteCursorModes
	{
		Enabled
	}
}
