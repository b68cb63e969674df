using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace GoldMind.Tests
{
    /// <summary>
    /// The stand-in phone run as its own process with the app, its isolated storage in a folder
    /// of the test's, and the server stand-in running.
    /// </summary>
    internal sealed class PhoneSession : IDisposable
    {
        private static readonly TimeSpan Bound = TimeSpan.FromSeconds(90);

        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();
        private int _read;
        private bool _ended;

        /// <summary>
        /// Without a network, or without the server, the phone runs in a network namespace of its
        /// own (unshare -n); without the server, a veth pair there is up, so the network is.
        /// </summary>
        internal PhoneSession(string storage, string argument = null, bool network = true, bool server = true)
        {
            Server.Start();
            var start = new ProcessStartInfo(network && server ? "dotnet" : "unshare")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            if (!network || !server)
            {
                start.ArgumentList.Add("-n");
                if (network)
                {
                    start.ArgumentList.Add("sh");
                    start.ArgumentList.Add("-c");
                    start.ArgumentList.Add("ip link add veth0 type veth peer name veth1 && ip link set veth0 up"
                                           + " && ip link set veth1 up && ip link set lo up && exec \"$0\" \"$@\"");
                }
                start.ArgumentList.Add("dotnet");
            }
            start.ArgumentList.Add("exec");
            start.ArgumentList.Add(typeof(PhoneDevice.Program).Assembly.Location);
            if (argument != null)
                start.ArgumentList.Add(argument);
            start.Environment["XDG_DATA_HOME"] = storage;
            _process = Process.Start(start);
            _process.OutputDataReceived += (sender, e) =>
            {
                lock (_lines)
                {
                    if (e.Data == null)
                        _ended = true;
                    else
                        _lines.Add(e.Data);
                    Monitor.PulseAll(_lines);
                }
            };
            _process.BeginOutputReadLine();
        }

        internal static string NewStorage()
        {
            return Path.Combine(Path.GetTempPath(), "GoldMind.Tests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// What the phone printed for the command, up to its "ok".
        /// </summary>
        internal string Send(string command)
        {
            _process.StandardInput.WriteLine(command);
            return ReadUntil(line => line == "ok");
        }

        /// <summary>
        /// Sends a command that ends the app, and returns the rest of what the phone printed.
        /// </summary>
        internal string End(string command)
        {
            _process.StandardInput.WriteLine(command);
            return Exit();
        }

        /// <summary>
        /// Shows the screen, which the phone gives once the replies to the app's start have run,
        /// checks that it holds the text, and returns it.
        /// </summary>
        internal string WaitForScreen(string text)
        {
            return WaitForScreen(screen => screen.Contains(text), text);
        }

        /// <summary>
        /// Shows MainPage, checking that all 14 currencies have answered and the progress bar
        /// stopped.
        /// </summary>
        internal string WaitForLoad()
        {
            return WaitForScreen(screen => screen.Contains("performanceProgressBar1: stopped")
                                           && Items(screen, "CurrencySetting").Count == 14, "the load's end");
        }

        private string WaitForScreen(Func<string, bool> shown, string what)
        {
            string screen = Send("screen");
            Assert.True(shown(screen), "The screen does not show " + what + ":\n" + screen);
            return screen;
        }

        /// <summary>
        /// The text of the element with that x:Name on a screen.
        /// </summary>
        internal static string Value(string screen, string name)
        {
            Match match = Regex.Match(screen, @"^\d+ \w+ " + name + @"(?: \(focus\))?: (.*)$", RegexOptions.Multiline);
            if (!match.Success)
                throw new ArgumentException("No " + name + " on the screen:\n" + screen);
            return match.Groups[1].Value.TrimEnd('\r');
        }

        /// <summary>
        /// The items of the list with that x:Name on a screen, the selected one marked "* ".
        /// </summary>
        internal static List<string> Items(string screen, string name)
        {
            var items = new List<string>();
            string[] lines = screen.Replace("\r", "").Split('\n');
            int i = Array.FindIndex(lines, line => Regex.IsMatch(line, @"^\d+ ListBox" + (name.Length > 0 ? " " + name : "") + "( |$)")) + 1;
            for (; i > 0 && i < lines.Length && lines[i].StartsWith("    "); i++)
                items.Add(lines[i].Trim());
            return items;
        }

        /// <summary>
        /// Reads what the phone prints until a line fits; throws if the phone ends first or takes
        /// too long.
        /// </summary>
        private string ReadUntil(Func<string, bool> last)
        {
            var text = new StringBuilder();
            DateTime deadline = DateTime.UtcNow + Bound;
            lock (_lines)
            {
                while (true)
                {
                    while (_read < _lines.Count)
                    {
                        string line = _lines[_read++];
                        text.AppendLine(line);
                        if (last(line))
                            return text.ToString();
                    }
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (_ended || left <= TimeSpan.Zero)
                        throw new TimeoutException("The phone ended or took too long:\n" + text);
                    Monitor.Wait(_lines, left);
                }
            }
        }

        /// <summary>
        /// Waits for the phone to end, and returns the rest of what it printed.
        /// </summary>
        internal string Exit()
        {
            Assert.True(_process.WaitForExit((int)Bound.TotalMilliseconds), "The phone did not end.");
            _process.WaitForExit();
            lock (_lines)
            {
                string rest = string.Join("\n", _lines.GetRange(_read, _lines.Count - _read));
                _read = _lines.Count;
                return rest;
            }
        }

        internal int ExitCodeOnceEnded()
        {
            Exit();
            return _process.ExitCode;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
        }
    }
}
