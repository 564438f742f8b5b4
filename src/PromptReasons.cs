/*
 * Prompt reasons start at 1, so default value 0 matches none.
 */
namespace TaltaBex
{
	public enum PromptReasons
	{
		Forced = 1,
		NoCredFound,
		MultipleCredsFound,

	}
}
