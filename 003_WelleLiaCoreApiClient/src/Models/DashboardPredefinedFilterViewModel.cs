/*
 * A named filter holding a list of string values, as used in DashboardViewModel.FreeUserFilters.
 * Validate requires both parts.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DashboardPredefinedFilterViewModel
	{
		public DashboardPredefinedFilterViewModel() { }
	
		public DashboardPredefinedFilterViewModel(string name, IList<string> value)
		{
			Name = name;
			Value = value;
		}

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "value")]
		public IList<string> Value { get; set; }

		/// <summary>
		/// Checks Name first and then Value, and throws Microsoft.Rest's ValidationException for
		/// the first null one. An empty Value list passes.
		/// </summary>
		public virtual void Validate()
		{
			if (Name == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "Name");
			}
			if (Value == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "Value");
			}
		}
	}
}
