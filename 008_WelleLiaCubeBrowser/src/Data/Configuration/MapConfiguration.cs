/*
 * Gathers the map settings into one serializable object with change notification: map state, chart
 * configuration, coordinate and measurement display, the source, cube version, datestamp and
 * username flags, and the custom and buffer layer configurations. Nested objects start as fresh
 * instances from field initializers; replacing one raises PropertyChanged for its property, while
 * changes inside it are not forwarded by this class. Initialize, SubscribeToEvents and
 * UnsubscribeToEvents only pass through to MapChartConfig. Clone builds a deep copy by a
 * BinaryFormatter round trip, detaching the chart events around serialization and wiring both
 * objects again afterwards.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using WelleLia.CubeBrowser.Annotations;
using WelleLia.CubeBrowser.Data.Configuration.BufferLayers;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.CubeBrowser.Data.Configuration
{
    [System.Serializable]
    public class MapConfiguration : INotifyPropertyChanged
    {
        public MapState MapState
        {
            get => _mapState;
            set
            {
                if (_mapState != value)
                {
                    _mapState = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Created here so MapState is non-null after construction; the setter still accepts any
        /// value, null included.
        /// </summary>
        private MapState _mapState = new MapState();

        public MapChartConfiguration MapChartConfig
        {
            get => _mapChartConfig;
            set
            {
                if (value != _mapChartConfig)
                {
                    _mapChartConfig = value;
                    OnPropertyChanged();
                }
            }
        }

        private MapChartConfiguration _mapChartConfig = new MapChartConfiguration();

        private bool _showGeoCoordinates;

        public bool ShowGeoCoordinates
        {
            get => _showGeoCoordinates;
            set
            {
                if (_showGeoCoordinates != value)
                {
                    _showGeoCoordinates = value;
                    OnPropertyChanged();
                }
            }
        }

        private EMeasurementSystem _measurementSystem;

        public EMeasurementSystem MeasurementSystem
        {
            get => _measurementSystem;
            set
            {
                if (value != _measurementSystem)
                {
                    _measurementSystem = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _measurementDecimalDigits;

        public int MeasurementDecimalDigits
        {
            get => _measurementDecimalDigits;
            set
            {
                if (_measurementDecimalDigits != value)
                {
                    _measurementDecimalDigits = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _displaySource;

        public bool DisplaySource
        {
            get => _displaySource;
            set
            {
                if (value != _displaySource)
                {
                    _displaySource = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _displayCubeVersion;

        public bool DisplayCubeVersion
        {
            get => _displayCubeVersion;
            set
            {
                if (value != _displayCubeVersion)
                {
                    _displayCubeVersion = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _displayDatestamp;
        public bool DisplayDatestamp
        {
            get => _displayDatestamp;
            set
            {
                if (value != _displayDatestamp)
                {
                    _displayDatestamp = value;
                    OnPropertyChanged();
                    // IsUserNameAndDatestampOn is computed from this flag, so it is notified too;
                    // otherwise bindings to the combined value would keep a stale result.
                    OnPropertyChanged(nameof(IsUserNameAndDatestampOn));
                }
            }
        }

        private bool _displayUsername;
        public bool DisplayUsername
        {
            get => _displayUsername;
            set
            {
                if (value != _displayUsername)
                {
                    _displayUsername = value;
                    OnPropertyChanged();
                    // Same dependent notification as in DisplayDatestamp.
                    OnPropertyChanged(nameof(IsUserNameAndDatestampOn));
                }
            }
        }

        public CustomLayersConfiguration CustomLayersConfiguration
        {
            get => _customLayersConfiguration;
            set
            {
                if (value != _customLayersConfiguration)
                {
                    _customLayersConfiguration = value;
                    OnPropertyChanged();
                }
            }
        }
        private CustomLayersConfiguration _customLayersConfiguration = new CustomLayersConfiguration();


        public BufferLayersConfiguration BufferLayersConfiguration
        {
            get => _bufferLayersConfiguration;
            set
            {
                if (value != _bufferLayersConfiguration)
                {
                    _bufferLayersConfiguration = value;
                    OnPropertyChanged();
                }
            }
        }
        private BufferLayersConfiguration _bufferLayersConfiguration = new BufferLayersConfiguration();


        /// <summary>
        /// True only when both flags are on: username on with datestamp off gives false.
        /// </summary>
        public bool IsUserNameAndDatestampOn => DisplayUsername && DisplayDatestamp;

        /// <summary>
        /// Kept out of serialization, so Clone's BinaryFormatter does not try to serialize the
        /// subscribers, and the copy starts with no handlers.
        /// </summary>
        [field: System.NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called on the clone after deserialization, before its events are subscribed.
        /// </summary>
        public void Initialize()
        {
            MapChartConfig.Initialize();
        }

        public void SubscribeToEvents()
        {
            MapChartConfig.SubscribeToEvents();
        }

        public void UnsubscribeToEvents()
        {
            MapChartConfig.UnsubscribeToEvents();
        }

        /// <summary>
        /// Returns a deep copy: the nested configurations are deserialized as new objects rather
        /// than shared with this instance.
        /// </summary>
        public MapConfiguration Clone()
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();

                // The source's chart subscriptions are dropped for the duration of serialization
                // and only restored at the end, so if Serialize or Deserialize throws, this
                // instance stays unsubscribed.
                UnsubscribeToEvents();
                formatter.Serialize(ms, this);
                // Rewinds the stream, which Serialize left at its end, so Deserialize reads from
                // the first byte.
                ms.Position = 0;

                var clone = (MapConfiguration)formatter.Deserialize(ms);

                // Initialize runs on the clone before SubscribeToEvents, and the source is
                // re-subscribed last, after the copy is wired.
                clone.Initialize();
                clone.SubscribeToEvents();
                SubscribeToEvents();

                return clone;
            }
        }
    }
}
