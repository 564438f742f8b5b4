namespace TaltaBex
{
	/// <summary>
	/// File's platform that opened the file the last time. This relates to the binaries that can be opened and read as well as OS specific encryption keys
	/// </summary>
	public enum Platforms
	{
		/// <summary>
		/// Undefined is the default value of a new field.
		/// </summary>
		Undefined,
		Windows,
		OSX,
		iOS,
		Android,
		Linux
	}
}
