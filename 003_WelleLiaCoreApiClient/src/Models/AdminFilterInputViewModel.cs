namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Model used to send admin filters to admin panel.
    /// </summary>
    public partial class AdminFilterInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AdminFilterInputViewModel class.
        /// </summary>
        public AdminFilterInputViewModel()
        {
            // The parameterless constructor leaves all three strings null, so Validate fails until
            // they are filled in.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AdminFilterInputViewModel class.
        /// </summary>

        /// <param name="matcher">The way in which this filter will match</param>
        /// <param name="columnName">Column it will match against</param>
        /// <param name="filterValue">The actual value of the filter</param>
        public AdminFilterInputViewModel(string matcher, string columnName, string filterValue)
        {
            // Stored as given. The constructor does not check for null; Validate does.
            Matcher = matcher;
            ColumnName = columnName;
            FilterValue = filterValue;
            // Runs after assignment so the hook can adjust the supplied values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets the way in which this filter will match
        /// </summary>
        [JsonProperty(PropertyName = "matcher")]
        public string Matcher { get; set; }

        /// <summary>
        /// Gets or sets column it will match against
        /// </summary>
        [JsonProperty(PropertyName = "columnName")]
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the actual value of the filter
        /// </summary>
        [JsonProperty(PropertyName = "filterValue")]
        public string FilterValue { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Checks run in order Matcher, ColumnName, FilterValue, and the first null throws.
            if (Matcher == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Matcher");
            }
            if (ColumnName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "ColumnName");
            }
            // An empty string passes. Only null is rejected.
            if (FilterValue == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FilterValue");
            }
        }
    }
}
