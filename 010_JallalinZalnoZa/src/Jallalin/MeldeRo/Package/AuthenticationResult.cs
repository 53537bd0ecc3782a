/*
 * Outcomes a login attempt can report, from failure and acceptance to an expired password or a
 * server error.
 */
namespace Jallalin.MeldeRo.Package
{
    internal enum AuthenticationResult
    {
        Failed,
        Accepted,
        AllreadyLoggedIn,
        AccountNotActive,
        PasswordExpired,
        ServerError
    }
}
