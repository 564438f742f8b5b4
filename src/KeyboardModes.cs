/*
 * An enumeration with one member, KeyDownEvent, which takes the value zero.
 */
namespace TaltaBex
{
	public enum KeyboardModes
	{
		KeyDownEvent
	}
}
