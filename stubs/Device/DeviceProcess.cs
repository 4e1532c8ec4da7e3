// Stand-in for the handheld device: the device console run as its own process, driven line by line (for tests).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Device
{
    /// <summary>
    /// Runs Device.exe as the device starts the app (its own process, HOME set to the data folder) and drives it:
    /// Send writes one input line and returns the screen printed for it.
    /// </summary>
    public class DeviceProcess : IDisposable
    {
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        readonly StringBuilder errors = new StringBuilder();
        bool exited;

        DeviceProcess(Process process)
        {
            this.process = process;
            Timeout = TimeSpan.FromMinutes(3);
            var reader = new Thread(Read) { IsBackground = true };
            reader.Start();
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
            process.BeginErrorReadLine();
        }

        public TimeSpan Timeout { get; set; }
        /// <summary>The last screen printed.</summary>
        public string Screen { get; private set; }
        /// <summary>What the device wrote to its error output.</summary>
        public string ErrorOutput { get { lock (errors) return errors.ToString(); } }

        /// <summary>Starts the device (Device.exe beside this assembly) with the app and its data folder, and waits for the first screen.</summary>
        public static DeviceProcess Start(string appAssemblyPath, string dataFolder)
        {
            string exe = typeof(DeviceProcess).Assembly.Location;
            Directory.CreateDirectory(dataFolder);
            bool mono = Type.GetType("Mono.Runtime") != null;
            string args = "\"" + Path.GetFullPath(appAssemblyPath) + "\" \"" + Path.GetFullPath(dataFolder) + "\"";
            var start = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["HOME"] = Path.GetFullPath(dataFolder);
            var device = new DeviceProcess(Process.Start(start));
            device.Screen = device.NextScreen();
            return device;
        }

        /// <summary>Sends one input line and returns the screen printed once the app is idle.</summary>
        public string Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            Screen = NextScreen();
            return Screen;
        }

        void Read()
        {
            var buffer = new char[4096];
            int n;
            while ((n = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (output)
                {
                    output.Append(buffer, 0, n);
                    Monitor.PulseAll(output);
                }
            }
            lock (output) { exited = true; Monitor.PulseAll(output); }
        }

        string NextScreen()
        {
            lock (output)
            {
                DateTime end = DateTime.UtcNow + Timeout;
                while (!EndsWithPrompt() && !exited)
                {
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) throw new TimeoutException("The device printed no screen within " + Timeout + ":\n" + output + ErrorOutput);
                    Monitor.Wait(output, left);
                }
                string text = output.ToString();
                output.Clear();
                if (text.EndsWith("> ")) text = text.Substring(0, text.Length - 2);
                if (exited && text.Length == 0) throw new InvalidOperationException("The device stopped:\n" + ErrorOutput);
                return text;
            }
        }

        bool EndsWithPrompt()
        {
            int len = output.Length;
            if (len < 2 || output[len - 1] != ' ' || output[len - 2] != '>') return false;
            return len == 2 || output[len - 3] == '\n';
        }

        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                {
                    process.StandardInput.WriteLine("quit");
                    process.StandardInput.Close();
                    if (!process.WaitForExit(10000)) process.Kill();
                }
            }
            finally { process.Dispose(); }
        }
    }
}
