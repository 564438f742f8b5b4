/*
 * Translates one display string through a single Localize method.
 */
namespace TaltaBex.Utils
{
	public interface IReplacementTokenLocalizer
	{
		string Localize(string stringToLocalize);
	}
}
