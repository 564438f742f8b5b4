/*
 * Kinds of progress being reported: load, save, backup save, merge.
 */
namespace TaltaBex
{
	public enum ProgressTypes
	{
		Load,
		Save,
		SaveBackup,
		Merge
	}
}
