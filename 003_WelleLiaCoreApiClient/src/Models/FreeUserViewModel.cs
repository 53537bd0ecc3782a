namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Free user account.
    /// </summary>
    public partial class FreeUserViewModel
    {
    }
}
