using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Game.Tests
{
    // The game as a player meets it: the host (`dotnet Host.dll`, as `dotnet run --project host` starts it, with its
    // server stand-in) run in a folder of its own, the player's steps on its standard input, its output read back.
    // One game a process, as Unity runs one: the game's code keeps its state in statics.
    public sealed class GamePlay
    {
        public readonly string Folder;
        public string Output { get; private set; }

        public GamePlay(string folder = null)
        {
            // A fresh folder unless one is passed in. Passing one lets a later game see the files
            // an earlier game left there.
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        // The scene the host starts, its argument (EditorRoom...); none: the start scene.
        public string Scene { get; set; }

        public string RunFolder
        {
            get { return Path.Combine(Folder, "run"); }
        }

        // Runs the game from its start through the steps, until the input ends and the game settles.
        public GamePlay Play(params string[] steps)
        {
            // The host path comes from the referenced assembly, so the process runs the build the
            // tests compile against.
            var host = typeof(Host.Program).Assembly.Location;
            // The path is quoted in case it contains spaces.
            var start = new ProcessStartInfo("dotnet", "\"" + host + "\"" + (Scene == null ? "" : " " + Scene))
            {
                WorkingDirectory = Folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8
            };
            var output = new StringBuilder();
            using (var process = Process.Start(start))
            {
                // Both handlers run on pool threads and share one buffer, hence the lock. The
                // order of lines between stdout and stderr is not kept.
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Always sent first, so Tree(1) is the state after start, before any step. A
                // step's own "tree" is Tree(2) or later.
                process.StandardInput.WriteLine("tree");
                foreach (var step in steps)
                {
                    process.StandardInput.WriteLine(step);
                }
                // Closing stdin ends the steps. The host is expected to settle and exit then.
                process.StandardInput.Close();
                // Gives up after 180 seconds and kills the host together with its child processes.
                if (!process.WaitForExit(180000))
                {
                    process.Kill(true);
                }
                // The overload without a timeout also waits until the redirected output has been
                // fully read, so Output is complete.
                process.WaitForExit();
            }
            lock (output)
            {
                Output = output.ToString();
            }
            return this;
        }

        // What the game printed after the given step (the n-th one of that text), until the next step.
        public string After(string step, int n = 1)
        {
            // The host echoes each step it takes as "> step" on a line of its own.
            var marker = "> " + step + Environment.NewLine;
            var at = -1;
            for (int i = 0; i < n; i++)
            {
                // Searching from at + 1 moves on to the next occurrence. For n = 2 it finds the
                // second.
                at = Output.IndexOf(marker, at + 1, StringComparison.Ordinal);
                Assert.True(at >= 0, "the host never took the step " + step);
            }
            at += marker.Length;
            // The text ends at the next echoed step, or at the end of the output if there is none.
            var end = Output.IndexOf(Environment.NewLine + "> ", at, StringComparison.Ordinal);
            return end < 0 ? Output.Substring(at) : Output.Substring(at, end - at);
        }

        // The paths of the n-th `tree` the host printed (see Paths).
        public List<string> Tree(int n = 1)
        {
            return Paths(After("tree", n));
        }

        // The lines of a `tree` the host printed after a step: each object's path of names, with its texts.
        public static List<string> Paths(string tree)
        {
            var paths = new List<string>();
            var stack = new List<string>();
            foreach (var line in tree.Split('\n').Select(l => l.TrimEnd('\r')))
            {
                // Two spaces of indent make one level: "    value" has depth 2.
                var depth = (line.Length - line.TrimStart(' ').Length) / 2;
                // Blank lines are skipped, and so are lines more than one level below the current
                // path, which have no parent.
                if (line.Trim().Length == 0 || depth > stack.Count)
                {
                    continue;
                }
                stack.RemoveRange(depth, stack.Count - depth);
                var name = line.Trim();
                // Texts start at a space followed by a quote, so names with plain spaces such as
                // "GUI Foreground" stay whole.
                var quote = name.IndexOf(" \"", StringComparison.Ordinal);
                stack.Add(quote < 0 ? name : name.Substring(0, quote));
                // Example: "GUI", "  GUI Foreground", "    value \"9/10\"" gives the path GUI/GUI
                // Foreground/value "9/10".
                paths.Add(string.Join("/", stack) + (quote < 0 ? "" : name.Substring(quote)));
            }
            return paths;
        }
    }
}
