/*
 * An enumeration with one member, Auto, which takes the value zero.
 */
namespace TaltaBex
{
	public enum ChromiumColorTheme
	{
		Auto
	}
}
