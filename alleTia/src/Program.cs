using System;
using System.Windows.Forms;

namespace alleTia
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// コマンドラインのファイルは RibbonForm1 が自分で読み取る。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new RibbonForm1());
		}
	}
}
