/*
 * Input body naming a document by id together with a request type code. Both are ints, so Validate
 * has nothing to check.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DocumentRequestInputViewModel
	{
		public DocumentRequestInputViewModel() { }
	
		public DocumentRequestInputViewModel(int documentId, int requsetType)
		{
			DocumentId = documentId;
			RequsetType = requsetType;
		}

		[JsonProperty(PropertyName = "documentId")]
		public int DocumentId { get; set; }

		/// <summary>
		/// The key is spelled requsetType, matching the property, so changing either spelling
		/// changes the JSON.
		/// </summary>
		[JsonProperty(PropertyName = "requsetType")]
		public int RequsetType { get; set; }

		public virtual void Validate()
		{
		}
	}
}
