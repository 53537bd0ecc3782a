/*
 * Carries a request to save a named bookmark on a dashboard together with the page states it
 * captures, serialized to JSON under the Newtonsoft names. Validate checks Name, the state list
 * and the DashboardId range, then validates each state in turn, so the first broken rule throws
 * and the later checks never run.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class DashboardBookmarkInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// DashboardBookmarkInputViewModel class.
        /// </summary>
        public DashboardBookmarkInputViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// DashboardBookmarkInputViewModel class.
        /// </summary>
        public DashboardBookmarkInputViewModel(int dashboardId, string name, IList<DashboardBookmarkStateInputViewModel> dashboardBookmarkStates, string dynamix = default(string))
        {
            // Dynamix is the optional last parameter and stays null when omitted, even though it
            // is assigned before the required state list.
            DashboardId = dashboardId;
            Name = name;
            Dynamix = dynamix;
            DashboardBookmarkStates = dashboardBookmarkStates;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Non-nullable int, so the parameterless constructor or an absent JSON field leaves 0,
        /// which Validate rejects through its minimum of 1.
        /// </summary>
        [JsonProperty(PropertyName = "dashboardId")]
        public int DashboardId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "dynamix")]
        public string Dynamix { get; set; }

        [JsonProperty(PropertyName = "dashboardBookmarkStates")]
        public IList<DashboardBookmarkStateInputViewModel> DashboardBookmarkStates { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (DashboardBookmarkStates == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DashboardBookmarkStates");
            }
            if (DashboardId > int.MaxValue)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "DashboardId", int.MaxValue);
            }
            // Accepted range is 1 to int.MaxValue inclusive; the default 0 or any negative id
            // fails here with InclusiveMinimum.
            if (DashboardId < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "DashboardId", 1);
            }
            // Null entries inside the list are skipped rather than rejected, while each non-null
            // state must have ReportSectionName and BookmarkState set.
            if (DashboardBookmarkStates != null)
            {
                foreach (var element in DashboardBookmarkStates)
                {
                    if (element != null)
                    {
                        element.Validate();
                    }
                }
            }
        }
    }
}
