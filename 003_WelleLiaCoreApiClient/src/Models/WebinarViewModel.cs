/*
 * Holds a webinar record mapped to camelCase JSON keys through Newtonsoft attributes. Unlike the
 * input model, every property is optional and nullable and there is no Validate. Related data
 * arrives as nested objects: additional products as GenericDtoInt32 items and speakers as
 * PresenterViewModel items. Both constructors end by calling the CustomInit hook.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public partial class WebinarViewModel
    {
        /// <summary>
        /// Initializes a new instance of the WebinarViewModel class.
        /// </summary>
        public WebinarViewModel()
        {
            // With no arguments every property stays null, which is the state Newtonsoft starts
            // from when it fills the object from JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WebinarViewModel class.
        /// </summary>
        public WebinarViewModel(int? id = default(int?), int? epiId = default(int?), string name = default(string), string keywords = default(string), string theme = default(string), System.DateTime? webinarDate = default(System.DateTime?), int? libraryDocumentId = default(int?), int? productId = default(int?), IList<GenericDtoInt32> webinarAdditionalProducts = default(IList<GenericDtoInt32>), IList<PresenterViewModel> speakers = default(IList<PresenterViewModel>))
        {
            // Each argument defaults to null and is copied as given. CustomInit runs after all the
            // assignments, so it sees them.
            Id = id;
            EpiId = epiId;
            Name = name;
            Keywords = keywords;
            Theme = theme;
            WebinarDate = webinarDate;
            LibraryDocumentId = libraryDocumentId;
            ProductId = productId;
            WebinarAdditionalProducts = webinarAdditionalProducts;
            Speakers = speakers;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "epiId")]
        public int? EpiId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "keywords")]
        public string Keywords { get; set; }

        [JsonProperty(PropertyName = "theme")]
        public string Theme { get; set; }

        [JsonProperty(PropertyName = "webinarDate")]
        public System.DateTime? WebinarDate { get; set; }

        /// <summary>
        /// LibraryDocumentId is a single nullable id, while the input model carries a Files list of
        /// ids. Nothing here converts between the two.
        /// </summary>
        [JsonProperty(PropertyName = "libraryDocumentId")]
        public int? LibraryDocumentId { get; set; }

        [JsonProperty(PropertyName = "productId")]
        public int? ProductId { get; set; }

        [JsonProperty(PropertyName = "webinarAdditionalProducts")]
        public IList<GenericDtoInt32> WebinarAdditionalProducts { get; set; }

        /// <summary>
        /// Speakers holds full PresenterViewModel objects, whereas the input model sends only
        /// integer ids, so the two lists are not interchangeable.
        /// </summary>
        [JsonProperty(PropertyName = "speakers")]
        public IList<PresenterViewModel> Speakers { get; set; }

    }
}
