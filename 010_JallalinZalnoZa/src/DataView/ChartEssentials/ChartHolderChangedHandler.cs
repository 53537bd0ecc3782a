namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>Raised by a ChartHolder when its configuration changed; Relayout tells whether the layout must be rebuilt.</summary>
    internal delegate void ChartHolderChangedHandler(ChartHolder source, ChartHolderChangedArgs args);

    internal class ChartHolderChangedArgs
    {
        public bool Relayout { get; private set; }

        public ChartHolderChangedArgs(bool relayout)
        {
            Relayout = relayout;
        }
    }
}
