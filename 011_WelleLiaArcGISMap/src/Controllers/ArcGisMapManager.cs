/*
 * Sets the ArcGIS Runtime license, then asks the core API for shared map credentials and registers
 * a generated token credential for each one with the runtime's AuthenticationManager. An invalid
 * or expired license only shows a message box, and the credential loop still runs. Each credential
 * is generated on its own, so a failure is reported by item name and the remaining items are still
 * processed.
 */
using Esri.ArcGISRuntime;
using Esri.ArcGISRuntime.Security;
using Microsoft.Rest;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.CoreApiClient;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;

namespace WelleLia.ArcGISMap.Controllers
{
    /// <summary>
    /// Controller to manage ArcGIS Runtime license and authentication.
    /// </summary>
    public class ArcGisMapManager : IMapManager
    {
        private const string STANDARD_LICENSE_KEY = "YOUR_ARCGIS_RUNTIME_LICENSE_KEY";

        /// <summary>
        /// Performs ArcGIS authentication.
        /// </summary>
        public async Task AuthenticateAsync(string authToken, string coreApiUrl)
        {
            // Setting license
            var setLicenseResult = ArcGISRuntimeEnvironment.SetLicense(STANDARD_LICENSE_KEY);

            if (setLicenseResult.LicenseStatus == Esri.ArcGISRuntime.LicenseStatus.Invalid)
            {
                MessageBox.Show("", "ArcGIS Runtime license is invalid");
            }
            if (setLicenseResult.LicenseStatus == Esri.ArcGISRuntime.LicenseStatus.Expired)
            {
                MessageBox.Show("", "ArcGIS Runtime license is expired");
            }
            // A new core API client, with its own HttpClient, is built on every call. Any failure
            // while fetching the list propagates out of this method uncaught.
            var mapCredentials = await GetCoreApiClient(authToken, coreApiUrl).Map.GetAllSharedCredentialsAsync("1");

            foreach (var item in mapCredentials)
            {
                try
                {

                    // Whitespace around the URL, user name and password is trimmed before the
                    // token request. Any exception here, including one from a missing field, is
                    // caught below and shown for that item only.
                    var token = await AuthenticationManager.Current.GenerateCredentialAsync(new Uri(item.Url.Trim()), item.Username.Trim(), item.Password.Trim());
                    AuthenticationManager.Current.AddCredential(token);
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"{ex.Message}", $"Unable to generate token for {item.Name}");
                }
            }
        }

        private static WelleLiaCoreAPI GetCoreApiClient(string authToken, string coreApiUrl)
        {
            var credentials = new CoreApiClientCredentials(authToken);
            var client = new HttpClient { Timeout = TimeSpan.FromMinutes(10) };
            return new WelleLiaCoreAPI(credentials, client, true) { BaseUri = new Uri(coreApiUrl) };
        }
    }
}
