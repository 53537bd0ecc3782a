/*
 * Carries one dashboard bookmark to and from JSON, with Json.NET's JsonProperty attribute mapping
 * each property to a camel-case key. Every field is nullable and there is no Validate method, so
 * any subset may be sent or received. The bookmark's states nest as a list of
 * DashboardBookmarkStateViewModel objects.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardBookmarkViewModel
	{
		/// <summary>
		/// Lets Json.NET create an empty instance and then fill the properties one by one from the
		/// keys it finds.
		/// </summary>
		public DashboardBookmarkViewModel() { }
	
		/// <summary>
		/// Every argument is optional and defaults to null, so new DashboardBookmarkViewModel(name:
		/// "x") yields an object with only Name set and every other property null.
		/// </summary>
		public DashboardBookmarkViewModel(Guid? id = default(Guid?), int? userId = default(int?), int? dashboardId = default(int?), string color = default(string), string solutionGroupName = default(string), string mainProductName = default(string), string name = default(string), string dynamix = default(string), bool? isDeleted = default(bool?), IList<DashboardBookmarkStateViewModel> dashboardBookmarkStates = default(IList<DashboardBookmarkStateViewModel>))
		{
			Id = id;
			UserId = userId;
			DashboardId = dashboardId;
			Color = color;
			SolutionGroupName = solutionGroupName;
			MainProductName = mainProductName;
			Name = name;
			Dynamix = dynamix;
			IsDeleted = isDeleted;
			DashboardBookmarkStates = dashboardBookmarkStates;
		}

		[JsonProperty(PropertyName = "id")]
		public Guid? Id { get; set; }

		[JsonProperty(PropertyName = "userId")]
		public int? UserId { get; set; }

		[JsonProperty(PropertyName = "dashboardId")]
		public int? DashboardId { get; set; }

		[JsonProperty(PropertyName = "color")]
		public string Color { get; set; }

		[JsonProperty(PropertyName = "solutionGroupName")]
		public string SolutionGroupName { get; set; }

		[JsonProperty(PropertyName = "mainProductName")]
		public string MainProductName { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "dynamix")]
		public string Dynamix { get; set; }

		[JsonProperty(PropertyName = "isDeleted")]
		public bool? IsDeleted { get; set; }

		[JsonProperty(PropertyName = "dashboardBookmarkStates")]
		public IList<DashboardBookmarkStateViewModel> DashboardBookmarkStates { get; set; }

	}
}
