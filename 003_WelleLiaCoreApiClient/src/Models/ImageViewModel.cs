namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Stored image.
    /// </summary>
    public partial class ImageViewModel
    {
    }
}
