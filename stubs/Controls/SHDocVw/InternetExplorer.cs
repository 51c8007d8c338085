// SHDocVw（Internet Explorer の COM 相互運用）の InternetExplorer / InternetExplorerClass の代わり。
// ブラウザは起動しない。Navigate は渡されたアドレスを標準出力に書くだけ。
using System;

namespace SHDocVw
{
    public class InternetExplorer
    {
        /// <summary>
        /// 何もしない（メインフォームのフィールド初期化子で作られるので、例外も副作用も無い）。
        /// </summary>
        public InternetExplorer()
        {
        }

        public bool Visible { get; set; }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            Console.WriteLine(URL);
        }
    }

    public class InternetExplorerClass : InternetExplorer
    {
    }
}
