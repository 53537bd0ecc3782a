namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// One glossary entry: the description of the cube field with this id (none for a heading),
    /// with the entries below it.
    /// </summary>
    public partial class GlossaryPageItemViewModel
    {
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "subItems")]
        public IList<GlossaryPageItemViewModel> SubItems { get; set; }
    }
}
