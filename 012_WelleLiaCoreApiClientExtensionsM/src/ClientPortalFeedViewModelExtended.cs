using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClientExtensions.ModelExtensions
{
    /// <summary>
    /// Subclass so client code can add members while keeping the base model's shape.
    /// </summary>
    public class ClientPortalFeedViewModelExtended : ClientPortalFeedViewModel
    {
        public ClientPortalFeedViewModelExtended():base()
        {
        }

        /// <summary>
        /// Whether the user has opened the document; kept by the program, not sent by the server.
        /// </summary>
        public bool IsRead { get; set; }
    }
}
