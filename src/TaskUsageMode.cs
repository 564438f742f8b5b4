/*
 * Three task usage modes, Assigned, AssignedByID and AssignedByName, numbered 0 to 2.
 */
namespace TaltaBex
{
	public enum TaskUsageMode
	{
		Assigned,
		AssignedByID,
		AssignedByName
	}
}
