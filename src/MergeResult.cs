/*
 * Holds the name, description and raw content of a merged document, and derives both success and
 * an error message from that content alone.
 */
namespace TaltaBex
{
    public sealed class MergeResult
    {
        public MergeResult(string documentName, string documentDescription, byte[] documentContent)
        {
            DocumentName = documentName;
            DocumentDescription = documentDescription;
            DocumentContent = documentContent;
        }

        public bool Success => DocumentContent != null;

        /// <summary>
        /// Null is checked before Length, so null content gives the null message instead of
        /// throwing; content of at least one byte gives null.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (DocumentContent == null)
                    return "Merged file content is null.";

                if (DocumentContent.Length == 0)
                    return "Merged file content is empty.";

                return null;
            }
        }

        public string DocumentName { get; }

        public string DocumentDescription { get; }

        public byte[] DocumentContent { get; }
    }
}
