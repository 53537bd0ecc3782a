/*
 * Describes a product as exchanged in JSON, mapping each property to its camel-cased field name.
 * It offers an empty constructor for the deserializer and one that takes every field as an
 * optional argument. A product points to its solution category, lists its document series and
 * nests further ProductDto objects as add-ons, so one instance can hold a tree of products.
 */
using Microsoft.Rest;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
	public class ProductDto
	{
		public ProductDto()
		{
		}
		/// <summary>
		/// All arguments default to null and are assigned as given; lists are kept by reference.
		/// </summary>
		public ProductDto(int? id = default(int?), string name = default(string), string description = default(string), string helpCenterLink = default(string), string externalLink = default(string), int? sortOrder = default(int?), SolutionCategoryDto solutionCategory = default(SolutionCategoryDto), GenericDtoInt32 productType = default(GenericDtoInt32), System.Collections.Generic.IList<GenericDtoInt32> documentSeries = default(System.Collections.Generic.IList<GenericDtoInt32>), System.Collections.Generic.IList<ProductDto> addons = default(System.Collections.Generic.IList<ProductDto>), bool? isVisible = default(bool?), GenericDtoInt32 parentProduct = default(GenericDtoInt32))
		{
			Id = id;
			Name = name;
			Description = description;
			HelpCenterLink = helpCenterLink;
			ExternalLink = externalLink;
			SortOrder = sortOrder;
			SolutionCategory = solutionCategory;
			ProductType = productType;
			DocumentSeries = documentSeries;
			Addons = addons;
			IsVisible = isVisible;
			ParentProduct = parentProduct;
		}

		[JsonProperty(PropertyName = "id")]
		public int? Id { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "description")]
		public string Description { get; set; }

		[JsonProperty(PropertyName = "helpCenterLink")]
		public string HelpCenterLink { get; set; }

		[JsonProperty(PropertyName = "externalLink")]
		public string ExternalLink { get; set; }

		[JsonProperty(PropertyName = "sortOrder")]
		public int? SortOrder { get; set; }

		[JsonProperty(PropertyName = "solutionCategory")]
		public SolutionCategoryDto SolutionCategory { get; set; }

		[JsonProperty(PropertyName = "productType")]
		public GenericDtoInt32 ProductType { get; set; }

		[JsonProperty(PropertyName = "documentSeries")]
		public System.Collections.Generic.IList<GenericDtoInt32> DocumentSeries { get; set; }

		/// <summary>
		/// Add-ons reuse this same type, so each one may carry its own add-ons; only the data sets
		/// how deep the nesting goes.
		/// </summary>
		[JsonProperty(PropertyName = "addons")]
		public System.Collections.Generic.IList<ProductDto> Addons { get; set; }

		/// <summary>
		/// Nullable, so a missing field reads as null and can be told apart from an explicit false.
		/// </summary>
		[JsonProperty(PropertyName = "isVisible")]
		public bool? IsVisible { get; set; }

		[JsonProperty(PropertyName = "parentProduct")]
		public GenericDtoInt32 ParentProduct { get; set; }
	}
}
