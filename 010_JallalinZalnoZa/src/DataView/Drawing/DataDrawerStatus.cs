namespace Jallalin.ZalnoZa.DataView.Drawing
{
    /// <summary>Whether a drawer has work in hand.</summary>
    internal enum DataDrawerStatus
    {
        Idle,
        Waiting,
        Drawing
    }
}
