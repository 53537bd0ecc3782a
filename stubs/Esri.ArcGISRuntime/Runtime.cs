// Stand-in for Esri.ArcGISRuntime (ArcGIS Runtime SDK for .NET, not served): licence and load state.
// A licence set here is never granted.
using System;
using System.Threading.Tasks;

namespace Esri.ArcGISRuntime
{
    public enum LoadStatus { NotLoaded, Loading, Loaded, FailedToLoad }

    public enum LicenseStatus { Invalid, Expired, LoginRequired, Valid }

    public class LicenseResult
    {
        internal LicenseResult(LicenseStatus status) { LicenseStatus = status; }
        public LicenseStatus LicenseStatus { get; }
    }

    public static class ArcGISRuntimeEnvironment
    {
        /// <summary>No licence service stands behind this stand-in: every key is refused.</summary>
        public static LicenseResult SetLicense(string licenseKey) => new LicenseResult(LicenseStatus.Invalid);
    }

    /// <summary>Something that loads once (layers, maps, tables). Loading here only marks it loaded.</summary>
    public abstract class Loadable
    {
        public LoadStatus LoadStatus { get; protected set; } = LoadStatus.NotLoaded;
        public Exception LoadError { get; protected set; }

        public virtual Task LoadAsync()
        {
            if (LoadStatus != LoadStatus.Loaded) LoadStatus = LoadStatus.Loaded;
            return Task.CompletedTask;
        }

        public Task RetryLoadAsync()
        {
            LoadError = null;
            LoadStatus = LoadStatus.NotLoaded;
            return LoadAsync();
        }
    }
}
