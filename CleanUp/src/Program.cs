/*
 * Deletes leftover files: a fixed file in the user's temp folder, then, in a "BizFAX" folder under
 * roaming application data, top-level "_*address*.txt" files along with a "now" file and any
 * "proc*" files there. Every failure is swallowed or printed, so the program always runs to the
 * end.
 */
using System;
using System.IO;

namespace CleanUp
{
    class Program
    {
        static void Main(string[] args)
        {
            //ファイルは残る
            if (File.Exists(Path.GetTempPath() + "bfsct.bfs"))
            {
                try
                {
                    // GetTempPath ends with a directory separator, so plain concatenation forms a
                    // valid path.
                    File.Delete(Path.GetTempPath() + "bfsct.bfs");
                }
                catch
                {

                }
            }

            //データが残る
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BizFAX");

            if (Directory.Exists(dataFolder))
            {
                try
                {
                    DeleteFiles(GetOldDouhouFiles(dataFolder));
                }
                catch
                {

                }
            }
        }

        public static string[] GetOldDouhouFiles(string folder)
        {
            try
            {
                // Returns null on failure, which DeleteFiles treats like an empty result.
                return Directory.GetFiles(folder, "_*address*.txt", SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 複数のファイルを削除する関数
        /// </summary>
        public static void DeleteFiles(String[] files)
        {
            // The guard also protects the later files[0] lookups, so "now" and "proc*" are removed
            // only when at least one address file matched.
            if (files == null || files.Length == 0)
            {
                return;
            }
            foreach (string path in files)
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            //now
            if (File.Exists(Path.Combine(Path.GetDirectoryName(files[0]), "now")))
            {
                try
                {
                    File.Delete(Path.Combine(Path.GetDirectoryName(files[0]), "now"));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            try
            {
                // One shared try means the first failed delete stops the remaining proc files,
                // unlike the per-file handling above.
                foreach (string proc in Directory.GetFiles(Path.GetDirectoryName(files[0]), "proc*", SearchOption.TopDirectoryOnly))
                {
                    File.Delete(proc);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
