/*
 * SaveDallaRex switches on these: 2 writes the zipped container, 1 writes XML, and any other value
 * writes NewDataSet XML.
 */
namespace TaltaBex
{
	public static class DocumentEncryptionModes
	{
		public const int Legacy = 0;
		public const int Xml = 1;
		public const int Rtsz = 2;
	}
}
