/*
 * Builds versioned Core API endpoint URLs and defines an exception type that carries an HTTP
 * status code alongside its message. Each public UrlService method joins the base address from
 * GetCoreApiUrl with one route constant, choosing the production or stage host by flag.
 */
using System;
using System.Net;

namespace Jallalin.ZalnoZa.ServiceConsumer
{
	public class CoreApiServiceException : Exception
	{
		public HttpStatusCode StatusCode { get; }

		public CoreApiServiceException(string message, HttpStatusCode statusCode)
			: base(message)
		{
			StatusCode = statusCode;
		}

		/// <summary>
		/// Keeps the wrapped exception as InnerException while still recording the status code.
		/// </summary>
		public CoreApiServiceException(string message, Exception e, HttpStatusCode statusCode)
			: base(message, e)
		{
			StatusCode = statusCode;
		}
	}

	public class UrlService
	{
		/// <summary>
		/// Each route segment is appended after the version path, separated by a slash.
		/// </summary>
		internal class CoreApiRoutes
		{
			public const string CLIENT_PORTAL_ARTICLES_PATH = "ClientPortalArticle";
			public const string CLIENT_PORTAL_FEED_PATH = "ClientPortalFeed";
			public const string USER_SETTINGS_PATH = "UserSettings";
		}

		private const string CORE_API_HOST_PROD = "core.dataportal.example";
		private const string CORE_API_HOST_STAGE = "core-stage.dataportal.example";


		private static string GetCoreApiUrl(bool isProductionUrl, int version)
		{
			var suffix = isProductionUrl ? CORE_API_HOST_PROD : CORE_API_HOST_STAGE;

			return $"https://{suffix}/api/v{version}";
		}

		public static string GetClientPortalArticles(bool isProductionUrl, int version)
		{
			return GetCoreApiUrl(isProductionUrl, version) + "/" + CoreApiRoutes.CLIENT_PORTAL_ARTICLES_PATH;
		}

		public static string GetClientPortalFeedUrl(bool isProductionUrl, int version)
		{
			return GetCoreApiUrl(isProductionUrl, version) + "/" + CoreApiRoutes.CLIENT_PORTAL_FEED_PATH;
		}

		public static string GetUserSettingsUrl(bool isProductionUrl, int version)
		{
			return GetCoreApiUrl(isProductionUrl, version) + "/" + CoreApiRoutes.USER_SETTINGS_PATH;
		}
	}
}
