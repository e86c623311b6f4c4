// Stand-in for the product's web server: console start "WebServer <folder> <port>", bound to 127.0.0.1 only.
using System;
using System.Threading;

namespace WebServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[1], out int Port))
            {
                Console.Error.WriteLine("Aufruf: WebServer <Ordner> <Port>   (Port 0 = freier Port)");
                return 1;
            }
            var Server = new CStandInWebServer();
            Server.Start(args[0], Port);
            Console.WriteLine("WebServer-Stand-in: " + Server.BaseUrl + " -> " + Server.Folder);

            // Runs until Ctrl+C or SIGTERM.
            var Ende = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; Ende.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Ende.Set();
            Ende.Wait();
            Server.Stop();
            return 0;
        }
    }
}
