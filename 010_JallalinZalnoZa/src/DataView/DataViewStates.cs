namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>The drawing state a chart, table or map view reports to the status bar.</summary>
    internal enum DataViewStates
    {
        Idle,
        Painting,
        Complete,
        LoadedNoData,
        ConnectingToMapServer,
        NoConnectionToMapServer
    }
}
