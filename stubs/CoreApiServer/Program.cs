// Stand-in for the web API and its sign-in (see WebApiServer).
// Usage: CoreApiServer.exe [port] [data folder]; port 5080 and the data folder beside the exe by default.
using System;
using System.IO;

namespace CoreApiServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : WebApiServer.DefaultPort;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            var server = new WebApiServer(data);
            port = server.Start(port);
            Console.WriteLine("Web API listening on http://127.0.0.1:" + port + "/");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
