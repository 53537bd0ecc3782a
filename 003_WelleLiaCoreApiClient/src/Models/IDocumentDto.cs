/*
 * Holds one document record as exchanged in JSON, with each property bound to a camel-cased field
 * name through Newtonsoft's JsonProperty attribute. An instance is filled either by the
 * deserializer, which uses the empty constructor, or in one step through the constructor that
 * takes every field as an optional argument. Analytics, authors, the document series and the
 * classification fields are other model types held by reference.
 */
using Microsoft.Rest;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
	/// <summary>
	/// Every number and date property is nullable, so a field missing from the JSON stays null
	/// rather than becoming zero or DateTime.MinValue.
	/// </summary>
	public class IDocumentDto
	{
		/// <summary>
		/// Lets the deserializer create the object empty and then assign properties by name; until
		/// then every property is null.
		/// </summary>
		public IDocumentDto()
		{
		}
		/// <summary>
		/// Every argument defaults to null, so new IDocumentDto(id: 5) gives a record whose only
		/// set field is Id. Apart from deserialization, this is the one way code outside the class
		/// can set the fields that have private setters.
		/// </summary>
		public IDocumentDto(int? id = default(int?), int? articleId = default(int?), string title = default(string), string teaserText = default(string), string webPageContent = default(string), DateTime? date = default(DateTime?), string emailPreviewText = default(string), string emailSubject = default(string), string audioURL = default(string), System.Collections.Generic.IList<AnalyticDto> analytics = default(System.Collections.Generic.IList<AnalyticDto>), DocumentSerieDto documentSerie = default(DocumentSerieDto), string createdBy = default(string), string modifiedBy = default(string), DateTime? createdDate = default(DateTime?), DateTime? modifiedDate = default(DateTime?), string keywords = default(string), System.Collections.Generic.IList<AuthorDto> authors = default(System.Collections.Generic.IList<AuthorDto>), GenericDtoNullableInt32 country = default(GenericDtoNullableInt32), GenericDtoNullableInt32 energyType = default(GenericDtoNullableInt32), GenericDtoNullableInt32 mainIndustrySegment = default(GenericDtoNullableInt32), GenericDtoNullableInt32 region = default(GenericDtoNullableInt32), GenericDtoNullableInt32 supplySegment = default(GenericDtoNullableInt32), GenericDtoNullableInt32 epLifecycle = default(GenericDtoNullableInt32), GenericDtoNullableInt32 continent = default(GenericDtoNullableInt32), GenericDtoNullableInt32 industrySubsegment = default(GenericDtoNullableInt32), GenericDtoInt32 documentLanguage = default(GenericDtoInt32), DateTime? publishEndDate = default(DateTime?), DateTime? highPriorityEndDate = default(DateTime?), int? documentType = default(int?))
		{
			// Lists and nested objects are stored as the references passed in, so later changes
			// the caller makes to them show through this object.
			Id = id;
			ArticleId = articleId;
			Title = title;
			TeaserText = teaserText;
			WebPageContent = webPageContent;
			Date = date;
			EmailPreviewText = emailPreviewText;
			EmailSubject = emailSubject;
			AudioURL = audioURL;
			Analytics = analytics;
			DocumentSerie = documentSerie;
			CreatedBy = createdBy;
			ModifiedBy = modifiedBy;
			CreatedDate = createdDate;
			ModifiedDate = modifiedDate;
			Keywords = keywords;
			Authors = authors;
			Country = country;
			EnergyType = energyType;
			MainIndustrySegment = mainIndustrySegment;
			Region = region;
			SupplySegment = supplySegment;
			EpLifecycle = epLifecycle;
			Continent = continent;
			IndustrySubsegment = industrySubsegment;
			DocumentLanguage = documentLanguage;
			PublishEndDate = publishEndDate;
			HighPriorityEndDate = highPriorityEndDate;
			DocumentType = documentType;
		}

		/// <summary>
		/// Id and the content fields down to AudioURL have private setters. Newtonsoft still fills
		/// them because they carry JsonProperty, but other code can only read them once the object
		/// is built.
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public int? Id { get; private set; }

		[JsonProperty(PropertyName = "articleId")]
		public int? ArticleId { get; private set; }

		[JsonProperty(PropertyName = "title")]
		public string Title { get; private set; }

		[JsonProperty(PropertyName = "teaserText")]
		public string TeaserText { get; private set; }

		[JsonProperty(PropertyName = "webPageContent")]
		public string WebPageContent { get; private set; }

		[JsonProperty(PropertyName = "date")]
		public DateTime? Date { get; private set; }

		[JsonProperty(PropertyName = "emailPreviewText")]
		public string EmailPreviewText { get; private set; }

		[JsonProperty(PropertyName = "emailSubject")]
		public string EmailSubject { get; private set; }

		[JsonProperty(PropertyName = "audioURL")]
		public string AudioURL { get; private set; }

		/// <summary>
		/// From here on the properties are publicly settable, so callers can change the series,
		/// authors, audit data and classifications on an existing instance.
		/// </summary>
		[JsonProperty(PropertyName = "analytics")]
		public System.Collections.Generic.IList<AnalyticDto> Analytics { get; set; }

		[JsonProperty(PropertyName = "documentSerie")]
		public DocumentSerieDto DocumentSerie { get; set; }

		[JsonProperty(PropertyName = "createdBy")]
		public string CreatedBy { get; set; }

		[JsonProperty(PropertyName = "modifiedBy")]
		public string ModifiedBy { get; set; }

		[JsonProperty(PropertyName = "createdDate")]
		public DateTime? CreatedDate { get; set; }

		[JsonProperty(PropertyName = "modifiedDate")]
		public DateTime? ModifiedDate { get; set; }

		[JsonProperty(PropertyName = "keywords")]
		public string Keywords { get; set; }

		[JsonProperty(PropertyName = "authors")]
		public System.Collections.Generic.IList<AuthorDto> Authors { get; set; }

		[JsonProperty(PropertyName = "country")]
		public GenericDtoNullableInt32 Country { get; set; }

		[JsonProperty(PropertyName = "energyType")]
		public GenericDtoNullableInt32 EnergyType { get; set; }

		[JsonProperty(PropertyName = "mainIndustrySegment")]
		public GenericDtoNullableInt32 MainIndustrySegment { get; set; }

		[JsonProperty(PropertyName = "region")]
		public GenericDtoNullableInt32 Region { get; set; }

		[JsonProperty(PropertyName = "supplySegment")]
		public GenericDtoNullableInt32 SupplySegment { get; set; }

		[JsonProperty(PropertyName = "epLifecycle")]
		public GenericDtoNullableInt32 EpLifecycle { get; set; }

		[JsonProperty(PropertyName = "continent")]
		public GenericDtoNullableInt32 Continent { get; set; }

		[JsonProperty(PropertyName = "industrySubsegment")]
		public GenericDtoNullableInt32 IndustrySubsegment { get; set; }

		[JsonProperty(PropertyName = "documentLanguage")]
		public GenericDtoInt32 DocumentLanguage { get; set; }

		[JsonProperty(PropertyName = "publishEndDate")]
		public DateTime? PublishEndDate { get; set; }

		[JsonProperty(PropertyName = "highPriorityEndDate")]
		public DateTime? HighPriorityEndDate { get; set; }

		/// <summary>
		/// DocumentType is read-only outside the class like Id and the content fields, and it is a
		/// bare int? rather than a wrapped value like the classifications.
		/// </summary>
		[JsonProperty(PropertyName = "documentType")]
		public int? DocumentType { get; private set; }
	}
}
