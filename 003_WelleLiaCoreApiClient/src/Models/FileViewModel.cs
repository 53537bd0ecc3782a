namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// File attached to a dashboard.
    /// </summary>
    public partial class FileViewModel
    {
    }
}
