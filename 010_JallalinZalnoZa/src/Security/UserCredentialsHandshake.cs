using System.Security.Cryptography;

namespace Jallalin.ZalnoZa.Security
{
    /// <summary>
    /// This delegate has no key argument, unlike AuthenticatedWithKeyHandler.
    /// </summary>
    internal delegate void AuthenticatedHandler(bool success, string message);
}
