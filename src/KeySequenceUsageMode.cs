namespace TaltaBex
{
	public enum KeySequenceUsageMode
	{
		Assigned,
		AssignedByID,
		AssignedByName
	}
}
