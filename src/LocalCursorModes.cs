/*
 * An enumeration with one member, Enabled, which takes the value zero.
 */
namespace TaltaBex
{
	public enum LocalCursorModes
	{
		Enabled
	}
}
