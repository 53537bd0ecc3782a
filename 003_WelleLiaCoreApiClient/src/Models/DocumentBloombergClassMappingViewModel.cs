/*
 * Links one Bloomberg class to one library document, both given as GenericViewModelInt32 objects,
 * along with an optional numeric id of the link itself. Nothing is validated.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DocumentBloombergClassMappingViewModel
	{
		public DocumentBloombergClassMappingViewModel() { }
	
		public DocumentBloombergClassMappingViewModel(int? id = default(int?), GenericViewModelInt32 bloombergClass = default(GenericViewModelInt32), GenericViewModelInt32 libraryDocument = default(GenericViewModelInt32))
		{
			Id = id;
			BloombergClass = bloombergClass;
			LibraryDocument = libraryDocument;
		}

		/// <summary>
		/// Nullable id, left null when the key is missing. Both ends of the mapping are likewise
		/// optional.
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public int? Id { get; set; }

		[JsonProperty(PropertyName = "bloombergClass")]
		public GenericViewModelInt32 BloombergClass { get; set; }

		[JsonProperty(PropertyName = "libraryDocument")]
		public GenericViewModelInt32 LibraryDocument { get; set; }
	}
}
