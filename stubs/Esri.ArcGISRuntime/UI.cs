// Stand-in for Esri.ArcGISRuntime.UI, .Http and .Security (ArcGIS Runtime SDK for .NET, not served):
// graphics, sketching, images, the HTTP handler and the credential manager. There is no token
// service behind this stand-in: asking it for a credential fails.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Esri.ArcGISRuntime.Mapping;
using Esri.ArcGISRuntime.Symbology;

namespace Esri.ArcGISRuntime.UI
{
    /// <summary>
    /// Graphics, overlays and the sketch editor only hold state here, and nothing is drawn. A
    /// sketch takes its geometry from SetGeometry rather than from a user drawing on a map view as
    /// in ArcGIS Runtime, and GeometryChanged is raised only by that call.
    /// </summary>
    public enum SketchCreationMode { Point, Polyline, Polygon, Circle, Ellipse, Rectangle, Triangle, FreehandLine, FreehandPolygon }

    public class RuntimeImage
    {
        public RuntimeImage(byte[] data) { Data = data; }
        public byte[] Data { get; }
    }

    public class Graphic
    {
        public Graphic(Geometry.Geometry geometry, IEnumerable<KeyValuePair<string, object>> attributes, Symbol symbol)
        {
            Geometry = geometry;
            Symbol = symbol;
            foreach (var pair in attributes) Attributes[pair.Key] = pair.Value;
        }

        public Geometry.Geometry Geometry { get; set; }
        public IDictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
        public Symbol Symbol { get; set; }
        public bool IsVisible { get; set; } = true;
    }

    public class GraphicsOverlay
    {
        public string Id { get; set; }
        public ObservableCollection<Graphic> Graphics { get; } = new ObservableCollection<Graphic>();
        public IList<LabelDefinition> LabelDefinitions { get; } = new List<LabelDefinition>();
        public bool LabelsEnabled { get; set; }
    }

    public class GeometryChangedEventArgs : EventArgs
    {
        public GeometryChangedEventArgs(Geometry.Geometry oldGeometry, Geometry.Geometry newGeometry)
        {
            OldGeometry = oldGeometry;
            NewGeometry = newGeometry;
        }

        public Geometry.Geometry OldGeometry { get; }
        public Geometry.Geometry NewGeometry { get; }
    }

    /// <summary>
    /// Holds one drawing at a time: StartAsync's task ends with the geometry given to
    /// <see cref="SetGeometry"/> when Complete runs, or is cancelled by Cancel.
    /// </summary>
    public class SketchEditor
    {
        private TaskCompletionSource<Geometry.Geometry> _drawing;
        private Geometry.Geometry _geometry;

        public SketchEditor()
        {
            CompleteCommand = new Command(() => _drawing?.TrySetResult(_geometry));
            CancelCommand = new Command(() => _drawing?.TrySetCanceled());
        }

        public event EventHandler<GeometryChangedEventArgs> GeometryChanged;
        public ICommand CompleteCommand { get; }
        public ICommand CancelCommand { get; }
        public SketchCreationMode? CreationMode { get; private set; }

        public Task<Geometry.Geometry> StartAsync(SketchCreationMode creationMode, bool drawAndEdit)
        {
            _drawing?.TrySetCanceled();
            CreationMode = creationMode;
            _geometry = null;
            _drawing = new TaskCompletionSource<Geometry.Geometry>();
            return _drawing.Task;
        }

        public void SetGeometry(Geometry.Geometry geometry)
        {
            var old = _geometry;
            _geometry = geometry;
            GeometryChanged?.Invoke(this, new GeometryChangedEventArgs(old, geometry));
        }

        private class Command : ICommand
        {
            private readonly Action _execute;
            public Command(Action execute) { _execute = execute; }
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => true;
            public void Execute(object parameter) => _execute();
        }
    }
}

namespace Esri.ArcGISRuntime.Http
{
    public class ArcGISHttpClientHandler : HttpClientHandler
    {
    }

    public class ArcGISWebException : Exception
    {
        public ArcGISWebException(string message) : base(message) { }
    }
}

namespace Esri.ArcGISRuntime.Security
{
    public class Credential
    {
        public Uri ServiceUri { get; set; }
    }

    public class AuthenticationManager
    {
        private readonly List<Credential> _credentials = new List<Credential>();

        public static AuthenticationManager Current { get; } = new AuthenticationManager();

        public IReadOnlyList<Credential> Credentials => _credentials;

        /// <summary>No token service stands behind this stand-in: every request is refused.</summary>
        public Task<Credential> GenerateCredentialAsync(Uri serviceUri, string username, string password)
            => Task.FromException<Credential>(new UnauthorizedAccessException("No ArcGIS token service: " + serviceUri));

        public void AddCredential(Credential credential) => _credentials.Add(credential);
    }
}
