namespace TaltaBex.Utils
{
	/// <summary>
	/// An image handle of a replacement token; the host's image accessor hands it out.
	/// </summary>
	public interface IReplacementTokenImage
	{
	}
}
