/*
 * Input body announcing changes to a data feed, made up of a release date, a product id and the
 * text of the changes.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DataFeedChangesNotificationInputViewModel
	{
		public DataFeedChangesNotificationInputViewModel() { }
	
		public DataFeedChangesNotificationInputViewModel(System.DateTime releaseDate, int productID, string changes)
		{
			ReleaseDate = releaseDate;
			ProductID = productID;
			Changes = changes;
		}

		[JsonProperty(PropertyName = "releaseDate")]
		public System.DateTime ReleaseDate { get; set; }

		[JsonProperty(PropertyName = "productID")]
		public int ProductID { get; set; }

		[JsonProperty(PropertyName = "changes")]
		public string Changes { get; set; }

		/// <summary>
		/// Only Changes is checked, because ReleaseDate and ProductID are value types that cannot
		/// be null. An empty Changes string still passes.
		/// </summary>
		public virtual void Validate()
		{
			if (Changes == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "Changes");
			}
		}
	}
}
