using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Dashboard.
    /// </summary>
    public static class DashboardExtensions
    {
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='page'>
        /// Page number (defaults to 1).
        /// </param>
        /// <param name='count'>
        /// Number of entries per page (defaults to 10).
        /// </param>
        /// <param name='sortBy'>
        /// Sort list by attribute
        /// </param>
        /// <param name='asc'>
        /// Sort list ascending (true) or descending (false)
        /// </param>
        /// <param name='ids'>
        /// Dashboard ids.
        /// </param>
        /// <param name='names'>
        /// Dashboard names.
        /// </param>
        /// <param name='solutionCategories'>
        /// Dashboard solution categories.
        /// </param>
        /// <param name='statuses'>
        /// Dashboard statuses.
        /// </param>
        /// <param name='permissionProductIds'>
        /// Product ids for permissions check.
        /// </param>
        /// <param name='powerBiIds'>
        /// Power BI Ids.
        /// </param>
        public static IList<DashboardViewModel> GetList(this IDashboard operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<int?> ids = default(IList<int?>), IList<string> names = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<int?> statuses = default(IList<int?>), IList<int?> permissionProductIds = default(IList<int?>), IList<string> powerBiIds = default(IList<string>))
        {
            // GetAwaiter().GetResult() blocks the calling thread and rethrows the original
            // exception rather than an AggregateException.
            return operations.GetListAsync(version, page, count, sortBy, asc, ids, names, solutionCategories, statuses, permissionProductIds, powerBiIds).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='page'>
        /// Page number (defaults to 1).
        /// </param>
        /// <param name='count'>
        /// Number of entries per page (defaults to 10).
        /// </param>
        /// <param name='sortBy'>
        /// Sort list by attribute
        /// </param>
        /// <param name='asc'>
        /// Sort list ascending (true) or descending (false)
        /// </param>
        /// <param name='ids'>
        /// Dashboard ids.
        /// </param>
        /// <param name='names'>
        /// Dashboard names.
        /// </param>
        /// <param name='solutionCategories'>
        /// Dashboard solution categories.
        /// </param>
        /// <param name='statuses'>
        /// Dashboard statuses.
        /// </param>
        /// <param name='permissionProductIds'>
        /// Product ids for permissions check.
        /// </param>
        /// <param name='powerBiIds'>
        /// Power BI Ids.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<DashboardViewModel>> GetListAsync(this IDashboard operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<int?> ids = default(IList<int?>), IList<string> names = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<int?> statuses = default(IList<int?>), IList<int?> permissionProductIds = default(IList<int?>), IList<string> powerBiIds = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) avoids resuming on the caller's context. The synchronous
            // GetList blocks on this task, so resuming there could deadlock. Null filter lists are
            // passed through unchanged, and the null argument sends no custom headers.
            using (var _result = await operations.GetListWithHttpMessagesAsync(version, page, count, sortBy, asc, ids, names, solutionCategories, statuses, permissionProductIds, powerBiIds, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before the using block disposes the response, so the list stays
                // valid afterwards. It can be null when the response has no content.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='name'>
        /// </param>
        /// <param name='shortDescription'>
        /// </param>
        /// <param name='longDescription'>
        /// </param>
        /// <param name='product'>
        /// </param>
        /// <param name='statusId'>
        /// </param>
        /// <param name='additionalProducts'>
        /// </param>
        /// <param name='image'>
        /// </param>
        /// <param name='workflowFilterId'>
        /// </param>
        /// <param name='sortOrder'>
        /// </param>
        /// <param name='keywords'>
        /// </param>
        /// <param name='automatedKeywords'>
        /// </param>
        /// <param name='freeUserFilters'>
        /// </param>
        /// <param name='freeUserFilterStrings'>
        /// </param>
        /// <param name='dashboardWorkspaceList'>
        /// </param>
        /// <param name='dashboardWorkspaceStrings'>
        /// </param>
        /// <param name='fileGUID'>
        /// </param>
        /// <param name='contactUserId'>
        /// </param>
        /// <param name='analyticalWorkflows'>
        /// </param>
        /// <param name='dataContent'>
        /// </param>
        /// <param name='dashboardUpdateFrequencyID'>
        /// </param>
        /// <param name='additionalInformation'>
        /// </param>
        /// <param name='mapUrl'>
        /// </param>
        /// <param name='dashboardType'>
        /// </param>
        /// <param name='contentStructureIds'>
        /// </param>
        public static DashboardViewModel Insert(this IDashboard operations, string version, string name, string shortDescription, string longDescription, int product, int statusId, IList<int?> additionalProducts = default(IList<int?>), Stream image = default(Stream), int? workflowFilterId = default(int?), int? sortOrder = default(int?), string keywords = default(string), string automatedKeywords = default(string), IList<object> freeUserFilters = default(IList<object>), IList<string> freeUserFilterStrings = default(IList<string>), IList<object> dashboardWorkspaceList = default(IList<object>), IList<string> dashboardWorkspaceStrings = default(IList<string>), string fileGUID = default(string), int? contactUserId = default(int?), string analyticalWorkflows = default(string), string dataContent = default(string), int? dashboardUpdateFrequencyID = default(int?), string additionalInformation = default(string), string mapUrl = default(string), int? dashboardType = default(int?), IList<int?> contentStructureIds = default(IList<int?>))
        {
            // This blocks until InsertAsync completes. The argument order must match InsertAsync
            // exactly, because adjacent parameters of the same type would be silently swapped.
            return operations.InsertAsync(version, name, shortDescription, longDescription, product, statusId, additionalProducts, image, workflowFilterId, sortOrder, keywords, automatedKeywords, freeUserFilters, freeUserFilterStrings, dashboardWorkspaceList, dashboardWorkspaceStrings, fileGUID, contactUserId, analyticalWorkflows, dataContent, dashboardUpdateFrequencyID, additionalInformation, mapUrl, dashboardType, contentStructureIds).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='name'>
        /// </param>
        /// <param name='shortDescription'>
        /// </param>
        /// <param name='longDescription'>
        /// </param>
        /// <param name='product'>
        /// </param>
        /// <param name='statusId'>
        /// </param>
        /// <param name='additionalProducts'>
        /// </param>
        /// <param name='image'>
        /// </param>
        /// <param name='workflowFilterId'>
        /// </param>
        /// <param name='sortOrder'>
        /// </param>
        /// <param name='keywords'>
        /// </param>
        /// <param name='automatedKeywords'>
        /// </param>
        /// <param name='freeUserFilters'>
        /// </param>
        /// <param name='freeUserFilterStrings'>
        /// </param>
        /// <param name='dashboardWorkspaceList'>
        /// </param>
        /// <param name='dashboardWorkspaceStrings'>
        /// </param>
        /// <param name='fileGUID'>
        /// </param>
        /// <param name='contactUserId'>
        /// </param>
        /// <param name='analyticalWorkflows'>
        /// </param>
        /// <param name='dataContent'>
        /// </param>
        /// <param name='dashboardUpdateFrequencyID'>
        /// </param>
        /// <param name='additionalInformation'>
        /// </param>
        /// <param name='mapUrl'>
        /// </param>
        /// <param name='dashboardType'>
        /// </param>
        /// <param name='contentStructureIds'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardViewModel> InsertAsync(this IDashboard operations, string version, string name, string shortDescription, string longDescription, int product, int statusId, IList<int?> additionalProducts = default(IList<int?>), Stream image = default(Stream), int? workflowFilterId = default(int?), int? sortOrder = default(int?), string keywords = default(string), string automatedKeywords = default(string), IList<object> freeUserFilters = default(IList<object>), IList<string> freeUserFilterStrings = default(IList<string>), IList<object> dashboardWorkspaceList = default(IList<object>), IList<string> dashboardWorkspaceStrings = default(IList<string>), string fileGUID = default(string), int? contactUserId = default(int?), string analyticalWorkflows = default(string), string dataContent = default(string), int? dashboardUpdateFrequencyID = default(int?), string additionalInformation = default(string), string mapUrl = default(string), int? dashboardType = default(int?), IList<int?> contentStructureIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // All twenty-five form values are forwarded in declaration order. Because many share
            // the type IList or string, swapping two positional arguments would compile without
            // error but send the wrong fields. Only name, the descriptions, product and statusId
            // have no default.
            using (var _result = await operations.InsertWithHttpMessagesAsync(version, name, shortDescription, longDescription, product, statusId, additionalProducts, image, workflowFilterId, sortOrder, keywords, automatedKeywords, freeUserFilters, freeUserFilterStrings, dashboardWorkspaceList, dashboardWorkspaceStrings, fileGUID, contactUserId, analyticalWorkflows, dataContent, dashboardUpdateFrequencyID, additionalInformation, mapUrl, dashboardType, contentStructureIds, null, cancellationToken).ConfigureAwait(false))
            {
                // The created dashboard is read from Body before disposal. The image stream passed
                // in is not disposed by this method, so the caller keeps ownership of it.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static DashboardViewModel Get(this IDashboard operations, int id, string version)
        {
            // This blocks the calling thread, and exceptions are rethrown unwrapped.
            return operations.GetAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardViewModel> GetAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) is required because the synchronous Get blocks on this task.
            using (var _result = await operations.GetWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before the response is disposed, and it can be null when the
                // response has no content.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='name'>
        /// </param>
        /// <param name='shortDescription'>
        /// </param>
        /// <param name='longDescription'>
        /// </param>
        /// <param name='product'>
        /// </param>
        /// <param name='statusId'>
        /// </param>
        /// <param name='additionalProducts'>
        /// </param>
        /// <param name='image'>
        /// </param>
        /// <param name='workflowFilterId'>
        /// </param>
        /// <param name='sortOrder'>
        /// </param>
        /// <param name='keywords'>
        /// </param>
        /// <param name='automatedKeywords'>
        /// </param>
        /// <param name='freeUserFilters'>
        /// </param>
        /// <param name='freeUserFilterStrings'>
        /// </param>
        /// <param name='dashboardWorkspaceList'>
        /// </param>
        /// <param name='dashboardWorkspaceStrings'>
        /// </param>
        /// <param name='fileGUID'>
        /// </param>
        /// <param name='contactUserId'>
        /// </param>
        /// <param name='analyticalWorkflows'>
        /// </param>
        /// <param name='dataContent'>
        /// </param>
        /// <param name='dashboardUpdateFrequencyID'>
        /// </param>
        /// <param name='additionalInformation'>
        /// </param>
        /// <param name='mapUrl'>
        /// </param>
        /// <param name='dashboardType'>
        /// </param>
        /// <param name='contentStructureIds'>
        /// </param>
        public static DashboardViewModel Update(this IDashboard operations, int id, string version, string name, string shortDescription, string longDescription, int product, int statusId, IList<int?> additionalProducts = default(IList<int?>), Stream image = default(Stream), int? workflowFilterId = default(int?), int? sortOrder = default(int?), string keywords = default(string), string automatedKeywords = default(string), IList<object> freeUserFilters = default(IList<object>), IList<string> freeUserFilterStrings = default(IList<string>), IList<object> dashboardWorkspaceList = default(IList<object>), IList<string> dashboardWorkspaceStrings = default(IList<string>), string fileGUID = default(string), int? contactUserId = default(int?), string analyticalWorkflows = default(string), string dataContent = default(string), int? dashboardUpdateFrequencyID = default(int?), string additionalInformation = default(string), string mapUrl = default(string), int? dashboardType = default(int?), IList<int?> contentStructureIds = default(IList<int?>))
        {
            // This blocks on UpdateAsync. The id-then-version order differs from Insert and must
            // be kept when editing this call.
            return operations.UpdateAsync(id, version, name, shortDescription, longDescription, product, statusId, additionalProducts, image, workflowFilterId, sortOrder, keywords, automatedKeywords, freeUserFilters, freeUserFilterStrings, dashboardWorkspaceList, dashboardWorkspaceStrings, fileGUID, contactUserId, analyticalWorkflows, dataContent, dashboardUpdateFrequencyID, additionalInformation, mapUrl, dashboardType, contentStructureIds).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='name'>
        /// </param>
        /// <param name='shortDescription'>
        /// </param>
        /// <param name='longDescription'>
        /// </param>
        /// <param name='product'>
        /// </param>
        /// <param name='statusId'>
        /// </param>
        /// <param name='additionalProducts'>
        /// </param>
        /// <param name='image'>
        /// </param>
        /// <param name='workflowFilterId'>
        /// </param>
        /// <param name='sortOrder'>
        /// </param>
        /// <param name='keywords'>
        /// </param>
        /// <param name='automatedKeywords'>
        /// </param>
        /// <param name='freeUserFilters'>
        /// </param>
        /// <param name='freeUserFilterStrings'>
        /// </param>
        /// <param name='dashboardWorkspaceList'>
        /// </param>
        /// <param name='dashboardWorkspaceStrings'>
        /// </param>
        /// <param name='fileGUID'>
        /// </param>
        /// <param name='contactUserId'>
        /// </param>
        /// <param name='analyticalWorkflows'>
        /// </param>
        /// <param name='dataContent'>
        /// </param>
        /// <param name='dashboardUpdateFrequencyID'>
        /// </param>
        /// <param name='additionalInformation'>
        /// </param>
        /// <param name='mapUrl'>
        /// </param>
        /// <param name='dashboardType'>
        /// </param>
        /// <param name='contentStructureIds'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardViewModel> UpdateAsync(this IDashboard operations, int id, string version, string name, string shortDescription, string longDescription, int product, int statusId, IList<int?> additionalProducts = default(IList<int?>), Stream image = default(Stream), int? workflowFilterId = default(int?), int? sortOrder = default(int?), string keywords = default(string), string automatedKeywords = default(string), IList<object> freeUserFilters = default(IList<object>), IList<string> freeUserFilterStrings = default(IList<string>), IList<object> dashboardWorkspaceList = default(IList<object>), IList<string> dashboardWorkspaceStrings = default(IList<string>), string fileGUID = default(string), int? contactUserId = default(int?), string analyticalWorkflows = default(string), string dataContent = default(string), int? dashboardUpdateFrequencyID = default(int?), string additionalInformation = default(string), string mapUrl = default(string), int? dashboardType = default(int?), IList<int?> contentStructureIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The argument order must match UpdateWithHttpMessagesAsync exactly. Here id comes
            // before version, unlike Insert. The required fields must be supplied again on every
            // update.
            using (var _result = await operations.UpdateWithHttpMessagesAsync(id, version, name, shortDescription, longDescription, product, statusId, additionalProducts, image, workflowFilterId, sortOrder, keywords, automatedKeywords, freeUserFilters, freeUserFilterStrings, dashboardWorkspaceList, dashboardWorkspaceStrings, fileGUID, contactUserId, analyticalWorkflows, dataContent, dashboardUpdateFrequencyID, additionalInformation, mapUrl, dashboardType, contentStructureIds, null, cancellationToken).ConfigureAwait(false))
            {
                // The updated dashboard is read from Body before the using block disposes the
                // response.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static int? Delete(this IDashboard operations, int id, string version)
        {
            // This blocks until DeleteAsync completes, and the result may be null.
            return operations.DeleteAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<int?> DeleteAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The result is int? rather than int, so Body may be null if the response carries no
            // value. Callers must handle null.
            using (var _result = await operations.DeleteWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before the response is disposed.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static IList<GenericDtoInt32> GetDashboardLookup(this IDashboard operations, string version)
        {
            // This blocks until the lookup request completes.
            return operations.GetDashboardLookupAsync(version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<GenericDtoInt32>> GetDashboardLookupAsync(this IDashboard operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The lookup is fetched with no filters, and the null argument means no custom headers
            // are sent.
            using (var _result = await operations.GetDashboardLookupWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before disposal.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='input'>
        /// </param>
        public static Stream Queue(this IDashboard operations, string version, DashboardToExportInputViewModel input = default(DashboardToExportInputViewModel))
        {
            // This blocks until the export request returns. The stream obtained this way still has
            // to be disposed by the caller.
            return operations.QueueAsync(version, input).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='input'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<Stream> QueueAsync(this IDashboard operations, string version, DashboardToExportInputViewModel input = default(DashboardToExportInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response is not placed in a using block. Body is a stream read from the response
            // content, and disposing the response would close that stream before the caller reads
            // it.
            var _result = await operations.QueueWithHttpMessagesAsync(version, input, null, cancellationToken).ConfigureAwait(false);
            // Only the request is released here. The caller owns the returned stream and must
            // dispose it, which also frees the response content.
            _result.Request.Dispose();
            // The stream is returned unread, so its position and length depend on the response
            // content, not on anything done in this method.
            return _result.Body;
        }
        /// <summary>
        /// This endpoint is for regenerating the dashboard documentation on the fly in the production environment itself, when the need aries (i.e. release an urgent fix for the dashboard doc generation code, etc.)
        /// </summary>
        /// <remarks>
        /// Do not abuse this endpoint, or you will loose your right to access.
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static void RegenerateCompleteDashboardDocumentation(this IDashboard operations, string version)
        {
            // This blocks until the regeneration request completes. There is no body to return,
            // and a failure surfaces as the original exception.
            operations.RegenerateCompleteDashboardDocumentationAsync(version).GetAwaiter().GetResult();
        }

        /// <summary>
        /// This endpoint is for regenerating the dashboard documentation on the fly in the production environment itself, when the need aries (i.e. release an urgent fix for the dashboard doc generation code, etc.)
        /// </summary>
        /// <remarks>
        /// Do not abuse this endpoint, or you will loose your right to access.
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task RegenerateCompleteDashboardDocumentationAsync(this IDashboard operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            (await operations.RegenerateCompleteDashboardDocumentationWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false)).Dispose();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static IList<WorkflowFilterViewModel> GetWorkflowFilters(this IDashboard operations, string version)
        {
            // This blocks until GetWorkflowFiltersAsync completes.
            return operations.GetWorkflowFiltersAsync(version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<WorkflowFilterViewModel>> GetWorkflowFiltersAsync(this IDashboard operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) is needed because the synchronous GetWorkflowFilters blocks on
            // this task.
            using (var _result = await operations.GetWorkflowFiltersWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before the response is disposed.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static IList<PowerBiWorkspaceViewModel> GetAllWorkspaces(this IDashboard operations, string version)
        {
            // This blocks until the workspace list is returned.
            return operations.GetAllWorkspacesAsync(version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<PowerBiWorkspaceViewModel>> GetAllWorkspacesAsync(this IDashboard operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) is needed because the synchronous GetAllWorkspaces blocks on
            // this task.
            using (var _result = await operations.GetAllWorkspacesWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before disposal, and it can be null when the response has no
                // content.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='workspaceId'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='inputViewModel'>
        /// </param>
        public static DashboardViewModel UploadPBIFile(this IDashboard operations, int workspaceId, string version, PowerBIFileInputViewModel inputViewModel = default(PowerBIFileInputViewModel))
        {
            // This blocks on UploadPBIFileAsync, keeping the workspaceId, version, inputViewModel
            // order.
            return operations.UploadPBIFileAsync(workspaceId, version, inputViewModel).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='workspaceId'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='inputViewModel'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardViewModel> UploadPBIFileAsync(this IDashboard operations, int workspaceId, string version, PowerBIFileInputViewModel inputViewModel = default(PowerBIFileInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
        {
            // workspaceId comes before version here, and a null inputViewModel is forwarded as
            // given.
            using (var _result = await operations.UploadPBIFileWithHttpMessagesAsync(workspaceId, version, inputViewModel, null, cancellationToken).ConfigureAwait(false))
            {
                // The resulting dashboard is read from Body before the response is disposed.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static bool? DashboardDocumentationFileExists(this IDashboard operations, int id, string version)
        {
            // This blocks until the check completes, and it may return null.
            return operations.DashboardDocumentationFileExistsAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<bool?> DashboardDocumentationFileExistsAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The result is bool?, so null is possible alongside true and false. Callers should
            // not treat null as false without deciding that explicitly.
            using (var _result = await operations.DashboardDocumentationFileExistsWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before the response is disposed.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static IList<int?> GetEntityStructureByProduct(this IDashboard operations, int id, string version)
        {
            // This blocks until GetEntityStructureByProductAsync completes.
            return operations.GetEntityStructureByProductAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<int?>> GetEntityStructureByProductAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The product id is sent as the path value, and the result is a list of nullable ids.
            using (var _result = await operations.GetEntityStructureByProductWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before disposal, and both the list and its entries may be null.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static Stream GetGenerated(this IDashboard operations, System.Guid id, string version)
        {
            // This blocks on GetGeneratedAsync. The returned stream must be disposed by the caller
            // to release the response.
            return operations.GetGeneratedAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<Stream> GetGeneratedAsync(this IDashboard operations, System.Guid id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This follows the same ownership rule as QueueAsync. The response must stay
            // undisposed because the returned stream is backed by its content.
            var _result = await operations.GetGeneratedWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false);
            // The request message is no longer needed once the response has arrived, so it is
            // freed early. The response itself is left for the caller to release through the
            // stream.
            _result.Request.Dispose();
            // The caller must dispose this stream. Otherwise the underlying response content stays
            // open.
            return _result.Body;
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static DashboardViewModel Release(this IDashboard operations, int id, string version)
        {
            // This blocks until the release request completes.
            return operations.ReleaseAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardViewModel> ReleaseAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) is needed because the synchronous Release blocks on this task.
            using (var _result = await operations.ReleaseWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // The released dashboard is read from Body before disposal.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static IList<GenericViewModelGuid> GetWorkspaceList(this IDashboard operations, int id, string version)
        {
            // This blocks until GetWorkspaceListAsync completes.
            return operations.GetWorkspaceListAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<GenericViewModelGuid>> GetWorkspaceListAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) is needed because the synchronous GetWorkspaceList blocks on
            // this task.
            using (var _result = await operations.GetWorkspaceListWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read before the response is disposed.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='reportId'>
        /// </param>
        /// <param name='workspaceId'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static DashboardEmbeddedConfigViewModel GetEmbeddedConfiguration(this IDashboard operations, System.Guid reportId, int workspaceId, string version)
        {
            // This blocks until the embed configuration is returned.
            return operations.GetEmbeddedConfigurationAsync(reportId, workspaceId, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='reportId'>
        /// </param>
        /// <param name='workspaceId'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardEmbeddedConfigViewModel> GetEmbeddedConfigurationAsync(this IDashboard operations, System.Guid reportId, int workspaceId, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // reportId is a Guid and workspaceId is an int, so the two cannot be swapped without a
            // compile error. version comes last.
            using (var _result = await operations.GetEmbeddedConfigurationWithHttpMessagesAsync(reportId, workspaceId, version, null, cancellationToken).ConfigureAwait(false))
            {
                // The embed configuration is read from Body before disposal, and it can be null
                // when the response has no content.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static Stream DownloadDashboardDocumentationFile(this IDashboard operations, int id, string version)
        {
            // This blocks on DownloadDashboardDocumentationFileAsync. The caller owns and must
            // dispose the returned stream.
            return operations.DownloadDashboardDocumentationFileAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<Stream> DownloadDashboardDocumentationFileAsync(this IDashboard operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A using block is not used here because it would dispose the response and close the
            // body stream before it is returned.
            var _result = await operations.DownloadDashboardDocumentationFileWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false);
            // Only the request is disposed. The documentation file stream and its response content
            // remain open until the caller disposes the returned stream.
            _result.Request.Dispose();
            // Ownership of the stream passes to the caller.
            return _result.Body;
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static void CancelExport(this IDashboard operations, System.Guid id, string version)
        {
            // This blocks until the cancel request completes. Nothing is returned, so success is
            // signalled only by the absence of an exception.
            operations.CancelExportAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task CancelExportAsync(this IDashboard operations, System.Guid id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            (await operations.CancelExportWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false)).Dispose();
        }
    }
}
