// Stand-in for the web API the program calls through WelleLia.CoreApiClient, and for its sign-in
// (the token endpoint AuthServer signs in at). Plain HTTP on 127.0.0.1; routes api/v{version}/{Group}/...
// Answers come from the data folder: users.json (who may sign in), products.json, usersettings.json,
// glossary/<cube id>.json, sharedcredentials.json, clientportalfeed.json. Queued jobs (ShaleWellModel,
// UCubeEM) run in the background, step their progress and write a result file, the record of the job and
// its input (for UCubeEM a workbook of it): this stand-in has no model to compute. Authorization/Products,
// the licence answer, is always an empty list: this stand-in grants no product.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;

namespace CoreApiServer
{
    public class WebApiServer : IDisposable
    {
        public const int DefaultPort = 5080;
        private const int TokenLifetimeSeconds = 3600;

        private readonly string _data;
        private readonly HttpListener _listener = new HttpListener();
        private readonly byte[] _signingKey = new byte[32];
        private readonly ConcurrentDictionary<Guid, Job> _jobs = new ConcurrentDictionary<Guid, Job>();

        /// <summary>Number of progress steps of a queued job, and the time each takes.</summary>
        public int JobSteps { get; set; } = 5;
        public int JobStepMilliseconds { get; set; } = 2000;

        /// <summary>Where finished jobs leave their result files.</summary>
        public string JobsFolder { get; set; } = Path.Combine(Path.GetTempPath(), "CoreApiServer-jobs");

        public Uri BaseUri { get; private set; }

        public WebApiServer(string dataFolder)
        {
            _data = dataFolder;
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(_signingKey);
            }
        }

        /// <summary>
        /// Listens on 127.0.0.1:port (a free port when 0) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUri = new Uri("http://127.0.0.1:" + port + "/");
            _listener.Prefixes.Add(BaseUri.AbsoluteUri);
            _listener.Start();
            Task.Run(AcceptLoop);
            return port;
        }

        public void Dispose()
        {
            foreach (var job in _jobs.Values)
            {
                job.Cancellation.Cancel();
            }
            _listener.Close();
        }

        private async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                var _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                reply = Route(context.Request);
            }
            catch (Exception ex)
            {
                reply = Message(500, ex.Message);
            }
            var response = context.Response;
            try
            {
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                foreach (var header in reply.Headers)
                {
                    response.Headers.Add(header.Key, header.Value);
                }
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private Reply Route(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            if (request.HttpMethod == "POST" && path.Equals("connect/token", StringComparison.OrdinalIgnoreCase))
            {
                return Token(ReadBody(request));
            }
            var api = Regex.Match(path, @"^api/v(\d+)/(.+)$", RegexOptions.IgnoreCase);
            if (!api.Success)
            {
                return Message(404, "No such route: " + path);
            }
            if (Authenticate(request.Headers["Authorization"]) == null)
            {
                return Message(401, "A valid bearer token is required.");
            }
            string version = api.Groups[1].Value;
            string route = api.Groups[2].Value;
            string method = request.HttpMethod;
            Match m;

            if (Is(method, "GET", route, @"^Authorization/Products$", out m))
                return Json(new JArray());
            if (Is(method, "GET", route, @"^UserSettings/Parsed$", out m))
                return Json(ReadData("usersettings.json"));
            if (Is(method, "GET", route, @"^Product/(\d+)$", out m))
                return FindById(ReadData("products.json"), m.Groups[1].Value, "product");
            if (Is(method, "GET", route, @"^Glossary/(\d+)$", out m))
            {
                string file = Path.Combine("glossary", m.Groups[1].Value + ".json");
                return File.Exists(Path.Combine(_data, file)) ? Json(ReadData(file)) : Message(404, "No glossary for cube " + m.Groups[1].Value);
            }
            if (Is(method, "GET", route, @"^Map/SharedCredentials$", out m))
                return Json(ReadData("sharedcredentials.json"));
            if (Is(method, "GET", route, @"^ClientPortalFeed$", out m))
                return Json(Feed(request.QueryString));
            if (Is(method, "GET", route, @"^ClientPortalFeed/(\d+)$", out m))
                return FindById(ReadData("clientportalfeed.json"), m.Groups[1].Value, "document");
            if (Is(method, "POST", route, @"^(ShaleWellModel|UCubeEM)/Queue$", out m))
                return StartJob(m.Groups[1].Value, version, ReadBody(request));
            if (Is(method, "GET", route, @"^Queue/([0-9a-fA-F-]{36})/Status$", out m))
                return WithJob(m, job => Json(job.Status()));
            if (Is(method, "GET", route, @"^Queue/([0-9a-fA-F-]{36})/Result$", out m))
                return WithJob(m, job => job.Progress < 100
                    ? Message(409, "The job has not finished.")
                    : new Reply(200, File.ReadAllBytes(job.ResultFile), "application/octet-stream"));
            if (Is(method, "POST", route, @"^Queue/([0-9a-fA-F-]{36})/Cancel$", out m))
                return WithJob(m, job =>
                {
                    job.Cancellation.Cancel();
                    return Json(job.Status());
                });
            return Message(404, "No such route: " + path);
        }

        private static bool Is(string method, string wanted, string route, string pattern, out Match match)
        {
            match = Regex.Match(route, pattern, RegexOptions.IgnoreCase);
            return method == wanted && match.Success;
        }

        // ---- sign-in ----

        /// <summary>
        /// OAuth password grant: a user of users.json with that password gets a signed JWT (HS256)
        /// carrying the claims the program reads (re_id, preferred_username, name, company).
        /// </summary>
        private Reply Token(string form)
        {
            var fields = form.Split('&').Where(p => p.Length > 0).Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Unescape(p[0]), p => p.Length > 1 ? Unescape(p[1]) : "");
            string Field(string name) => fields.TryGetValue(name, out var value) ? value : null;

            if (Field("grant_type") != "password")
                return Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
            var user = ((JArray)ReadData("users.json")).OfType<JObject>().FirstOrDefault(u =>
                string.Equals((string)u["username"], Field("username"), StringComparison.OrdinalIgnoreCase)
                && (string)u["password"] == Field("password"));
            if (user == null)
                return Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "Wrong user name or password." }, 400);

            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new JObject
            {
                ["iss"] = BaseUri.AbsoluteUri,
                ["sub"] = (string)user["reId"],
                ["re_id"] = (string)user["reId"],
                ["preferred_username"] = (string)user["username"],
                ["name"] = (string)user["name"],
                ["company"] = (string)user["company"],
                ["iat"] = now,
                ["exp"] = now + TokenLifetimeSeconds
            };
            string header = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            string payload = Base64Url(Encoding.UTF8.GetBytes(claims.ToString(Formatting.None)));
            string token = header + "." + payload + "." + Sign(header + "." + payload);
            return Json(new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = TokenLifetimeSeconds });
        }

        /// <summary>
        /// The claims of a bearer token this server signed and that has not expired; null otherwise.
        /// </summary>
        private JObject Authenticate(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                return null;
            var parts = authorization.Substring(7).Trim().Split('.');
            if (parts.Length != 3 || Sign(parts[0] + "." + parts[1]) != parts[2])
                return null;
            var claims = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[1])));
            return (long)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? claims : null;
        }

        private string Sign(string text)
        {
            using (var hmac = new HMACSHA256(_signingKey))
            {
                return Base64Url(hmac.ComputeHash(Encoding.ASCII.GetBytes(text)));
            }
        }

        private static string Base64Url(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static byte[] FromBase64Url(string text)
        {
            text = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '='));
        }

        private static string Unescape(string text) => Uri.UnescapeDataString(text.Replace('+', ' '));

        // ---- data ----

        private JToken ReadData(string file)
        {
            return JToken.Parse(File.ReadAllText(Path.Combine(_data, file)));
        }

        private static Reply FindById(JToken list, string id, string what)
        {
            var item = list.OfType<JObject>().FirstOrDefault(i => (string)i["id"] == id);
            return item != null ? Json(item) : Message(404, "No " + what + " " + id);
        }

        /// <summary>
        /// The feed entries, filtered by producesNotification, ordered by sortParams
        /// (asc:date / desc:date, on releaseDate) and cut to count.
        /// </summary>
        private JArray Feed(System.Collections.Specialized.NameValueCollection query)
        {
            IEnumerable<JObject> items = ReadData("clientportalfeed.json").OfType<JObject>();
            if (bool.TryParse(query["producesNotification"], out bool notifying))
                items = items.Where(i => ((bool?)i["producesNotification"] ?? false) == notifying);
            var sort = query.GetValues("sortParams") ?? new string[0];
            if (sort.Contains("desc:date"))
                items = items.OrderByDescending(i => (DateTime?)i["releaseDate"]);
            else if (sort.Contains("asc:date"))
                items = items.OrderBy(i => (DateTime?)i["releaseDate"]);
            if (int.TryParse(query["count"], out int count))
                items = items.Take(count);
            return new JArray(items);
        }

        private static string ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        // ---- queued jobs ----

        private Reply StartJob(string name, string version, string body)
        {
            JObject input;
            try
            {
                input = JToken.Parse(body) as JObject;
            }
            catch (JsonException)
            {
                input = null;
            }
            if (input == null)
                return Message(400, "The job input must be a JSON object.");

            var job = new Job { Id = Guid.NewGuid(), Name = name, CreationDate = DateTime.UtcNow, Input = input, Message = "Queued" };
            _jobs[job.Id] = job;
            Task.Run(() => RunJob(job));

            var reply = new Reply(200, new byte[0], "application/octet-stream");
            reply.Headers["StartedJobGUID"] = job.Id.ToString();
            reply.Headers["ResultEndpoint"] = "api/v" + version + "/Queue/{id}/Result";
            reply.Headers["CancelEndpoint"] = "api/v" + version + "/Queue/{id}/Cancel";
            return reply;
        }

        private async Task RunJob(Job job)
        {
            try
            {
                for (int step = 1; step <= JobSteps; step++)
                {
                    job.Message = "Step " + step + " of " + JobSteps;
                    await Task.Delay(JobStepMilliseconds, job.Cancellation.Token).ConfigureAwait(false);
                    if (step < JobSteps)
                        job.Progress = step * 100 / JobSteps;
                }
                Directory.CreateDirectory(JobsFolder);
                var record = new JObject
                {
                    ["job"] = job.Name,
                    ["id"] = job.Id.ToString(),
                    ["creationDate"] = job.CreationDate,
                    ["finishedDate"] = DateTime.UtcNow,
                    ["input"] = job.Input
                };
                string file = Path.Combine(JobsFolder, job.Name + "_" + job.Id + (job.Name == "UCubeEM" ? ".xlsx" : ".json"));
                if (job.Name == "UCubeEM")
                    WriteWorkbook(record, file);
                else
                    File.WriteAllText(file, record.ToString());
                job.ResultFile = file;
                job.Message = "Finished";
                job.Progress = 100;
            }
            catch (Exception ex)
            {
                job.Message = ex is OperationCanceledException ? "Cancelled" : ex.Message;
                job.Progress = -1;
            }
        }

        /// <summary>
        /// The model's workbook: a "Job" sheet of name/value rows (the job and its scalar inputs),
        /// and one sheet for each list in the input (the assets, companies, custom assets), a row
        /// an entry, objects with a header row of their property names.
        /// </summary>
        private static void WriteWorkbook(JObject record, string file)
        {
            using (var package = new ExcelPackage())
            {
                var job = package.Workbook.Worksheets.Add("Job");
                int row = 1;
                foreach (var property in record.Properties().Where(p => p.Name != "input")
                    .Concat(((JObject)record["input"]).Properties().Where(p => !(p.Value is JArray))))
                {
                    job.Cells[row, 1].Value = property.Name;
                    job.Cells[row++, 2].Value = Cell(property.Value);
                }
                foreach (var list in ((JObject)record["input"]).Properties().Where(p => p.Value is JArray))
                {
                    var sheet = package.Workbook.Worksheets.Add(list.Name);
                    var names = list.Value.OfType<JObject>().SelectMany(o => o.Properties().Select(p => p.Name)).Distinct().ToList();
                    for (int c = 0; c < names.Count; c++)
                        sheet.Cells[1, c + 1].Value = names[c];
                    row = names.Count > 0 ? 2 : 1;
                    foreach (var entry in list.Value)
                    {
                        if (entry is JObject item)
                            for (int c = 0; c < names.Count; c++)
                                sheet.Cells[row, c + 1].Value = Cell(item[names[c]]);
                        else
                            sheet.Cells[row, 1].Value = Cell(entry);
                        row++;
                    }
                }
                package.SaveAs(new FileInfo(file));
            }
        }

        private static object Cell(JToken value)
        {
            return value is JValue plain ? plain.Value : value?.ToString(Formatting.None);
        }

        private Reply WithJob(Match match, Func<Job, Reply> action)
        {
            return _jobs.TryGetValue(Guid.Parse(match.Groups[1].Value), out var job) ? action(job) : Message(404, "No such job.");
        }

        private class Job
        {
            public Guid Id;
            public string Name;
            public DateTime CreationDate;
            public JObject Input;
            public volatile int Progress;
            public volatile string Message;
            public string ResultFile;
            public readonly CancellationTokenSource Cancellation = new CancellationTokenSource();

            public JObject Status() => new JObject
            {
                ["id"] = Id.ToString(),
                ["progress"] = Progress,
                ["message"] = Message,
                ["name"] = Name,
                ["creationDate"] = CreationDate
            };
        }

        // ---- replies ----

        private class Reply
        {
            public readonly int Status;
            public readonly byte[] Body;
            public readonly string ContentType;
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();

            public Reply(int status, byte[] body, string contentType)
            {
                Status = status;
                Body = body;
                ContentType = contentType;
            }
        }

        private static Reply Json(JToken value, int status = 200)
        {
            return new Reply(status, Encoding.UTF8.GetBytes(value.ToString(Formatting.None)), "application/json; charset=utf-8");
        }

        private static Reply Message(int status, string message)
        {
            return Json(new JObject { ["message"] = message }, status);
        }
    }
}
