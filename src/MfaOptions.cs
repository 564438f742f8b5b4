/*
 * Integer constants 1 and 2; no member here has the value zero.
 */
namespace TaltaBex
{
	public static class MfaOptions
	{
		public const int ManualEntryRequired = 1;
		public const int AutomaticTotp = 2;
	}
}
