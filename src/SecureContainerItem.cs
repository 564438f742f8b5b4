namespace TaltaBex
{
    /// <summary>
    /// One typed payload inside a secure container.
    /// </summary>
    public class SecureContainerItem
    {
        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        public SecureContainerItemTypes ItemType { get; set; }

        /// <summary>
        /// Raw bytes; for Document items this is the rtsz XML.
        /// </summary>
        public byte[] ItemContent { get; set; }
    }
}
