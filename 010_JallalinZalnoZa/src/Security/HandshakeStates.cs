/*
 * States a handshake moves through, from waiting to start until done.
 */
namespace Jallalin.ZalnoZa.Security
{
    internal enum HandshakeStates
    {
        WaitToStart,
        Done,
        WaitForUsername,
        WaitForChallengeServer,
        WaitForChallengeClient,
        WaitForServerResponse
    }
}
