/*
 * Runs two Python scripts from the nearest stubs folder as child processes, one per port, unless
 * something already answers on that port. Tests read back what a server received with Received,
 * passing one of the constants. Dispose kills only the processes this instance started.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Starts the SMS and enterprise WeChat stand-ins of stubs/ on the ports appsettings.json names (unless one already listens there).
    /// </summary>
    public class StubServers : IDisposable
    {
        public const string Sms = "http://127.0.0.1:5186";
        public const string WeChat = "http://127.0.0.1:5081";

        /// <summary>
        /// An entry is null when its port was already in use, hence the ?. in Dispose.
        /// </summary>
        private readonly Process[] processes;

        public StubServers()
        {
            processes = new[] { Start("sms_server.py", 5186), Start("EnterpriseWeChat/server.py", 5081) };
        }

        private static Process Start(string file, int port)
        {
            // A server that already listens is reused, and nothing is started for it.
            if (Listens(port))
            {
                return null;
            }
            var dir = AppContext.BaseDirectory;
            // Walks up from the test binaries' folder to the first folder holding stubs; at the
            // root, GetDirectoryName returns null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            var process = Process.Start(new ProcessStartInfo("python3", Path.Combine(dir, "stubs", file) + " " + port) { UseShellExecute = false });
            // Polls for up to 50 × 100 ms = 5 s and returns the process even if the port never
            // opened.
            for (var i = 0; i < 50 && !Listens(port); i++)
            {
                Thread.Sleep(100);
            }
            return process;
        }

        private static bool Listens(int port)
        {
            try
            {
                // A completed connection means something listens; a refused connection raises
                // SocketException and gives false.
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// What a stand-in has kept.
        /// </summary>
        public static JArray Received(string server)
        {
            using (var client = new HttpClient())
            {
                // GETs /received on the given base URL and parses the body as a JSON array.
                return JArray.Parse(client.GetStringAsync(server + "/received").Result);
            }
        }

        public void Dispose()
        {
            foreach (var process in processes)
            {
                process?.Kill();
            }
        }
    }
}
