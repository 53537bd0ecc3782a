// Stand-in for the cube data server: listens on 127.0.0.1, runs the server side of the program's
// credentials handshake and framing (Security/*), checks users against CubeData/users.txt, answers the
// login with the licences in CubeData/licence.txt (none by default), serves the sample cube's structure
// and aggregates its facts for table requests; lists the asset reports of CubeData/assetreports.txt and
// sends files of the data folder. A register key is always refused.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Security;

namespace CubeServer
{
    public class DataServer
    {
        public const int DefaultPort = 7420;

        private class User
        {
            public string Name, Md5, DisplayName, Email;
            public List<int> Cubes = new List<int>();
            public int DaysLeft;
        }

        private readonly string dataFolder;
        private readonly SampleCube cube;
        private TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public DataServer(string dataFolder)
        {
            this.dataFolder = dataFolder;
            cube = new SampleCube(Path.Combine(dataFolder, "cube.txt"));
        }

        public SampleCube Cube { get { return cube; } }

        /// <summary>
        /// Starts listening; port 0 takes a free port. Returns the port.
        /// </summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "Cube server" }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
                foreach (var client in clients)
                    client.Close();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => new Session(this, client).Run()) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        private IEnumerable<string[]> ReadData(string file)
        {
            return File.ReadAllLines(Path.Combine(dataFolder, file))
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(';'));
        }

        /// <summary>
        /// The full path of a file inside the data folder, or null for a path that leads out of it.
        /// </summary>
        private string DataFile(string relativePath)
        {
            var root = Path.GetFullPath(dataFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(root, relativePath.Replace('\\', Path.DirectorySeparatorChar)));
            return full.StartsWith(root, StringComparison.Ordinal) ? full : null;
        }

        private User FindUser(Func<User, bool> match)
        {
            return ReadData("users.txt").Select(p => new User
            {
                Name = p[0],
                Md5 = p[1],
                DisplayName = p[2],
                Email = p[3],
                Cubes = p[4].Split(',').Where(s => s.Length > 0).Select(int.Parse).ToList(),
                DaysLeft = int.Parse(p[5])
            }).FirstOrDefault(match);
        }

        private List<string[]> Licences(string user, string kind)
        {
            return ReadData("licence.txt").Where(p => p[0] == user && p[1] == kind).ToList();
        }

        private class Session
        {
            private readonly DataServer server;
            private readonly TcpClient client;
            private readonly EncryptedStream stream;
            private User user;
            private int cubeId = -1;
            private readonly BlockingCollection<byte[]> requests = new BlockingCollection<byte[]>();
            private readonly HashSet<long> cancelled = new HashSet<long>();

            public Session(DataServer server, TcpClient client)
            {
                this.server = server;
                this.client = client;
                stream = new EncryptedStream(client.GetStream(), new AesSymmetricKeyCypher());
            }

            public void Run()
            {
                var handshake = new UserCredentialsHandshake(stream.Write);
                handshake.CredentialsReceived += name =>
                {
                    user = server.FindUser(u => u.Name == name);
                    handshake.AcceptCredentials(user != null, user?.Md5);
                };
                handshake.Authenticated += (success, message, key) =>
                {
                    if (!success)
                        return;
                    stream.SetKey(key);
                    Send(LoginResponse());
                };
                stream.StartAuthentication();
                handshake.AuthenticateAsServer();
                new Thread(AnswerRequests) { IsBackground = true }.Start();
                var ping = new Timer(_ => Send(new byte[] { 0x52 }), null, 30000, 30000);
                try
                {
                    byte[] message;
                    while ((message = stream.Read()) != null)
                    {
                        if (stream.State == EncryptedStreamState.Authenticating)
                            handshake.Receive(message);
                        else if (!Handle(message))
                            break;
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
                ping.Dispose();
                requests.CompleteAdding();
                stream.Close();
                lock (server.clients)
                    server.clients.Remove(client);
            }

            private void Send(byte[] package)
            {
                try
                {
                    if (stream.State == EncryptedStreamState.Encrypted)
                        stream.Write(package);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }

            /// <summary>
            /// Answers one package; false ends the session.
            /// </summary>
            private bool Handle(byte[] message)
            {
                var br = new ByteReader(message);
                switch (br.ReadByte())
                {
                    case 0x35: // register key
                        Send(new byte[] { 0x36, 0 });
                        break;
                    case 0x38: // forgot password: str e-mail
                        var email = br.ReadString();
                        var owner = server.FindUser(u => u.Email.Length > 0 && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
                        var answer = new ByteWriter();
                        answer.WriteByte(0x39);
                        answer.WriteByte(owner != null ? 1 : 0);
                        answer.WriteString(owner?.Name ?? "");
                        Send(answer.GetBytes());
                        break;
                    case 0x41: // feedback: byte type, 6 str
                        var type = br.ReadByte();
                        Console.WriteLine("Feedback " + type + " from " + user.Name + ": " + br.ReadString() + Environment.NewLine + br.ReadString());
                        break;
                    case 0x53: // disconnect
                        return false;
                    case 0x5B: // version verify: int status, 64 hash bytes, int cube
                        br.ReadInt();
                        br.ReadBytes(64);
                        var requested = br.ReadInt();
                        if (!Allowed(requested))
                            return false;
                        cubeId = requested;
                        Send(VersionUpdate());
                        break;
                    case 0x60: // request cube: int cube
                        if (!Allowed(br.ReadInt()))
                            return false;
                        SendStructure();
                        break;
                    case 0x63: // request fragment: uint id, int 2
                        SendFragment(br.ReadUInt());
                        break;
                    case 0x68: // table request
                        requests.Add(message);
                        break;
                    case 0x69: // cancel: long request id
                        lock (cancelled)
                            cancelled.Add(br.ReadLong());
                        break;
                    case 0x84: // file request: str path relative to the data folder
                        SendFile(br.ReadString());
                        break;
                    case 0x86: // asset report mapping request
                        SendAssetReports();
                        break;
                    case 0x78: // backup info: str id, byte type
                        SendBackupInfo(br.ReadString());
                        break;
                }
                return true;
            }

            /// <summary>
            /// Only the cubes the users file lists for the user; anything else throws the user out.
            /// </summary>
            private bool Allowed(int requested)
            {
                if (user.Cubes.Contains(requested) && requested == server.cube.Id)
                    return true;
                var message = new ByteWriter();
                message.WriteByte(0x50);
                message.WriteString("You have no access to cube " + requested + ".");
                Send(message.GetBytes());
                Send(new byte[] { 0x54 });
                return false;
            }

            private byte[] LoginResponse()
            {
                var bw = new ByteWriter();
                bw.WriteByte(0x33);
                bw.WriteInt(1); // Accepted
                bw.WriteFloat(1.0f);
                bw.WriteString(user.DisplayName);
                foreach (var module in server.Licences(user.Name, "module"))
                {
                    bw.WriteByte(0x04);
                    bw.WriteInt(int.Parse(module[2]));
                    bw.WriteString(module[3]);
                }
                foreach (var unit in server.Licences(user.Name, "field"))
                {
                    var id = server.cube.Levels.Where(l => l.Name == unit[3]).Select(l => l.Id)
                        .Concat(server.cube.Values.Where(v => v.Name == unit[3]).Select(v => v.Id)).FirstOrDefault();
                    if (id == 0)
                        continue;
                    bw.WriteByte(0x08);
                    bw.WriteByte(byte.Parse(unit[2]));
                    bw.WriteUInt(id);
                }
                foreach (var layer in server.Licences(user.Name, "maplayer"))
                {
                    bw.WriteByte(0x0B);
                    bw.WriteBytes(Guid.Parse(layer[2]).ToByteArray());
                }
                var cubes = user.Cubes.Where(id => id == server.cube.Id)
                    .Select(id => "{\"Id\":" + id + ",\"Name\":\"" + server.cube.Name + "\",\"IsLicenseEnabled\":false,\"IsCubeTrial\":false}");
                bw.WriteString("{\"CubeLicenses\":[" + string.Join(",", cubes) + "]}");
                return bw.GetBytes();
            }

            /// <summary>
            /// Application, structure and licence all valid (0); the cube version; the user's licence
            /// agreement text if the licence file has one; no files to sync and no system messages.
            /// </summary>
            private byte[] VersionUpdate()
            {
                var bw = new ByteWriter();
                bw.WriteByte(0x5C);
                bw.WriteByte(0);
                bw.WriteByte(0);
                var version = typeof(DataServer).Assembly.GetName().Version;
                bw.WriteInt(version.Major);
                bw.WriteInt(version.Minor);
                bw.WriteInt(version.Build);
                bw.WriteLong(server.cube.Version.Ticks);
                bw.WriteInt(user.DaysLeft);
                bw.WriteByte(0);
                bw.WriteString(string.Join(Environment.NewLine, server.Licences(user.Name, "agreement").Select(p => p[2])));
                bw.WriteString("Served by the stand-in cube server: " + server.cube.Name + ".");
                bw.WriteInt(0);
                bw.WriteInt(0);
                bw.WriteInt(0);
                bw.WriteByte(0);
                return bw.GetBytes();
            }

            private void SendStructure()
            {
                var index = server.cube.BuildIndex();
                var bw = new ByteWriter();
                bw.WriteByte(0x61);
                bw.WriteInt(server.cube.Id);
                bw.WriteInt(server.cube.CellsToCopy);
                bw.WriteLong(server.cube.ExpireDate.Ticks);
                bw.WriteInt(index.Length);
                bw.WriteBytes(index);
                bw.WriteInt(0); // no compatible cubes
                Send(bw.GetBytes());

                var patterns = new ByteWriter();
                patterns.WriteByte(0x6F);
                patterns.WriteBytes(Lzma.Compress(new byte[0]));
                Send(patterns.GetBytes());

                Send(new byte[] { 0x74 }); // no extensions
            }

            private void SendFragment(uint id)
            {
                var level = server.cube.FindLevel(id);
                var value = server.cube.FindValue(id);
                if (level == null && value == null)
                    return;
                var bw = new ByteWriter();
                bw.WriteByte(level != null ? 0x62 : 0x63);
                bw.WriteInt(server.cube.Id);
                bw.WriteUInt(id);
                bw.WriteBytes(Lzma.Compress(level != null ? level.Fragment : value.Fragment));
                Send(bw.GetBytes());
            }

            private void SendBackupInfo(string id)
            {
                uint number;
                var name = uint.TryParse(id, out number) ? server.cube.NameOf(number) : null;
                var text = server.ReadData("descriptions.txt").Where(p => p[0] == name).Select(p => p[1]).FirstOrDefault();
                var bw = new ByteWriter();
                bw.WriteByte(0x79);
                bw.WriteString(id);
                bw.WriteString(text ?? "");
                Send(bw.GetBytes());
            }

            /// <summary>
            /// The reports assetreports.txt lists (asset REID;asset name;report name;relative path), each
            /// with its file's last change.
            /// </summary>
            private void SendAssetReports()
            {
                var entries = server.ReadData("assetreports.txt").ToList();
                var bw = new ByteWriter();
                bw.WriteByte(0x87);
                bw.WriteInt(entries.Count);
                foreach (var p in entries)
                {
                    bw.WriteString(p[0]);
                    bw.WriteString(p[1]);
                    bw.WriteString(p[2]);
                    bw.WriteString(p[3]);
                    var file = server.DataFile(p[3]);
                    bw.WriteLong(file != null && File.Exists(file) ? File.GetLastWriteTime(file).Ticks : 0);
                }
                Send(bw.GetBytes());
            }

            /// <summary>
            /// A file of the data folder, LZMA-packed; paths leading out of the folder or to no file get
            /// no answer.
            /// </summary>
            private void SendFile(string relativePath)
            {
                var file = server.DataFile(relativePath);
                if (file == null || !File.Exists(file))
                    return;
                var content = Lzma.Compress(File.ReadAllBytes(file));
                var bw = new ByteWriter();
                bw.WriteByte(0x85);
                bw.WriteString(relativePath);
                bw.WriteBool(false);
                bw.WriteInt(content.Length);
                bw.WriteBytes(content);
                Send(bw.GetBytes());
            }

            private void AnswerRequests()
            {
                foreach (var message in requests.GetConsumingEnumerable())
                {
                    var br = new ByteReader(message);
                    br.ReadByte();
                    var requestId = br.ReadLong();
                    lock (cancelled)
                        if (cancelled.Remove(requestId))
                            continue;
                    var version = br.ReadLong();
                    var excludeYear = br.ReadBool();
                    var values = new List<uint>();
                    var count = br.ReadInt();
                    for (int i = 0; i < count; i++)
                        values.Add(br.ReadUInt());
                    var rows = ReadFields(br);
                    var columns = ReadFields(br);
                    var filters = ReadFields(br);
                    try
                    {
                        var table = server.cube.Aggregate(values, rows, columns, filters, excludeYear);
                        Send(TableData(requestId, version == server.cube.Version.Ticks, table));
                    }
                    catch (ArgumentException e)
                    {
                        var bw = new ByteWriter();
                        bw.WriteByte(0x6C);
                        bw.WriteLong(requestId);
                        bw.WriteString(e.Message);
                        Send(bw.GetBytes());
                    }
                }
            }

            private static List<SampleCube.AxisField> ReadFields(ByteReader br)
            {
                var fields = new List<SampleCube.AxisField>();
                var count = br.ReadInt();
                for (int i = 0; i < count; i++)
                {
                    var field = new SampleCube.AxisField { Id = br.ReadUInt(), IncludeAll = br.ReadBool() };
                    var members = br.ReadInt();
                    for (int m = 0; m < members; m++)
                        field.Members.Add(br.ReadUInt());
                    fields.Add(field);
                }
                return fields;
            }

            private static byte[] TableData(long requestId, bool sameVersion, SampleCube.Table table)
            {
                var bw = new ByteWriter();
                bw.WriteByte(0x6A);
                bw.WriteLong(requestId);
                bw.WriteBool(sameVersion);
                WriteDimension(bw, table.ColumnFields, table.ColumnLines);
                WriteDimension(bw, table.RowFields, table.RowLines);
                for (int x = 0; x < table.ColumnLines.Count; x++)
                    for (int y = 0; y < table.RowLines.Count; y++)
                        bw.WriteFloat(table.Cells[x, y]);
                return bw.GetBytes();
            }

            private static void WriteDimension(ByteWriter bw, List<uint> fields, List<uint[]> lines)
            {
                bw.WriteInt(fields.Count);
                bw.WriteInt(lines.Count);
                for (int level = 0; level < fields.Count; level++)
                {
                    bw.WriteUInt(fields[level]);
                    foreach (var line in lines)
                        bw.WriteUInt(line[level]);
                }
            }
        }
    }
}
