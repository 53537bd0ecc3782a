namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    /// <summary>Raised when a chart setting changes; the argument names the setting.</summary>
    internal delegate void ChartConfigurationChangedHandler(ChartConfigurationChangedType change);
}
