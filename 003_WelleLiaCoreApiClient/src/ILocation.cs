using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// ILocation operations.
    /// </summary>
    public interface ILocation
    {
        /// <summary>
        /// Add new location
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='value'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<object>> InsertCityWithHttpMessagesAsync(string version, CityInputViewModel value = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get a list of cities
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='page'>
        /// </param>
        /// <param name='count'>
        /// </param>
        /// <param name='sortBy'>
        /// Property to sort by. Available parameters are - id, name, state,
        /// country, timezone, latitude and longitude
        /// </param>
        /// <param name='name'>
        /// Filter for city name. Could be several values -
        /// ?name=Moscow&amp;name=Cairo
        /// </param>
        /// <param name='states'>
        /// Identifiers of states, where cities are
        /// </param>
        /// <param name='countries'>
        /// Identifiers of countries, where cities are
        /// </param>
        /// <param name='asc'>
        /// Flag, responsible for ordering. In case it's true orders ascending
        /// direction, otherwise descending. Default value - true
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<IList<CityViewModel>>> GetAllCitiesWithHttpMessagesAsync(string version, int? page = default, int? count = default, string sortBy = default, IList<string> name = default, IList<int?> states = default, IList<int?> countries = default, bool? asc = true, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get a list of cities with description
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='page'>
        /// </param>
        /// <param name='count'>
        /// </param>
        /// <param name='sortBy'>
        /// Property to sort by. Available parameters are - id, name, state,
        /// country, timezone, latitude and longitude
        /// </param>
        /// <param name='name'>
        /// Filter for city name. Could be several values -
        /// ?name=Moscow&amp;name=Cairo
        /// </param>
        /// <param name='states'>
        /// Identifiers of states, where cities are
        /// </param>
        /// <param name='countries'>
        /// Identifiers of countries, where cities are
        /// </param>
        /// <param name='asc'>
        /// Flag, responsible for ordering. In case it's true orders ascending
        /// direction, otherwise descending. Default value - true
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<IList<CityDescriptonViewModel>>> GetAllCitiesWithDescriptionWithHttpMessagesAsync(string version, int? page = default, int? count = default, string sortBy = default, IList<string> name = default, IList<int?> states = default, IList<int?> countries = default, bool? asc = true, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get a collection of states
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='page'>
        /// </param>
        /// <param name='count'>
        /// </param>
        /// <param name='sortBy'>
        /// Property to sort by. Available parameters are - id, name, state,
        /// country, timezone, latitude and longitude
        /// </param>
        /// <param name='countries'>
        /// Identifiers of countries, where states are
        /// </param>
        /// <param name='asc'>
        /// Flag, responsible for ordering. In case it's true orders ascending
        /// direction, otherwise descending. Default value - true
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<IList<StateViewModel>>> GetAllStatesWithHttpMessagesAsync(string version, int? page = default, int? count = default, string sortBy = default, IList<int?> countries = default, bool? asc = true, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get information about a city by its identifier
        /// </summary>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<CityViewModel>> GetCityWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
