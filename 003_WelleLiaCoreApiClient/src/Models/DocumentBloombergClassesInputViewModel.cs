/*
 * Input body assigning a list of Bloomberg class ids to a document.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DocumentBloombergClassesInputViewModel
	{
		public DocumentBloombergClassesInputViewModel() { }
	
		/// <summary>
		/// bloombergClassIds comes first and has no default, while documentId may be omitted.
		/// </summary>
		public DocumentBloombergClassesInputViewModel(IList<int?> bloombergClassIds, int? documentId = default(int?))
		{
			BloombergClassIds = bloombergClassIds;
			DocumentId = documentId;
		}

		[JsonProperty(PropertyName = "bloombergClassIds")]
		public IList<int?> BloombergClassIds { get; set; }

		[JsonProperty(PropertyName = "documentId")]
		public int? DocumentId { get; set; }

		/// <summary>
		/// Only the list itself must be non-null. An empty list, null entries inside it and a null
		/// DocumentId all pass.
		/// </summary>
		public virtual void Validate()
		{
			if (BloombergClassIds == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "BloombergClassIds");
			}
		}
	}
}
