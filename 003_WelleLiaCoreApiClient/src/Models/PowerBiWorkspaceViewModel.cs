namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;

    public partial class PowerBiWorkspaceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the PowerBiWorkspaceViewModel class.
        /// </summary>
        public PowerBiWorkspaceViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PowerBiWorkspaceViewModel class.
        /// </summary>
        public PowerBiWorkspaceViewModel(GenericViewModelInt32 workspace = default(GenericViewModelInt32), Guid? appWorkspaceId = default(Guid?), int? sortOrder = default(int?), bool? isActive = default(bool?))
        {
            // AppWorkspaceId is a nullable Guid, so null means not set and is distinct from
            // Guid.Empty.
            Workspace = workspace;
            AppWorkspaceId = appWorkspaceId;
            // SortOrder and IsActive are nullable and are not checked here, so the order relies on
            // whoever sets them.
            SortOrder = sortOrder;
            IsActive = isActive;
        }

        /// <summary>
        /// Gets or sets the workspace value.
        /// </summary>
        [JsonProperty(PropertyName = "workspace")]
        public GenericViewModelInt32 Workspace { get; set; }

        /// <summary>
        /// Gets or sets the appWorkspaceId value.
        /// </summary>
        [JsonProperty(PropertyName = "appWorkspaceId")]
        public Guid? AppWorkspaceId { get; set; }

        /// <summary>
        /// Gets or sets the sortOrder value.
        /// </summary>
        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the isActive value.
        /// </summary>
        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }
    }
}
