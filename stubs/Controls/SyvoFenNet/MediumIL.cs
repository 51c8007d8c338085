// SyvoFen.Net.MediumIL（整合性レベル中で IE を起動するライブラリ）の代わり。
// IE は SHDocVw の代わりの InternetExplorer を返すだけで、ブラウザは起動しない。
namespace SyvoFen.Net
{
    public class MediumIL
    {
        private SHDocVw.InternetExplorer _ie = new SHDocVw.InternetExplorer();

        public SHDocVw.InternetExplorer IE
        {
            get { return _ie; }
        }
    }
}
