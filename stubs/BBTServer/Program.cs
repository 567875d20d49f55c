// Stand-in for the lesson/resource server: starts the service and the file server, and runs until stopped (Ctrl+C or kill).
using System;
using System.IO;
using System.Threading;

namespace BBTServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : Server.DefaultPort;
            string dataDir = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BBTServer", "data");
            using (Server server = Server.Start(port, dataDir))
            {
                Console.WriteLine("BBTServer: service " + server.ServiceUrl + ", files " + server.FilesUrl + ", data " + Path.GetFullPath(dataDir));
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
