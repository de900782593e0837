using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs the game as a user would: the server stand-in (stubs/Server) and the player (stubs/Player)
    /// as processes, the player fed one command a line. Each run is a new player with its own storage.
    /// </summary>
    public static class Play
    {
        private static readonly Dictionary<string, Process> Servers = new Dictionary<string, Process>();
        private static readonly Dictionary<string, int> Ports = new Dictionary<string, int>();
        private static readonly Dictionary<string, System.Text.StringBuilder> Logs = new Dictionary<string, System.Text.StringBuilder>();

        static Play()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                lock (Servers)
                    foreach (var p in Servers.Values)
                        try { p.Kill(); } catch (Exception) { }
            };
        }

        private static string Bin(string project)
        {
            // tests/Game.Tests/bin/<Configuration>/net10.0/ -> stubs/<project>/bin/<Configuration>/net10.0/
            var dir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var root = dir.Parent.Parent.Parent.Parent.Parent.FullName;
            return Path.Combine(root, "stubs", project, "bin", dir.Parent.Name, dir.Name, project + ".dll");
        }

        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint) l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>The server stand-in for these settings (environment variables), started once.</summary>
        public static string Server(params (string, string)[] env)
        {
            var key = string.Join(";", env.Select(e => e.Item1 + "=" + e.Item2));
            lock (Servers)
            {
                // A port that FreePort gave back may be taken by another socket before the server binds it:
                // the server then exits, and it is started again on another port.
                for (var attempt = 0; !Servers.ContainsKey(key); attempt++)
                {
                    var port = FreePort();
                    var info = new ProcessStartInfo("dotnet", "\"" + Bin("Server") + "\" " + port)
                    {
                        RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
                    };
                    foreach (var (name, value) in env)
                        info.Environment[name] = value;
                    var process = Process.Start(info);
                    var log = new System.Text.StringBuilder();
                    process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
                    process.ErrorDataReceived += (s, e) => { };
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    if (!WaitUntilUp(port, process))
                    {
                        if (attempt == 3)
                            throw new InvalidOperationException("the server stand-in exited at start");
                        continue;
                    }
                    Logs["http://127.0.0.1:" + port] = log;
                    Servers[key] = process;
                    Ports[key] = port;
                }
                return "http://127.0.0.1:" + Ports[key];
            }
        }

        private static bool WaitUntilUp(int port, Process process)
        {
            using (var http = new HttpClient())
            {
                for (var i = 0; i < 600; i++)
                {
                    try
                    {
                        http.GetStringAsync("http://127.0.0.1:" + port + "/time").Wait();
                        return true;
                    }
                    catch (Exception)
                    {
                        if (process.HasExited)
                            return false;
                        Thread.Sleep(100);
                    }
                }
            }
            process.Kill();
            throw new TimeoutException("the server stand-in did not start");
        }

        /// <summary>What the server at url printed so far: one "rpc <names> <body>" line per batch it received (from every test using it).</summary>
        public static string ServerLog(string url)
        {
            System.Text.StringBuilder log;
            lock (Servers) log = Logs[url];
            lock (log) return log.ToString();
        }

        /// <summary>Runs a new player against the server at url with these commands; returns what it printed.</summary>
        public static string Run(string url, params string[] commands)
        {
            var data = TempDir();
            try
            {
                return RunIn(data, url, commands);
            }
            finally
            {
                try { Directory.Delete(data, true); } catch (Exception) { }
            }
        }

        /// <summary>The dumps of a run's output, in order, each with the active objects' lines only.</summary>
        public static string[] Dumps(string output)
        {
            return output.Split("Main Camera\n").Skip(1)
                .Select(d => string.Join("\n", d.Split('\n').Where(l => !l.Contains("(inactive)"))))
                .ToArray();
        }

        /// <summary>A copy of the server stand-in's data folder to change for one test (GAME_SERVER_DATA).</summary>
        public static string DataCopy()
        {
            var from = Path.Combine(Path.GetDirectoryName(Bin("Server")), "data");
            var to = Path.Combine(Path.GetTempPath(), "game-test-data-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return to;
        }

        /// <summary>A GET on the server stand-in (e.g. "/push/stop"), for a step the server's side takes.</summary>
        public static void Get(string url, string path)
        {
            using (var http = new HttpClient())
                http.GetStringAsync(url + path).Wait();
        }

        /// <summary>
        /// A new player kept running, fed commands step by step, so a test can act between steps.
        /// </summary>
        public sealed class Session : IDisposable
        {
            private readonly Process _process;
            private readonly string _data;
            private int _step;

            public Session(string url)
            {
                _data = TempDir();
                _process = StartPlayer(url, _data);
            }

            /// <summary>Runs the commands; returns what the player printed for them.</summary>
            public string Do(params string[] commands)
            {
                // The player answers an unknown command with "unknown command: <it>": that line ends the step.
                var mark = "step" + ++_step;
                foreach (var c in commands)
                    _process.StandardInput.WriteLine(c);
                _process.StandardInput.WriteLine(mark);
                _process.StandardInput.Flush();
                var output = new System.Text.StringBuilder();
                while (true)
                {
                    var read = _process.StandardOutput.ReadLineAsync();
                    if (!read.Wait(180000)) throw new TimeoutException("the player did not finish a step");
                    if (read.Result == null || read.Result == "unknown command: " + mark) return output.ToString();
                    output.AppendLine(read.Result);
                }
            }

            public void Dispose()
            {
                try { _process.Kill(); } catch (Exception) { }
                _process.Dispose();
                try { Directory.Delete(_data, true); } catch (Exception) { }
            }
        }

        /// <summary>As Run, keeping the player's storage in the folder data (a rerun is the same player).</summary>
        public static string RunIn(string data, string url, params string[] commands)
        {
            using (var process = StartPlayer(url, data))
            {
                foreach (var c in commands)
                    process.StandardInput.WriteLine(c);
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(180000))
                {
                    process.Kill();
                    throw new TimeoutException("the player did not finish");
                }
                return output.Result;
            }
        }

        private static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The player against the server at url, its storage in data, fed through standard input.</summary>
        private static Process StartPlayer(string url, string data)
        {
            var info = new ProcessStartInfo("dotnet", "\"" + Bin("Player") + "\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                UseShellExecute = false
            };
            info.Environment["GAME_SERVER_URL"] = url;
            info.Environment["GAME_DATA_DIR"] = data;
            info.Environment["PLAYER_FRAME_MS"] = "4";
            var process = Process.Start(info);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            return process;
        }
    }
}
