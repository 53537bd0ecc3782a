/*
 * An MVVM Light message with no payload that announces custom-layer initialization.
 */
using GalaSoft.MvvmLight.Messaging;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    public class CustomLayersInitMessage : MessageBase
    {
    }
}
