/*
 * Full description of a dashboard exchanged as JSON: texts, main and additional products,
 * restrictors, embed config, image, status, workflow filter, keywords, user filters, workspaces,
 * contact, update frequency and access flags. Nested parts are other model classes, so reading one
 * instance builds a tree of objects through their parameterless constructors. Every property is
 * nullable and the class has no Validate method, so partial objects are accepted in both
 * directions. Some data appears twice, as an id and as a nested object, and nothing here keeps the
 * two in step.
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

	public partial class DashboardViewModel
	{
		/// <summary>
		/// Used by Json.NET when reading. It leaves every property null.
		/// </summary>
		public DashboardViewModel() { }
	
		/// <summary>
		/// Takes thirty optional arguments, each defaulting to null, and copies them to the
		/// matching properties. Passing them by name keeps callers correct if a parameter is later
		/// inserted in the middle.
		/// </summary>
		public DashboardViewModel(int? id = default(int?), string name = default(string), string shortDescription = default(string), string longDescription = default(string), ProductViewModel product = default(ProductViewModel), IList<ProductViewModel> additionalProducts = default(IList<ProductViewModel>), IList<ProductRestrictorViewModel> restrictors = default(IList<ProductRestrictorViewModel>), DashboardEmbeddedConfigViewModel dashboardEmbeddedConfig = default(DashboardEmbeddedConfigViewModel), FileViewModel image = default(FileViewModel), GenericViewModelByte status = default(GenericViewModelByte), int? workflowFilterId = default(int?), WorkflowFilterViewModel workflowFilter = default(WorkflowFilterViewModel), int? sortOrder = default(int?), string keywords = default(string), string automatedKeywords = default(string), IList<DashboardPredefinedFilterViewModel> freeUserFilters = default(IList<DashboardPredefinedFilterViewModel>), IList<DashboardWorkspaceViewModel> dashboardWorkspaceList = default(IList<DashboardWorkspaceViewModel>), Guid? fileGUID = default(Guid?), int? contactUserId = default(int?), string analyticalWorkflows = default(string), string dataContent = default(string), int? dashboardUpdateFrequencyID = default(int?), GenericViewModelByte dashboardUpdateFrequency = default(GenericViewModelByte), string additionalInformation = default(string), string mapUrl = default(string), int? dashboardType = default(int?), int? productAccessType = default(int?), IList<int?> contentStructureIds = default(IList<int?>), bool? hasAccess = default(bool?), bool? isDynamix = default(bool?))
		{
			Id = id;
			Name = name;
			ShortDescription = shortDescription;
			LongDescription = longDescription;
			Product = product;
			AdditionalProducts = additionalProducts;
			Restrictors = restrictors;
			DashboardEmbeddedConfig = dashboardEmbeddedConfig;
			Image = image;
			Status = status;
			WorkflowFilterId = workflowFilterId;
			WorkflowFilter = workflowFilter;
			SortOrder = sortOrder;
			Keywords = keywords;
			AutomatedKeywords = automatedKeywords;
			FreeUserFilters = freeUserFilters;
			DashboardWorkspaceList = dashboardWorkspaceList;
			FileGUID = fileGUID;
			ContactUserId = contactUserId;
			AnalyticalWorkflows = analyticalWorkflows;
			DataContent = dataContent;
			DashboardUpdateFrequencyID = dashboardUpdateFrequencyID;
			DashboardUpdateFrequency = dashboardUpdateFrequency;
			AdditionalInformation = additionalInformation;
			MapUrl = mapUrl;
			DashboardType = dashboardType;
			ProductAccessType = productAccessType;
			ContentStructureIds = contentStructureIds;
			HasAccess = hasAccess;
			IsDynamix = isDynamix;
		}

		[JsonProperty(PropertyName = "id")]
		public int? Id { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "shortDescription")]
		public string ShortDescription { get; set; }

		[JsonProperty(PropertyName = "longDescription")]
		public string LongDescription { get; set; }

		[JsonProperty(PropertyName = "product")]
		public ProductViewModel Product { get; set; }

		[JsonProperty(PropertyName = "additionalProducts")]
		public IList<ProductViewModel> AdditionalProducts { get; set; }

		[JsonProperty(PropertyName = "restrictors")]
		public IList<ProductRestrictorViewModel> Restrictors { get; set; }

		[JsonProperty(PropertyName = "dashboardEmbeddedConfig")]
		public DashboardEmbeddedConfigViewModel DashboardEmbeddedConfig { get; set; }

		[JsonProperty(PropertyName = "image")]
		public FileViewModel Image { get; set; }

		[JsonProperty(PropertyName = "status")]
		public GenericViewModelByte Status { get; set; }

		/// <summary>
		/// Id of the workflow filter. WorkflowFilter below carries the same filter as an object,
		/// and the two are set independently.
		/// </summary>
		[JsonProperty(PropertyName = "workflowFilterId")]
		public int? WorkflowFilterId { get; set; }

		[JsonProperty(PropertyName = "workflowFilter")]
		public WorkflowFilterViewModel WorkflowFilter { get; set; }

		[JsonProperty(PropertyName = "sortOrder")]
		public int? SortOrder { get; set; }

		[JsonProperty(PropertyName = "keywords")]
		public string Keywords { get; set; }

		[JsonProperty(PropertyName = "automatedKeywords")]
		public string AutomatedKeywords { get; set; }

		/// <summary>
		/// Each entry is a DashboardPredefinedFilterViewModel, but nothing here calls its Validate,
		/// so null names or values pass through this class.
		/// </summary>
		[JsonProperty(PropertyName = "freeUserFilters")]
		public IList<DashboardPredefinedFilterViewModel> FreeUserFilters { get; set; }

		[JsonProperty(PropertyName = "dashboardWorkspaceList")]
		public IList<DashboardWorkspaceViewModel> DashboardWorkspaceList { get; set; }

		/// <summary>
		/// The JSON key is file_GUID, with an underscore, unlike the camel-case keys elsewhere.
		/// Changing the attribute would stop this value from round-tripping.
		/// </summary>
		[JsonProperty(PropertyName = "file_GUID")]
		public Guid? FileGUID { get; set; }

		[JsonProperty(PropertyName = "contactUserId")]
		public int? ContactUserId { get; set; }

		[JsonProperty(PropertyName = "analyticalWorkflows")]
		public string AnalyticalWorkflows { get; set; }

		[JsonProperty(PropertyName = "dataContent")]
		public string DataContent { get; set; }

		/// <summary>
		/// Numeric id of the update frequency, paired with DashboardUpdateFrequency below, which is
		/// a GenericViewModelByte object.
		/// </summary>
		[JsonProperty(PropertyName = "dashboardUpdateFrequencyID")]
		public int? DashboardUpdateFrequencyID { get; set; }

		[JsonProperty(PropertyName = "dashboardUpdateFrequency")]
		public GenericViewModelByte DashboardUpdateFrequency { get; set; }

		[JsonProperty(PropertyName = "additionalInformation")]
		public string AdditionalInformation { get; set; }

		[JsonProperty(PropertyName = "mapUrl")]
		public string MapUrl { get; set; }

		/// <summary>
		/// DashboardType and ProductAccessType are raw int codes with no enum here, so this class
		/// places no range on them.
		/// </summary>
		[JsonProperty(PropertyName = "dashboardType")]
		public int? DashboardType { get; set; }

		[JsonProperty(PropertyName = "productAccessType")]
		public int? ProductAccessType { get; set; }

		/// <summary>
		/// A list of nullable ints, so JSON such as [1, null, 3] deserializes without error.
		/// </summary>
		[JsonProperty(PropertyName = "contentStructureIds")]
		public IList<int?> ContentStructureIds { get; set; }

		/// <summary>
		/// Null when the key is absent or null in the JSON, and callers must tell that case apart
		/// from false.
		/// </summary>
		[JsonProperty(PropertyName = "hasAccess")]
		public bool? HasAccess { get; set; }

		[JsonProperty(PropertyName = "isDynamix")]
		public bool? IsDynamix { get; set; }

	}
}
