/*
 * Fuller form of a data feed user, holding an id, company profile and user type as
 * GenericViewModelInt32 objects, credentials, server, contact details, active flag, licensed
 * products and a notice period. It mirrors DataFeedUserInputViewModel but nests objects where the
 * input model uses int ids, adds Id and Products, and has no IsDeleted. There is no Validate, and
 * every property may be null.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DataFeedUserViewModel
	{
		public DataFeedUserViewModel() { }
	
		/// <summary>
		/// All twelve arguments are optional and default to null, so an instance can be built from
		/// any subset.
		/// </summary>
		public DataFeedUserViewModel(int? id = default(int?), GenericViewModelInt32 companyProfile = default(GenericViewModelInt32), GenericViewModelInt32 dataFeedUserType = default(GenericViewModelInt32), string username = default(string), string password = default(string), string notes = default(string), string server = default(string), string contactPerson = default(string), string contactEmail = default(string), bool? isActive = default(bool?), IList<ProductLicenseViewModel> products = default(IList<ProductLicenseViewModel>), int? noticePeriodDays = default(int?))
		{
			Id = id;
			CompanyProfile = companyProfile;
			DataFeedUserType = dataFeedUserType;
			Username = username;
			Password = password;
			Notes = notes;
			Server = server;
			ContactPerson = contactPerson;
			ContactEmail = contactEmail;
			IsActive = isActive;
			Products = products;
			NoticePeriodDays = noticePeriodDays;
		}

		[JsonProperty(PropertyName = "id")]
		public int? Id { get; set; }

		[JsonProperty(PropertyName = "companyProfile")]
		public GenericViewModelInt32 CompanyProfile { get; set; }

		[JsonProperty(PropertyName = "dataFeedUserType")]
		public GenericViewModelInt32 DataFeedUserType { get; set; }

		/// <summary>
		/// The JSON key username is all lower case, unlike userName in the input model.
		/// </summary>
		[JsonProperty(PropertyName = "username")]
		public string Username { get; set; }

		[JsonProperty(PropertyName = "password")]
		public string Password { get; set; }

		[JsonProperty(PropertyName = "notes")]
		public string Notes { get; set; }

		[JsonProperty(PropertyName = "server")]
		public string Server { get; set; }

		[JsonProperty(PropertyName = "contactPerson")]
		public string ContactPerson { get; set; }

		[JsonProperty(PropertyName = "contactEmail")]
		public string ContactEmail { get; set; }

		[JsonProperty(PropertyName = "isActive")]
		public bool? IsActive { get; set; }

		/// <summary>
		/// A list of ProductLicenseViewModel entries. It stays null, not empty, when the JSON omits
		/// the key.
		/// </summary>
		[JsonProperty(PropertyName = "products")]
		public IList<ProductLicenseViewModel> Products { get; set; }

		[JsonProperty(PropertyName = "noticePeriodDays")]
		public int? NoticePeriodDays { get; set; }

	}
}
