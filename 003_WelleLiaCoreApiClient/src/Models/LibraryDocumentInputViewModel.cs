namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Library document sent on insert or update.
    /// </summary>
    public partial class LibraryDocumentInputViewModel
    {
    }
}
