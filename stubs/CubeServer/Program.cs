// Stand-in for the cube data server the program logs in to (see DataServer).
// Usage: CubeServer.exe [port] [data folder]; port 7420 and the CubeData folder beside the exe by default.
using System;
using System.IO;

namespace CubeServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DataServer.DefaultPort;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData");
            var server = new DataServer(data);
            port = server.Start(port);
            Console.WriteLine("Cube server listening on 127.0.0.1:" + port);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
