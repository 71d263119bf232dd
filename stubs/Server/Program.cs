// Stand-in of the game's server: state in memory, for local runs and tests.
using System;
using System.Globalization;
using System.Threading;

namespace ServerStandIn
{
    internal static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8787;
            var exit = new ManualResetEventSlim();
            using (new CrewServer(port))
            {
                // Runs until Ctrl+C or a termination signal, also in the background.
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; exit.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => exit.Set();
                Console.WriteLine("Server stand-in listening on http://127.0.0.1:" + port);
                exit.Wait();
            }
            return 0;
        }
    }
}
