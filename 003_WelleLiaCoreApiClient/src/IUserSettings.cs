/*
 * Declares the user settings calls, each taking the API version that fills the v{version} segment
 * of its route, plus optional extra headers and a cancellation token. UserSettings implements it:
 * GetParsed is the one member that sends a request through WelleLiaCoreAPI.SendAsync, and every
 * other member throws NotSupportedException. A caller going through this interface can therefore
 * rely only on GetParsed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// UserSettings operations.
    /// </summary>
    public interface IUserSettings
    {
        /// <summary>
        /// Types the body as a plain string, while GetParsedWithHttpMessagesAsync types it as
        /// ParsedUserSettings; UserSettings throws NotSupportedException from this member.
        /// </summary>
        Task<HttpOperationResponse<string>> GetWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ResultViewModel>> PostWithHttpMessagesAsync(string version, string value = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The only member here that takes an int id besides the version; value defaults to null,
        /// so a caller may leave it out.
        /// </summary>
        Task<HttpOperationResponse<ResultViewModel>> PostForUserWithHttpMessagesAsync(int id, string version, string value = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ResultViewModel>> ForgotPasswordWithHttpMessagesAsync(string version, string userNameOrEmail = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ParsedUserSettings>> GetParsedWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ResultViewModel>> ChangePasswordWithHttpMessagesAsync(string version, ChangePasswordInputViewModel value = default(ChangePasswordInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ResultViewModel>> SetPasswordWithHttpMessagesAsync(string version, ForgotPasswordInputViewModel value = default(ForgotPasswordInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ResultViewModel>> SelfRegisterWithHttpMessagesAsync(string version, string email = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<ResultViewModel>> SignUpWithHttpMessagesAsync(string version, string email = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// guid is nullable and defaults to null, so the call can be made without one; UserSettings
        /// throws NotSupportedException before reading it.
        /// </summary>
        Task<HttpOperationResponse<ResultViewModel>> ValidatePasswordTokenWithHttpMessagesAsync(string version, System.Guid? guid = default(System.Guid?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
