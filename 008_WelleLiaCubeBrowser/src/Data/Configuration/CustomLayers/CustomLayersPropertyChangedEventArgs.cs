/*
 * Property-change arguments that also carry custom-layer event details, so one PropertyChanged
 * event can report what happened to which layer; the details may be null.
 */
using System.ComponentModel;
using WelleLia.CubeBrowser.Annotations;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    public class CustomLayersPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public CustomLayersEventArgs CustomLayersEventArgs { get; }

        public CustomLayersPropertyChangedEventArgs(string propertyName, CustomLayersEventArgs args = null) : base(propertyName)
        {
            CustomLayersEventArgs = args;
        }
    }
}
