/*
 * Carries the kind of custom-layer event and, when one is involved, the affected layer
 * configuration, which defaults to null.
 */
namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    public class CustomLayersEventArgs
    {
        public CustomLayersEvents EventType { get; }
        public CustomLayerConfiguration Configuration { get; }

        public CustomLayersEventArgs(CustomLayersEvents eventType, CustomLayerConfiguration config = null)
        {
            EventType = eventType;
            Configuration = config;
        }
    }
}
