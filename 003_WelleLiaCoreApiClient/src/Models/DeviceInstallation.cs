/*
 * Describes a device installation for push delivery: its installation id, platform, push channel
 * and optional tags, all strings sent as camel-case JSON. Validate requires the first three and
 * leaves Tags optional.
 */
namespace WelleLia.CoreApiClient.Models
{
	using Microsoft.Rest;
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.Http;
	using WelleLia.CoreApiClient.Models;

	public partial class DeviceInstallation
	{
		public DeviceInstallation() { }
	
		/// <summary>
		/// The three leading strings have no default, while tags defaults to null.
		/// </summary>
		public DeviceInstallation(string installationId, string platform, string pushChannel, IList<string> tags = default(IList<string>))
		{
			InstallationId = installationId;
			Platform = platform;
			PushChannel = pushChannel;
			Tags = tags;
		}

		[JsonProperty(PropertyName = "installationId")]
		public string InstallationId { get; set; }

		[JsonProperty(PropertyName = "platform")]
		public string Platform { get; set; }

		[JsonProperty(PropertyName = "pushChannel")]
		public string PushChannel { get; set; }

		[JsonProperty(PropertyName = "tags")]
		public IList<string> Tags { get; set; }

		/// <summary>
		/// Checks InstallationId, Platform and then PushChannel, throwing for the first null one.
		/// Empty strings and a null Tags list pass.
		/// </summary>
		public virtual void Validate()
		{
			if (InstallationId == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "InstallationId");
			}
			if (Platform == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "Platform");
			}
			if (PushChannel == null)
			{
				throw new ValidationException(ValidationRules.CannotBeNull, "PushChannel");
			}
		}
	}
}
