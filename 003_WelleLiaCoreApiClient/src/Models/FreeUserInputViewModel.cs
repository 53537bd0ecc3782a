namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Free user sent on insert.
    /// </summary>
    public partial class FreeUserInputViewModel
    {
    }
}
