/*
 * Holds the ExecutionModes enum, whose only member, Integrated, is 0.
 */
namespace TaltaBex
{
	public class VNCProtocol
	{
		public enum ExecutionModes
		{
			Integrated
		}
	}
}
