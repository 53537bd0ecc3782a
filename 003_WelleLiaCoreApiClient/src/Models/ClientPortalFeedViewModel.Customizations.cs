/*
 * Extends the feed item with a full constructor, the createdDate JSON field, a read flag, and two
 * DocumentSerie shortcuts that return null when DocumentSerie is null.
 */
using System;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
	public partial class ClientPortalFeedViewModel
	{
		public ClientPortalFeedViewModel(DocumentSerieViewModel documentSerie = null, int? id = null, DateTime? releaseDate = null, string title = null, DateTime? createdDate = null, string url = null)
		{
			DocumentSerie = documentSerie;
			Id = id;
			ReleaseDate = releaseDate;
			Title = title;
			CreatedDate = createdDate;
			Url = url;
		}

		[JsonProperty("createdDate")]
		public DateTime? CreatedDate { get; set; }

		/// <summary>
		/// JsonIgnore keeps IsRead out of the JSON in both directions, so it is only ever set in
		/// code.
		/// </summary>
		[JsonIgnore]
		public bool IsRead { get; set; }

		public string GetDocumentType()
		{
			return DocumentSerie?.DocumentType;
		}

		public string GetProductName()
		{
			return DocumentSerie?.Product;
		}
	}
}
