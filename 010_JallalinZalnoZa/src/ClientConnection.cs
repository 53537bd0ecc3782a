/*
 * Keeps one connection to a data server. Login tries each configured server entry in turn, wraps
 * the socket in an encrypted stream and starts a background reader thread before sending
 * credentials. The reader hands raw messages to the handshake while the stream is authenticating;
 * after that it decodes packages, sets LoggedIn on an accepted login response, replies to ping
 * responses and forwards each package to PackageReceived. Close, reached from Login, the
 * handshake, a failed write or the reader's exit, tears down the socket and stream under a lock
 * and resets the status and text.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using CubeBrowserConfig;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Security;

namespace Jallalin.ZalnoZa
{
    public delegate void ReceiveHandler(WelleLia.CubeBrowser.Package.CubePackage package);

    public delegate void StatusChangedHandler();

    public enum ConnectionStatus
    {
        Disconnected,
        Connecting,
        Authenticating,
        LoggedIn
    }

    /// <summary>
    /// The one connection to the data server. Login connects to the first server of
    /// ConfigurationBrowser.ServerList that answers ("host:port", the port defaulting to DefaultPort),
    /// runs the credentials handshake and then sends and receives packages over the encrypted stream.
    /// PackageReceived and OnStatusChanged are raised on the network thread.
    /// </summary>
    internal class ClientConnection
    {
        public const int DefaultPort = 7420;

        public static ClientConnection Connection { get; } = new ClientConnection();

        public event ReceiveHandler PackageReceived;
        public event StatusChangedHandler OnStatusChanged;

        private readonly object sync = new object();
        private TcpClient client;
        private EncryptedStream stream;
        private ConnectionStatus status = ConnectionStatus.Disconnected;

        public ConnectionStatus Status
        {
            get { return status; }
            // The event is raised only on a real change, so a second Close in a row raises no
            // further OnStatusChanged.
            private set
            {
                if (status == value)
                    return;
                status = value;
                OnStatusChanged?.Invoke();
            }
        }

        public string UserName { get; private set; }

        public string ConnectionText { get; private set; } = "Not connected";

        public void Login(string user, string password)
        {
            // Clearing the old stream first makes the old reader thread see that it is no longer
            // current, so its exit cannot close this new connection.
            Close();
            UserName = user;
            if (!ConfigurationBrowser.Loaded)
                ConfigurationBrowser.Load();

            Status = ConnectionStatus.Connecting;
            TcpClient tcp = null;
            string server = null;
            foreach (var entry in ConfigurationBrowser.ServerList)
            {
                // "host:8000" connects to port 8000, while a bare "host" uses DefaultPort 7420. A
                // bad port number throws in int.Parse and is caught like a refused connection, so
                // the next entry is tried.
                var parts = entry.Split(':');
                try
                {
                    tcp = new TcpClient(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : DefaultPort);
                    server = entry;
                    break;
                }
                catch (Exception)
                {
                    tcp = null;
                }
            }
            if (tcp == null)
            {
                ConnectionText = "No server could be reached";
                Status = ConnectionStatus.Disconnected;
                // Listeners learn of the failure through a ServerError login response rather than
                // an exception.
                PackageReceived?.Invoke(new LoginResponsePackage(AuthenticationResult.ServerError));
                return;
            }

            var encrypted = new EncryptedStream(tcp.GetStream(), new AesSymmetricKeyCypher());
            var handshake = new UserCredentialsHandshake(encrypted.Write);
            // On success the handshake supplies the session key, which Send depends on through the
            // stream's Encrypted state. On failure the connection is closed and a Failed response
            // is reported.
            handshake.Authenticated += (success, message, key) =>
            {
                if (success)
                {
                    encrypted.SetKey(key);
                    ConnectionText = "Connected to " + server + " (encrypted)";
                }
                else
                {
                    Close();
                    PackageReceived?.Invoke(new LoginResponsePackage(AuthenticationResult.Failed));
                }
            };
            handshake.HandshakeError += Close;
            // The client and stream are published under the lock so that Close on another thread
            // sees a consistent pair.
            lock (sync)
            {
                client = tcp;
                stream = encrypted;
            }
            Status = ConnectionStatus.Authenticating;
            // The reader thread must be running before the credentials go out, because handshake
            // replies reach the handshake only through ReadLoop.
            encrypted.StartAuthentication();
            new Thread(() => ReadLoop(encrypted, handshake)) { IsBackground = true, Name = "Server connection" }.Start();
            handshake.AuthenticateAsClient(user, password);
        }

        /// <summary>
        /// Sends once the handshake has set the key; before that (or after a close) the package is dropped.
        /// </summary>
        public void Send(WelleLia.CubeBrowser.Package.CubePackage package)
        {
            // The field is read once into a local so that a concurrent Close that nulls it cannot
            // cause a null dereference between the check and the write.
            var current = stream;
            if (current == null || current.State != EncryptedStreamState.Encrypted)
                return;
            // A package that cannot be written out throws to its sender; only a failed write closes.
            var bytes = package.ToBytes();
            try
            {
                current.Write(bytes);
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void ReadLoop(EncryptedStream encrypted, UserCredentialsHandshake handshake)
        {
            try
            {
                byte[] message;
                while ((message = encrypted.Read()) != null)
                {
                    // Until the key is set, every message belongs to the handshake and is never
                    // decoded as a package.
                    if (encrypted.State == EncryptedStreamState.Authenticating)
                    {
                        handshake.Receive(message);
                        continue;
                    }
                    var package = CubePackage.fromBytes(message);
                    // A message that does not decode to a package is skipped without ending the
                    // loop.
                    if (package == null)
                        continue;
                    if (package is LoginResponsePackage)
                    {
                        var result = ((LoginResponsePackage)package).Result;
                        // An expired password still counts as logged in. Listeners see the result
                        // through PackageReceived below.
                        if (result == AuthenticationResult.Accepted || result == AuthenticationResult.PasswordExpired)
                            Status = ConnectionStatus.LoggedIn;
                    }
                    else if (package is PingResponsePackage)
                    {
                        Send(new PingResponsePackage());
                    }
                    PackageReceived?.Invoke(package);
                    // Listeners receive the disconnect or throw-out package before the loop stops
                    // reading.
                    if (package is DisconnectPackage || package is ThrowOutPackage)
                        break;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The handshake is closed whether the loop ended normally or by an exception.
                handshake.Close();
            }
            // Only the reader of the current stream closes the connection. A reader left over from
            // an earlier Login just exits.
            lock (sync)
            {
                if (stream != encrypted)
                    return;
            }
            Close();
        }

        private void Close()
        {
            lock (sync)
            {
                // Both fields are nulled after closing, so repeated calls do nothing beyond
                // resetting the text and status.
                if (stream != null)
                    stream.Close();
                if (client != null)
                    client.Close();
                stream = null;
                client = null;
            }
            ConnectionText = "Not connected";
            Status = ConnectionStatus.Disconnected;
        }
    }
}
