/*
 * Runs CleanUp.exe under mono as a child process, with TMPDIR and XDG_CONFIG_HOME pointed at a
 * fresh folder for each test instance, and checks which leftover files it removes. Each test
 * creates its files through Make, runs the process once through Run, then checks the exit code,
 * the files and the output. Dispose deletes the whole folder afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // CleanUp, run as its users run it: CleanUp.exe under mono, with the temp folder and the
    // application-data folder pointed at a fresh place (TMPDIR, XDG_CONFIG_HOME).
    public class CleanUpTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix keeps concurrent or repeated test runs from sharing files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "cleanup-" + Guid.NewGuid().ToString("N"));
        readonly string tmp, data;

        public CleanUpTests()
        {
            tmp = Directory.CreateDirectory(Path.Combine(root, "tmp")).FullName;
            // Only the path is built here; the folder exists only once Make puts a file in it, so
            // the empty test runs with no data folder at all.
            data = Path.Combine(root, "config", "BizFAX");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        Process Run()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CleanUp.exe");
            // The path is quoted so a base directory containing spaces still reaches mono as one
            // argument. Standard output is redirected so the quiet case can read it.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["TMPDIR"] = tmp;
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(root, "config");
            var p = Process.Start(psi);
            // This waits at most 60 seconds; ExitCode throws if the process has not exited by
            // then.
            p.WaitForExit(60000);
            return p;
        }

        string Make(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, "x");
            return path;
        }

        [Fact]
        public void DeletesTheLeftOverWorkFilesAndKeepsTheRest()
        {
            // Matching is by exact name or pattern: "now" goes but "nowhere" stays, _address.txt
            // goes but _address.csv stays, and bfsct.bfs goes from temp while other.bfs stays.
            var gone = new[] {
                Make(tmp, "bfsct.bfs"), Make(data, "_1address2.txt"), Make(data, "_address.txt"),
                Make(data, "now"), Make(data, "proc1"), Make(data, "process.log") };
            var kept = new[] { Make(data, "address.txt"), Make(data, "_address.csv"), Make(data, "nowhere"), Make(tmp, "other.bfs") };

            var p = Run();

            Assert.Equal(0, p.ExitCode);
            foreach (var f in gone) Assert.False(File.Exists(f), f);
            foreach (var f in kept) Assert.True(File.Exists(f), f);
        }

        [Fact]
        public void WithoutAddressFilesNowAndProcStay()
        {
            // With no address file present, "now" and "proc1" survive, unlike in the previous
            // test, so their removal depends on the address files being there.
            var now = Make(data, "now");
            var proc = Make(data, "proc1");

            var p = Run();

            Assert.Equal(0, p.ExitCode);
            Assert.True(File.Exists(now));
            Assert.True(File.Exists(proc));
        }

        [Fact]
        public void WithNothingPresentExitsQuietly()
        {
            var p = Run();

            Assert.Equal(0, p.ExitCode);
            Assert.Equal("", p.StandardOutput.ReadToEnd());
        }
    }
}
