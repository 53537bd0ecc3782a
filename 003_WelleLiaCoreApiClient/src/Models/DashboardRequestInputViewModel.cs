/*
 * Input body for a dashboard request. It holds two required integer codes plus an optional page
 * name, time value and export cell count, each mapped to a camel-case JSON key.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardRequestInputViewModel
	{
		public DashboardRequestInputViewModel() { }
	
		/// <summary>
		/// RequestValue and RequestType are plain ints, so they are always written, as 0 after the
		/// parameterless constructor.
		/// </summary>
		public DashboardRequestInputViewModel(int requestValue, int requestType, string pageName = default(string), long? time = default(long?), int? exportCellCount = default(int?))
		{
			RequestValue = requestValue;
			RequestType = requestType;
			PageName = pageName;
			Time = time;
			ExportCellCount = exportCellCount;
		}

		[JsonProperty(PropertyName = "requestValue")]
		public int RequestValue { get; set; }

		[JsonProperty(PropertyName = "requestType")]
		public int RequestType { get; set; }

		[JsonProperty(PropertyName = "pageName")]
		public string PageName { get; set; }

		[JsonProperty(PropertyName = "time")]
		public long? Time { get; set; }

		[JsonProperty(PropertyName = "exportCellCount")]
		public int? ExportCellCount { get; set; }

		/// <summary>
		/// Empty, because no member here carries a null rule.
		/// </summary>
		public virtual void Validate()
		{
		}
	}
}
