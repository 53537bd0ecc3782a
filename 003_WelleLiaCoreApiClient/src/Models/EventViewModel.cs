namespace WelleLia.CoreApiClient.Models
{
    /// <summary>
    /// Event returned by the event model operations.
    /// </summary>
    public partial class EventViewModel
    {
    }
}
