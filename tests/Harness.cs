using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;
using Xunit;

namespace Tests
{
    /// <summary>The Gift server stand-in on a free loopback port, for one test class.</summary>
    public sealed class GiftServer : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// Reader threads append to this buffer from both output streams, so every read and write
        /// takes its lock.
        /// </summary>
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// The URL is always a loopback address with the port chosen at startup.
        /// </summary>
        public readonly string Url;

        /// <summary>
        /// xUnit uses this constructor for class fixtures. The empty config argument leaves only
        /// the port on the command line.
        /// </summary>
        public GiftServer() : this("") { }

        internal GiftServer(string config)
        {
            int port = Player.FreePort();
            Url = "http://127.0.0.1:" + port;
            process = Start("GiftServer.dll", port + " " + config, null, output);
            // Waits up to 100 × 50 ms = 5 s for the word "listening" in the output. If it never
            // appears, the constructor returns anyway.
            for (int i = 0; i < 100 && !Output.Contains("listening"); i++) System.Threading.Thread.Sleep(50);
        }

        public string Output { get { lock (output) return output.ToString(); } }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that case
            // is ignored.
            try { process.Kill(); } catch (InvalidOperationException) { }
        }

        /// <summary>
        /// CallerFilePath supplies the compile-time path of this source file. Two parent steps go
        /// from tests/Harness.cs to the repository root, which is also the child's working
        /// directory.
        /// </summary>
        internal static string RepoRoot([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(here));
        }

        internal static Process Start(string dll, string args, IDictionary<string, string> env, StringBuilder output)
        {
            // The DLL is taken from the test output folder and quoted so that a path with spaces
            // stays one argument.
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = RepoRoot(),
            };
            if (env != null) foreach (var pair in env) info.Environment[pair.Key] = pair.Value;
            var process = new Process { StartInfo = info };
            // A null Data marks the end of a stream and is skipped. Both streams share one
            // handler, so their lines interleave in arrival order.
            DataReceivedEventHandler append = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            process.OutputDataReceived += append;
            process.ErrorDataReceived += append;
            process.Start();
            // Asynchronous reading can start only after Start. Without it, the redirected pipes
            // would be left unread.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }
    }

    /// <summary>Runs the Player with commands on standard input, as a person would, and returns what it printed.</summary>
    public static class Player
    {
        public static string Run(string commands, string serverUrl = null, string conversion = null,
            string prefs = null, string scene = null, string androidData = null)
        {
            // With no server given, the Player gets a port picked free where nothing listens, so
            // its login fails.
            serverUrl = serverUrl ?? "http://127.0.0.1:" + FreePort();
            var env = new Dictionary<string, string> { ["GIFT_SERVER_URL"] = serverUrl };
            if (conversion != null) env["APPSFLYER_CONVERSION"] = "{\"af_status\":\"" + conversion + "\"}";
            string args = "--prefs \"" + (prefs ?? NewPrefs()) + "\"" + (scene != null ? " --scene " + scene : "")
                + (androidData != null ? " --android-data \"" + androidData + "\"" : "");
            var output = new StringBuilder();
            var process = GiftServer.Start("Player.dll", args, env, output);
            // Semicolons become newlines, and "quit" is added so the Player stops after the
            // script. Closing stdin ends its input.
            process.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
            process.StandardInput.Close();
            // The first wait fails the test after 120 s. The untimed second wait returns once the
            // asynchronous output handlers have finished, so the returned text is complete.
            Assert.True(process.WaitForExit(120000), "the Player did not stop");
            process.WaitForExit();
            return output.ToString();
        }

        public static int FreePort()
        {
            // Port 0 makes the system choose a free port. The listener is stopped so that a child
            // process can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A new PlayerPrefs file, holding the given JSON entries if any.</summary>
        public static string NewPrefs(string entries = null)
        {
            string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            // With no entries, the file is not created and only the path is returned.
            if (entries != null) File.WriteAllText(prefs, "{" + entries + "}");
            return prefs;
        }

        /// <summary>What each `show` printed, in order.</summary>
        public static List<string> Screens(string output) => output.Split("> show\n").Skip(1)
            .Select(s => s.IndexOf("\n> ", StringComparison.Ordinal) is int end && end >= 0 ? s.Substring(0, end) : s).ToList();

        /// <summary>
        /// The part is escaped so it matches literally. Matches don't overlap, so "aa" counts once
        /// in "aaa".
        /// </summary>
        public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        /// <summary>A copy of the Android side's answers (stubs/Android/Data) in a temp folder, without the file of `leaveOut`.</summary>
        public static string CopyAnswers(string leaveOut = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "android-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Files are copied flat from stubs/Android/Data under the repository root; subfolders
            // are not copied.
            foreach (string file in Directory.GetFiles(Path.Combine(GiftServer.RepoRoot(), "stubs", "Android", "Data")))
                if (Path.GetFileName(file) != leaveOut + ".json") File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            return dir;
        }

        /// <summary>Changes one answer file of such a copy.</summary>
        public static void EditAnswer(string dir, string method, Action<JsonData> change)
        {
            string file = Path.Combine(dir, method + ".json");
            // The whole file is parsed, changed in place by the callback, and written back with
            // ToJson.
            JsonData data = JsonMapper.ToObject(File.ReadAllText(file));
            change(data);
            File.WriteAllText(file, data.ToJson());
        }

        /// <summary>What the last `show` printed.</summary>
        public static string LastShow(string output)
        {
            int at = output.LastIndexOf("> show", StringComparison.Ordinal);
            // The result starts at the "> show" echo itself and runs to the end of the output,
            // including any later commands. With no show it is empty.
            return at < 0 ? "" : output.Substring(at);
        }
    }
}
