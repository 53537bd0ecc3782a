using System.Threading.Tasks;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    /// <summary>
    /// Handles client authentication for map services.
    /// </summary>
    public interface IMapManager
    {
        /// <summary>
        ///     Authenticates the client.
        /// </summary>
        /// <param name="authToken"></param>
        /// <param name="coreApiUrl"></param>
        Task AuthenticateAsync(string authToken, string coreApiUrl);
    }
}
