namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Free user sent on update.
    /// </summary>
    public partial class FreeUserInputUpdateViewModel
    {
    }
}
