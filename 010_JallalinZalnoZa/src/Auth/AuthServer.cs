using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading.Tasks;
using IdentityModel.Client;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Auth.Business
{
    /// <summary>
    /// Sign-in to the web API: hands out the bearer token of the signed-in user.
    /// </summary>
    public class AuthServer
    {
        private const string CLIENT_ID = "cubebrowser";
        private const string TOKEN_PATH = "connect/token";

        private static readonly Lazy<AuthServer> LazyInstance = new Lazy<AuthServer>(() => new AuthServer());
        private readonly object _tokenLock = new object();

        private AuthServer()
        {
        }

        public static AuthServer Instance => LazyInstance.Value;

        /// <summary>
        /// Returns the access token held in UserLicense.AuthToken. When there is none, or it expires
        /// within a minute, the user signs in again with UserLicense's Username and Password (password
        /// grant at CoreApiURL + connect/token); the new access, refresh and identity tokens are kept in
        /// UserLicense, whose claims (re_id, preferred_username, ...) then name the user.
        /// A refused sign-in throws AuthenticationException.
        /// </summary>
        public string GetAuthToken()
        {
            lock (_tokenLock)
            {
                var license = UserLicense.Instance;
                if (license.AuthToken == null || license.AuthToken.ValidTo <= DateTime.UtcNow.AddMinutes(1))
                {
                    var request = new PasswordTokenRequest
                    {
                        Address = new Uri(new Uri(Settings.Default.CoreApiURL), TOKEN_PATH).AbsoluteUri,
                        ClientId = CLIENT_ID,
                        UserName = license.Username,
                        Password = license.Password
                    };
                    TokenResponse response;
                    using (var httpClient = new HttpClient())
                    {
                        // Run off the caller's context: callers include the UI thread, which blocks here.
                        response = Task.Run(() => httpClient.RequestPasswordTokenAsync(request)).GetAwaiter().GetResult();
                    }
                    if (response.IsError)
                    {
                        throw new AuthenticationException("Sign-in to the web API failed: " + (response.ErrorDescription ?? response.Error));
                    }
                    license.AuthToken = new JwtSecurityToken(response.AccessToken);
                    license.RefreshToken = response.RefreshToken;
                    license.IdentityToken = response.IdentityToken;
                }
                return license.AuthToken.RawData;
            }
        }
    }
}
