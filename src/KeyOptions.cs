/*
 * Two integer constants, zero and one, declared as constants rather than an enum.
 */
namespace TaltaBex
{
	public static class KeyOptions
	{
		public const int Path = 0;
		public const int Content = 1;
	}
}
