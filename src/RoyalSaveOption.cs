/*
 * Save behaviours; the implicit members are 1 and 2, the last -1.
 */
namespace TaltaBex
{
	public enum RoyalSaveOption
	{
		AskMeBeforeSave = 0,
		AlwaysOverwriteFileOnSave,
		AlwaysMergeFileOnSave,
		AlwaysThrowAwayMyChangesAndDoNotLetTheUserChangeThatSettingOnThisDocument = -1,
	}
}
