/*
 * Helpers that run the real program end to end against a server on loopback. NewFolder copies the
 * program and the JSON library into a new temp folder, and Run starts the program there under mono
 * with the stubs folder first on PATH and returns its standard output. FreeUrl picks a port. Sync
 * starts the in-memory Server on that port, runs the program against it, then stops the server and
 * deletes the folder. Value reads back one field of an agent after a run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using VsaServer;

namespace VSAOrgCFieldToMach.Tests
{
    // Runs the built program as a child process, in a folder of its own, as the README starts it.
    public static class ProgramRun
    {
        public static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "vsa-run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The program's executable is found through the assembly of one of its types, so the
            // test project must reference it; Newtonsoft.Json is copied beside it because the
            // program loads it from its own folder.
            var exe = typeof(CoreVars).Assembly.Location;
            foreach (var file in new[] { exe, typeof(Newtonsoft.Json.JsonConvert).Assembly.Location })
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            return dir;
        }

        public static string Run(string dir, params string[] args)
        {
            var stubs = typeof(ProgramRun).Assembly.Location;
            // Walks up from the test assembly's path until a folder holding stubs/cmd is found; if
            // no parent has one, the path becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(stubs, "stubs", "cmd")))
                stubs = Path.GetDirectoryName(stubs);
            // Each argument is wrapped in double quotes so a value with spaces stays one argument.
            var start = new ProcessStartInfo("mono", "VSAOrgCFieldToMach.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = dir,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // The stubs folder goes ahead of the inherited PATH, with the Unix separator, so a
            // command the program starts, such as cmd, is taken from stubs.
            start.EnvironmentVariables["PATH"] = Path.Combine(stubs, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");
            // Mono's IO mapping makes file paths ignore case and treat backslashes as folder
            // separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Fixed machine and user names, which StartTests expects to find in the log.
            start.EnvironmentVariables["COMPUTERNAME"] = "TESTBOX";
            start.EnvironmentVariables["USERNAME"] = "tester";
            using (var process = Process.Start(start))
            {
                // Output is read while the process runs so a full pipe cannot stall it; after
                // 300000 ms (five minutes) the process is killed, and Result then waits for the
                // read to finish.
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(300000))
                    process.Kill();
                return output.Result;
            }
        }

        public static string FreeUrl()
        {
            // Port 0 lets the system choose a free port; the probe is stopped so the server can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return url;
        }

        // Hosts the VSA stand-in on a free loopback port and runs the program against it.
        public static string Sync(VsaData data, string password, params string[] more)
        {
            var url = FreeUrl();
            var server = new Server(data);
            // HttpListener needs a prefix that ends with a slash; the program itself gets the URL
            // without it.
            server.Start(url + "/");
            var dir = NewFolder();
            try
            {
                // The password is passed apart from data.Password so a test can sign in with a
                // wrong one.
                return Run(dir, new[] { "-url", url, "-user", data.User, "-password", password }.Concat(more).ToArray());
            }
            finally
            {
                server.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Gives null when the agent has no field of that name.
        /// </summary>
        public static string Value(this Agent agent, string name) =>
            agent.CustomFields.FirstOrDefault(f => f.FieldName == name)?.FieldValue;
    }
}
