namespace WelleLia.CoreApiClient
{
    using Microsoft.Rest;
    using Models;

    /// <summary>
    /// Extension methods for UserSettings.
    /// </summary>
    public static class UserSettingsExtensions
    {
            /// <summary>
            /// Get user settings (if any) for current user
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of custom user settings format to return
            /// </param>
            public static string Get(this IUserSettings operations, string version)
            {
                // Sync-over-async: GetResult() blocks the calling thread until the HTTP call
                // finishes and rethrows the task's exception as-is rather than wrapped in an
                // AggregateException. ConfigureAwait(false) in GetAsync keeps the continuation off
                // the caller's synchronization context, which is what lets this wrapper avoid
                // deadlocking a UI or classic ASP.NET thread; removing it there would make this
                // call hang on such threads.
                return operations.GetAsync(version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Get user settings (if any) for current user
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of custom user settings format to return
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<string> GetAsync(this IUserSettings operations, string version, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // Passing null for custom headers sends only the client's default headers. The
                // using block disposes the HttpOperationResponse, and with it the request and
                // response messages, once Body has been read. Body is already deserialized at this
                // point, so returning it after disposal is fine, but anything that needs the raw
                // response (status code, headers) must be read inside this block.
                using (var _result = await operations.GetWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    // Body can be null when the user has no saved settings, so callers must handle
                    // a null string rather than assume empty JSON.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Save the user's settings
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Custom verion of data
            /// </param>
            /// <param name='value'>
            /// user settings as a JSON string
            /// </param>
            public static ResultViewModel Post(this IUserSettings operations, string version, string value = default(string))
            {
                // The value defaults to null, so calling Post with only a version sends no
                // settings payload; whether the service treats that as clearing or rejecting is
                // decided server-side.
                return operations.PostAsync(version, value).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Save the user's settings
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Custom verion of data
            /// </param>
            /// <param name='value'>
            /// user settings as a JSON string
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> PostAsync(this IUserSettings operations, string version, string value = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The value is the settings as a raw JSON string, not an object; a caller holding
                // a model must serialize it first, or it will be sent as a quoted string.
                using (var _result = await operations.PostWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Save the supplied user's settings
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// id of user to set settings for
            /// </param>
            /// <param name='version'>
            /// Custom verion of data
            /// </param>
            /// <param name='value'>
            /// user settings as a JSON string
            /// </param>
            public static ResultViewModel PostForUser(this IUserSettings operations, int id, string version, string value = default(string))
            {
                // The id selects another user's settings, unlike Post, which always targets the
                // current user; the caller's credentials must carry whatever rights the service
                // requires for that.
                return operations.PostForUserAsync(id, version, value).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Save the supplied user's settings
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// id of user to set settings for
            /// </param>
            /// <param name='version'>
            /// Custom verion of data
            /// </param>
            /// <param name='value'>
            /// user settings as a JSON string
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> PostForUserAsync(this IUserSettings operations, int id, string version, string value = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The argument order here is id, version, value, which differs from Post; swapping
                // version and value compiles silently since both are strings.
                using (var _result = await operations.PostForUserWithHttpMessagesAsync(id, version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Request a reset password link
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='userNameOrEmail'>
            /// The username or email of the account that will receive the link
            /// </param>
            public static ResultViewModel ForgotPassword(this IUserSettings operations, string version, string userNameOrEmail = default(string))
            {
                // A null userNameOrEmail is allowed by the signature; the result comes back in
                // ResultViewModel rather than as an exception, so callers should inspect it.
                return operations.ForgotPasswordAsync(version, userNameOrEmail).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Request a reset password link
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='userNameOrEmail'>
            /// The username or email of the account that will receive the link
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> ForgotPasswordAsync(this IUserSettings operations, string version, string userNameOrEmail = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // No token is returned to the caller; the reset token only reaches the user
                // through the link, and is later passed to ValidatePasswordToken and SetPassword.
                using (var _result = await operations.ForgotPasswordWithHttpMessagesAsync(version, userNameOrEmail, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Get user settings (if any) for current user
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of custom user settings format to return
            /// </param>
            public static ParsedUserSettings GetParsed(this IUserSettings operations, string version)
            {
                // Same endpoint family as Get, but the body is deserialized into
                // ParsedUserSettings instead of being returned as a raw JSON string.
                return operations.GetParsedAsync(version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Get user settings (if any) for current user
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of custom user settings format to return
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ParsedUserSettings> GetParsedAsync(this IUserSettings operations, string version, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // Body may be null when no settings exist for the current user.
                using (var _result = await operations.GetParsedWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Change password for the currently logged on user
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='value'>
            /// User name, email and new password
            /// </param>
            public static ResultViewModel ChangePassword(this IUserSettings operations, string version, ChangePasswordInputViewModel value = default(ChangePasswordInputViewModel))
            {
                // This acts on the currently logged-on user, so it needs an authenticated client,
                // unlike SetPassword, which relies on the reset token instead.
                return operations.ChangePasswordAsync(version, value).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Change password for the currently logged on user
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='value'>
            /// User name, email and new password
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> ChangePasswordAsync(this IUserSettings operations, string version, ChangePasswordInputViewModel value = default(ChangePasswordInputViewModel), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // A null value is passed through unchanged; any validation of its fields happens
                // in the operations implementation or on the server.
                using (var _result = await operations.ChangePasswordWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Set password for a user via a request from the "forgot password" link
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='value'>
            /// Input with token (supplied in "forgot password" link) and new password
            /// </param>
            public static ResultViewModel SetPassword(this IUserSettings operations, string version, ForgotPasswordInputViewModel value = default(ForgotPasswordInputViewModel))
            {
                // This is the second step of the reset flow: the token from the forgot-password
                // link travels inside the value together with the new password.
                return operations.SetPasswordAsync(version, value).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Set password for a user via a request from the "forgot password" link
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='value'>
            /// Input with token (supplied in "forgot password" link) and new password
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> SetPasswordAsync(this IUserSettings operations, string version, ForgotPasswordInputViewModel value = default(ForgotPasswordInputViewModel), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // This runs in the same using/dispose pattern as the other calls; failures surface
                // as exceptions from the operations layer, while business-level outcomes come back
                // in the ResultViewModel.
                using (var _result = await operations.SetPasswordWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Register a new "self-registered" user with default settings
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='email'>
            /// Email of new user as posted value
            /// </param>
            public static ResultViewModel SelfRegister(this IUserSettings operations, string version, string email = default(string))
            {
                // The email is sent as the posted value; new users are created with default
                // settings.
                return operations.SelfRegisterAsync(version, email).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Register a new "self-registered" user with default settings
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='email'>
            /// Email of new user as posted value
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> SelfRegisterAsync(this IUserSettings operations, string version, string email = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The cancellation token only cancels the client-side request; the registration
                // may already have been applied on the server.
                using (var _result = await operations.SelfRegisterWithHttpMessagesAsync(version, email, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// The legacy method for registering a new user - re-routes to the SelfRegister
            /// handler
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='email'>
            /// The email to sign up
            /// </param>
            public static ResultViewModel SignUp(this IUserSettings operations, string version, string email = default(string))
            {
                // Kept for older callers; it hits a separate endpoint that the service routes to
                // the same handler as SelfRegister, so prefer SelfRegister in new code.
                return operations.SignUpAsync(version, email).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The legacy method for registering a new user - re-routes to the SelfRegister
            /// handler
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='email'>
            /// The email to sign up
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> SignUpAsync(this IUserSettings operations, string version, string email = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // The request is sent to the SignUp endpoint rather than calling SelfRegisterAsync
                // on the client side, so both endpoints must stay available.
                using (var _result = await operations.SignUpWithHttpMessagesAsync(version, email, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Check if a forgot password (i.e. set password) token is valid
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='guid'>
            /// GUID supplied with forgot password link
            /// </param>
            public static ResultViewModel ValidatePasswordToken(this IUserSettings operations, string version, System.Guid? guid = default(System.Guid?))
            {
                // The guid is nullable and defaults to null, so a call without a token compiles
                // and is left for the server to reject.
                return operations.ValidatePasswordTokenAsync(version, guid).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Check if a forgot password (i.e. set password) token is valid
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version (usually "v2")
            /// </param>
            /// <param name='guid'>
            /// GUID supplied with forgot password link
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultViewModel> ValidatePasswordTokenAsync(this IUserSettings operations, string version, System.Guid? guid = default(System.Guid?), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                // Checking the token before showing a set-password form lets the UI report an
                // invalid or used link early; SetPassword still decides the final outcome.
                using (var _result = await operations.ValidatePasswordTokenWithHttpMessagesAsync(version, guid, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }
    }
}
