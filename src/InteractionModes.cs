/*
 * An enumeration with one member, Automatic, which takes the value zero.
 */
namespace TaltaBex
{
	public enum InteractionModes
	{
		Automatic
	}
}
