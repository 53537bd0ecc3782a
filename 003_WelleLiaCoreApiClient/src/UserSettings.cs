/*
 * Serves user settings calls through the WelleLiaCoreAPI client given to the constructor.
 * GetParsedWithHttpMessagesAsync is the one member that sends a request, a GET typed as
 * ParsedUserSettings. The nine others throw NotSupportedException at the call, before any Task
 * exists, and read none of their arguments.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// UserSettings operations, sent through WelleLiaCoreAPI.SendAsync.
    /// Members the program does not call throw NotSupportedException.
    /// </summary>
    public partial class UserSettings : IServiceOperations<WelleLiaCoreAPI>, IUserSettings
    {
        public UserSettings(WelleLiaCoreAPI client)
        {
            // Rejecting null here lets GetParsedWithHttpMessagesAsync call Client.SendAsync
            // without checking Client first.
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public Task<HttpOperationResponse<ParsedUserSettings>> GetParsedWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // With version "2", the request is GET api/v2/UserSettings/Parsed with a null body
            // argument, and SendAsync's task is returned without awaiting it.
            return Client.SendAsync<ParsedUserSettings>(HttpMethod.Get, $"api/v{version}/UserSettings/Parsed", null, null, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<string>> GetWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Because the method is not async, the throw happens during the call itself: a caller
            // that stores the Task to await later gets the exception at that line, not a faulted
            // Task.
            throw new System.NotSupportedException("The program does not call UserSettings.Get.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> PostWithHttpMessagesAsync(string version, string value = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // value is ignored, and the message names the member, so a log shows which call was
            // attempted.
            throw new System.NotSupportedException("The program does not call UserSettings.Post.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> PostForUserWithHttpMessagesAsync(int id, string version, string value = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Neither id nor value is read before the throw.
            throw new System.NotSupportedException("The program does not call UserSettings.PostForUser.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> ForgotPasswordWithHttpMessagesAsync(string version, string userNameOrEmail = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // userNameOrEmail is neither checked nor sent.
            throw new System.NotSupportedException("The program does not call UserSettings.ForgotPassword.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> ChangePasswordWithHttpMessagesAsync(string version, ChangePasswordInputViewModel value = default(ChangePasswordInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The ChangePasswordInputViewModel is not validated, unlike the ShaleWellModel and
            // UCubeEM inputs, because the method throws first.
            throw new System.NotSupportedException("The program does not call UserSettings.ChangePassword.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> SetPasswordWithHttpMessagesAsync(string version, ForgotPasswordInputViewModel value = default(ForgotPasswordInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // As with ChangePassword, the ForgotPasswordInputViewModel is neither validated nor
            // sent.
            throw new System.NotSupportedException("The program does not call UserSettings.SetPassword.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> SelfRegisterWithHttpMessagesAsync(string version, string email = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // email is ignored here, and SignUp below handles it the same way.
            throw new System.NotSupportedException("The program does not call UserSettings.SelfRegister.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> SignUpWithHttpMessagesAsync(string version, string email = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new System.NotSupportedException("The program does not call UserSettings.SignUp.");
        }

        public Task<HttpOperationResponse<ResultViewModel>> ValidatePasswordTokenWithHttpMessagesAsync(string version, System.Guid? guid = default(System.Guid?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // guid may be null or set; either way the call throws before guid is read.
            throw new System.NotSupportedException("The program does not call UserSettings.ValidatePasswordToken.");
        }
    }
}
