/*
 * Answers to a password change: wrong old password, accepted, or new password not safe.
 */
namespace Jallalin.ZalnoZa.Package
{
    internal enum PasswordChangeResponseAnswer
    {
        WrongOldPassword,
        Accepted,
        PasswordNotSafe
    }
}
