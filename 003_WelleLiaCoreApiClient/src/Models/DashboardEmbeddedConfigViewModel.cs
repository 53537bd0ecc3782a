/*
 * Holds the values needed to embed a report: report id, embed URL, access token and the token's
 * expiry time, each bound to a camel-case JSON key. All four are optional and nothing is checked.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardEmbeddedConfigViewModel
	{
		public DashboardEmbeddedConfigViewModel() { }
	
		public DashboardEmbeddedConfigViewModel(string reportId = default(string), string embedUrl = default(string), string accessToken = default(string), System.DateTime? expiration = default(System.DateTime?))
		{
			ReportId = reportId;
			EmbedUrl = embedUrl;
			AccessToken = accessToken;
			Expiration = expiration;
		}

		[JsonProperty(PropertyName = "reportId")]
		public string ReportId { get; set; }

		[JsonProperty(PropertyName = "embedUrl")]
		public string EmbedUrl { get; set; }

		[JsonProperty(PropertyName = "accessToken")]
		public string AccessToken { get; set; }

		/// <summary>
		/// Nullable, so a missing expiration reads back as null rather than DateTime.MinValue.
		/// </summary>
		[JsonProperty(PropertyName = "expiration")]
		public System.DateTime? Expiration { get; set; }

	}
}
