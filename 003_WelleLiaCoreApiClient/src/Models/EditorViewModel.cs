namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Editor of library documents.
    /// </summary>
    public partial class EditorViewModel
    {
    }
}
