/*
 * Input body describing a data feed user: int ids for company profile and user type, credentials,
 * server, contact details, and optional notes, flags and notice period. Validate requires the five
 * strings other than Notes, checking them in a fixed order and stopping at the first null. The
 * nullable flags let a caller leave IsActive, IsDeleted and NoticePeriodDays unset.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DataFeedUserInputViewModel
	{
		public DataFeedUserInputViewModel() { }
	
		/// <summary>
		/// The first seven arguments have no default, yet null strings are still accepted here;
		/// nulls are caught only when Validate runs.
		/// </summary>
		public DataFeedUserInputViewModel(int companyProfile, int dataFeedUserType, string userName, string password, string server, string contactPerson, string contactEmail, string notes = default(string), bool? isActive = default(bool?), bool? isDeleted = default(bool?), int? noticePeriodDays = default(int?))
		{
			CompanyProfile = companyProfile;
			DataFeedUserType = dataFeedUserType;
			UserName = userName;
			Password = password;
			Notes = notes;
			Server = server;
			ContactPerson = contactPerson;
			ContactEmail = contactEmail;
			IsActive = isActive;
			IsDeleted = isDeleted;
			NoticePeriodDays = noticePeriodDays;
		}

		[JsonProperty(PropertyName = "companyProfile")]
		public int CompanyProfile { get; set; }

		[JsonProperty(PropertyName = "dataFeedUserType")]
		public int DataFeedUserType { get; set; }

		/// <summary>
		/// The key is userName, whereas DataFeedUserViewModel uses username in lower case.
		/// </summary>
		[JsonProperty(PropertyName = "userName")]
		public string UserName { get; set; }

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

		[JsonProperty(PropertyName = "isDeleted")]
		public bool? IsDeleted { get; set; }

		[JsonProperty(PropertyName = "noticePeriodDays")]
		public int? NoticePeriodDays { get; set; }

		/// <summary>
		/// If UserName and Server are both null, only the UserName exception is thrown. An empty
		/// string passes every check.
		/// </summary>
		public virtual void Validate()
		{
			if (UserName == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "UserName");
			}
			if (Password == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "Password");
			}
			if (Server == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "Server");
			}
			if (ContactPerson == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "ContactPerson");
			}
			if (ContactEmail == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "ContactEmail");
			}
		}
	}
}
