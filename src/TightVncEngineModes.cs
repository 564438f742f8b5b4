/*
 * Engine mode enum whose only member, Unsecure, has the value 0.
 */
namespace TaltaBex
{
	public enum TightVncEngineModes
	{
		Unsecure
	}
}
