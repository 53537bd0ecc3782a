/*
 * Input body asking for a report export. It names the report, a numeric format code, an optional
 * bookmark state string and an optional group id.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardToExportInputViewModel
	{
		public DashboardToExportInputViewModel() { }
	
		public DashboardToExportInputViewModel(Guid reportId, int format, string bookmarkState = default(string), Guid? groupId = default(Guid?))
		{
			ReportId = reportId;
			BookmarkState = bookmarkState;
			Format = format;
			GroupId = groupId;
		}

		[JsonProperty(PropertyName = "reportId")]
		public Guid ReportId { get; set; }

		[JsonProperty(PropertyName = "bookmarkState")]
		public string BookmarkState { get; set; }

		[JsonProperty(PropertyName = "format")]
		public int Format { get; set; }

		[JsonProperty(PropertyName = "groupId")]
		public Guid? GroupId { get; set; }

		/// <summary>
		/// Does nothing: ReportId and Format are value types that cannot be null, and the other two
		/// are optional.
		/// </summary>
		public virtual void Validate()
		{
		}
	}
}
