// Stand-in for iFAXm2f.exe, the product's mail-to-fax sender that alleTia starts (PreviewMail.CallMail2Fax,
// and "/force" at start-up). It sends nothing: it records each call in iFAXm2f.log in the work folder
// (its arguments and the address files it takes, with their contents), then removes those files as a
// finished send would.
using System;
using System.IO;
using System.Text;

namespace iFAXm2f
{
    class Program
    {
        static int Main(string[] args)
        {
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

        static string DefaultFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BizFAX");
            return Directory.Exists(folder) ? folder : Path.Combine(Path.GetTempPath(), "BizFAX");
        }
    }
}
