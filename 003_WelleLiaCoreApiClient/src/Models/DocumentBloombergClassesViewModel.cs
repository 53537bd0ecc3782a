/*
 * Pairs a document, given as a GenericViewModelInt32, with the full BloombergClassViewModel
 * objects assigned to it. DocumentBloombergClassesInputViewModel, by contrast, sends only ids.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DocumentBloombergClassesViewModel
	{
		public DocumentBloombergClassesViewModel() { }
	
		/// <summary>
		/// Both arguments are optional and default to null.
		/// </summary>
		public DocumentBloombergClassesViewModel(IList<BloombergClassViewModel> bloombergClasses = default(IList<BloombergClassViewModel>), GenericViewModelInt32 document = default(GenericViewModelInt32))
		{
			BloombergClasses = bloombergClasses;
			Document = document;
		}

		[JsonProperty(PropertyName = "bloombergClasses")]
		public IList<BloombergClassViewModel> BloombergClasses { get; set; }

		[JsonProperty(PropertyName = "document")]
		public GenericViewModelInt32 Document { get; set; }

	}
}
