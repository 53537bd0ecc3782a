namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// Glossary of one cube: the descriptions of its split fields and of its value fields.
    /// </summary>
    public partial class GlossaryPageViewModel
    {
        [JsonProperty(PropertyName = "splitItems")]
        public IList<GlossaryPageItemViewModel> SplitItems { get; set; }

        [JsonProperty(PropertyName = "valueItems")]
        public IList<GlossaryPageItemViewModel> ValueItems { get; set; }
    }
}
