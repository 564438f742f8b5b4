/*
 * An enumeration with one member, LowQuality, whose numeric value is zero.
 */
namespace TaltaBex
{
	public enum RenderModes
	{
		LowQuality
	}
}
