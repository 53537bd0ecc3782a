/*
 * Describes one workspace a report is placed in, with who changed the link and when. It serves as
 * an entry of DashboardViewModel.DashboardWorkspaceList.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardWorkspaceViewModel
	{
		public DashboardWorkspaceViewModel() { }
	
		public DashboardWorkspaceViewModel(GenericViewModelInt32 workspace = default(GenericViewModelInt32), Guid? reportId = default(Guid?), System.DateTime? modifiedDate = default(System.DateTime?), string modifiedBy = default(string))
		{
			Workspace = workspace;
			ReportId = reportId;
			ModifiedDate = modifiedDate;
			ModifiedBy = modifiedBy;
		}

		/// <summary>
		/// A GenericViewModelInt32 object rather than a bare id. DashboardWorkspaceInputViewModel,
		/// by contrast, sends WorkspaceId as an int.
		/// </summary>
		[JsonProperty(PropertyName = "workspace")]
		public GenericViewModelInt32 Workspace { get; set; }

		[JsonProperty(PropertyName = "reportId")]
		public Guid? ReportId { get; set; }

		[JsonProperty(PropertyName = "modifiedDate")]
		public System.DateTime? ModifiedDate { get; set; }

		[JsonProperty(PropertyName = "modifiedBy")]
		public string ModifiedBy { get; set; }

	}
}
