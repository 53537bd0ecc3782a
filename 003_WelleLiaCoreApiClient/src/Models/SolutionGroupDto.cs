/*
 * Models a solution group in JSON with its id, name, colour string, sort order and the list of its
 * categories. An instance is built either empty by the deserializer or through the constructor in
 * which every argument is optional.
 */
using Microsoft.Rest;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
	public class SolutionGroupDto
	{
		public SolutionGroupDto()
		{
		}
		public SolutionGroupDto(int? id = default(int?), string name = default(string), string productColor = default(string), int? sortOrder = default(int?), System.Collections.Generic.IList<SolutionCategoryDto> solutionCategories = default(System.Collections.Generic.IList<SolutionCategoryDto>))
		{
			Id = id;
			Name = name;
			ProductColor = productColor;
			SortOrder = sortOrder;
			SolutionCategories = solutionCategories;
		}

		[JsonProperty(PropertyName = "id")]
		public int? Id { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "productColor")]
		public string ProductColor { get; set; }

		[JsonProperty(PropertyName = "sortOrder")]
		public int? SortOrder { get; set; }

		/// <summary>
		/// A category in this list can point back to this group through its SolutionGroup property,
		/// so objects linked both ways form a loop when they are serialized.
		/// </summary>
		[JsonProperty(PropertyName = "solutionCategories")]
		public System.Collections.Generic.IList<SolutionCategoryDto> SolutionCategories { get; set; }
	}
}
