// Stand-in for the handheld device: the console's entry point (start the app, then one input line at a time).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Device
{
    public static class Program
    {
        const string Usage = "usage: Device.exe <app assembly (Presentation.dll)> <data folder> [app folder] [--install <other app assembly>]...";

        public static int Main(string[] args)
        {
            // --install <assembly>: another app installed on the device (e.g. the POS stand-in, stubs/Pos).
            var others = new System.Collections.Generic.List<string>();
            var rest = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--install" && i + 1 < args.Length) others.Add(Path.GetFullPath(args[++i]));
                else rest.Add(args[i]);
            }
            if (rest.Count < 2 || rest.Count > 3)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            string dataFolder = Path.GetFullPath(rest[1]);
            Directory.CreateDirectory(dataFolder);
            // The app keeps its database in the personal folder, which Mono takes from HOME when it starts:
            // so the device runs itself again with HOME set to the data folder.
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal).TrimEnd('/');
            if (home != dataFolder.TrimEnd('/')) return RunWithHome(args, dataFolder);

            using (DeviceSession device = DeviceSession.Start(rest[0], dataFolder, rest.Count > 2 ? rest[2] : null, others.ToArray()))
            {
                device.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
                Console.Write(device.Screen);
                while (true)
                {
                    Console.Write("> ");
                    string line = Console.ReadLine();
                    if (line == null || line.Trim() == "quit") break;
                    Console.Write(device.Send(line));
                }
            }
            return 0;
        }

        static int RunWithHome(string[] args, string dataFolder)
        {
            string self = Assembly.GetEntryAssembly().Location;
            bool mono = Type.GetType("Mono.Runtime") != null;
            string quoted = string.Join(" ", new[] { self }.Concat(args).Select(a => "\"" + a.Replace("\"", "\\\"") + "\"").ToArray());
            var start = new ProcessStartInfo(mono ? "mono" : self, mono ? quoted : quoted.Substring(self.Length + 3)) { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = dataFolder;
            using (Process p = Process.Start(start))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
