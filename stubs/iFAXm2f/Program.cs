// Stand-in for iFAXm2f.exe, the product's mail-to-fax sender that alleTia starts (PreviewMail.CallMail2Fax,
// and "/force" at start-up). It sends nothing: it records each call in iFAXm2f.log in the work folder
// (its arguments and the address files it takes, with their contents), then removes those files as a
// finished send would. IFAXM2F_DELAY (seconds, default 2) keeps it running that long, as a send takes time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace iFAXm2f
{
    class Program
    {
        [DllImport("libc", SetLastError = true)]
        static extern int readlink(string path, byte[] buf, int size);
        [DllImport("libc", SetLastError = true)]
        static extern int link(string oldpath, string newpath);
        [DllImport("libc", SetLastError = true)]
        static extern int posix_spawn(out int pid, string path, IntPtr fileActions, IntPtr attr, string[] argv, string[] envp);
        [DllImport("libc", SetLastError = true)]
        static extern int waitpid(int pid, out int status, int options);

        static int Main(string[] args)
        {
            // alleTia sees a running send by the process name iFAXm2f (common.IsNowSending). Under
            // Mono a process is named after the runtime file it runs (/proc/<pid>/exe, mono-sgen),
            // and one that alleTia started after the runtime alleTia started it with; so the stand-in
            // hands its work on to a new process of a link to the runtime named iFAXm2f, and waits.
            if (Type.GetType("Mono.Runtime") != null && RunAsIFAXm2f(args))
            {
                return 0;
            }

            // The work folder is the 10th argument of a send; "/force" resends what is left in the
            // default work folder (common.GetFolder of alleTia).
            string folder = (args.Length == 1 && args[0] == "/force") ? DefaultFolder() : (args.Length > 9 ? args[9] : "");
            if (!Directory.Exists(folder))
            {
                Console.Error.WriteLine("work folder not found: " + folder);
                return 1;
            }

            Encoding sjis = Encoding.GetEncoding(932);
            StringBuilder log = new StringBuilder();
            log.AppendFormat("[{0:yyyy/MM/dd HH:mm:ss}] {1} argument(s){2}", DateTime.Now, args.Length, Environment.NewLine);
            for (int i = 0; i < args.Length; i++)
            {
                log.AppendFormat("arg{0}: {1}{2}", i + 1, args[i], Environment.NewLine);
            }

            string[] files = Directory.GetFiles(folder, "_*address*.txt");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                log.AppendFormat("file: {0}{1}", Path.GetFileName(file), Environment.NewLine);
                log.Append(File.ReadAllText(file, sjis));
                log.AppendLine();
            }
            File.AppendAllText(Path.Combine(folder, "iFAXm2f.log"), log.ToString(), Encoding.UTF8);

            int delay;
            Thread.Sleep(1000 * (int.TryParse(Environment.GetEnvironmentVariable("IFAXM2F_DELAY"), out delay) ? delay : 2));
            foreach (string file in files)
            {
                File.Delete(file);
            }
            string now = Path.Combine(folder, "now");
            if (File.Exists(now))
            {
                File.Delete(now);
            }
            return 0;
        }

        static bool RunAsIFAXm2f(string[] args)
        {
            byte[] buf = new byte[4096];
            string runtime = Encoding.UTF8.GetString(buf, 0, readlink("/proc/self/exe", buf, buf.Length));
            if (Path.GetFileName(runtime) == "iFAXm2f")
            {
                return false;
            }
            string named = Path.Combine(Path.GetTempPath(), "iFAXm2f");
            if (!File.Exists(named) && link(runtime, named) != 0)
            {
                File.Copy(runtime, named);
            }
            // argv: the runtime, this program, its arguments, and the closing null
            string[] argv = new string[args.Length + 3];
            argv[0] = named;
            argv[1] = typeof(Program).Assembly.Location;
            args.CopyTo(argv, 2);
            List<string> envp = new List<string>();
            foreach (System.Collections.DictionaryEntry e in Environment.GetEnvironmentVariables())
            {
                envp.Add(e.Key + "=" + e.Value);
            }
            envp.Add(null);
            int pid, status;
            if (posix_spawn(out pid, named, IntPtr.Zero, IntPtr.Zero, argv, envp.ToArray()) != 0)
            {
                return false;
            }
            waitpid(pid, out status, 0);
            return true;
        }

        static string DefaultFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BizFAX");
            return Directory.Exists(folder) ? folder : Path.Combine(Path.GetTempPath(), "BizFAX");
        }
    }
}
