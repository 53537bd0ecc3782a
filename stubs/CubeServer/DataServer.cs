// Stand-in for the cube data server: listens on 127.0.0.1, runs the server side of the program's
// credentials handshake and framing (Security/*), checks users against CubeData/users.txt, answers the
// login with the licences in CubeData/licence.txt (none by default), serves the sample cube's structure
// and aggregates its facts for table requests; lists the asset reports of CubeData/assetreports.txt and
// sends files of the data folder. A register key is always refused.
// The version answer follows the data folder: cube.txt's UpdateVersion/UpdateHash/UpdateValidation (a
// client whose vs.bin differs from UpdateHash is told of the update; asked for it, it gets the files of
// Update/), the user's licence.txt agreement until the user accepts it (kept in memory until the server
// stops), the files sync.txt lists from SystemFiles/ and the messages of messages.txt. moreinfo.txt's
// lines (label;value) are pushed after the structure; extensions.txt adds interpolated and present-value
// measures to it. cube.txt's ResponseDelayMs holds each table answer back (a cancel meanwhile drops it).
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
using WelleLia.CubeBrowser.Package;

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
        private readonly HashSet<string> accepted = new HashSet<string>();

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

        /// <summary>
        /// A setting of cube.txt (name=value), read anew each time; the default when it has none.
        /// </summary>
        private string Setting(string name, string otherwise)
        {
            return File.ReadAllLines(Path.Combine(dataFolder, "cube.txt"))
                .Where(l => l.StartsWith(name + "=")).Select(l => l.Substring(name.Length + 1).Trim())
                .DefaultIfEmpty(otherwise).First();
        }

        /// <summary>
        /// The files under a folder of the data folder, by their path relative to it ('\'-separated).
        /// </summary>
        private IEnumerable<KeyValuePair<string, byte[]>> Files(string folder)
        {
            var root = Path.Combine(dataFolder, folder);
            if (!Directory.Exists(root))
                return Enumerable.Empty<KeyValuePair<string, byte[]>>();
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new KeyValuePair<string, byte[]>(f.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '\\'), File.ReadAllBytes(f)));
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
            private byte[] clientHash = new byte[32];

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
                    case 0x5B: // version verify: int status, 64 hash bytes (application, structure), int cube
                        br.ReadInt();
                        clientHash = br.ReadBytes(32);
                        br.ReadBytes(32);
                        var requested = br.ReadInt();
                        if (!Allowed(requested))
                            return false;
                        cubeId = requested;
                        Send(VersionUpdate());
                        break;
                    case 0x5D: // request update
                        SendUpdate();
                        break;
                    case 0x60: // request cube: int cube
                        if (!Allowed(br.ReadInt()))
                            return false;
                        SendStructure();
                        SendMoreInfo();
                        break;
                    case 0x83: // accept licence agreement
                        lock (server.accepted)
                            server.accepted.Add(user.Name);
                        Console.WriteLine(user.Name + " accepted the licence agreement.");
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
            /// Application valid (0) when the client's vs.bin hash is cube.txt's UpdateHash, else
            /// UpdateValidation (1 available, 2 required); structure valid; UpdateVersion; the cube
            /// version; licence valid (0) unless the licence file gives the user an agreement not yet
            /// accepted (2) with its text; the files sync.txt lists (path under SystemFiles;mandatory or
            /// optional;packed or plain), packed ones LZMA-packed; then 0x5D and the messages of
            /// messages.txt (version;text), each tagged 0x96.
            /// </summary>
            private byte[] VersionUpdate()
            {
                var bw = new ByteWriter();
                bw.WriteByte(CubePackage.VersionUpdateTag);
                var current = BitConverter.ToString(clientHash).Replace("-", "") == server.Setting("UpdateHash", new string('0', 64)).ToUpperInvariant();
                bw.WriteByte(current ? 0 : byte.Parse(server.Setting("UpdateValidation", "1")));
                bw.WriteByte(0);
                foreach (var part in server.Setting("UpdateVersion", "1.0.0").Split('.'))
                    bw.WriteInt(int.Parse(part));
                bw.WriteLong(server.cube.Version.Ticks);
                bw.WriteInt(user.DaysLeft);
                var agreement = string.Join(Environment.NewLine, server.Licences(user.Name, "agreement").Select(p => p[2]));
                lock (server.accepted)
                    bw.WriteByte(agreement.Length > 0 && !server.accepted.Contains(user.Name) ? 2 : 0);
                bw.WriteString(agreement);
                bw.WriteString("Served by the stand-in cube server: " + server.cube.Name + ".");
                var files = server.ReadData("sync.txt").ToList();
                bw.WriteInt(files.Count);
                foreach (var p in files)
                {
                    var content = File.ReadAllBytes(server.DataFile(Path.Combine("SystemFiles", p[0])));
                    content = p[2] == "packed" ? Lzma.Compress(content) : content;
                    bw.WriteString(p[0]);
                    bw.WriteInt(content.Length);
                    bw.WriteBytes(content);
                }
                var mandatory = files.Where(p => p[1] == "mandatory").ToList();
                bw.WriteInt(mandatory.Count);
                mandatory.ForEach(p => bw.WriteString(p[0]));
                var packed = files.Where(p => p[2] == "packed").ToList();
                bw.WriteInt(packed.Count);
                packed.ForEach(p => bw.WriteString(p[0]));
                bw.WriteByte(0x5D);
                foreach (var p in server.ReadData("messages.txt"))
                {
                    bw.WriteByte(0x96);
                    foreach (var part in p[0].Split('.'))
                        bw.WriteInt(int.Parse(part));
                    bw.WriteString(p[1]);
                }
                return bw.GetBytes();
            }

            /// <summary>
            /// The files of Update/, each as '\' + its path, int length and bytes (FileUpdatePackage
            /// puts them in the program's ToInstall folder).
            /// </summary>
            private void SendUpdate()
            {
                var bw = new ByteWriter();
                bw.WriteByte(0x5F);
                foreach (var file in server.Files("Update"))
                {
                    bw.WriteString("\\" + file.Key);
                    bw.WriteInt(file.Value.Length);
                    bw.WriteBytes(file.Value);
                }
                Send(bw.GetBytes());
            }

            /// <summary>
            /// The label;value lines of moreinfo.txt, if it has any.
            /// </summary>
            private void SendMoreInfo()
            {
                var lines = server.ReadData("moreinfo.txt").ToList();
                if (lines.Count == 0)
                    return;
                var bw = new ByteWriter();
                bw.WriteByte(0x6B);
                bw.WriteInt(lines.Count);
                foreach (var p in lines)
                {
                    bw.WriteString(p[0]);
                    bw.WriteString(p[1]);
                }
                Send(bw.GetBytes());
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

                var extensions = new ByteWriter();
                extensions.WriteByte(0x74);
                extensions.WriteBytes(server.cube.Extensions(server.ReadData("extensions.txt")));
                Send(extensions.GetBytes());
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
                    Thread.Sleep(int.Parse(server.Setting("ResponseDelayMs", "0")));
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
