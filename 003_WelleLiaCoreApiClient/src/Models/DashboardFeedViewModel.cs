/*
 * Describes a dashboard as it appears in a feed, serialized by Json.NET with camel-case keys.
 * Unlike DashboardViewModel, the product fields here are plain strings and the image is raw bytes.
 * The embed settings reuse DashboardEmbeddedConfigViewModel as a nested object. No field is
 * required and nothing is validated.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardFeedViewModel
	{
		public DashboardFeedViewModel() { }
	
		public DashboardFeedViewModel(int? id = default(int?), string name = default(string), string shortDescription = default(string), string longDescription = default(string), string product = default(string), IList<string> additionalProducts = default(IList<string>), byte[] image = default(byte[]), DashboardEmbeddedConfigViewModel dashboardEmbeddedConfig = default(DashboardEmbeddedConfigViewModel), string keywords = default(string))
		{
			Id = id;
			Name = name;
			ShortDescription = shortDescription;
			LongDescription = longDescription;
			Product = product;
			AdditionalProducts = additionalProducts;
			Image = image;
			DashboardEmbeddedConfig = dashboardEmbeddedConfig;
			Keywords = keywords;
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
		public string Product { get; set; }

		/// <summary>
		/// Names of further products beyond Product. The list is null when the key is absent.
		/// </summary>
		[JsonProperty(PropertyName = "additionalProducts")]
		public IList<string> AdditionalProducts { get; set; }

		/// <summary>
		/// Json.NET writes a byte array as a base64 string and reads it back the same way, so the
		/// JSON carries text rather than an array of numbers.
		/// </summary>
		[JsonProperty(PropertyName = "image")]
		public byte[] Image { get; set; }

		[JsonProperty(PropertyName = "dashboardEmbeddedConfig")]
		public DashboardEmbeddedConfigViewModel DashboardEmbeddedConfig { get; set; }

		[JsonProperty(PropertyName = "keywords")]
		public string Keywords { get; set; }

	}
}
