namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class WebinarRequestInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the WebinarRequestInputViewModel class.
        /// </summary>
        public WebinarRequestInputViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WebinarRequestInputViewModel class.
        /// </summary>
        public WebinarRequestInputViewModel(int requestValue)
        {
            // Only RequestValue is set here; RequestType is static and shared by every instance.
            RequestValue = requestValue;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "requestValue")]
        public int RequestValue { get; set; }

        /// <summary>
        /// RequestType is static with a private setter, so it reads 1 for all instances and cannot
        /// be changed from outside the class.
        /// </summary>
        [JsonProperty(PropertyName = "requestType")]
        public static int RequestType { get; private set; } = 1;

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
        }
    }
}
