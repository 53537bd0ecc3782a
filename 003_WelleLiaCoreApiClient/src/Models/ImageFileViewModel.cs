namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Image file of a presenter.
    /// </summary>
    public partial class ImageFileViewModel
    {
    }
}
