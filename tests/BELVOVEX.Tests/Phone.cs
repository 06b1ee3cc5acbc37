using System;
using System.Diagnostics;
using System.IO;

namespace BELVOVEX.Tests
{
    /// <summary>
    /// Runs the launcher (stubs/Device) as a user would: types the commands and returns all that
    /// the phone printed. Each phone keeps its own files folder, so a saved login lasts from one
    /// run to the next.
    /// </summary>
    public class Phone
    {
        public string Files { get; } = Directory.CreateTempSubdirectory("belvovex-").FullName;

        /// <summary>WSACCT_DATA; by default this phone's own copy of the shipped wsacct.xml.</summary>
        public string Data { get; set; }

        public Phone()
        {
            Data = CopyOfShippedData(Files);
        }

        /// <summary>Copies the shipped wsacct.xml into folder, so that new members are written there.</summary>
        public static string CopyOfShippedData(string folder)
        {
            string data = Path.Combine(folder, "wsacct.xml");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "wsacct.xml"), data);
            return data;
        }

        /// <summary>FACEBOOK_URL; by default a port of this machine where nothing answers.</summary>
        public string FacebookUrl { get; set; } = "http://127.0.0.1:9";

        public string Run(string commands, string link = null)
        {
            var info = Info("Device.dll", link ?? "");
            info.Environment["ANDROID_FILES"] = Files;
            info.Environment["FACEBOOK_URL"] = FacebookUrl;
            info.Environment["WSACCT_DATA"] = Data;
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
                process.StandardInput.Close();
                if (!process.WaitForExit(60000)) process.Kill();
                return output.Result;
            }
        }

        /// <summary>Starts a program built beside the tests and waits for its first line.</summary>
        public static Process Start(string program, string arguments)
        {
            var process = Process.Start(Info(program, arguments));
            process.StandardOutput.ReadLine();
            return process;
        }

        static ProcessStartInfo Info(string program, string arguments)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, program));
            foreach (var argument in arguments.Split(' ', StringSplitOptions.RemoveEmptyEntries)) info.ArgumentList.Add(argument);
            return info;
        }
    }
}
