/*
 * Input body linking a report, given by Guid, to a workspace, given by int id. Both are value
 * types, so they are always serialized and Validate has nothing to check.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardWorkspaceInputViewModel
	{
		public DashboardWorkspaceInputViewModel() { }
	
		public DashboardWorkspaceInputViewModel(Guid reportId, int workspaceId)
		{
			ReportId = reportId;
			WorkspaceId = workspaceId;
		}

		[JsonProperty(PropertyName = "reportId")]
		public Guid ReportId { get; set; }

		[JsonProperty(PropertyName = "workspaceId")]
		public int WorkspaceId { get; set; }

		public virtual void Validate()
		{
		}
	}
}
