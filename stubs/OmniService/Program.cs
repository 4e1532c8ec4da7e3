// Stand-in for the back-office web service: the console program, `OmniService.exe <port> [data.json]`.
using System;
using System.Threading;

namespace OmniService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: OmniService.exe <port> [data.json]");
                return 2;
            }
            var service = new Service(port, args.Length > 1 ? args[1] : null);
            service.Start();
            Console.WriteLine("OmniService listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
