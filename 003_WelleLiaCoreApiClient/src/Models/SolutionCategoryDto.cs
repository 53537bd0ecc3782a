/*
 * Models a solution category in JSON with an id, name, sort order and the group it belongs to. An
 * instance is built either empty by the deserializer or through the constructor in which every
 * argument is optional.
 */
using Microsoft.Rest;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
	public class SolutionCategoryDto
	{
		public SolutionCategoryDto()
		{
		}
		public SolutionCategoryDto(int? id = default(int?), string name = default(string), int? sortOrder = default(int?), SolutionGroupDto solutionGroup = default(SolutionGroupDto))
		{
			Id = id;
			Name = name;
			SortOrder = sortOrder;
			SolutionGroup = solutionGroup;
		}

		[JsonProperty(PropertyName = "id")]
		public int? Id { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "sortOrder")]
		public int? SortOrder { get; set; }

		[JsonProperty(PropertyName = "solutionGroup")]
		public SolutionGroupDto SolutionGroup { get; set; }
	}
}
