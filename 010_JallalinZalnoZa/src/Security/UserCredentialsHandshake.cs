/*
 * One class runs both ends of a login exchange. The client starts with AuthenticateAsClient. The
 * server starts with AuthenticateAsServer and then answers CredentialsReceived with
 * AcceptCredentials, and each side hands incoming messages to Receive. The state field decides
 * which message type Receive accepts, so a message out of turn raises HandshakeError instead.
 * Proof derives both proofs and the session key from the shared secret and the two nonces, so it
 * needs both nonces set. Success and failure both end in Done and are reported through
 * Authenticated.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Jallalin.ZalnoZa.Security
{
    internal delegate void AuthenticatedHandler(bool success, string message);

    /// <summary>
    /// Mutual challenge-response on a shared secret (the MD5 text of the password, as ByteWriter.writeMd5
    /// makes it). Messages: 0x01 user + client nonce; 0x02 server nonce + server proof; 0x03 client proof;
    /// 0x04 failure text; 0x05 done. Neither side sends the secret; both derive the session key from it.
    /// The messages go out through the send delegate, and come in through Receive.
    /// </summary>
    internal class UserCredentialsHandshake : IHandshake
    {
        /// <summary>
        /// The rejected user, the wrong server proof and the wrong client proof all use this text,
        /// so it reads the same whichever check failed.
        /// </summary>
        private const string FailedText = "Wrong username or password";

        public event AuthenticatedWithKeyHandler Authenticated;
        public event CredentialsReceivedHandler CredentialsReceived;
        public event HandshakeErrorHandler HandshakeError;

        /// <summary>
        /// Every outgoing message goes through this delegate; the class never reads a transport
        /// itself, so incoming bytes must be handed to Receive.
        /// </summary>
        private readonly Action<byte[]> send;
        private HandshakeStates state = HandshakeStates.WaitToStart;
        /// <summary>
        /// HMAC key for every proof. The client sets it from Md5Text, the server sets it from the
        /// text AcceptCredentials gets, and Close clears it.
        /// </summary>
        private byte[] secret;
        private byte[] clientNonce;
        private byte[] serverNonce;

        public UserCredentialsHandshake(Action<byte[]> send)
        {
            this.send = send;
        }

        public void AuthenticateAsClient(string username, string password)
        {
            // The secret is the UTF-8 bytes of the 47-character dashed MD5 text, which is the form
            // the server is expected to hold.
            secret = Encoding.UTF8.GetBytes(Md5Text(password));
            clientNonce = Nonce();
            var writer = new Jallalin.MeldeRo.Package.ByteWriter();
            writer.WriteByte(0x01);
            writer.WriteString(username);
            writer.WriteBytes(clientNonce);
            // The state changes before send, so a reply delivered synchronously during send
            // already finds WaitForChallengeServer.
            state = HandshakeStates.WaitForChallengeServer;
            send(writer.GetBytes());
        }

        public void AuthenticateAsServer()
        {
            // This only sets the state and sends nothing until the client's 0x01 arrives; if
            // Receive is fed before this call, the first message raises HandshakeError.
            state = HandshakeStates.WaitForUsername;
        }

        public void AcceptCredentials(bool accepted, string password)
        {
            // A rejected user still gets a 0x04 reply with the general text, and Authenticated
            // reports the failure locally.
            if (!accepted)
            {
                Fail(true, FailedText);
                return;
            }
            // The password must already be in the Md5Text form the client derives, or the HMAC
            // keys differ and every proof mismatches.
            secret = Encoding.UTF8.GetBytes(password);
            serverNonce = Nonce();
            var writer = new Jallalin.MeldeRo.Package.ByteWriter();
            writer.WriteByte(0x02);
            writer.WriteBytes(serverNonce);
            // The server proves it holds the secret, using label S over both nonces, before the
            // client sends its own proof.
            writer.WriteBytes(Proof("S"));
            state = HandshakeStates.WaitForChallengeClient;
            send(writer.GetBytes());
        }

        /// <summary>
        /// Feeds one handshake message from the other side.
        /// </summary>
        public void Receive(byte[] message)
        {
            // Each branch pairs an expected state with a type byte; any other pairing, including
            // any message after Done, lands in HandshakeError.
            var reader = new Jallalin.MeldeRo.Package.ByteReader(message);
            var type = reader.ReadByte();
            if (state == HandshakeStates.WaitForUsername && type == 0x01)
            {
                var username = reader.ReadString();
                // Read as a fixed 16 bytes to match Nonce. The state stays WaitForUsername until
                // AcceptCredentials runs, so a repeated 0x01 replaces the nonce and raises the
                // event again.
                clientNonce = reader.ReadBytes(16);
                CredentialsReceived?.Invoke(username);
            }
            else if (state == HandshakeStates.WaitForChallengeServer && type == 0x02)
            {
                serverNonce = reader.ReadBytes(16);
                // 32 bytes is the HMAC-SHA256 length. On a mismatch the client fails locally
                // without sending anything.
                if (!reader.ReadBytes(32).SequenceEqual(Proof("S")))
                {
                    Fail(false, FailedText);
                    return;
                }
                var writer = new Jallalin.MeldeRo.Package.ByteWriter();
                writer.WriteByte(0x03);
                writer.WriteBytes(Proof("C"));
                state = HandshakeStates.WaitForServerResponse;
                send(writer.GetBytes());
            }
            else if (state == HandshakeStates.WaitForChallengeClient && type == 0x03)
            {
                // On the server, a wrong client proof gets a 0x04 reply; a correct one sets Done,
                // sends 0x05 and raises Authenticated with the key.
                if (!reader.ReadBytes(32).SequenceEqual(Proof("C")))
                {
                    Fail(true, FailedText);
                    return;
                }
                state = HandshakeStates.Done;
                send(new byte[] { 0x05 });
                Authenticated?.Invoke(true, "", SessionKey());
            }
            else if (state == HandshakeStates.WaitForServerResponse && type == 0x05)
            {
                state = HandshakeStates.Done;
                Authenticated?.Invoke(true, "", SessionKey());
            }
            else if (type == 0x04 && state != HandshakeStates.Done)
            {
                // A failure message from the other side is accepted in any unfinished state, and
                // its text is passed on with no key.
                state = HandshakeStates.Done;
                Authenticated?.Invoke(false, reader.ReadString(), null);
            }
            else
            {
                // The state is left unchanged, so the exchange can still go on if the expected
                // message follows.
                HandshakeError?.Invoke();
            }
        }

        public void Close()
        {
            // After Close every message reaches HandshakeError, because each branch needs a
            // waiting state and 0x04 needs a state other than Done.
            state = HandshakeStates.Done;
            secret = null;
        }

        private void Fail(bool tellOtherSide, string message)
        {
            // Setting Done first makes any message that arrives later fall through to
            // HandshakeError.
            state = HandshakeStates.Done;
            if (tellOtherSide)
            {
                var writer = new Jallalin.MeldeRo.Package.ByteWriter();
                writer.WriteByte(0x04);
                writer.WriteString(message);
                send(writer.GetBytes());
            }
            Authenticated?.Invoke(false, message, null);
        }

        private byte[] Proof(string label)
        {
            // The input is the label, then the client nonce, then the server nonce, in that order
            // on both sides. Labels S, C and K give three unrelated 32-byte values from the same
            // inputs, so one proof cannot stand in for another.
            using (var hmac = new HMACSHA256(secret))
            {
                return hmac.ComputeHash(Encoding.ASCII.GetBytes(label).Concat(clientNonce).Concat(serverNonce).ToArray());
            }
        }

        private string SessionKey()
        {
            // The 32 bytes print as 95 characters with dashes, which become 64 uppercase hex
            // characters once the dashes are removed.
            return BitConverter.ToString(Proof("K")).Replace("-", "");
        }

        private static byte[] Nonce()
        {
            // 16 bytes from the platform's cryptographic generator, the length Receive reads.
            var nonce = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(nonce);
            }
            return nonce;
        }

        /// <summary>
        /// The password's MD5 in the form the server stores: hex pairs joined by '-'.
        /// </summary>
        internal static string Md5Text(string password)
        {
            using (var md5 = MD5.Create())
            {
                // The password is hashed as UTF-16 bytes, two per character, and the 16 hash bytes
                // print as hex pairs joined by 15 dashes, 47 characters in all.
                return BitConverter.ToString(md5.ComputeHash(Encoding.Unicode.GetBytes(password)));
            }
        }
    }
}
