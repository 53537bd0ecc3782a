/*
 * Supplies bearer tokens for every outgoing API request. Two constructors get a token at once from
 * the identity server, one by password grant and one by client credentials grant, and then start a
 * repeating timer. The timer swaps the access token in the background, using the refresh token
 * when one was issued and otherwise repeating the original grant. The third constructor stores a
 * fixed token with no timer. ProcessHttpRequestAsync reads the current token on each call, so
 * requests pick up refreshed tokens without any other coordination.
 */
using IdentityModel.Client;
using Microsoft.Rest;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace WelleLia.CoreApiClient
{
    public class CoreApiClientCredentials : ServiceClientCredentials, IDisposable
    {
        private const string AUTH_SERVER_ADDRESS = "https://auth.identity-provider.example/";
        private readonly string _userName;
        private readonly string _password;
        private readonly string _clientId;
        private readonly string _clientSecret;
        /// <summary>
        /// Stays null when the grant issues no refresh token, which sends RefreshToken back to the
        /// full grant.
        /// </summary>
        private string _refreshToken;
        private string _accessToken;
        private System.Timers.Timer _refreshTimer;

        /// <summary>
        /// refreshPeriod is the timer interval in milliseconds; 3000000 is 50 minutes. The token
        /// request blocks the constructor until the server answers.
        /// </summary>
        public CoreApiClientCredentials(string userName, string password, string clientId, string clientSecret, int refreshPeriod = 3000000)
        {
            this._userName = userName;
            this._password = password;
            this._clientId = clientId;
            this._clientSecret = clientSecret;
            var tokenResponse = GetUserPasswordToken();
            this._accessToken = tokenResponse.AccessToken;
            this._refreshToken = tokenResponse.RefreshToken;

            InitRefreshTimer(refreshPeriod);
        }

        public CoreApiClientCredentials(string clientId, string clientSecret, int refreshPeriod = 3000000)
        {
            this._clientId = clientId;
            this._clientSecret = clientSecret;
            var tokenResponse = GetClientCredentialsToken();
            this._accessToken = tokenResponse.AccessToken;
            this._refreshToken = tokenResponse.RefreshToken;

            InitRefreshTimer(refreshPeriod);
        }

        /// <summary>
        /// The token is used as given and never refreshed, since no timer is created.
        /// </summary>
        public CoreApiClientCredentials(string token)
        {
            this._accessToken = token;
        }

        public void Dispose()
        {
            // Stopping the timer ends background refreshes; the last token stays in use.
            _refreshTimer?.Stop();
        }

        public override Task ProcessHttpRequestAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // _accessToken is read when each request is prepared, so a refresh between requests
            // applies to the next one.
            request.Headers.Add("Authorization", "Bearer " + _accessToken);
            return base.ProcessHttpRequestAsync(request, cancellationToken);
        }

        private TokenResponse GetUserPasswordToken()
        {
            HttpClient httpClient = new HttpClient();
            // Both discovery and the token request are awaited with .Result, so the calling thread
            // blocks for both round trips.
            DiscoveryDocumentResponse disco = httpClient.GetDiscoveryDocumentAsync(AUTH_SERVER_ADDRESS).Result;
            return httpClient.RequestPasswordTokenAsync(new PasswordTokenRequest
            {
                Address = disco.TokenEndpoint,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                UserName = _userName,
                Password = _password
            }).Result;
        }


        private TokenResponse GetClientCredentialsToken()
        {
            HttpClient httpClient = new HttpClient();
            DiscoveryDocumentResponse disco = httpClient.GetDiscoveryDocumentAsync(AUTH_SERVER_ADDRESS).Result;

            return httpClient.RequestClientCredentialsTokenAsync(new ClientCredentialsTokenRequest
            {
                Address = disco.TokenEndpoint,
                ClientId = _clientId,
                ClientSecret = _clientSecret
             }).Result;


        }

        private void InitRefreshTimer(int refreshPeriod)
        {
            _refreshTimer = new System.Timers.Timer();
            _refreshTimer.Elapsed += new ElapsedEventHandler(RefreshTimer_Elapsed);
            _refreshTimer.Interval = refreshPeriod;
            // AutoReset makes the timer fire every period until Dispose stops it.
            _refreshTimer.AutoReset = true;
            _refreshTimer.Start();
        }

        /// <summary>
        /// Runs on a timer thread, so _accessToken may change while requests are being prepared on
        /// other threads.
        /// </summary>
        private void RefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            RefreshToken();
        }

        private void RefreshToken()
        {
            if (_refreshToken == null)
            {
                // A null user name means the client credentials constructor was used, so the same
                // grant is repeated; an error answer keeps the old access token.
                var newTokenResponse = _userName == null ? GetClientCredentialsToken() : GetUserPasswordToken();
                if (!newTokenResponse.IsError)
                    this._accessToken = newTokenResponse.AccessToken;
                return;
            }

            HttpClient httpClient = new HttpClient();
            DiscoveryDocumentResponse disco = httpClient.GetDiscoveryDocumentAsync(AUTH_SERVER_ADDRESS).Result;

            // A successful answer replaces the access token, and the refresh token too when the
            // server issues a new one; an error keeps both.
            var response = httpClient.RequestRefreshTokenAsync(new RefreshTokenRequest
            {
                Address = disco.TokenEndpoint,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                RefreshToken = _refreshToken
            }).Result;

            if (!response.IsError)
            {
                this._accessToken = response.AccessToken;
                if (response.RefreshToken != null)
                    this._refreshToken = response.RefreshToken;
            }

        }
    }
}
