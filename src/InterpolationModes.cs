/*
 * An enumeration with one member, HighQualityBicubic, whose value is zero.
 */
namespace TaltaBex
{
	public enum InterpolationModes
	{
		HighQualityBicubic
	}
}
