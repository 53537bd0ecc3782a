namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// New password sent with a reset token.
    /// </summary>
    public partial class ForgotPasswordInputViewModel
    {
    }
}
