/*
 * Names the two integer statuses of a to-do item: open 0, completed 1.
 */
namespace TaltaBex
{
	public static class RoyalToDoStatus
	{
		public const int OpenStatus = 0;
		public const int CompletedStatus = 1;
	}
}
