/*
 * Integer constants zero and one, held as plain ints rather than an enum.
 */
namespace TaltaBex
{
	public static class MfaProperty
	{
		public const int Username = 0;
		public const int Password = 1;
	}
}
