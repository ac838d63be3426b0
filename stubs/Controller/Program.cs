// Stand-in for the controller device: command line entry point.
// Usage: Controller.exe --port N --sd FOLDER [--no-ident]
using System;
using System.Threading;

namespace DalteLin.Controller
{
    class Program
    {
        static int Main(string[] args)
        {
            int port = -1;
            string sd = null;
            bool ident = true;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--sd" && i + 1 < args.Length) sd = args[++i];
                else if (args[i] == "--no-ident") ident = false;
                else
                {
                    Console.Error.WriteLine("unknown argument: " + args[i]);
                    return 2;
                }
            }
            if (port < 0 || sd == null)
            {
                Console.Error.WriteLine("usage: Controller.exe --port N --sd FOLDER [--no-ident]");
                return 2;
            }
            Device device = new Device(sd);
            int bound = device.Listen(port, ident);
            Console.WriteLine("Controller stand-in listening on 127.0.0.1:" + bound + " (SD folder " + device.SdFolder + (ident ? "" : ", no identification request") + ")");
            Console.Out.Flush();
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
