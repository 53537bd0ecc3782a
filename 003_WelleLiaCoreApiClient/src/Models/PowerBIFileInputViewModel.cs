namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class PowerBIFileInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the PowerBIFileInputViewModel class.
        /// </summary>
        public PowerBIFileInputViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PowerBIFileInputViewModel class.
        /// </summary>
        public PowerBIFileInputViewModel(byte[] @file, string fileName, int? dashboardId = default(int?))
        {
            // File and FileName are the required constructor arguments, but the constructor
            // accepts null for both; Validate is what rejects that.
            File = @file;
            FileName = fileName;
            // DashboardId is optional, and Validate never checks it.
            DashboardId = dashboardId;
        }

        /// <summary>
        /// Gets or sets the file value.
        /// </summary>
        [JsonProperty(PropertyName = "file")]
        public byte[] File { get; set; }

        /// <summary>
        /// Gets or sets the fileName value.
        /// </summary>
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the dashboardId value.
        /// </summary>
        [JsonProperty(PropertyName = "dashboardId")]
        public int? DashboardId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // File is checked before FileName, so when both are null the error names File.
            if (File == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "File");
            }
            // Only null is rejected; an empty file name or a zero-length file passes validation.
            if (FileName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FileName");
            }
        }
    }
}
