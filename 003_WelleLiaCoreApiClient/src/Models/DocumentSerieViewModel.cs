/*
 * Holds one document series as a flat record of display names paired with their numeric IDs, plus
 * a document type score. Newtonsoft attributes map each property to a camelCase JSON key. Every
 * value is nullable, so fields absent from the JSON stay null rather than becoming zero.
 */
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
	public class DocumentSerieViewModel
	{
		/// <summary>
		/// This parameterless constructor lets Json.NET create the object and then fill its
		/// properties from the JSON keys.
		/// </summary>
		public DocumentSerieViewModel()
		{
		}

		/// <summary>
		/// Every parameter defaults to null, so callers can pass named arguments for only the
		/// fields they know, and the rest stay null.
		/// </summary>
		public DocumentSerieViewModel(int? id = null, string name = null, string analytic = null, string documentType = null,
			string solutionCategory = null, string solutionGroup = null, string product = null,
			int? analyticID = null, int? documentTypeID = null, int? solutionCategoryID = null, int? solutionGroupID = null,
			int? productID = null, int? documentTypeScore = null)
		{
			Id = id;
			Name = name;
			Analytic = analytic;
			DocumentType = documentType;
			SolutionCategory = solutionCategory;
			SolutionGroup = solutionGroup;
			Product = product;
			AnalyticID = analyticID;
			DocumentTypeID = documentTypeID;
			SolutionCategoryID = solutionCategoryID;
			SolutionGroupID = solutionGroupID;
			ProductID = productID;
			DocumentTypeScore = documentTypeScore;
		}

		/// <summary>
		/// Id and Name have private setters, so outside code can set them only through the
		/// constructor, while the JsonProperty attribute still lets Json.NET write them during
		/// deserialization.
		/// </summary>
		[JsonProperty("id")]
		public int? Id { get; private set; }

		[JsonProperty("name")]
		public string Name { get; private set; }

		[JsonProperty("analytic")]
		public string Analytic { get; set; }

		[JsonProperty("documentType")]
		public string DocumentType { get; set; }

		[JsonProperty("solutionCategory")]
		public string SolutionCategory { get; set; }

		[JsonProperty("solutionGroup")]
		public string SolutionGroup { get; set; }

		[JsonProperty("product")]
		public string Product { get; set; }

		[JsonProperty("analyticID")]
		public int? AnalyticID { get; set; }

		[JsonProperty("documentTypeID")]
		public int? DocumentTypeID { get; set; }

		[JsonProperty("solutionCategoryID")]
		public int? SolutionCategoryID { get; set; }

		[JsonProperty("solutionGroupID")]
		public int? SolutionGroupID { get; set; }

		[JsonProperty("productID")]
		public int? ProductID { get; set; }

		[JsonProperty("documentTypeScore")]
		public int? DocumentTypeScore { get; set; }
	}
}
