using System.Collections.Generic;

namespace TaltaBex
{
    /// <summary>
    /// Input to IRoyalSecurityInterface.GetSecureContainerContent: the password and the items to
    /// pack.
    /// </summary>
    public class SecureContainerConfiguration
    {
        /// <summary>
        /// The document password used to protect the container.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the container items.
        /// </summary>
        /// <value>The container items.</value>
        public List<SecureContainerItem> ContainerItems { get; set; }
    }
}
