/*
 * Hides clipboard access behind one method returning its current text.
 */
namespace TaltaBex.Utils
{
	public interface IClipboardService
	{
		string GetClipboardText();
	}
}
