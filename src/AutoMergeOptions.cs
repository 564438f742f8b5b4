namespace TaltaBex
{
	/// <summary>
	/// Auto merge options are used to configure what RoyalTS should do when the document file changes outside of RoyalTS. 
	/// </summary>
	public enum AutoMergeOptions
	{
		/// <summary>
		/// Tell RoyalTS to always ask the user to merge the changes outside of RoyalTS as soon as they happen.
		/// </summary>
		AlwaysAskToMergeFileAsSoonAsItHasChangedOutsideRoyalTS,

		/// <summary>
		/// Automatically merge this file as soon as it has changed outside of RoyalTS
		/// </summary>
		AutomaticallyMergeFileAsSoonAsItHasChangedOutsideOfRoyalTS,

		/// <summary>
		/// Ignore all outside changes. 
		/// </summary>
		AlwaysIgnoreChangesOutsideOfRoyalTS,

	}
}
