namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class MediaQuotationViewModel
    {
        /// <summary>
        /// Initializes a new instance of the MediaQuotationViewModel class.
        /// </summary>
        public MediaQuotationViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MediaQuotationViewModel class.
        /// </summary>
        public MediaQuotationViewModel(int? id = default(int?), string mediaOutlet = default(string), System.DateTime? date = default(System.DateTime?), string linkToQuote = default(string))
        {
            // None of the fields is required and nothing is validated, so a quotation may be sent
            // with a null Date or LinkToQuote.
            Id = id;
            MediaOutlet = mediaOutlet;
            Date = date;
            LinkToQuote = linkToQuote;
        }

        /// <summary>
        /// Gets or sets the id value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the mediaOutlet value.
        /// </summary>
        [JsonProperty(PropertyName = "mediaOutlet")]
        public string MediaOutlet { get; set; }

        /// <summary>
        /// Gets or sets the date value.
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        public System.DateTime? Date { get; set; }

        /// <summary>
        /// Gets or sets the linkToQuote value.
        /// </summary>
        [JsonProperty(PropertyName = "linkToQuote")]
        public string LinkToQuote { get; set; }
    }
}
