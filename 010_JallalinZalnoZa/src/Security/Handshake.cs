/*
 * Defines the handshake contract. A caller starts it as client or as server, and the server side
 * answers CredentialsReceived through AcceptCredentials. The outcome arrives through Authenticated
 * as a success flag, a message and a key, while HandshakeError signals a message that does not
 * fit.
 */
namespace Jallalin.ZalnoZa.Security
{
    internal delegate void HandshakeErrorHandler();
    internal delegate void AuthenticatedWithKeyHandler(bool success, string message, string key);
    internal delegate void CredentialsReceivedHandler(string username);

    internal interface IHandshake
    {
        event AuthenticatedWithKeyHandler Authenticated;
        event CredentialsReceivedHandler CredentialsReceived;
        event HandshakeErrorHandler HandshakeError;

        void AuthenticateAsClient(string username, string password);
        void AuthenticateAsServer();
        void AcceptCredentials(bool accepted, string password);
        void Close();
    }
}
