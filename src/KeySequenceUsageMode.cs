/*
 * Members take 0, 1 and 2 in declared order, so reordering them changes their values.
 */
namespace TaltaBex
{
	public enum KeySequenceUsageMode
	{
		AssignedByID,
		AssignedByName,
		Assigned
	}
}
