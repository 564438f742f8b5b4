/*
 * Choice of whether object lookups include the trashcan or not.
 */
namespace TaltaBex
{
	public enum ObjectScopes
	{
		IncludeTrashcan,
		ExcludeTrashcan,

	}
}
